namespace Pelralix.TradeTiger.Chart
{
    public partial class ZoneRectangleNew
    {
        /// <summary>
        /// The price (Y value) of the zone's stop-loss level, which the chart settings' position
        /// check compares with the entry line (ChartSettingsNew.ValidateEntryStopTargetPosition).
        /// </summary>
        public float SLY { get; set; }
    }
}
