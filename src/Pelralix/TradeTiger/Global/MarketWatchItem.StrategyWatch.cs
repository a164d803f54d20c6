namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The research call a scrip added from the strategy watch came from: the call's scrip code, its strategy and
        /// its unique research ID, as UCStrategyWatch.AddScrip sets them.
        /// </summary>
        public string EntityCode { get; set; }
        public string StrategyID { get; set; }
        public string UniqueResearchID { get; set; }
    }
}
