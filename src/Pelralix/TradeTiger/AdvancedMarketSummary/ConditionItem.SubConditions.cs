using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class ConditionItem
    {
        /// <summary>
        /// The sub-condition number of the item, matched against a request's SubConditionID when that is not zero.
        /// </summary>
        public int SubID { get; set; }

        /// <summary>The counts the condition offers (each a choice of rows a page); null when it offers none.</summary>
        public List<string> CountValues { get; set; }

        /// <summary>The preset sub-conditions of the condition, whose 1-based position the request sends.</summary>
        public List<string> SubConditions { get; set; } = new List<string>();
    }
}
