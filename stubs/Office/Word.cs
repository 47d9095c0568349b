// Plain stand-in for the Word object model: an application with documents whose text carries a
// font per character, a selection, and ranges over the text. Only the members the add-in calls,
// plus TypeText for a host to enter text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Word
{
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }

    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }

    public interface _Application
    {
        bool ScreenUpdating { get; set; }
        Selection Selection { get; }
        Document ActiveDocument { get; }
        Documents Documents { get; }
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents();
            ScreenUpdating = true;
        }

        /// <summary>
        /// Only stored here, where in Word setting it false stops the screen from redrawing.
        /// </summary>
        public bool ScreenUpdating { get; set; }
        public Documents Documents { get; private set; }

        /// <summary>
        /// With no document open this gives null, where Word raises an error.
        /// </summary>
        public Document ActiveDocument
        {
            get { return Documents.Count == 0 ? null : Documents[Documents.Count]; }
        }

        public Selection Selection
        {
            get { return ActiveDocument == null ? null : ActiveDocument.Selection; }
        }
    }

    public class Documents
    {
        private readonly List<Document> docs = new List<Document>();

        public int Count
        {
            get { return docs.Count; }
        }

        public Document this[int index]
        {
            get { return docs[index - 1]; }
        }

        public Document Add()
        {
            var doc = new Document();
            docs.Add(doc);
            return doc;
        }

        /// <summary>
        /// Closes the one given document here, where Word's Documents.Close takes save options and
        /// closes every open document.
        /// </summary>
        public void Close(Document doc)
        {
            docs.Remove(doc);
        }
    }

    public class Window
    {
        /// <summary>
        /// Does nothing here, where in Word it moves the keyboard focus to the document window.
        /// </summary>
        public void SetFocus()
        {
        }
    }

    public class Document
    {
        // A document always ends with its paragraph mark.
        internal readonly StringBuilder text = new StringBuilder("\r");
        internal readonly List<Font> fonts = new List<Font> { new Font() };

        public Document()
        {
            Selection = new Selection(this);
            ActiveWindow = new Window();
        }

        public Selection Selection { get; private set; }
        public Window ActiveWindow { get; private set; }

        public string Text
        {
            get { return text.ToString(); }
        }

        public Font FontAt(int position)
        {
            return fonts[Math.Max(0, Math.Min(position, fonts.Count - 1))];
        }

        /// <summary>
        /// Replaces the text from start to end; the new characters take copies of font, and the
        /// selection moves with the text after it.
        /// </summary>
        internal void Replace(int start, int end, string newText, Font font)
        {
            text.Remove(start, end - start).Insert(start, newText);
            fonts.RemoveRange(start, end - start);
            fonts.InsertRange(start, newText.Select(c => font.Duplicate));
            Func<int, int> adjust = p => p < end ? Math.Min(p, start) : p + newText.Length - (end - start);
            Selection.SetSpan(adjust(Selection.Start), adjust(Selection.End));
        }
    }

    public class Range
    {
        protected readonly Document doc;
        private int start, end;

        internal Range(Document doc, int start, int end)
        {
            this.doc = doc;
            SetSpan(start, end);
        }

        public int Start
        {
            get { return start; }
            set { SetSpan(value, Math.Max(value, end)); }
        }

        public int End
        {
            get { return end; }
            set { SetSpan(Math.Min(start, value), value); }
        }

        /// <summary>
        /// Only stored on this Range object and applied to no text, where in Word it highlights the
        /// range's characters and reading it reflects them.
        /// </summary>
        public int HighlightColorIndex { get; set; }

        public string Text
        {
            get { return doc.text.ToString(start, end - start); }
            set { doc.Replace(start, end, value, FirstFont()); end = start + value.Length; }
        }

        /// <summary>
        /// Reading gives the first character's font, writing sets every character's.
        /// </summary>
        public Font Font
        {
            // Mixed formatting still reads as the first character's here, where Word gives
            // wdUndefined, or an empty Name.
            get { return new Font(this); }
            set { foreach (Font f in Fonts()) f.CopyFrom(value); }
        }

        internal virtual void SetSpan(int newStart, int newEnd)
        {
            start = Math.Max(0, Math.Min(newStart, doc.text.Length));
            end = Math.Max(start, Math.Min(newEnd, doc.text.Length));
        }

        internal virtual IEnumerable<Font> Fonts()
        {
            return doc.fonts.GetRange(start, end - start);
        }

        internal virtual Font FirstFont()
        {
            return doc.FontAt(start == end ? start - 1 : start);
        }
    }

    public class Selection : Range
    {
        // The font for what is typed at a collapsed selection; it starts as the font before it.
        private Font insertion;

        internal Selection(Document doc) : base(doc, 0, 0)
        {
        }

        public Range Range
        {
            get { return new Range(doc, Start, End); }
        }

        public int StoryLength
        {
            get { return doc.text.Length; }
        }

        public new string Text
        {
            get { return Start == End ? doc.text.ToString(Start, Math.Min(1, StoryLength - Start)) : base.Text; }
        }

        /// <summary>
        /// Adds text after the selection and extends the selection over it.
        /// </summary>
        public void InsertAfter(string newText)
        {
            int oldStart = Start, oldEnd = End;
            doc.Replace(End, End, newText, doc.FontAt(End - 1));
            SetSpan(oldStart, oldEnd + newText.Length);
        }

        /// <summary>
        /// With every argument missing: collapses a selection to its end, or moves one character.
        /// </summary>
        public void MoveRight(ref object Unit, ref object Count, ref object Extend)
        {
            // Unit, Count and Extend are ignored here, where Word moves Count units of type Unit,
            // extends when Extend is wdExtend, and returns the number of units moved.
            int to = Start == End ? End + 1 : End;
            SetSpan(to, to);
        }

        /// <summary>
        /// Types over the selection in the font of the insertion point.
        /// </summary>
        public void TypeText(string newText)
        {
            int at = Start;
            doc.Replace(Start, End, newText, FirstFont());
            SetSpan(at + newText.Length, at + newText.Length);
        }

        internal override void SetSpan(int newStart, int newEnd)
        {
            base.SetSpan(newStart, newEnd);
            insertion = null;
        }

        internal override IEnumerable<Font> Fonts()
        {
            return Start == End ? new[] { FirstFont() } : base.Fonts();
        }

        internal override Font FirstFont()
        {
            if (Start != End) return base.FirstFont();
            return insertion ?? (insertion = base.FirstFont().Duplicate);
        }
    }

    /// <summary>
    /// A font on its own (new Font(), Duplicate) or the font of a range's characters.
    /// </summary>
    public class Font
    {
        private readonly Dictionary<string, object> values;
        private readonly Range range;

        public Font()
        {
            values = new Dictionary<string, object> { { "Name", "Times New Roman" }, { "Size", 12f },
                { "Color", WdColor.wdColorAutomatic }, { "UnderlineColor", WdColor.wdColorAutomatic }, { "Scaling", 100 } };
        }

        internal Font(Range range)
        {
            this.range = range;
        }

        private Dictionary<string, object> Source
        {
            get { return range == null ? values : range.FirstFont().values; }
        }

        private T Get<T>(string name)
        {
            object value;
            return Source.TryGetValue(name, out value) ? (T)value : default(T);
        }

        private void Set(string name, object value)
        {
            foreach (Font f in range == null ? new[] { this } : range.Fonts())
                f.values[name] = value;
        }

        internal void CopyFrom(Font other)
        {
            foreach (var pair in other.Source)
                Set(pair.Key, pair.Value);
        }

        public Font Duplicate
        {
            get
            {
                var copy = new Font();
                copy.CopyFrom(this);
                return copy;
            }
        }

        public string Name { get { return Get<string>("Name"); } set { Set("Name", value); } }
        public float Size { get { return Get<float>("Size"); } set { Set("Size", value); } }
        public WdColor Color { get { return Get<WdColor>("Color"); } set { Set("Color", value); } }
        public int AllCaps { get { return Get<int>("AllCaps"); } set { Set("AllCaps", value); } }
        public int Bold { get { return Get<int>("Bold"); } set { Set("Bold", value); } }
        public int DoubleStrikeThrough { get { return Get<int>("DoubleStrikeThrough"); } set { Set("DoubleStrikeThrough", value); } }
        public int Emboss { get { return Get<int>("Emboss"); } set { Set("Emboss", value); } }
        public int Engrave { get { return Get<int>("Engrave"); } set { Set("Engrave", value); } }
        public int Hidden { get { return Get<int>("Hidden"); } set { Set("Hidden", value); } }
        public int Italic { get { return Get<int>("Italic"); } set { Set("Italic", value); } }
        public int Outline { get { return Get<int>("Outline"); } set { Set("Outline", value); } }
        public int Shadow { get { return Get<int>("Shadow"); } set { Set("Shadow", value); } }
        public int SmallCaps { get { return Get<int>("SmallCaps"); } set { Set("SmallCaps", value); } }
        public int StrikeThrough { get { return Get<int>("StrikeThrough"); } set { Set("StrikeThrough", value); } }
        public int Subscript { get { return Get<int>("Subscript"); } set { Set("Subscript", value); } }
        public int Superscript { get { return Get<int>("Superscript"); } set { Set("Superscript", value); } }
        public int Position { get { return Get<int>("Position"); } set { Set("Position", value); } }
        public int Scaling { get { return Get<int>("Scaling"); } set { Set("Scaling", value); } }
        public float Spacing { get { return Get<float>("Spacing"); } set { Set("Spacing", value); } }
        public int Animation { get { return Get<int>("Animation"); } set { Set("Animation", value); } }
        public WdUnderline Underline { get { return Get<WdUnderline>("Underline"); } set { Set("Underline", value); } }
        public WdColor UnderlineColor { get { return Get<WdColor>("UnderlineColor"); } set { Set("UnderlineColor", value); } }
        public float Kerning { get { return Get<float>("Kerning"); } set { Set("Kerning", value); } }
    }
}
