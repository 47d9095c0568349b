// Plain stand-in for the Excel object model: an application with workbooks, each with one sheet
// of cells that keep their value, displayed text, font and row height, and a selection of one or
// more rectangular areas, or of a chart. Only the members the add-in calls, plus what a host needs to set it up.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Excel
{
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2 }

    public enum XlVAlign { xlVAlignTop = -4160, xlVAlignCenter = -4108, xlVAlignBottom = -4107 }

    public interface _Application
    {
        object ActiveSheet { get; }
        bool ScreenUpdating { get; set; }
        object Selection { get; }
        Workbooks Workbooks { get; }
    }

    public class Application : _Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
            ScreenUpdating = true;
        }

        public Workbooks Workbooks { get; private set; }
        /// <summary>
        /// Only stored here, where in Excel setting it false stops the screen redrawing until it is
        /// set back.
        /// </summary>
        public bool ScreenUpdating { get; set; }

        public Workbook ActiveWorkbook
        {
            get { return Workbooks.Count == 0 ? null : Workbooks[Workbooks.Count]; }
        }

        public object ActiveSheet
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet; }
        }

        public object Selection
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet.Selection; }
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public int Count
        {
            get { return books.Count; }
        }

        public Workbook this[int index]
        {
            get { return books[index - 1]; }
        }

        public Workbook Add()
        {
            var book = new Workbook();
            books.Add(book);
            return book;
        }

        /// <summary>
        /// Closes the one given workbook here, where Excel's Workbooks.Close takes no argument and
        /// closes them all.
        /// </summary>
        public void Close(Workbook book)
        {
            books.Remove(book);
        }
    }

    public class Workbook
    {
        public Workbook()
        {
            ActiveSheet = new Worksheet();
        }

        public Worksheet ActiveSheet { get; private set; }
    }

    public class Worksheet
    {
        /// <summary>
        /// A fixed 15 points here, where Excel's StandardHeight follows the standard font.
        /// </summary>
        public const double StandardHeight = 15;
        internal readonly SortedDictionary<Tuple<int, int>, Dictionary<string, object>> cells =
            new SortedDictionary<Tuple<int, int>, Dictionary<string, object>>();
        internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();

        public Worksheet()
        {
            Selection = get_Range("A1");
        }

        public object Selection { get; private set; }

        /// <summary>
        /// A range from an address such as "A1", "A1:B3" or "A1:A2,C4".
        /// </summary>
        public Range get_Range(string address)
        {
            var areas = new List<int[]>();
            foreach (string area in address.Split(','))
            {
                int[] first = Parse(area.Split(':')[0]);
                int[] last = Parse(area.Split(':').Last());
                areas.Add(new[] { Math.Min(first[0], last[0]), Math.Min(first[1], last[1]),
                    Math.Max(first[0], last[0]), Math.Max(first[1], last[1]) });
            }
            return new Range(this, areas);
        }

        public void Select(string address)
        {
            Selection = get_Range(address);
        }

        /// <summary>
        /// Selects a chart on the sheet, so the selection is not a range.
        /// </summary>
        public void SelectChart()
        {
            Selection = new object();
        }

        /// <summary>
        /// The cells that hold a value, as address and cell, row by row.
        /// </summary>
        public IEnumerable<KeyValuePair<string, Range>> UsedCells()
        {
            foreach (var key in cells.Keys.Where(k => cells[k].ContainsKey("Value")).ToList())
                yield return new KeyValuePair<string, Range>(((char)('A' + key.Item2 - 1)).ToString() + key.Item1,
                    new Range(this, new List<int[]> { new[] { key.Item1, key.Item2, key.Item1, key.Item2 } }));
        }

        internal Dictionary<string, object> Cell(int row, int column)
        {
            var key = Tuple.Create(row, column);
            if (!cells.ContainsKey(key))
                cells[key] = new Dictionary<string, object> { { "Name", "Calibri" }, { "Size", 11.0 },
                    { "VerticalAlignment", XlVAlign.xlVAlignBottom } };
            return cells[key];
        }

        /// <summary>
        /// A dollar sign or a sheet name makes int.Parse throw here, where Excel accepts addresses
        /// such as "$A$1".
        /// </summary>
        private static int[] Parse(string cell)
        {
            cell = cell.Trim().ToUpperInvariant();
            int column = 0, i = 0;
            for (; i < cell.Length && char.IsLetter(cell[i]); i++)
                column = column * 26 + (cell[i] - 'A' + 1);
            return new[] { int.Parse(cell.Substring(i), CultureInfo.InvariantCulture), column };
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly List<int[]> areas;

        internal Range(Worksheet sheet, List<int[]> areas)
        {
            this.sheet = sheet;
            this.areas = areas;
        }

        public Areas Areas
        {
            get { return new Areas(sheet, areas); }
        }

        public Range Cells
        {
            get { return this; }
        }

        public int Count
        {
            get { return areas.Sum(a => (a[2] - a[0] + 1) * (a[3] - a[1] + 1)); }
        }

        /// <summary>
        /// Cells[row, column] of the first area; with the column missing, the index counts the
        /// cells row by row.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                int[] a = areas[0];
                int r, c;
                if (column is System.Reflection.Missing)
                {
                    int width = a[3] - a[1] + 1;
                    r = a[0] + (Convert.ToInt32(row) - 1) / width;
                    c = a[1] + (Convert.ToInt32(row) - 1) % width;
                }
                else
                {
                    r = a[0] + Convert.ToInt32(row) - 1;
                    c = a[1] + Convert.ToInt32(column) - 1;
                }
                return new Range(sheet, new List<int[]> { new[] { r, c, r, c } });
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        public object RowHeight
        {
            get
            {
                double height;
                // Gives the first row's height even when the rows differ, where Excel gives null.
                return sheet.rowHeights.TryGetValue(areas[0][0], out height) ? height : Worksheet.StandardHeight;
            }
            set
            {
                foreach (int[] a in areas)
                    for (int r = a[0]; r <= a[2]; r++)
                        sheet.rowHeights[r] = Convert.ToDouble(value);
            }
        }

        public object VerticalAlignment
        {
            get { return Get("VerticalAlignment"); }
            set { Set("VerticalAlignment", value); }
        }

        public object Value2
        {
            // Gives the first cell's value for any range, where Excel gives a two-dimensional
            // array for several cells.
            get { return Get("Value"); }
            set { Set("Value", value); }
        }

        /// <summary>
        /// The displayed text: numbers in the General format, text as it is.
        /// </summary>
        public object Text
        {
            // No number format is applied here, where Excel shows the value as the cell's number
            // format displays it.
            get { return Convert.ToString(Value2, CultureInfo.InvariantCulture) ?? ""; }
        }

        internal IEnumerable<Dictionary<string, object>> AllCells()
        {
            foreach (int[] a in areas)
                for (int r = a[0]; r <= a[2]; r++)
                    for (int c = a[1]; c <= a[3]; c++)
                        yield return sheet.Cell(r, c);
        }

        internal object Get(string name)
        {
            object value;
            return sheet.Cell(areas[0][0], areas[0][1]).TryGetValue(name, out value) ? value : null;
        }

        internal void Set(string name, object value)
        {
            foreach (var cell in AllCells())
                cell[name] = value;
        }
    }

    public class Areas
    {
        private readonly Worksheet sheet;
        private readonly List<int[]> areas;

        internal Areas(Worksheet sheet, List<int[]> areas)
        {
            this.sheet = sheet;
            this.areas = areas;
        }

        public int Count
        {
            get { return areas.Count; }
        }

        public Range this[int index]
        {
            get { return new Range(sheet, new List<int[]> { areas[index - 1] }); }
        }
    }

    /// <summary>
    /// The font of a range's cells: reading gives the first cell's, writing sets every cell's.
    /// </summary>
    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        public object Name { get { return range.Get("Name"); } set { range.Set("Name", value); } }
        public object Size { get { return range.Get("Size"); } set { range.Set("Size", value); } }
        /// <summary>
        /// A property never set, such as Bold on a new cell, gives null here, where Excel gives
        /// False. Mixed cells give the first cell's value here, where Excel gives null.
        /// </summary>
        public object Bold { get { return range.Get("Bold"); } set { range.Set("Bold", value); } }
        public object Italic { get { return range.Get("Italic"); } set { range.Set("Italic", value); } }
        public object Color { get { return range.Get("Color"); } set { range.Set("Color", value); } }
        public object Strikethrough { get { return range.Get("Strikethrough"); } set { range.Set("Strikethrough", value); } }
        public object Subscript { get { return range.Get("Subscript"); } set { range.Set("Subscript", value); } }
        public object Superscript { get { return range.Get("Superscript"); } set { range.Set("Superscript", value); } }
        public object Shadow { get { return range.Get("Shadow"); } set { range.Set("Shadow", value); } }
        public object OutlineFont { get { return range.Get("OutlineFont"); } set { range.Set("OutlineFont", value); } }
        public object Underline { get { return range.Get("Underline"); } set { range.Set("Underline", value); } }
    }
}
