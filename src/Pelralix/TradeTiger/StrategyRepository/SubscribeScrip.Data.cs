/*
 * Plain serializable record of a scrip subscription's settings, with every property freely
 * readable and writable.
 */
using System;

namespace Pelralix.TradeTiger.StrategyRepository
{
    [Serializable]
    public class SubscribeScrip
    {
        /// <summary>
        /// Leaves numbers at zero, Scrips null and IsActive false.
        /// </summary>
        public SubscribeScrip()
        {
        }

        public int Version { get; set; }
        public int ExchangeID { get; set; }
        public string Scrips { get; set; }
        public bool IsActive { get; set; }
        public int SubscriptionMethod { get; set; }
    }
}
