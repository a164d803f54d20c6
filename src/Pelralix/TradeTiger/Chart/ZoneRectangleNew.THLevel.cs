using System.Collections.Generic;

namespace Pelralix.TradeTiger.Chart
{
    public partial class ZoneRectangleNew
    {
        /// <summary>
        /// The names of the tools linked with this zone; a TradeHunter level zone lists itself (GraphContainer.GetToolForZone).
        /// </summary>
        public List<string> LinkedToolIds { get; set; }

        /// <summary>
        /// Who gave the zone: the description of Global.Source (Pelralix for a TradeHunter level zone).
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// The keys of the alerts the zone stands for: the chart's scrip code and the zone's own name, each once.
        /// </summary>
        public List<string> AlertIDsList { get; set; } = new List<string>();
    }
}
