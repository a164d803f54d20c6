namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Number formats of the fields written into trading-server messages.
    /// </summary>
    internal static class StringFormatter
    {
        public const string STR_TWO_PRECISSION = "0.00";
    }
}
