namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The exchange names and codes (Ex…, ExCode…) another version's order window compares and builds scrip keys with; each holds its own name.
    /// </summary>
    public static class Econstants
    {
        public const string ExCodeMCX = "ExCodeMCX";
        public const string ExCodeNCDEX = "ExCodeNCDEX";
        public const string ExMCX = "ExMCX";
        public const string ExNCDEX = "ExNCDEX";
        public const string ExNSECDS = "ExNSECDS";
        public const string ExNSEFO = "ExNSEFO";
        public const string exMCXsx = "exMCXsx";
    }
}
