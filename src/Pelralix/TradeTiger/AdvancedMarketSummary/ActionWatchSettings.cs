using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The action-watch part of a DOCF setting: which actions are shown.
    /// </summary>
    [Serializable]
    public class ActionWatchSettings
    {
        public bool ShowBuyAction { get; set; }

        public bool ShowSellAction { get; set; }
    }
}
