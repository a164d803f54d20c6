namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The other names StockViewCoreData.6 reports its exceptions under, and the log line it writes once its
    /// cached data is read back (StockViewCoreDataDeserialized). No file gives their texts, so each holds its
    /// own name, as the names in StockViewConstants.cs do.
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
