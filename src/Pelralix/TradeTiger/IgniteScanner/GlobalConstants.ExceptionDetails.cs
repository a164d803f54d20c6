namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The scanner window's log prefix (ScannerConditionDetWnd_Events writes it before the handler's name and the
    /// exception); it holds its own name.
    /// </summary>
    public static partial class GlobalConstants
    {
        public const string ExceptionDetails = "ExceptionDetails";
    }
}
