using System;

namespace Pelralix.TradeTiger.StrategyRepository.Models
{
    /// <summary>
    /// A scrip that performed best under a strategy (one row of a product's BestStrategyScrips).
    /// </summary>
    [Serializable]
    public class BestStrategyScrip
    {
        public int StrategyID { get; set; }
    }
}
