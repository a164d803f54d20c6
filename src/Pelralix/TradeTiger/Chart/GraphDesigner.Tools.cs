using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Where a point of the pane lies in the chart's terms, for the drawing tools the mouse draws on it
    /// (GraphContainer.DrawTool): its bar (getVerticalIndex) and its price (getHorizonValue).
    /// </summary>
    public partial class GraphDesigner
    {
        /// <summary>The first bar the pane shows and how many bars it shows (SetClientArea).</summary>
        private int firstBar, barCount;

        /// <summary>
        /// Lays the pane over an area of the chart that shows count bars from the bar first: the area is its client
        /// area, its value scale runs from the lowest low to the highest high of those bars (the values getHorizonValue reads).
        /// </summary>
        public void SetClientArea(Rectangle area, List<GraphDataItem> bars, int first, int count)
        {
            ClientAreaLeft = area.Left;
            ClientAreaTop = area.Top;
            ClientAreaWidth = area.Width;
            ClientAreaHeight = area.Height;
            firstBar = first;
            barCount = count;
            List<GraphDataItem> shown = bars.Skip(first).Take(count).ToList();
            if (shown.Count > 0)
            {
                bottomValue = shown.Min(bar => bar.LPrice);
                topValue = shown.Max(bar => bar.HPrice);
            }
        }

        /// <summary>
        /// The bar at x: the pane's bars share its client width evenly, left to right; a point left of the first or
        /// right of the last gives that bar.
        /// </summary>
        public int getVerticalIndex(int x)
        {
            if (barCount <= 0 || ClientAreaWidth <= 0)
            {
                return firstBar;
            }
            int index = (int)Math.Floor((x - ClientAreaLeft) * barCount / ClientAreaWidth);
            return firstBar + Math.Max(0, Math.Min(barCount - 1, index));
        }
    }
}
