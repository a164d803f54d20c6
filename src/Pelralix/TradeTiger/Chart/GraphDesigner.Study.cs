using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Members the chart's study insertion (GraphContainer.InsertSubGraph) sets on a study's pane:
    /// the average's mode, the trending open interest bars' colours and the study line's colour, and its repaint.
    /// </summary>
    public partial class GraphDesigner
    {
        /// <summary>The mode of an average study (its key without the average's prefix).</summary>
        public string avgMode;

        /// <summary>The rising bars of the trending open interest (total call OI).</summary>
        public void SetBarUpColor(Pen pen) { this.TotalCallOIColor = pen; }

        /// <summary>The falling bars of the trending open interest (total put OI).</summary>
        public void SetBarDownColor(Pen pen) { this.TotalPutOIColor = pen; }

        /// <summary>The difference line of the trending open interest.</summary>
        public void SetBarUpSideColor(Pen pen) { this.DiffColor = pen; }

        /// <summary>The VWAP line of the trending open interest.</summary>
        public void SetBarDownSideColor(Pen pen) { this.VWapColor = pen; }

        /// <summary>The study's own line (the pen the designer is made with as its third colour).</summary>
        public void SetMainGraphColor(Pen pen) { this.AdxPen = pen; }

        /// <summary>The pane is drawn again: its chart repaints the pane's area.</summary>
        public void Refresh()
        {
            if (this.parent != null)
            {
                this.parent.Invalidate(this.RecClientArea);
            }
        }
    }
}
