using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// The pen of a bar's high. The chart draws a whole bar (high, low, open and close) in the one pen of its
        /// direction, so the up pen (GreenPen) stands for it; the down pen is saved beside it as the graph's DownColor.
        /// </summary>
        public Pen Pencil_Color_High { get { return GreenPen; } }

        /// <summary>The pen of a bar's close: the up pen, as for Pencil_Color_High.</summary>
        public Pen Pencil_Color_Close { get { return GreenPen; } }

        /// <summary>The pen of a bar's open: the up pen, as for Pencil_Color_High.</summary>
        public Pen Pencil_Color_Open { get { return GreenPen; } }

        /// <summary>The pen of a bar's low: the up pen, as for Pencil_Color_High.</summary>
        public Pen Pencil_Color_Low { get { return GreenPen; } }
    }

    /// <summary>
    /// Reads the colour of a graph's pen, as the chart's template save takes the OHLC colours.
    /// </summary>
    internal static class PenColorExtensions
    {
        /// <summary>The pen's colour.</summary>
        public static Color GetColor(this Pen pen)
        {
            return pen.Color;
        }
    }
}
