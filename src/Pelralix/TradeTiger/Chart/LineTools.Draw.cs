using System.Collections.Generic;
using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The trend line the mouse draws on a pane of the chart (GraphContainer.DrawTool): pressed at one point and
    /// released at another, which are the tool's points; their bars and prices on the pane are its start and end.
    /// A line of no length (the same bar and price at both ends) is not made (null), as the chart's tool maker
    /// (ChartModel.CreateTools) makes none.
    /// </summary>
    public partial struct TrendLineTool
    {
        public static TTTrendLineNew Draw(GraphDesigner pane, List<GraphDataItem> bars, Point first, Point second)
        {
            FirstMouseDownPoint = first;
            SecondMouseDownPoint = second;
            Startindex = pane.getVerticalIndex(first.X);
            StartPrice = pane.getHorizonValue(first.Y);
            Endindex = pane.getVerticalIndex(second.X);
            EndPrice = pane.getHorizonValue(second.Y);
            if (Startindex == Endindex && StartPrice == EndPrice)
            {
                return null;
            }
            StartDate = bars[Startindex].Date.ToString();
            StartTime = bars[Startindex].Time;
            EndDate = bars[Endindex].Date.ToString();
            EndTime = bars[Endindex].Time;
            SubGraphName = pane.Name;
            TTTrendLineNew line = new TTTrendLineNew(Startindex, StartPrice, Endindex, EndPrice, Snap2Price, SubGraphName,
                RightExtension, LeftExtension, TrendColor, StartDate, EndDate, StartTime, EndTime, TrendStyle, TrendThickness);
            line.FirstMouseDownPoint = FirstMouseDownPoint;
            line.SecondMouseDownPoint = SecondMouseDownPoint;
            return line;
        }
    }

    /// <summary>The horizontal line the mouse draws on a pane: at the price of the point clicked.</summary>
    public partial struct HorizontalLineTool
    {
        public static HorizontalLineNew Draw(GraphDesigner pane, Point point)
        {
            HorizontalindexPoint = point;
            STGraphName = pane.Name;
            HorizontalLineNew line = new HorizontalLineNew(pane.getHorizonValue(point.Y), STGraphName, ToolColor, Style, HorizontalThickness);
            line.FirstMouseDownPoint = point;
            return line;
        }
    }

    /// <summary>The vertical line the mouse draws on a pane: at the bar of the point clicked.</summary>
    public partial struct VerticalLineTool
    {
        public static VerticalLineNew Draw(GraphDesigner pane, List<GraphDataItem> bars, Point point)
        {
            Verticalindex = pane.getVerticalIndex(point.X);
            STGraphName = pane.Name;
            vDate = bars[Verticalindex].Date.ToString();
            vTime = bars[Verticalindex].Time;
            VerticalLineNew line = new VerticalLineNew(Verticalindex, STGraphName, ToolColor, Style, Thickness, vDate, vTime);
            line.FirstMouseDownPoint = point;
            return line;
        }
    }
}
