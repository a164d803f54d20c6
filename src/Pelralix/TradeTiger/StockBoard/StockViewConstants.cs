namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The names StockViewCoreData reports its exceptions under (GeneralEvents.RaiseExceptionEvent's first
    /// argument). Each holds its own name.
    /// </summary>
    public static partial class StockViewConstants
    {
        public const string IssueFrom_StockViewCoreData_GetMarketView = "IssueFrom_StockViewCoreData_GetMarketView";
        public const string IssueFrom_StockViewCoreData_GetCMP = "IssueFrom_StockViewCoreData_GetCMP";
    }
}
