namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The scheme a strategy call's category belongs to: StrategyPopup.CanOpenPopCall maps
        /// POSSIBLEENTRY and TREND to Dynamic, PROFITSNAPSHOT and SL_MOVE to DynamicSL, the stop-loss
        /// snapshot and target categories to StopLoss, RECOMMEND_ENTRY and PROFIT to RecommendedEntry.
        /// </summary>
        public enum Scheme
        {
            Dynamic,
            DynamicSL,
            StopLoss,
            RecommendedEntry
        }
    }
}
