/*
 * Renders the chart's data-window readouts for the bar under the cursor: a two-line date/time
 * header plus per-graph values, and a boxed info panel listing every active graph's value text
 * grouped by panel. It also holds helpers that order a trend line's endpoints and clip a sloped
 * line to a graph's client rectangle. Both drawing methods turn a pixel x into a bar index, read
 * ChartBaseData, and fall through to LoadingBaseData when the index runs past the loaded bars.
 * DrawBackGroundInfoBox calls GetDataStringFromGraph for each graph, which feeds a shared
 * StringBuilder and width/height lists that size the box. Fonts and brushes are created per call
 * and disposed in finally blocks, and exceptions are logged rather than rethrown.
 */
#region Using Directives
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Windows.Threading;
#endregion
namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl,IDisposable
	{
		#region DrawDataWindow
		/// <summary>
		/// Draws the header text at the top right of the control for the bar at pixel x, then asks
		/// each active graph to draw its own value for that bar.
		/// </summary>
		public void DrawDataWindow(Graphics dc, int x)
		{
			Brush foreBrush = null;
			Font font = null;
			try
			{
				// Nothing is drawn when the parent graph has no base data; a control without a
				// parent skips this check.
				if (this.Parent != null)
				{
					if (GetParentGraph(this.Parent).BaseData.Count == 0)
					{
						return;
					}
				}
				string cDay = string.Empty;
				font = new Font(CommonConstantVariable.Settings.HeaderFontName, CommonConstantVariable.Settings.HeaderFontSize, CommonConstantVariable.Settings.HeaderFontStyle);
				foreBrush = new SolidBrush(CommonConstantVariable.Settings.HeaderForeColor);

				// Renko charts map x through GetPosition, while every other chart type maps it
				// through GetBarPosition.
				int position = 0;
				if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
				{
					position = GetPosition(x, true);
				}
				else
				{
					position = GetBarPosition(x, false);
				}
				string cPrice = string.Empty;
				int loadingIndex = 0;
				// Valid positions run from 0 up to the combined count of ChartBaseData and
				// LoadingBaseData minus one; anything else, or an empty ChartBaseData, exits
				// before drawing.
				if (position >= this.ChartBaseData.Count + this.LoadingBaseData.Count || position < 0 || this.ChartBaseData.Count == 0)
				{
					return;
				}
				// Positions past the last chart bar are turned into a one-based offset into
				// LoadingBaseData. With 100 chart bars, position 102 gives loadingIndex 3, so
				// LoadingBaseData[2] is read; position 100 gives 1 and reads LoadingBaseData[0].
				if (position > this.ChartBaseData.Count - 1)
				{
					loadingIndex = position - (this.ChartBaseData.Count - 1);
				}
				// For intraday data the first line is built from GraphKey.StartTime plus a minute
				// count parsed from the formatted exchange time. The second line holds the bar's
				// formatted date.
				if (this.GraphKey.DataType == Constants.GraphDataType.Intraday)
				{
					DateTime ddateTime = this.GraphKey.StartTime.AddMinutes(Convert.ToInt32(Constants.ExchangeTime.ToString(CommonConstantVariable.EXCHANGE_MINUTE_FORMAT)));
					cDay = ddateTime.ToString(CommonConstantVariable.DATE_COLUMN_FORMAT);
					if (position > this.ChartBaseData.Count - 1)
					{
						if (this.LoadingBaseData != null)
						{
							// Reading LoadingBaseData[loadingIndex - 1] needs Count to exceed
							// loadingIndex - 1; otherwise cPrice stays empty.
							if (this.LoadingBaseData.Count > loadingIndex - 1)
							{
								int dateValue = this.LoadingBaseData[loadingIndex - 1].DateValue;
								cPrice = dateValue.ToString();
								cPrice = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cPrice), CommonConstantVariable.DATE_COLUMN_FORMAT);
							}
						}
					}
					else
					{
						int dateValue = this.ChartBaseData[position].DateValue;
						cPrice = dateValue.ToString();
						cPrice = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cPrice), CommonConstantVariable.DATE_COLUMN_FORMAT);
					}
				}
				else
				{
					// For non-intraday data the first line is the bar's formatted date and the
					// second is its TimeText.
					if (position > this.ChartBaseData.Count - 1)
					{
						if (this.LoadingBaseData != null)
						{
							if (this.LoadingBaseData.Count > 0)
							{
								int dateValue = this.LoadingBaseData[loadingIndex - 1].DateValue;
								cDay = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(dateValue.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT);
								cPrice = this.LoadingBaseData[loadingIndex - 1].TimeText;
							}
						}
					}
					else
					{
						int dateValue = this.ChartBaseData[position].DateValue;
						cDay = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(dateValue.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT);
						cPrice = this.ChartBaseData[position].TimeText;
					}
				}
				// Heikin-Ashi charts replace the two header strings with values from the
				// "openningPrice" series of the "data" graph's indicator, read at the same
				// position. Nothing changes when that position is past the series.
				if (this.ChartType == WinFormChartConstant.ChartType.HeikinAshi)
				{
					HeikinAshi heikinAshi = graphInstContainer[GetGraphDesigner("data").Name].Indicator as HeikinAshi;
					if (heikinAshi != null)
					{
						if (this.GraphKey.DataType == Constants.GraphDataType.Intraday)
						{
							DateTime ddateTime = this.GraphKey.StartTime.AddMinutes(Convert.ToInt32(Constants.ExchangeTime.ToString(CommonConstantVariable.EXCHANGE_MINUTE_FORMAT)));
							cDay = ddateTime.ToString(CommonConstantVariable.DATE_COLUMN_FORMAT);
							if (position < heikinAshi.Data["openningPrice"].Count)
							{
								cPrice = Convert.ToString(heikinAshi.Data["openningPrice"][position]).Trim();
								cPrice = cPrice + CommonConstantVariable.DATE_COLUMN_FORMAT;
							}
						}
						else
						{
							// A value longer than 8 characters is split at its first space. The
							// part before the space becomes the date and the part after becomes
							// the time. A shorter value is used whole as the date, with an empty
							// time.
							if (position < heikinAshi.Data["openningPrice"].Count)
							{
								cDay = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue((Convert.ToString(heikinAshi.Data["openningPrice"][position]).Length > 8) ?
										(Convert.ToString(heikinAshi.Data["openningPrice"][position]).Split(' ')[0]) :
										(Convert.ToString(heikinAshi.Data["openningPrice"][position]))), CommonConstantVariable.DATE_COLUMN_FORMAT);
								cPrice = Convert.ToString(heikinAshi.Data["openningPrice"][position]).Length > 8 ?
										Convert.ToString(heikinAshi.Data["openningPrice"][position]).Split(' ')[1] : "";
							}
						}
					}
				}
				// The second line is drawn one font height below the first, and both start
				// WidthOfNumberSpace pixels from the right edge.
				dc.DrawString(cDay, font, foreBrush, this.Width - WidthOfNumberSpace, 0);
				dc.DrawString(cPrice, font, foreBrush, this.Width - WidthOfNumberSpace, font.GetHeight());
				// Only active graphs draw. The listed types draw their values through DrawAxes,
				// passing whether the chart is in ATC mode. PR draws a close price and a ribbon,
				// and any unlisted type draws only a close price.
				foreach (var graphInstance in graphInstContainer.Values)
				{
					if (graphInstance.IsActive)
					{
						switch (graphInstance.gType)
						{
							case WinFormChartConstant.GraphType.Average:
							case WinFormChartConstant.GraphType.Bollingar:
							case WinFormChartConstant.GraphType.CompareChart:
							case WinFormChartConstant.GraphType.KST:
							case WinFormChartConstant.GraphType.MACD:
							case WinFormChartConstant.GraphType.MACDHistogram:
							case WinFormChartConstant.GraphType.ROC:
							case WinFormChartConstant.GraphType.RSI:
							case WinFormChartConstant.GraphType.Stochastic:
							case WinFormChartConstant.GraphType.Weighted:
							case WinFormChartConstant.GraphType.ADX:
							case WinFormChartConstant.GraphType.DoubleAverage:
							case WinFormChartConstant.GraphType.OI:
							case WinFormChartConstant.GraphType.Volatility:
							case WinFormChartConstant.GraphType.PutCallRatio:
							case WinFormChartConstant.GraphType.DeliveryPercentage:
							case WinFormChartConstant.GraphType.DeliveryQuantity:
							case WinFormChartConstant.GraphType.ParabolicSar:
							case WinFormChartConstant.GraphType.CCI:
							case WinFormChartConstant.GraphType.ATR:
							case WinFormChartConstant.GraphType.SuperTrend:
							case WinFormChartConstant.GraphType.KeltnerChannel:
							case WinFormChartConstant.GraphType.BBMACD:
							case WinFormChartConstant.GraphType.XLTIVAnalysis:
							case WinFormChartConstant.GraphType.IV:
							case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
							case WinFormChartConstant.GraphType.GannHilo:
							case WinFormChartConstant.GraphType.CMO:
							case WinFormChartConstant.GraphType.AGO:
							case WinFormChartConstant.GraphType.HLMarker:
							case WinFormChartConstant.GraphType.ADV:
							case WinFormChartConstant.GraphType.OBV:
							case WinFormChartConstant.GraphType.EOM:
							case WinFormChartConstant.GraphType.MFI:
							case WinFormChartConstant.GraphType.PVT:
							case WinFormChartConstant.GraphType.HeikinAshi:
							case WinFormChartConstant.GraphType.RenkoChart:
							case WinFormChartConstant.GraphType.Ichimoku:
							case WinFormChartConstant.GraphType.ExhaustionCandle:
							case WinFormChartConstant.GraphType.Trix:
							case WinFormChartConstant.GraphType.MovingAverageHighLow:
							case WinFormChartConstant.GraphType.ElderRayBull:
							case WinFormChartConstant.GraphType.ElderRayBear:
							case WinFormChartConstant.GraphType.Vortex:
							case WinFormChartConstant.GraphType.WilliamR:
							case WinFormChartConstant.GraphType.UltimateOscillator:
							case WinFormChartConstant.GraphType.StochRSI:
							case WinFormChartConstant.GraphType.DonchianChannel:
							case WinFormChartConstant.GraphType.VWAP:
							case WinFormChartConstant.GraphType.VWAPTraditional:
							case WinFormChartConstant.GraphType.RohitMomentum:
							case WinFormChartConstant.GraphType.RohitLongMomentum:
							case WinFormChartConstant.GraphType.RohitShortMomentum:
							case WinFormChartConstant.GraphType.TrendingOI:
								GraphUIHelper.DrawAxes(graphInstance, dc, graphInstance, position, this.ChartMode == WinFormChartConstant.Mode.ATC);
								break;
							case WinFormChartConstant.GraphType.PEBand:
								PEBand PEBObj = (PEBand)graphInstance.Indicator;
								GraphUIHelper.DrawAxes(graphInstance, dc, graphInstance, position, this.ChartMode == WinFormChartConstant.Mode.ATC);
								break;
							case WinFormChartConstant.GraphType.PR:
								GraphUIHelper.DrawPRClosePrice(graphInstance, dc, position);
								GraphUIHelper.DrawRibbon(graphInstance, dc, graphInstance, position);
								break;

							default:
								GraphUIHelper.DrawClosePrice(graphInstance, dc, position);
								break;
						}
						// Auto-trend data is drawn at BasePosition, not at the cursor position
						// computed above.
						if (graphInstance.AutoTrend)
							graphInstance.DrawAutoTrendData(dc, BasePosition, graphInstance.IsApplyBarColor);
					}
				}
			}
			catch (InvalidOperationException ex)
			{
				GeneralEvents.Reference.OnExceptionLog(this, ex.Message + "\n" + ex.StackTrace);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnExceptionLog(this, ex.Message + "\n" + ex.StackTrace);
			}
			finally
			{
				if (foreBrush != null)
				{
					foreBrush.Dispose();
				}
				if (font != null)
				{
					font.Dispose();
				}
			}
		}
		/// <summary>
		/// Draws a filled, outlined box at (x, y) holding the cursor bar's date line followed by
		/// each panel's value text. The box is sized from the measured text, and the bar index
		/// comes from mLocation.X.
		/// </summary>
		private void DrawBackGroundInfoBox(Graphics dc, int x, int y, Point mLocation)
		{
			Font objFont = null;
			SolidBrush BoxBrush = null;
			SolidBrush FontBrush = null;
			try
			{
				SizeF StringSize;
				float i = 0;
				string stgData = string.Empty;
				objFont = new Font(CommonConstantVariable.Settings.HeaderFontName, CommonConstantVariable.Settings.HeaderFontSize, CommonConstantVariable.Settings.HeaderFontStyle);
				Rectangle RectForDrawing = new Rectangle(0, 0, 0, 0);
				List<int> lstWidthForString = new List<int>();
				List<int> ListHeightForString = new List<int>();

				int X = 0;
				// Unlike DrawDataWindow, non-Renko charts also use GetPosition here, with false as
				// the second argument.
				if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
				{
					X = GetPosition(mLocation.X, true);
				}
				else
				{
					X = GetPosition(mLocation.X, false);
				}
				FontBrush = new SolidBrush(CommonConstantVariable.Settings.MagnifyTextBoxForeColor);
				BoxBrush = new SolidBrush(CommonConstantVariable.Settings.MagnifyTextBoxColor);

				string strData = null;
				if (this.ChartBaseData.Count == 0)
				{
					return;
				}
				// cPos is the one-based offset into LoadingBaseData used for X past the chart
				// bars. The method returns when there is no loading data or the offset exceeds its
				// count.
				int cPos = 0;
				if (X > this.ChartBaseData.Count - 1)
				{
					cPos = X - (this.ChartBaseData.Count - 1);
					if (this.LoadingBaseData == null || cPos > this.LoadingBaseData.Count)
					{
						return;
					}
				}
				// Intraday bars show only the formatted date. Other bars show the date, " : ",
				// then TimeText.
				if (X > this.ChartBaseData.Count - 1)
				{
					if (this.GraphKey.DataType == Constants.GraphDataType.Intraday && this.LoadingBaseData != null)
					{
						int cTime = this.LoadingBaseData[cPos - 1].DateValue;
						strData = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cTime.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT);
					}
					else
					{
						int cTime = this.LoadingBaseData[cPos - 1].DateValue;
						strData = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cTime.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT) + " : " + this.LoadingBaseData[cPos - 1].TimeText;
					}
				}
				else
				{
					if (this.GraphKey.DataType == Constants.GraphDataType.Intraday)
					{
						int cTime = this.ChartBaseData[X].DateValue;
						strData = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cTime.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT);
					}
					else
					{
						int cTime = this.ChartBaseData[X].DateValue;
						strData = GraphUIHelper.FormatDateValue(GraphUIHelper.ParseDateValue(cTime.ToString()), CommonConstantVariable.DATE_COLUMN_FORMAT) + " : " + this.ChartBaseData[X].TimeText;
					}
				}
				// The header line's measured size seeds the lists, so the box is never narrower or
				// shorter than that line.
				StringSize = dc.MeasureString(strData, objFont);
				lstWidthForString.Add((int)StringSize.Width);
				ListHeightForString.Add((int)StringSize.Height);
				StringBuilder builderinfo = new StringBuilder();
				// WidthOfString and HeightOfString are fields reset here and reassigned after
				// measuring, so they hold the last box size drawn.
				WidthOfString = 0;
				HeightOfString = 0;
				Pen pn = new Pen(CommonConstantVariable.Settings.MagnifyDashColor, 2);
				// Panels are visited by PanelIndex from 1 to one more than the number of graphs. A
				// panel whose only graph has the price graph name is skipped.
				for (int order = 1; order <= graphInstContainer.Values.Count + 1; order++)
				{
					List<GraphDesigner> orderedGraphs = graphInstContainer.Values.Where(graph => graph.PanelIndex == order).ToList();
					if (orderedGraphs.Count != 0)
					{
						if (orderedGraphs.Count != 1 || orderedGraphs[0].Name != CommonConstantVariable.PRICE_GRAPH_NAME)
						{
							// In a panel with several graphs, the "data" graph's text comes first
							// if it belongs to that panel. If no "data" graph is found, the whole
							// panel is left out.
							if (orderedGraphs.Count > 1)
							{
								GraphDesigner mainGraph = GetGraphDesigner("data");
								if (mainGraph != null)
								{
									if (orderedGraphs.Any(graph => ReferenceEquals(graph, mainGraph)))
									{
										GetDataStringFromGraph(dc, mainGraph, ref StringSize, ref i, ref stgData, X, ref builderinfo, lstWidthForString, ListHeightForString);
									}
									foreach (GraphDesigner graphInstance in orderedGraphs)
									{
										if (!ReferenceEquals(graphInstance, mainGraph))
										{
											GetDataStringFromGraph(dc, graphInstance, ref StringSize, ref i, ref stgData, X, ref builderinfo, lstWidthForString, ListHeightForString);
										}
									}
								}
							}
							else
							{
								GetDataStringFromGraph(dc, orderedGraphs[0], ref StringSize, ref i, ref stgData, X, ref builderinfo, lstWidthForString, ListHeightForString);
							}
						}
					}
				}
				// The width is the widest measured line plus one pixel, and the height is the sum
				// of all measured line heights. Each value line added one entry to each list.
				WidthOfString = lstWidthForString.Max() + 1;
				HeightOfString = ListHeightForString.Sum();
				RectForDrawing = new Rectangle(x, y, WidthOfString, HeightOfString);
				dc.FillRectangle(BoxBrush, RectForDrawing);
				dc.DrawRectangle(pn, RectForDrawing);
				// The header and the collected value text are drawn together inside the rectangle,
				// separated by a newline.
				dc.DrawString(strData + Environment.NewLine + builderinfo.ToString(), objFont, FontBrush, RectForDrawing);
				pn.Dispose();
				BoxBrush.Dispose();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
			}
			finally
			{
				if (FontBrush != null)
				{
					FontBrush.Dispose();
				}
				if (objFont != null)
				{
					objFont.Dispose();

				}
				if (BoxBrush != null)
				{
					BoxBrush.Dispose();
				}
			}
		}
		/// <summary>
		/// Appends one graph's value text at Position to builderinfo and records each of its lines'
		/// measured width and height. It uses the graph's ValueFont for measuring.
		/// </summary>
		private void GetDataStringFromGraph(Graphics dc, GraphDesigner ggIdf, ref SizeF StringSize, ref float i, ref string stgData, int Position, ref StringBuilder builderinfo, List<int> lstWidht, List<int> lstHeight)
		{
			try
			{
				// Inactive graphs add nothing. Graphs whose name starts with "data" add nothing
				// when the chart is the PR chart.
				if (ggIdf.IsActive)
				{
					if (ggIdf.Name.StartsWith("data"))
					{
						if (GraphKey.ChartName == ObjPlotControl.cPRChart)
							return;
					}
					// When a "PEData" graph exists, that graph contributes nothing itself; every
					// other graph takes the same path as in the else branch.
					if (graphInstContainer.ContainsKey("PEData"))
					{
						if (ggIdf.Name == "PEData")
							return;
						i = ggIdf.GetGraphObject(ggIdf);
						stgData = ggIdf.ValueString(ggIdf, Position);
					}
					else
					{
						i = ggIdf.GetGraphObject(ggIdf);
						stgData = ggIdf.ValueString(ggIdf, Position);
					}
					// Each '\n'-separated line is measured on its own, so a multi-line value adds
					// several width and height entries.
					if (stgData != null)
					{
						foreach (string s in stgData.Split('\n'))
						{
							StringSize = dc.MeasureString(s, ggIdf.ValueFont);
							lstWidht.Add((int)StringSize.Width);
							lstHeight.Add((int)StringSize.Height);
						}
						builderinfo = builderinfo.Append(stgData);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnExceptionLog(this, ex.Message + "\n" + ex.StackTrace);
			}
		}
		/// <summary>
		/// Looks up the graph that owns the trend line, orders its endpoints left to right, and
		/// passes them to Curve. Returns that graph, or null if that step throws.
		/// </summary>
		private GraphDesigner GetGraphForLine(ref float x1, TTTrendLineNew trendLine, ref PointF startPoint, ref PointF endPoint, ref float x2, ref float val1, ref float val2)
		{
			string graphName = GetToolName(trendLine);

			GraphDesigner graph = graphInstContainer[graphName];
			try
			{
				// The x values and their prices are swapped together, so each point keeps its own
				// value. For example, x1 = 300, val1 = 10, x2 = 100, val2 = 20 becomes start (100,
				// 20) and end (300, 10).
				if (x1 > x2)
				{
					float temp = x2;

					x2 = x1;

					x1 = temp;

					float temp1 = val2;

					val2 = val1;

					val1 = temp1;
				}
				startPoint = new PointF(x1, val1);

				endPoint = new PointF(x2, val2);
				Curve(ref startPoint, ref endPoint, trendLine.BarColor, trendLine.LineColor, graph);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.OnExceptionLog(this, ex.Message + "\n" + ex.StackTrace);
				return null;
			}
			return graph;

		}

		/// <summary>
		/// Extends and clamps the segment P1–P2 inside ObjGraph.RecClientArea, editing both points
		/// in place. Points are solved on the line y = P1.Y + slope·(x − P1.X), and results are
		/// truncated to whole pixels.
		/// </summary>
		public void GetPointsBySlope(ref PointF P1, ref PointF P2, bool rightExtension, bool leftExtension, GraphDesigner ObjGraph)
		{
			// The value from GetSlope is negated, and every formula below uses the negated value.
			float slope = -1 * GetSlope(P1.X, P2.X, P1.Y, P2.Y);
			// The right extension moves P2 to the right edge. For example, with P1 (100, 200),
			// slope 0.5 and a right edge of 500, P2.Y becomes 200 + 0.5·400 = 400. If the bottom
			// is 350, P2.Y is clamped to 350 and P2.X is solved as (350 − 200)/0.5 + 100 = 400.
			if (rightExtension)
			{
				P2.X = ObjGraph.RecClientArea.Right;
				P2.Y = (int)(P1.Y + slope * (P2.X - P1.X));
				if (P2.Y > ObjGraph.RecClientArea.Bottom)
				{
					P2.Y = ObjGraph.RecClientArea.Bottom;
					P2.X = (int)((P2.Y - P1.Y) / slope) + P1.X;
				}
				else if (P2.Y < ObjGraph.RecClientArea.Top)
				{
					P2.Y = ObjGraph.RecClientArea.Top;
					P2.X = (int)((P2.Y - P1.Y) / slope) + P1.X;
				}
				// P1 is then pulled back to the top or bottom along the same line, solving x from
				// the updated P2.
				if (P1.Y > ObjGraph.RecClientArea.Bottom)
				{
					P1.Y = ObjGraph.RecClientArea.Bottom;
					P1.X = (int)((P1.Y - P2.Y) / slope) + P2.X;

				}
				else if (P1.Y < ObjGraph.RecClientArea.Top)
				{
					P1.Y = ObjGraph.RecClientArea.Top;
					P1.X = (int)((P1.Y - P2.Y) / slope) + P2.X;
				}
				// Any point still past the right edge is pinned to it, and its y is recomputed
				// from the other point.
				if (P1.X > ObjGraph.RecClientArea.Right)
				{
					P1.X = ObjGraph.RecClientArea.Right;
					P1.Y = (int)(-(slope * (P2.X - P1.X) - P2.Y));
				}
				if (P2.X > ObjGraph.RecClientArea.Right)
				{
					P2.X = ObjGraph.RecClientArea.Right;
					P2.Y = (int)(slope * (P2.X - P1.X) + P1.Y);
				}

			}
			// The left extension moves P1 to x = 0 and solves its y from P2. It runs after the
			// right extension, so with both flags set it starts from the already-moved P2.
			if (leftExtension)
			{
				P1.X = 0;
				P1.Y = P2.Y - (int)(slope * (P2.X - P1.X));
				if (P1.Y > ObjGraph.RecClientArea.Bottom)
				{
					P1.Y = ObjGraph.RecClientArea.Bottom;
					P1.X = (int)(-((P2.Y - P1.Y) / slope)) + P2.X;
				}
				else if (P1.Y < ObjGraph.RecClientArea.Top)
				{
					P1.Y = ObjGraph.RecClientArea.Top;
					P1.X = (int)(-((P2.Y - P1.Y) / slope)) + P2.X;
				}
				if (P2.Y > ObjGraph.RecClientArea.Bottom)
				{
					P2.Y = ObjGraph.RecClientArea.Bottom;
					P2.X = (int)(-((P1.Y - P2.Y) / slope)) + P1.X;
				}
				else
					if (P2.Y < ObjGraph.RecClientArea.Top)
				{
					P2.Y = ObjGraph.RecClientArea.Top;
					P2.X = (int)(-((P1.Y - P2.Y) / slope)) + P1.X;
				}
				if (P1.X > ObjGraph.RecClientArea.Right)
				{
					P1.X = ObjGraph.RecClientArea.Right;
					P1.Y = (int)(-(slope * (P2.X - P1.X) - P2.Y));
				}
				if (P2.X > ObjGraph.RecClientArea.Right)
				{
					P2.X = ObjGraph.RecClientArea.Right;
					P2.Y = (int)(slope * (P2.X - P1.X) + P1.Y);
				}
			}
			// With no extension the points keep their x positions unless a vertical or right-edge
			// clamp moves them.
			if (!rightExtension && !leftExtension)
			{
				if (P1.Y > ObjGraph.RecClientArea.Bottom)
				{
					P1.Y = ObjGraph.RecClientArea.Bottom;
					P1.X = (int)(-((P2.Y - P1.Y) / slope)) + P2.X;
				}
				else
					if (P1.Y < ObjGraph.RecClientArea.Top)
				{
					P1.Y = ObjGraph.RecClientArea.Top;
					P1.X = (int)(-((P2.Y - P1.Y) / slope)) + P2.X;
				}
				if (P2.Y > ObjGraph.RecClientArea.Bottom)
				{
					P2.Y = ObjGraph.RecClientArea.Bottom;
					P2.X = (int)(-((P1.Y - P2.Y) / slope)) + P1.X;
				}
				else
					if (P2.Y < ObjGraph.RecClientArea.Top)
				{
					P2.Y = ObjGraph.RecClientArea.Top;
					P2.X = (int)(-((P1.Y - P2.Y) / slope)) + P1.X;
				}
				if (P1.X > ObjGraph.RecClientArea.Right)
				{
					P1.X = ObjGraph.RecClientArea.Right;
					P1.Y = (int)(-(slope * (P2.X - P1.X) - P2.Y));
				}
				if (P2.X > ObjGraph.RecClientArea.Right)
				{
					P2.X = ObjGraph.RecClientArea.Right;
					P2.Y = (int)(slope * (P2.X - P1.X) + P1.Y);
				}

			}
		}
		#endregion
	}
}
