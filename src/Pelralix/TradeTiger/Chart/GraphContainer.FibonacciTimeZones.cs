/*
 * Draws one Fibonacci time-zone tool onto the chart during painting. It first validates the tool,
 * its graph symbol and its anchors, removing or disposing the tool when the symbol's graph or an
 * anchor is missing. It then converts the two anchor dates into horizontal pixel positions and
 * stores the matching axis indices back on the tool as X1 and X2. Finally it draws a line between
 * the anchors and a full-height vertical line for each level left of the graph's right edge. Any
 * exception is reported through a message event.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl
	{
        #region FIBONACCI TIME ZONES
        private void DrawFibTimeZones(Graphics g, ITool tCurrent)
        {
            // Every exception raised while drawing is caught below and reported as a message event
            // instead of leaving this method.
            try
            {
                if (gridPen != null)
                    gridPen.Dispose();
                gridPen = new Pen(Constants.scrollBarBorder);
                
                // Tools that are not FibonacciTime are skipped without any further change.
                FibonacciTime pCurrent = tCurrent as FibonacciTime;
                if (pCurrent == null)
                    return;

                // graphPen and textBrush are shared fields, so each drawn tool overwrites their
                // color, dash style and width before use.
                graphPen.Color = pCurrent.Color;
               
                textBrush.Color = pCurrent.Color;

                graphPen.DashStyle = pCurrent.LineStyle;
                graphPen.Width = pCurrent.LineWidth;

                String sGraphSymbol = GetGraphSymbolForBaseTool((ITool)pCurrent);

                // A blank symbol ends drawing but leaves the tool in place, unlike the
                // missing-graph and missing-anchor cases below.
                if (sGraphSymbol.Trim().Length == 0)
                    return;
                // Removal here ends this pass; graphInstance is fetched from the container only
                // once the symbol is known to be present.
                if (!this.graphInstContainer.ContainsKey(sGraphSymbol))
                {
                    RemoveTool(pCurrent, (Constants.ToolType)TT_TOOL.TTTOOL_FIBTIMEZ);
                    return;
                }
                // Missing anchors lead to DisposeTool rather than RemoveTool, which is used for a
                // missing graph.
                if (pCurrent.Anchor1 == null || pCurrent.Anchor2 == null)
                {
                    DisposeTool(pCurrent, (Constants.ToolType)TT_TOOL.TTTOOL_FIBTIMEZ);
                    return;
                }
                GraphDesigner graphInstance = graphInstContainer[sGraphSymbol];
                Rectangle chartRegion = new Rectangle((int)graphInstance.nGraphLeft, (int)graphInstance.nGraphTop, (int)graphInstance.nGraphWidth, (int)graphInstance.nGraphHeight);

                backgroundBrush.Color = pCurrent.Color;
                float graph_X1 = 0, graph_X2 = 0;
                int nX1 = 0, nX2 = 0;
                // Non-price-volume data resolves each anchor date together with the tool's
                // StartDate or EndDate. Price-volume data passes an empty string instead.
                if (enumGraphDataType != (Constants.GraphDataType)TT_GRAPHDATATYPE.TTGRAPHDT_PRICE_VOLUME)
                { 
                    nX1 = GetHorizontalAxisIndexForDate(pCurrent.Anchor1.Date, pCurrent.StartDate);
                    nX2 = GetHorizontalAxisIndexForDate(pCurrent.Anchor2.Date, pCurrent.EndDate);
                }
                else
                {
                    nX1 = GetHorizontalAxisIndexForDate(pCurrent.Anchor1.Date, "");
                    nX2 = GetHorizontalAxisIndexForDate(pCurrent.Anchor2.Date, "");
                }
                int nMaxNoOfCandles = 0;
                // For SYMBOL_TAG symbols each offset is capped at the anchor's rounded Marker
                // minus one. For example, Marker 5.0 gives a cap of 4, so iOffset1 = 7 positions
                // X1 at index nX1 + 4.
                if (sGraphSymbol.Contains("SYMBOL_TAG"))
                {
                    nMaxNoOfCandles = RoundToInt(pCurrent.Anchor1.Marker) - 1;
                    if (pCurrent.iOffset1 <= nMaxNoOfCandles) graph_X1 = GetHAxisValueFromIndex(nX1 + pCurrent.iOffset1);
                    else graph_X1 = GetHAxisValueFromIndex(nX1 + nMaxNoOfCandles);

                    nMaxNoOfCandles = RoundToInt(pCurrent.Anchor2.Marker) - 1;
                    if (pCurrent.iOffset2 <= nMaxNoOfCandles) graph_X2 = GetHAxisValueFromIndex(nX2 + pCurrent.iOffset2);
                    else graph_X2 = GetHAxisValueFromIndex(nX2 + nMaxNoOfCandles);
                }
                else if (enumGraphDataType != (Constants.GraphDataType)TT_GRAPHDATATYPE.TTGRAPHDT_PRICE_VOLUME)
                {
                    graph_X1 = GetHAxisValueForDate(pCurrent.Anchor1.Date, pCurrent.StartDate);
                    graph_X2 = GetHAxisValueForDate(pCurrent.Anchor2.Date, pCurrent.EndDate);
                }
                else
                {
                    graph_X1 = GetHAxisValueForDate(pCurrent.Anchor1.Date, "");
                    graph_X2 = GetHAxisValueForDate(pCurrent.Anchor2.Date, "");
                }
                // If either date conversion returns -99999, nothing is drawn for this tool.
                if (graph_X1 == -99999 || graph_X2 == -99999)
                    return;

                // The pixel positions are turned back into axis indices so the tool records where
                // it was last drawn.
                pCurrent.X1 = GetHAxisIndexFromValue((int)graph_X1, false);
                pCurrent.X2 = GetHAxisIndexFromValue((int)graph_X2, false);

                // When future price data is loaded, the tool is not drawn if Anchor1's marker
                // precedes the first Index or Anchor2's marker follows the last Index.
                if (lstPriceDataFut.Count > 0)
                {
                    if (lstPriceDataFut[0].Index > pCurrent.Anchor1.Marker || lstPriceDataFut[lstPriceDataFut.Count - 1].Index < pCurrent.Anchor2.Marker)
                        return;
                }
                // The anchor line runs from MinMarker's price at X1 to MaxMarker's price at X2.
                int nY1, nY2;
                nY1 = (int)GetVAxisValueFromPrice(pCurrent.MinMarker, sGraphSymbol);
                nY2 = (int)GetVAxisValueFromPrice(pCurrent.MaxMarker, sGraphSymbol);

                // The anchor line and label are drawn only when both endpoints pass
                // IsBetweenHorizontal. The label ends 1 px left of X1 and sits 1 px below it.
                if (IsBetweenHorizontal(chartRegion, graph_X1, nY1))
                {
                    if (IsBetweenHorizontal(chartRegion, graph_X2, nY2))
                    {
                        GraphicUtility.DrawLine(g, graphPen, new System.Drawing.Point((int)graph_X1, nY1), new System.Drawing.Point((int)graph_X2, nY2));
                        if (pCurrent.ShowText == true)
                        {
                            SizeF textSize = GraphicUtility.MeasureString(g, pCurrent.Label, textFont);
                            GraphicUtility.DrawString(g, pCurrent.Label, textFont, textBrush, new PointF(graph_X1 - textSize.Width - 1, nY1 + 1));
                        }
                    }

                }

                // Each level i maps to index MinLevel + (MaxLevel − MinLevel) × i − nYAxisOffset.
                // For example, MinLevel 10, MaxLevel 13, level 5 and offset 0 give index 25.
                int nLevelDiff = pCurrent.MaxLevel - pCurrent.MinLevel;
                foreach (int i in pCurrent.Levels)
                {
                    int nTmpDiff = nLevelDiff * i;
                    float Horizontal = GetHAxisValueFromIndex((pCurrent.MinLevel) + nTmpDiff - nYAxisOffset);
                    // Levels at or past the graph's right edge are skipped, so lines never run off
                    // the right edge.
                    if (Horizontal >= graphInstance.nGraphLeft + graphInstance.nGraphWidth)
                        continue;
                    // The measured height is used to seat the level number against the chart's
                    // bottom edge, 2 px right of its line.
                    SizeF levelTextSize = GraphicUtility.MeasureString(g, i.ToString(), textFont);
                    GraphicUtility.DrawLine(g, graphPen, new System.Drawing.Point((int)Horizontal, chartRegion.Top), new System.Drawing.Point((int)Horizontal, chartRegion.Bottom));
                    if (pCurrent.ShowLevels == true)
                    {
                        GraphicUtility.DrawString(g, i.ToString(), textFont,textBrush, new PointF(Horizontal + 2, chartRegion.Bottom - levelTextSize.Height));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseMessageEvent(this, string.Format(Constants.errorMessageFormat, ex.Message, LogStrings.EVT_DETAILS_FIB_TIME_EXCEPTION, ex.StackTrace));
            }
        }
        #endregion
    }
}
