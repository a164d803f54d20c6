namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Study names the operand lists of ScannerConditionDetWnd.2 look up by DisplayName (beside the literal "High" the
    /// same method compares with); each is valued by its name.
    /// </summary>
    public static partial class ScannerConstant
    {
        public const string High = "High";
        public const string Low = "Low";
        public const string All = "All";
        public const string Custom = "Custom";
    }
}
