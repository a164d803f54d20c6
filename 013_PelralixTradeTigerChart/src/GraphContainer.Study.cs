using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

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
        /// position, each in proportion to its share; a study drawn on another pane (its host) takes that pane's area.
        /// </summary>
        private void UpdateLayout()
        {
            GraphDesigner[] panes = this.graphInstContainer.Values.Where(p => p.IsVisible && Host(p) == null).OrderBy(p => p.Position).ToArray();
            int total = panes.Sum(p => Math.Max(1, p.Proportion));
            int top = 0;
            foreach (GraphDesigner pane in panes)
            {
                int height = this.Height * Math.Max(1, pane.Proportion) / Math.Max(1, total);
                pane.RecClientArea = new Rectangle(0, top, this.Width, height);
                top += height;
            }
            foreach (GraphDesigner pane in this.graphInstContainer.Values)
            {
                GraphDesigner host = Host(pane);
                if (host != null)
                {
                    pane.RecClientArea = host.RecClientArea;
                }
            }
        }

        /// <summary>The pane a study is drawn on (its host), or null for a pane of its own.</summary>
        private GraphDesigner Host(GraphDesigner pane)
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

        /// <summary>
        /// Draws the chart's panes over its bars: each pane of its own in its band, the price pane as the line of the
        /// bars' closes, the volume pane as that of their quantities and a study as the line of its results, a study
        /// drawn on another pane on that pane's scale.
        /// </summary>
        private void DrawPanes(Graphics graphics)
        {
            List<GraphDataItem> bars = this.ChartBaseData;
            if (bars.Count < 2)
            {
                return;
            }
            this.UpdateLayout();
            foreach (GraphDesigner pane in this.graphInstContainer.Values.Where(p => p.IsVisible && Host(p) == null))
            {
                IStudy study = pane.Param as IStudy;
                bool volume = pane.GraphType == WinFormChartConstant.GraphType.Volume;
                List<PointF> line = study != null ? Results(study)
                    : bars.Select((bar, index) => new PointF(index, volume ? bar.Quantity : bar.Close)).ToList();
                if (line.Count < 2)
                {
                    continue;
                }
                float low = line.Min(point => point.Y), high = line.Max(point => point.Y);
                if (study == null && !volume)
                {
                    low = bars.Min(bar => bar.Low);
                    high = bars.Max(bar => bar.High);
                }
                DrawLine(graphics, pane.RecClientArea, line, bars.Count, low, high, pane.GreenPen ?? Pens.LightGreen);
                foreach (GraphDesigner overlay in this.graphInstContainer.Values.Where(p => p.IsVisible && Host(p) == pane && p.Param is IStudy))
                {
                    DrawLine(graphics, pane.RecClientArea, Results((IStudy)overlay.Param), bars.Count, low, high, overlay.AdxPen ?? overlay.GreenPen ?? Pens.Yellow);
                }
            }
        }

        /// <summary>A study's results as points: the bar (its index counts the bars from one) and the value.</summary>
        private static List<PointF> Results(IStudy study)
        {
            List<ResultData> results;
            return study.ResultData.TryGetValue(study.StudyKey, out results)
                ? results.Where(result => !float.IsNaN(result.Result)).Select(result => new PointF(result.Index - 1, result.Result)).ToList()
                : new List<PointF>();
        }

        /// <summary>A line of points in an area: bars across its width, the values from low to high up its height.</summary>
        private static void DrawLine(Graphics graphics, Rectangle area, List<PointF> line, int barCount, float low, float high, Pen pen)
        {
            if (line.Count < 2 || area.Height <= 0)
            {
                return;
            }
            float span = high > low ? high - low : 1f;
            PointF[] points = line.Select(point => new PointF(
                area.Left + point.X * (area.Width - 1) / Math.Max(1, barCount - 1),
                area.Bottom - 1 - (point.Y - low) * (area.Height - 1) / span)).ToArray();
            graphics.DrawLines(pen, points);
        }
    }
}
