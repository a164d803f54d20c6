namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The column names (_str_col…) of the admin report's order rows; each holds its own name.
    /// </summary>
    public static class MCon
    {
        public const string _str_colAdvanceOrderNo = "_str_colAdvanceOrderNo";
        public const string _str_colAvailableQuantityExpression = "_str_colAvailableQuantityExpression";
        public const string _str_colClientCode = "_str_colClientCode";
        public const string _str_colClientId = "_str_colClientId";
        public const string _str_colCompositeInstrumentToken = "_str_colCompositeInstrumentToken";
        public const string _str_colCpName = "_str_colCpName";
        public const string _str_colExchange = "_str_colExchange";
        public const string _str_colExchangeOrderNo = "_str_colExchangeOrderNo";
        public const string _str_colFnoProductType = "_str_colFnoProductType";
        public const string _str_colLots = "_str_colLots";
        public const string _str_colOrderNo = "_str_colOrderNo";
        public const string _str_colOrderSource = "_str_colOrderSource";
        public const string _str_colProduct = "_str_colProduct";
        public const string _str_colProductType = "_str_colProductType";
        public const string _str_colQuantity = "_str_colQuantity";
        public const string _str_colScripCode = "_str_colScripCode";
    }
}
