namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The bulk order grid's column and choice keys that another version's bulk order code reads; each key
    /// is valued by its name (as ControlConstants' keys are).
    /// </summary>
    internal static class UIConstants
    {
        internal const string BO_Quantity = "BO_Quantity";
        internal const string BSECashScrip = "BSECashScrip";
        internal const string BSECurrency = "BSECurrency";
        internal const string BSECurrencyScrip = "BSECurrencyScrip";
        internal const string BSEDerScrip = "BSEDerScrip";
        internal const string BSEEquity = "BSEEquity";
        internal const string BSEFuture = "BSEFuture";
        internal const string BuySell = "BuySell";
        internal const string Days = "Days";
        internal const string DisclosedQty = "DisclosedQty";
        internal const string Exchange = "Exchange";
        internal const string ExpirySchemaDate = "ExpirySchemaDate";
        internal const string FilterSuffix = "FilterSuffix";
        internal const string Instrument = "Instrument";
        internal const string LotSize = "LotSize";
        internal const string MCXComm = "MCXComm";
        internal const string MCXCommScrip = "MCXCommScrip";
        internal const string MatchIdFilter = "MatchIdFilter";
        internal const string MaxGTDDate = "MaxGTDDate";
        internal const string MebtType = "MebtType";
        internal const string MinGTDDate = "MinGTDDate";
        internal const string NCDEXComm = "NCDEXComm";
        internal const string NCDEXCommScrip = "NCDEXCommScrip";
        internal const string NSECashScrip = "NSECashScrip";
        internal const string NSECurExchangeCurrentTime = "NSECurExchangeCurrentTime";
        internal const string NSECurrency = "NSECurrency";
        internal const string NSECurrencyAlias = "NSECurrencyAlias";
        internal const string NSECurrencyScrip = "NSECurrencyScrip";
        internal const string NSEDerScrip = "NSEDerScrip";
        internal const string NSEEquity = "NSEEquity";
        internal const string NSEFuture = "NSEFuture";
        internal const string OrderType = "OrderType";
        internal const string P_NotEntry = "P_NotEntry";
        internal const string ProductType = "ProductType";
        internal const string RejectedStatusPrefix = "RejectedStatusPrefix";
        internal const string RowKeyFilter = "RowKeyFilter";
        internal const string SL_Price = "SL_Price";
        internal const string Segment = "Segment";
        internal const string Selected = "Selected";
        internal const string SeriesInstrumentType = "SeriesInstrumentType";
        internal const string Status = "Status";
        internal const string TickSize = "TickSize";
    }

    /// <summary>
    /// The equity order keys (field names, sides, validity and date formats) that the bulk order code reads; each key
    /// is valued by its name (as ControlConstants' keys are).
    /// </summary>
    internal static class EQConstants
    {
        internal const string BACKOFFICE = "BACKOFFICE";
        internal const string BOBJECT = "BOBJECT";
        internal const string BROKERAGE_CALCUTAION = "BROKERAGE_CALCUTAION";
        internal const string BULK_ORDER_WINDOW = "BULK_ORDER_WINDOW";
        internal const string BUY_SELL = "BUY_SELL";
        internal const string CALL = "CALL";
        internal const string CF_BUY = "CF_BUY";
        internal const string CF_SELL = "CF_SELL";
        internal const string CLASSBULKORDER = "CLASSBULKORDER";
        internal const string DEFAULT_EXCHANGE_SYMBOL = "DEFAULT_EXCHANGE_SYMBOL";
        internal const string EQIYDEL_BUY = "EQIYDEL_BUY";
        internal const string EQIYDEL_SELL = "EQIYDEL_SELL";
        internal const string EQIY_BUY = "EQIY_BUY";
        internal const string EQIY_SELL = "EQIY_SELL";
        internal const string EXCHANGECODE = "EXCHANGECODE";
        internal const string EXCHANGE_SYMBOL_CUSTOM = "EXCHANGE_SYMBOL_CUSTOM";
        internal const string EXPIRYDATE = "EXPIRYDATE";
        internal const string EXPIRYDATEFORMAT = "EXPIRYDATEFORMAT";
        internal const string FILTER_MIDDLE = "FILTER_MIDDLE";
        internal const string FILTER_PREFIX = "FILTER_PREFIX";
        internal const string FILTER_SUFFIX = "FILTER_SUFFIX";
        internal const string FO_BUY = "FO_BUY";
        internal const string FO_SELL = "FO_SELL";
        internal const string INSTRUMENT = "INSTRUMENT";
        internal const string IS_ENABLED = "IS_ENABLED";
        internal const string IS_QTY = "IS_QTY";
        internal const string IS_SHOW_PRICE = "IS_SHOW_PRICE";
        internal const string NFO_EXCHNAGE = "NFO_EXCHNAGE";
        internal const string NOTEBULKORDER = "NOTEBULKORDER";
        internal const string NSE_EXCHNAGE = "NSE_EXCHNAGE";
        internal const string OMS_TR_DISABLE = "OMS_TR_DISABLE";
        internal const string PUT = "PUT";
        internal const string SELL_MARKET = "SELL_MARKET";
        internal const string SPACE = "SPACE";
        internal const string STRIKEPRICE = "STRIKEPRICE";
        internal const string SYMBOL = "SYMBOL";
        internal const string SYMBOL_PRICE = "SYMBOL_PRICE";
        internal const string TOKENNO = "TOKENNO";
        internal const string TR_BUY = "TR_BUY";
        internal const string TR_SELL = "TR_SELL";
        internal const string TTTITLE = "TTTITLE";
        internal const string VALIDITYDATE = "VALIDITYDATE";
    }

    /// <summary>
    /// The default cell texts that the bulk order code reads; each key is valued by its name (as ControlConstants' keys are).
    /// </summary>
    internal static class UIStaticDefaultValue
    {
        internal const string Applicable = "Applicable";
        internal const string Cover = "Cover";
        internal const string GTDOrder = "GTDOrder";
        internal const string GTDOrderText = "GTDOrderText";
        internal const string NotApplicable = "NotApplicable";
        internal const string Unchecked = "Unchecked";
        internal const string Warning = "Warning";
    }
}
