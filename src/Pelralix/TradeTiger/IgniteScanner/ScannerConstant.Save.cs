using System.Text.RegularExpressions;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// What the scan save (ScannerConditionDetWnd.btnSaveScan_Click) checks a scan against: the
    /// names a scan may carry (letters, digits, spaces and underscores: the scan registration request's fields are parted by
    /// ',' and '|', its answer's by '$', and the scan list by " - " and "("), the prefix of a report scan's name (six
    /// characters, as the save cuts it off), the marks of a mentor's mentored ("Is") and other ("Ei") scans, as the save's
    /// usage record reads a scan id's first two letters, and the previous-close study and outside operator it refuses in
    /// some conditions (each its own name: no study or operator of the program bears it).
    /// </summary>
    public static partial class ScannerConstant
    {
        public static readonly Regex RegexScanName = new Regex(@"^[A-Za-z0-9_ ]+$");
        public const string REPORTScannerName = "REPORT";
        public const string IS = "Is";
        public const string EI = "Ei";
        public const string PreviousCloseValuePlotType = "PreviousCloseValuePlotType";
        public const string OutsideOperator = "OutsideOperator";
    }
}
