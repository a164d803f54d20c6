using System.Drawing;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The scrip's name as the chart shows it (its key's ScripName); mnuGraph_SaveChart_Click builds the
        /// suggested file name from it.
        /// </summary>
        public string GetScripDisplayName()
        {
            return this.GraphKey.ScripName;
        }

        /// <summary>
        /// True when the chart shows intraday data (its interval type is INTRADAY, as SetGraphInterval leaves it).
        /// </summary>
        public bool IsIntradayChart()
        {
            return this.GraphIntervalType == WinFormChartConstant.GraphIntervalType.INTRADAY;
        }

        /// <summary>
        /// The key a saved graph object is stored under: exchange + scrip code of the graph's chart, as the saved
        /// settings of mnuGraph_SaveChart_Click are keyed.
        /// </summary>
        public string BuildSavedGraphKey(GraphKey key)
        {
            return key.Exchange + key.ScripCode;
        }

        /// <summary>
        /// Saves the chart's picture to the file chosen in the Save Chart dialog (a file of another type than the
        /// native one).
        /// </summary>
        public void SaveChartImage(SaveFileDialog dialog)
        {
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
            {
                this.DrawToBitmap(bitmap, this.ClientRectangle);
                bitmap.Save(dialog.FileName);
            }
        }

        /// <summary>
        /// The graph that the named graph is drawn on (its HOSTGRAPHNAME); empty when the chart holds no such graph.
        /// mnuGraph_SaveTemplate_Click stores it with each graph object.
        /// </summary>
        public string GetGraphWPFBrokenChart(string name)
        {
            GraphDesigner graphDesigner;
            return this.graphInstContainer.TryGetValue(name, out graphDesigner) ? graphDesigner.HOSTGRAPHNAME : string.Empty;
        }

        /// <summary>
        /// The kind of data the chart shows (its CurrentGraphInfo); GRM.GetGraphType reads it.
        /// </summary>
        public ChartGraphInfo GetChartGraphInfo()
        {
            return this.CurrentGraphInfo;
        }

        /// <summary>
        /// The scrip the chart is drawn for (its key); the Save Template activity record takes exchange and name from it,
        /// as mnuGraph_SaveChart_Click's record takes them from GraphKey.
        /// </summary>
        public GraphKey GetChartBaseScriptInfo()
        {
            return this.GraphKey;
        }

        /// <summary>
        /// The scrip name of the given key, for the activity record.
        /// </summary>
        public string GetChartScriptInfo(GraphKey key)
        {
            return key.ScripName;
        }
    }
}
