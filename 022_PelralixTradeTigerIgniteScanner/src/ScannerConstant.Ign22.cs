namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The custom study's name, which the operand lists of ScannerConditionDetWnd.2 look up by DisplayName; it is
    /// valued by its name (High, Low and All are Constants').
    /// </summary>
    public static partial class ScannerConstant
    {
        public const string Custom = "Custom";
    }
}
