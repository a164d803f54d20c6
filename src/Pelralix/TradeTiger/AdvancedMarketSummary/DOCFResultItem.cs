/*
 * Mutable data record for one result row: scrip code, exchange, scrip and condition names, action
 * price, value, LTQ, difference and time. It has no logic of its own.
 */
using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class DOCFResultItem
    {
        public int ScripCode { get; set; }

        public string Exchange { get; set; }

        public string ScripName { get; set; }

        public string ConditionName { get; set; }

        public float ActionPrice { get; set; }

        public float Value { get; set; }

        public long LTQ { get; set; }

        public float Difference { get; set; }

        public DateTime Time { get; set; }
    }
}
