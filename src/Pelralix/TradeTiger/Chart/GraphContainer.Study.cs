using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Members the chart's study insertion (GraphContainer.InsertSubGraph) and the study window's add button read:
    /// the base line of a pane, the chart's settings for its exchange, the panes' layout and the key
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
        /// position, each in proportion to its share; a study drawn on another pane (its host) takes that pane's area,
        /// its caption below the host's (the top pane's captions below the chart's scrip). Each pane's client area shows the chart's shown bars (SetClientArea).
        /// </summary>
        private void UpdateLayout()
        {
            GraphDesigner[] panes = this.graphInstContainer.Values.Where(p => p.IsVisible && Host(p) == null).OrderBy(p => p.Position).ToArray();
            int total = panes.Sum(p => Math.Max(1, p.Proportion));
            int top = 0;
            foreach (GraphDesigner pane in panes)
            {
                int height = this.Height * Math.Max(1, pane.Proportion) / Math.Max(1, total);
                this.SetPaneArea(pane, new Rectangle(0, top, this.Width, height), top == 0 ? 1 : 0);
                top += height;
            }
            foreach (GraphDesigner host in panes)
            {
                int row = host.RecClientArea.Top == 0 ? 2 : 1;
                foreach (GraphDesigner pane in this.graphInstContainer.Values.Where(p => Host(p) == host))
                {
                    this.SetPaneArea(pane, host.RecClientArea, row++);
                }
            }
        }

        /// <summary>A pane takes an area of the chart with the shown bars, its caption at the row given.</summary>
        private void SetPaneArea(GraphDesigner pane, Rectangle area, int captionRow)
        {
            pane.RecClientArea = area;
            pane.SetClientArea(area, this.ChartBaseData, this.graphData.StartRecord, this.graphData.GraphPoints - this.graphData.StartRecord);
            pane.PlaceCaption(captionRow);
        }

        /// <summary>The pane a study is drawn on (its host), or null for a pane of its own.</summary>
        internal GraphDesigner Host(GraphDesigner pane)
        {
            GraphDesigner host;
            return !string.IsNullOrEmpty(pane.HOSTGRAPHNAME) && pane.HOSTGRAPHNAME != pane.Name
                && this.graphInstContainer.TryGetValue(pane.HOSTGRAPHNAME, out host) ? host : null;
        }

        /// <summary>The panes are laid out again once a study was hidden, and the chart drawn again.</summary>
        private void UpdateStudyLayout()
        {
            this.UpdateLayout();
            this.Invalidate();
        }
    }
}
