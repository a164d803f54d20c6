namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// The exchange segment names the Ignite alert settings are kept under (per segment, on and
    /// off for pop-ups and alerts); each is valued by its name.
    /// </summary>
    public static class ConfigurableAlert
    {
        public const string BSE = "BSE";
        public const string BSE_EQ = "BSE_EQ";
        public const string MCXFO = "MCXFO";
        public const string MCX_CURR = "MCX_CURR";
        public const string MCX_FO = "MCX_FO";
        public const string NCDXFO = "NCDXFO";
        public const string NCDX_FO = "NCDX_FO";
        public const string NSE = "NSE";
        public const string NSECURR = "NSECURR";
        public const string NSEFO = "NSEFO";
        public const string NSE_CDS = "NSE_CDS";
        public const string NSE_COMMODITY = "NSE_COMMODITY";
        public const string NSE_CURR = "NSE_CURR";
        public const string NSE_EQ = "NSE_EQ";
    }
}
