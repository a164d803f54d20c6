using System;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// A strategy the user subscribed to for a scrip, as the chart and the repository list it.
    /// </summary>
    [Serializable]
    public class SubscribedStrategy
    {
        public SubscribedStrategy(int strategyId, string strategyName)
        {
            StrategyId = strategyId;
            StrategyName = strategyName;
        }

        public int StrategyId { get; set; }
        public string StrategyName { get; set; }

        /// <summary>
        /// Display mode on the chart; 0 means not set.
        /// </summary>
        public int Mode { get; set; }
    }
}
