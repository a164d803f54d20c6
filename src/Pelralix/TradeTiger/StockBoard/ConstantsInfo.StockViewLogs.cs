namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The log lines the data holder's feed steps (StockViewCoreData.AddStockViewData, RemoveCoreScrips and others)
    /// write (GeneralEvents OnLog/OnLogException). Each holds its own name, as Constants' keys do.
    /// </summary>
    public static partial class ConstantsInfo
    {
        public const string NEW_STOCK_VIEW_UPDATED = "NEW_STOCK_VIEW_UPDATED";
        public const string FUNDAMENTAL_VIEW_DATA_ERROR = "FUNDAMENTAL_VIEW_DATA_ERROR";
        public const string DELETE_TODAYS_CUE = "DELETE_TODAYS_CUE";
        public const string REMOVE_UNSUBSCRIPTION_SCRIPS = "REMOVE_UNSUBSCRIPTION_SCRIPS";
        public const string LOAD_TODAYS_CUE = "LOAD_TODAYS_CUE";
        public const string IS_DATA_LOG = "IS_DATA_LOG";
        public const string REMOVE_CORE_SCRIPS = "REMOVE_CORE_SCRIPS";
    }
}
