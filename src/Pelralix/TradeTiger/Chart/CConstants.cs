namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Names of the averaging types that a rate-of-change parameter takes (CROC).
    /// </summary>
    public static class CConstants
    {
        public const string SMA = "SMA";
        public const string EMA = "EMA";
        public const string WILDER = "WILDER";
        public const string TMA = "TMA";
        public const string WMA = "WMA";
    }
}
