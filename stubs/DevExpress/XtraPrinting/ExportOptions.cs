// Part of a plain stand-in for DevExpress WPF 18.1: the export options that the code hands to the grid's exports; they hold what the code sets.
namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsExportOptions
    {
        public XlsExportOptions() { }
        public XlsExportOptions(TextExportMode textExportMode, bool showGridLines) { TextExportMode = textExportMode; ShowGridLines = showGridLines; }
        public TextExportMode TextExportMode { get; set; }
        public bool ShowGridLines { get; set; }
        public string SheetName { get; set; }
        public bool ExportHyperlinks { get; set; } = true;
        public bool AllowMerge { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowTotalSummaries { get; set; } = true;
    }

    public class XlsxExportOptionsEx
    {
        public string SheetName { get; set; }
    }

    public class CsvExportOptions
    {
        public CsvExportOptions(string separator) { Separator = separator; }
        public string Separator { get; set; }
    }

    public class TextExportOptions
    {
        public TextExportOptions(string separator) { Separator = separator; }
        public string Separator { get; set; }
    }

    public class HtmlExportOptions
    {
        public HtmlExportOptions(string title) { Title = title; }
        public string Title { get; set; }
    }
}
