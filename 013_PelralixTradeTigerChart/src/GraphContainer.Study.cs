using System;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Members the chart's study insertion (GraphContainer.86, InsertSubGraph) and the study window's add button read
    /// and no file holds: the base line of a pane, the chart's settings for its exchange, the panes' layout and the key
    /// of the price-relative study's compared scrip.
    /// </summary>
    public partial class GraphContainer
    {
        private GraphKey prGraphKey;

        /// <summary>The compared scrip of the chart's price-relative study (on the chart's exchange until one is chosen).</summary>
        public GraphKey PRGraphKey
        {
            get
            {
                if (this.prGraphKey == null)
                {
                    this.prGraphKey = new GraphKey();
                    this.prGraphKey.Exchange = this.GraphKey.Exchange;
                    this.prGraphKey.ScripCode = ComparativeInputPR;
                }
                return this.prGraphKey;
            }
        }

        /// <summary>A horizontal line across the pane of the study (its base line), drawn with the pen given.</summary>
        private void AddHorizanalLine(int row, string graphName, Pen pen)
        {
            if (this.graphInstContainer.ContainsKey(graphName))
            {
                this.graphInstContainer[graphName].BasePen = pen;
            }
        }

        /// <summary>The chart's settings for its exchange: prices of a currency exchange (NX, CD) take the currency format.</summary>
        private void config(string exchange)
        {
            this.iscurrency = exchange == Constants.NXText || exchange == Constants.CD;
        }

        /// <summary>
        /// Lays the panes out: the visible panes of their own take the chart's height in bands, top to bottom by their
        /// position, each in proportion to its share; a study drawn on another pane takes that pane's area.
        /// </summary>
        private void UpdateLayout()
        {
            GraphDesigner[] panes = this.graphInstContainer.Values.Where(p => p.IsSelfGraph && p.IsVisible).OrderBy(p => p.Position).ToArray();
            int total = panes.Sum(p => Math.Max(1, p.Proportion));
            int top = 0;
            foreach (GraphDesigner pane in panes)
            {
                int height = this.Height * Math.Max(1, pane.Proportion) / Math.Max(1, total);
                pane.RecClientArea = new Rectangle(0, top, this.Width, height);
                top += height;
            }
            foreach (GraphDesigner pane in this.graphInstContainer.Values.Where(p => !p.IsSelfGraph))
            {
                GraphDesigner host;
                if (pane.HOSTGRAPHNAME != null && this.graphInstContainer.TryGetValue(pane.HOSTGRAPHNAME, out host))
                {
                    pane.RecClientArea = host.RecClientArea;
                }
            }
        }

        /// <summary>The panes are laid out again once a study was hidden, and the chart drawn again.</summary>
        private void UpdateStudyLayout()
        {
            this.UpdateLayout();
            this.Invalidate();
        }
    }
}
