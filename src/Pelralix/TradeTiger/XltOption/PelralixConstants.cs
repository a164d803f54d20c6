using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// The exchange names the add-scrip dialog (XltOptAddScrip) compares its exchange with: the program's exchange codes
    /// (Constants.Exchanges) where one stands for the exchange; NSE commodity has none, so its key holds its own name.
    /// </summary>
    public static class PelralixConstants
    {
        public const string Nse = Constants.Exchanges.NSE;
        public const string Nfo = Constants.Exchanges.NFO;
        public const string Bse = Constants.Exchanges.BSE;
        public const string Bfo = Constants.Exchanges.BFO;
        public const string MCX = Constants.Exchanges.MCX;
        public const string Currency = Constants.Exchanges.NSECDS;
        public const string NseCurrency = Constants.Exchanges.NSECDS;
        public const string BSECurrency = Constants.Exchanges.BCD;
        public const string BseCurreny = Constants.Exchanges.BCD;
        public const string NseCommodity = "NseCommodity";
    }
}
