using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>
        /// Sends the alerts of the held tools to the chart's save-alert event (the client saves them,
        /// TradeTigerClient.SaveAlertToXML), one tool at a time with the chart's scrip; a tool with no
        /// alert sends nothing.
        /// </summary>
        public void sendToolAlert(GraphContainer graph)
        {
            foreach (ITool tool in this.ToList())
            {
                ITradeAlertNew alertTool = tool as ITradeAlertNew;
                if (alertTool != null && alertTool.Alerts != null)
                {
                    graph.RaiseOnSetAlertFromGraph(graph, alertTool.Alerts.ToList(), tool, graph.GraphKey);
                }
            }
        }
    }
}
