namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The other names StockViewCoreData's cache steps (DeserializeStockViewData and its neighbours) report their
    /// exceptions under, and the log line written once the cached data is read back (StockViewCoreDataDeserialized).
    /// Each holds its own name, as StockViewConstants' other names do.
    /// </summary>
    public static partial class StockViewConstants
    {
        public const string IssueFrom_StockViewCoreData_CheckScripName = "IssueFrom_StockViewCoreData_CheckScripName";
        public const string IssueFrom_StockViewCoreData_DeserializeStockViewData = "IssueFrom_StockViewCoreData_DeserializeStockViewData";
        public const string IssueFrom_StockViewCoreData_GetChartData = "IssueFrom_StockViewCoreData_GetChartData";
        public const string IssueFrom_StockViewCoreData_GetIndexMaxVersion = "IssueFrom_StockViewCoreData_GetIndexMaxVersion";
        public const string IssueFrom_StockViewCoreData_GetIndexScrips = "IssueFrom_StockViewCoreData_GetIndexScrips";
        public const string IssueFrom_StockViewCoreData_GetIndexView = "IssueFrom_StockViewCoreData_GetIndexView";
        public const string IssueFrom_StockViewCoreData_GetIndexViewsForIndexes = "IssueFrom_StockViewCoreData_GetIndexViewsForIndexes";
        public const string IssueFrom_StockViewCoreData_GetMaxVersion = "IssueFrom_StockViewCoreData_GetMaxVersion";
        public const string IssueFrom_StockViewCoreData_GetNewsViewMaxVersion = "IssueFrom_StockViewCoreData_GetNewsViewMaxVersion";
        public const string IssueFrom_StockViewCoreData_GetScripCodeFromScripName = "IssueFrom_StockViewCoreData_GetScripCodeFromScripName";
        public const string IssueFrom_StockViewCoreData_GetScripDetailsMaxVersion = "IssueFrom_StockViewCoreData_GetScripDetailsMaxVersion";
        public const string IssueFrom_StockViewCoreData_GetScripNameFromScripCode = "IssueFrom_StockViewCoreData_GetScripNameFromScripCode";
        public const string IssueFrom_StockViewCoreData_GetStockViewMaxVersion = "IssueFrom_StockViewCoreData_GetStockViewMaxVersion";
        public const string IssueFrom_StockViewCoreData_GetStockViewVersion = "IssueFrom_StockViewCoreData_GetStockViewVersion";
        public const string IssueFrom_StockViewCoreData_GetTechnicalVersion = "IssueFrom_StockViewCoreData_GetTechnicalVersion";
        public const string IssueFrom_StockViewCoreData_GetTechnicalView = "IssueFrom_StockViewCoreData_GetTechnicalView";
        public const string IssueFrom_StockViewCoreData_SerializeStockViewData = "IssueFrom_StockViewCoreData_SerializeStockViewData";
        public const string StockViewCoreDataDeserialized = "StockViewCoreDataDeserialized";
    }
}
