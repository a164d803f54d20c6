using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The running number of the TradeHunter level zones this chart has drawn; a zone without a TH time code
        /// is labelled "IP(" with it (GetToolForZone), which moves it on.
        /// </summary>
        public int TradeHunteToolNo { get; set; }

        /// <summary>
        /// The index ("port") of the chart's bar of that date (yyyyMMdd) and time: the bar at that time, else the
        /// date's first bar when the time is empty or no bar has it; -1 when the chart holds no bar of that date.
        /// </summary>
        public int GetPortFromList(int date, string time)
        {
            int port = string.IsNullOrEmpty(time) ? -1 : ChartBaseData.FindIndex(bar => bar.Date == date && bar.Time == time);
            return port >= 0 ? port : ChartBaseData.FindIndex(bar => bar.Date == date);
        }

        /// <summary>
        /// The close of the chart's bar at that index ("port"); 0 where the index holds no bar.
        /// </summary>
        public float GetPriceUnit(int port)
        {
            return port >= 0 && port < ChartBaseData.Count ? ChartBaseData[port].Close : 0;
        }

        /// <summary>
        /// The number of TradeHunter level zones (THZoneRectangle) among the chart's tools; the next one is
        /// named "Zone" with this count plus one.
        /// </summary>
        public int GetZoneCount()
        {
            return CountZones(Global.Constants.ToolType.THZoneRectangle.ToString());
        }

        /// <summary>
        /// The number of TradeHunter indicative zones (THIndicativeZoneRectangle) among the chart's tools; the
        /// next one is named "IndicativeZone" with this count plus one.
        /// </summary>
        public int GetIndicativeZoneCount()
        {
            return CountZones(Global.Constants.ToolType.THIndicativeZoneRectangle.ToString());
        }

        /// <summary>The chart's zone tools (oToolHolder) of that zone type.</summary>
        private int CountZones(string zoneType)
        {
            return oToolHolder == null ? 0 : oToolHolder.OfType<ZoneRectangleNew>().Count(zone => zone.ZoneType == zoneType);
        }
    }
}
