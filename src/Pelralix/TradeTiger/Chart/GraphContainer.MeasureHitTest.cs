using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.Global.Utility;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UserControl = System.Windows.Forms.UserControl;

namespace Pelralix.TradeTiger.Chart
{
    #region Graph Container Class

    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Determines whether <paramref name="point"/> is on the line of <paramref name="currentTool"/>.
        /// </summary>
        /// <param name="currentTool">The current tool.</param>
        /// <param name="point">The screen point.</param>
        private bool IsPointOnLine(MeasureTool currentTool, Point point)
        {
            if (currentTool == null)
            {
                return false;
            }

            // x coordinate of the start of the measure tool.
            int startX = (int)ChartValueToGraphX(currentTool.StartDate.ToString(), currentTool.StartParameterName);

            // if the start y coordinate is not a number, return out, as this cannot go any further.
            float ValueOnGraph = ChartValueToGraphY(currentTool.StartValue, panelInfo.GraphPaneRectangle2);
            if (float.IsNaN(ValueOnGraph))
            {
                return false;
            }

            var startY = Convert.ToInt32(ValueOnGraph);

            // if the end y coordinate is not a number, return out, as this cannot go any further.
            float floValueOnGraph = ChartValueToGraphY(currentTool.EndValue, panelInfo.GraphPaneRectangle2);
            if (float.IsNaN(floValueOnGraph))
            {
                return false;
            }

            // create a point for the ending point of the measure tool.
            var ptEnd = new Point((int)ChartValueToGraphX(currentTool.EndDate.ToString(), currentTool.EndParameterName), Convert.ToInt32(floValueOnGraph));

            // create a point for the starting point of the measure tool.
            var ptStart = new Point(startX, startY);

            // This repeats the end Y conversion above on the same EndValue, so the NaN check gives
            // the same result as the one before it.
            float YValueOnGraph = ChartValueToGraphY(currentTool.EndValue, panelInfo.GraphPaneRectangle2);
            if (float.IsNaN(YValueOnGraph))
            {
                return false;
            }

            // a 6 by 6 pixel rectangle around each end of the measure tool.
            var rectEnd = new Rectangle((int)ChartValueToGraphX(currentTool.EndDate.ToString(), currentTool.EndParameterName) - 3, Convert.ToInt32(YValueOnGraph) - 3, 6, 6);
            // Each end gets a 6 by 6 box centred on it; for an end at (100, 50) that box covers X
            // 97 to 102 and Y 47 to 52.
            var rectStart = new Rectangle(startX - 3, startY - 3, 6, 6);

            // only when the mouse is over neither end of the measure tool do we go on.
            if (!rectEnd.Contains(point.X, point.Y) && !rectStart.Contains(point.X, point.Y))
            {

                // A click at the same X as the last mouse move counts as a click without movement,
                // so only the cursor changes and the method falls through to return false.
                if (mouseclick.X == MouseMovePoint.X)
                {
                    CursorProvider.SetCursor(IndicatorType.Select);
                }
                else
                {

                    // create a rectangle that sits on top of the line. we will compare this later to the mouse position to determine if
                    // the user is trying to move the measure tool.
                    var rectLine = GetMeasureToolBoundingRect(currentTool);

                    // now lets compare the mouse position with the location of the line. we check first if the mouse position is
                    // contained within the bounding rectangle created above. we then check if the mouse position falls on the line
                    // itself with a few pixels of tolerance.
                    if (rectLine.Contains(point.X, point.Y) || CheckIfPointOnLine(ptEnd, ptStart, point, false, false))
                    {
                        // the mouse is on top of the line, so return true.
                        return true;
                    }
                }
            }

            // return false.
            return false;
        }

        private float ChartValueToGraphY(VerticalLineNew line)
        {
            float YPoint = 0;
            try
            {
                // A bar index at or beyond the loaded data count is placed by index alone, and
                // only for normal data; other data types fall through to the name lookup.
                if (line.BarIndex >= ChartBaseData.Count && GraphDataType == GraphDataType.Normal)
                {
                    YPoint = VerticalLineNewYPoint(line.BarIndex);
                }
                else
                {
                    // A non-empty stock name is looked up to find its bar index, and the line's
                    // Offset is added to that index before the position is worked out.
                    if (((ITool)line).StockName != "")
                    {
                        if (GraphDataType == GraphDataType.Normal)
                            YPoint = VerticalLineNewYPoint(SearchItemIndex(line.StockName.ToString(), "") + line.Offset);
                        else
                            YPoint = VerticalLineNewYPoint(SearchItemIndex(line.StockName.ToString(), line.ParameterName) + line.Offset);
                    }
                    else
                    {
                        if (GraphDataType == GraphDataType.Normal)
                        {
                            // With an empty stock name the position comes from converting that
                            // empty name as an X value, not from a bar index.
                            YPoint = ChartValueToGraphX(line.StockName.ToString(), "");
                        }
                        else
                        {
                            YPoint = ChartValueToGraphX(line.StockName.ToString(), line.ParameterName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported with the time, message and stack trace, and 0 is
                // returned as the position.
                GeneralError.OnErrorOccured(GeneralEvents.Reference, this, "YPOINTEXCEPTION:" + System.DateTime.Now.ToString() + ex.Message + "," + ex.StackTrace);
            }
            // Despite the Y in the name, every branch yields a horizontal position for the
            // vertical line.
            return YPoint;
        }

    }
    #endregion Graph Container Class
}
