namespace Pelralix.TradeTiger.Chart
{
    public partial class TTTrendLineNew
    {
        /// <summary>
        /// The break value of the line that a chart alert's details string carries first after
        /// the type code (TradeTigerClient.SaveAlertToXML); 0 until set.
        /// </summary>
        [field: System.NonSerialized]
        public int ZigzegCategoryJNew { get; set; }

        /// <summary>
        /// Whether the line's first point is active for the alert, written as the break
        /// candle flag of the alert's details string (TradeTigerClient.SaveAlertToXML).
        /// </summary>
        [field: System.NonSerialized]
        public bool IsPointAActiveJNew { get; set; }

        /// <summary>
        /// Whether the line's second point is active for the alert, written as the break
        /// condition flag of the alert's details string (TradeTigerClient.SaveAlertToXML).
        /// </summary>
        [field: System.NonSerialized]
        public bool IsPointBActiveJNew { get; set; }

        /// <summary>
        /// Whether the line is a retracement ray, which a chart alert stores as a trend line
        /// (TradeTigerClient.SaveAlertToXML); otherwise it is stored as a TT line.
        /// </summary>
        [field: System.NonSerialized]
        public bool IsRayLineReTracementJNew { get; set; }
    }
}
