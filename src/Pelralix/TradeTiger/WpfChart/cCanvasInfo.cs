using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// One chart panel: the canvas a chart draws on, the value range of its price axis and the
    /// colours and visibility of its axes and labels.
    /// </summary>
    public partial class cCanvasInfo
    {
        public cCanvasInfo()
        {
            studyColor = new List<Brush>();
        }

        public Canvas ChartCanvas { get; set; }
        public Ellipse ellipse { get; set; }
        public Ellipse elps { get; set; }
        public bool isLog { get; set; }
        /// <summary>
        /// One stroke per study line, read by the line's position.
        /// </summary>
        public List<Brush> studyColor { get; set; }

        /// <summary>
        /// The lowest and highest value of the price axis.
        /// </summary>
        public double CanvasLeftWidthStartPos { get; set; }
        public double CanvasLeftEndPos { get; set; }

        public bool LeftMarginVisible { get; set; }
        public bool RightMarginVisible { get; set; }
        public Visibility CanvasLeftLabelViewability { get; set; }
        public Visibility CanvasRightLabelViewability { get; set; }

        public Brush BgColor { get; set; }
        public Brush FgColor { get; set; }
        public Brush GridColor { get; set; }
        public Brush LabelsColor { get; set; }
        public Brush LabelsBgColor { get; set; }
        public Brush XaxisColor { get; set; }
        public Brush YAxisLineStrokeColor { get; set; }

        /// <summary>
        /// The bottom of the chart canvas in the coordinates of its margin canvases, which start
        /// topHeight above it; label positions are measured upward from here.
        /// </summary>
        public double GetCanvasDrawingLocation(double topHeight)
        {
            return topHeight + ChartCanvas.ActualHeight;
        }
    }
}
