// Plain stand-in for the Excel interop (Microsoft.Office.Interop.Excel): Excel is a host program and there is no COM here, so these objects only hold what is set on them and show nothing.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal, xlXMLSpreadsheet }

    public enum XlSaveAsAccessMode { xlNoChange }

    public enum XlWindowState { xlMinimized, xlNormal }

    public enum XlPlatform { xlWindows }

    public enum XlDirection { xlUp }

    public enum XlCutCopyMode { xlCopy }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public bool Visible { get; set; }

        public bool DisplayAlerts { get; set; }

        public XlCutCopyMode CutCopyMode { get; set; }

        public XlWindowState WindowState { get; set; }

        public Window ActiveWindow { get; } = new Window();

        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();

        public void ShowWindow(_Worksheet sheet, object lastColumn, int firstRow)
        {
        }

        public void Quit()
        {
        }
    }

    public class Window
    {
        public object Caption { get; set; }

        public bool FreezePanes { get; set; }
    }

    public class Windows
    {
        private readonly Window window = new Window();

        public Window this[object index] => window;
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public int Count => books.Count;

        public Workbook Add(object template = null)
        {
            var book = new Workbook();
            books.Add(book);
            return book;
        }

        public Workbook Open(string fileName, params object[] options)
        {
            var book = new Workbook { FullName = fileName };
            books.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        public Workbook()
        {
            ActiveSheet = Worksheets.Add();
        }

        public string FullName { get; internal set; }

        public Sheets Worksheets { get; } = new Sheets();

        public object ActiveSheet { get; set; }

        public Windows Windows { get; } = new Windows();

        public void SaveAs(object fileName, params object[] options) => FullName = fileName?.ToString();

        public void SaveCopyAs(object fileName)
        {
        }

        public void Close(params object[] options)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        public int Count => sheets.Count;

        [System.Runtime.CompilerServices.IndexerName("Sheet")]
        public object this[object index] => get_Item(index);

        public object Add(params object[] options)
        {
            var sheet = new Worksheet();
            sheets.Add(sheet);
            return sheet;
        }

        /// <summary>The sheet at a 1-based position.</summary>
        public Worksheet get_Item(object index) => sheets[System.Convert.ToInt32(index) - 1];
    }

    public class _Worksheet
    {
        public string Name { get; set; }

        public Range Cells { get; } = new Range();

        public Range Columns { get; } = new Range();

        public Range UsedRange { get; } = new Range();

        public Range Range => Cells;

        public Range get_Range(object cell1, object cell2 = null) => new Range();

        public void Paste(object Destination = null, object Link = null)
        {
        }

        public void Activate()
        {
        }
    }

    public class Worksheet : _Worksheet
    {
    }

    public class Font
    {
        public object Color { get; set; }

        public object Bold { get; set; }

        public object Size { get; set; }
    }

    public class Interior
    {
        public object Color { get; set; }

        public object ColorIndex { get; set; }
    }

    public class Range
    {
        public Range this[object row, object column = null] => new Range();

        public dynamic Value { get; set; }

        public dynamic Value2 { get; set; }

        public object Formula { get; set; }

        public object NumberFormat { get; set; }

        public Font Font { get; } = new Font();

        public Interior Interior { get; } = new Interior();

        public Range EntireColumn => this;

        public object Hidden { get; set; }

        public Range Cells => this;

        public Range Columns => this;

        public Range Rows => this;

        public int Count => 0;

        public void set_Value(object rangeValueDataType, object value) => Value = value;

        public object AutoFit() => true;

        public object Clear() => true;

        public object ClearContents() => true;

        public object ClearFormats() => true;

        public object Delete(object shift = null) => true;

        public object Copy(object destination = null) => true;

        public object Select() => true;
    }
}
