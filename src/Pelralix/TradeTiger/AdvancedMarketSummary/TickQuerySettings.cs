using System;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The tick-query part of a DOCF setting: the period queried, the trades shown and the
    /// conditions built for it in the condition builder.
    /// </summary>
    [Serializable]
    public class TickQuerySettings
    {
        public int Duration { get; set; }

        public bool IsSinceOpen { get; set; }

        public bool IsCustomRange { get; set; }

        public DateTime FromTime { get; set; }

        public DateTime ToTime { get; set; }

        public bool ShowAllTrades { get; set; }

        public bool ShowBuyTrades { get; set; }

        public bool ShowSellTrades { get; set; }

        public ObservableCollection<ConditionName> CommingCondition { get; set; } = new ObservableCollection<ConditionName>();

        public string SelectedCondition { get; set; }
    }
}
