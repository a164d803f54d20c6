namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The keys of the portfolio requests' pairs (AddNewPortfolio, AddStocks, EditStocks, DelPortfolio,
    /// GetEquityMFSummary and the others); each key holds its own name.
    /// </summary>
    public static class SRIAppConstants
    {
        public const string S_CUSTOM_ID = "S_CUSTOM_ID";
        public const string S_Date = "S_Date";
        public const string S_Exchange_ID = "S_Exchange_ID";
        public const string S_PORTFOLIOName = "S_PORTFOLIOName";
        public const string S_PORTFOLIO_ID = "S_PORTFOLIO_ID";
        public const string S_Price = "S_Price";
        public const string S_Quantity = "S_Quantity";
        public const string S_SCRIP_ID = "S_SCRIP_ID";
        public const string S_TransactionId = "S_TransactionId";
        public const string S_Transaction_ID = "S_Transaction_ID";
        public const string S_Transaction_Price = "S_Transaction_Price";
        public const string S_Transaction_Type = "S_Transaction_Type";
    }
}
