using System;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The zone's alert values that a chart alert on a target pattern reads and copies onto the
    /// alert (TradeTigerClient.SaveAlertToXML). They stay empty until set; the zone's top and
    /// bottom are its higher and lower price.
    /// </summary>
    public partial class ZoneRectangleNew
    {
        /// <summary>The higher price of the zone.</summary>
        public float ZoneTopRefIdJNew { get { return Math.Max(StartPrice, EndPrice); } }

        /// <summary>The lower price of the zone.</summary>
        public float ZoneBottumRefIdJNew { get { return Math.Min(StartPrice, EndPrice); } }

        [field: NonSerialized] public string boolArrowShowLeftRight { get; set; }
        [field: NonSerialized] public string DirectionJNew { get; set; }
        [field: NonSerialized] public string BrokenDateTimeJNew { get; set; }
        [field: NonSerialized] public bool IsUpperBreakJNew { get; set; }
        [field: NonSerialized] public bool IsLowerBreakJNew { get; set; }
        [field: NonSerialized] public string CancelCriteriaJNew { get; set; }
        [field: NonSerialized] public string Target1PriceJNew { get; set; }
        [field: NonSerialized] public string Target2PriceJNew { get; set; }
        [field: NonSerialized] public string TargetBreakPoint { get; set; }
        [field: NonSerialized] public string TargetBreakPointType { get; set; }
        [field: NonSerialized] public string TargetBreakPointCandle { get; set; }
        [field: NonSerialized] public string TargetBreakPointCandleTime { get; set; }
        [field: NonSerialized] public string StoplossBreakPoint { get; set; }
        [field: NonSerialized] public string StoplossBreakPointType { get; set; }
        [field: NonSerialized] public string StoplossBreakPointCandle { get; set; }
        [field: NonSerialized] public string StoplossBreakPointCandleTime { get; set; }
        [field: NonSerialized] public string TrailBreakPoint { get; set; }
        [field: NonSerialized] public string TrailBreakPointType { get; set; }
        [field: NonSerialized] public string TrailBreakPointCandle { get; set; }
        [field: NonSerialized] public string TrailBreakPointCandleTime { get; set; }
    }
}
