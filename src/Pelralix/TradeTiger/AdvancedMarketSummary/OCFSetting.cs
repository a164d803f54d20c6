using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The one-click-filter part of a DOCF setting: the lists shown and their thresholds.
    /// </summary>
    [Serializable]
    public class OCFSetting
    {
        public bool ShowFiftyTwoWeekHigh { get; set; }
        public bool ShowFiftyTwoWeekLow { get; set; }
        public bool ShowVolumeGainers { get; set; }
        public bool ShowVolumeLosers { get; set; }
        public bool ShowOIGainers { get; set; }
        public bool ShowOILosers { get; set; }
        public bool ShowPriceGainers { get; set; }
        public bool ShowPriceLosers { get; set; }
        public bool ShowPremium { get; set; }
        public bool ShowDiscount { get; set; }
        public bool ShowHighBreakout { get; set; }
        public bool ShowLowBreakout { get; set; }
        public bool ShowGapOpening { get; set; }
        public bool ShowDeliveryGainers { get; set; }
        public bool ShowDeliveryLosers { get; set; }
        public bool ShowUpperCircuit { get; set; }
        public bool ShowLowerCircuit { get; set; }
        public float MinOIChangePercent { get; set; }
        public float MinOIValue { get; set; }
        public float MinPremiumPercent { get; set; }
        public float MinDiscountPercent { get; set; }
        public float MinPriceChangePercent { get; set; }
        public float MinVolumeChangePercent { get; set; }
    }
}
