namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The exchange names the option chain checks switch on. NSE, BSE, MCX, the "_EQ" and
    /// "FUT_OPT" forms are the names the action watch feed carries; NSECash, BSECash and
    /// NSECurrency are the feed codes of Constants.Mode / CashIndosName. The rest are not named by
    /// any caller and hold their own names.
    /// </summary>
    public static class ExchangeNames
    {
        public const string NSE = "NSE", NSEEquity = "NSE_EQ", NSECash = "NSECash", FO = "FUT_OPT", NSEFuture = "NSE_FUT_OPT";
        public const string BSE = "BSE", BSEEquity = "BSE_EQ", BSECash = "BSECash", BSEFuture = "BSEFuture", BFUT = "BFUT";
        public const string MCX = "MCX", MCXFuture = "MCXFUT", MCXOption = "MCXOption", NCDEXCommodity = "NCDE", NCDEXCommodityFuture = "NCDX";
        public const string NSECurrency = "NSECurrency", NSECurrencyFuture = "NSECurrencyFuture", NSECurrencyFut = "NSECurrencyFut";
        public const string BSECurrency = "BSECurrency", BSECurrencyFuture = "BSECurrencyFuture", BSECurrencyFut = "BSECurrencyFut";
    }
}
