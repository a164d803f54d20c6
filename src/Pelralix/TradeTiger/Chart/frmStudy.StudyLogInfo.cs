using System;
using System.Text;
using System.Windows.Forms;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        public void StudyLogInfo()
        {
            StringBuilder stbLogInfo = new StringBuilder();
            // Visits every graph on the parent chart; an empty container leaves the builder empty
            // and nothing is logged.
            foreach (GraphDesigner graph in this.graphContainer.graphInstContainer.Values)
            {
                // Graphs for the same asset as the "Instrument" graph are skipped, so only graphs
                // on another asset are listed. GetGraph("Instrument") is looked up again on each
                // pass.
                if (graph.AssetName != this.graphContainer.GetGraph("Instrument").AssetName)
                {
                    // Graphs named "Indicator" are never logged.
                    if (graph.Name != "Indicator")
                    {
                        stbLogInfo.Append(graph.Name);
                        // Every name is followed by ", ", so the text always ends in a separator;
                        // e.g. two graphs A and B give "A, B, ".
                        stbLogInfo.Append(", ");
                    }
                }
            }
            // Logs only when at least one name was collected, so a chart with nothing to report
            // writes no entry.
            if (stbLogInfo.ToString().Trim().Length > 0)
            {
                // The list is glued to "STUDIES" with no space or separator, e.g. "STUDIESA, B, ".
                GeneralEvents.Reference.Log(
                                    null, "STUDIES" + stbLogInfo.ToString());
            }
        }
    }
}
