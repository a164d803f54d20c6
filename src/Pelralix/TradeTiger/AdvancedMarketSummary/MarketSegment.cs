using System;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// One node of the market-segment tree of the result filter; a child names its parent by
    /// description.
    /// </summary>
    [Serializable]
    public class MarketSegment
    {
        public string Description { get; set; }

        public string ParentDescription { get; set; }

        public bool IsSelected { get; set; }

        public bool IsExpanded { get; set; }

        public ObservableCollection<MarketSegment> Children { get; set; }
    }
}
