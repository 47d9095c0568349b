using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OfficeHost;

namespace Barcodes.Tests
{
    /// <summary>
    /// Drives Windows Forms the way a user would: finds controls by their designer names and
    /// answers the next modal window (message box, dialog) from inside its modal loop.
    /// </summary>
    static class Gui
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs act on the next modal form that opens (not one already open); act closes it.
        /// </summary>
        public static void OnModal(Action<Form> act)
        {
            var open = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !open.Contains(f));
                if (modal == null) return;
                timer.Dispose();
                act(modal);
            };
            timer.Start();
        }

        /// <summary>
        /// Closes the next message box and hands back its caption and text.
        /// </summary>
        public static void OnMessage(Action<string, string> check)
        {
            OnModal(box =>
            {
                check(box.Text, Field<string>(box, "msgbox_text"));
                box.Close();
            });
        }

        public static void Click(Form form, string buttonText)
        {
            Host.All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();
        }
    }
}
