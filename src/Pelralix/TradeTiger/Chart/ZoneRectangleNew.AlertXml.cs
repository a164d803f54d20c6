using System;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The zone's alert values that a chart alert on a target pattern reads and copies onto the
    /// alert (TradeTigerClient.SaveAlertToXML). They stay empty until set and are not kept with the
    /// layout; the zone's top and bottom are its higher and lower price.
    /// </summary>
    public partial class ZoneRectangleNew
    {
        /// <summary>The higher price of the zone.</summary>
        public float ZoneTopRefIdJNew { get { return Math.Max(StartPrice, EndPrice); } }

        /// <summary>The lower price of the zone.</summary>
        public float ZoneBottumRefIdJNew { get { return Math.Min(StartPrice, EndPrice); } }

        /// <summary>The side the zone's break arrow shows on, which the alert's details string carries (left when null).</summary>
        [field: NonSerialized] public string boolArrowShowLeftRight { get; set; }
        /// <summary>The direction of the zone's break, written into the alert's details string.</summary>
        [field: NonSerialized] public string DirectionJNew { get; set; }
        /// <summary>The date and time the zone was broken, written into the alert's details string.</summary>
        [field: NonSerialized] public string BrokenDateTimeJNew { get; set; }
        /// <summary>Whether the alert is on a break of the zone's top.</summary>
        [field: NonSerialized] public bool IsUpperBreakJNew { get; set; }
        /// <summary>Whether the alert is on a break of the zone's bottom.</summary>
        [field: NonSerialized] public bool IsLowerBreakJNew { get; set; }
        /// <summary>The cancel criterion of the zone's alert, copied onto the alert.</summary>
        [field: NonSerialized] public string CancelCriteriaJNew { get; set; }
        /// <summary>The target price of a first pattern zone, copied onto the alert as its target price.</summary>
        [field: NonSerialized] public string Target1PriceJNew { get; set; }
        /// <summary>The target price of a second pattern zone, copied onto the alert as its target price.</summary>
        [field: NonSerialized] public string Target2PriceJNew { get; set; }
        /// <summary>The target break point price of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TargetBreakPoint { get; set; }
        /// <summary>The target break point type of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TargetBreakPointType { get; set; }
        /// <summary>The target break point candle of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TargetBreakPointCandle { get; set; }
        /// <summary>The target break point candle time of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TargetBreakPointCandleTime { get; set; }
        /// <summary>The stop-loss break point price of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string StoplossBreakPoint { get; set; }
        /// <summary>The stop-loss break point type of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string StoplossBreakPointType { get; set; }
        /// <summary>The stop-loss break point candle of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string StoplossBreakPointCandle { get; set; }
        /// <summary>The stop-loss break point candle time of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string StoplossBreakPointCandleTime { get; set; }
        /// <summary>The trailing break point price of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TrailBreakPoint { get; set; }
        /// <summary>The trailing break point type of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TrailBreakPointType { get; set; }
        /// <summary>The trailing break point candle of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TrailBreakPointCandle { get; set; }
        /// <summary>The trailing break point candle time of the zone, copied onto the alert.</summary>
        [field: NonSerialized] public string TrailBreakPointCandleTime { get; set; }
    }
}
