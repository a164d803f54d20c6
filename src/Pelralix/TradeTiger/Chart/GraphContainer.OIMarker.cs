using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.Chart
{
	// The open-interest zone markers of another version (ShowOIMarker, GetMarkerBounds, FormatZoneTimes) and
	// LastChartDataIndex: nothing calls them, and this file is not compiled.
	public partial class GraphContainer
	{
		/// <summary>
		/// Draws the latest high and low zone markers of the marker on the chart.
		/// </summary>
		/// <param name="markerGraphics">graphics</param>
		/// <param name="marker">TZICandleMarkerPlus</param>
		private void ShowOIMarker(Graphics markerGraphics, TZICandleMarkerPlus marker)
		{
			// These are declared outside the try so the finally block can dispose whichever of
			// them was created before a failure.
			SolidBrush solidBrush = null;
			Pen pen = null;
			SolidBrush solidBrush2 = null;
			try
			{
				// sortedList is rebuilt on every call, so it holds only the zones picked for this
				// paint.
				sortedList.Clear();
				Color color = ColorConstants.DefaultGreenColor;
				List<ZoneDetails> lastHighDataList = CandlePatternIdentifier.GetRangeBreakoutDataList();
				List<ZoneDetails> lastLowDataList = CandlePatternIdentifier.GetRangeBreakoutDataList();
				List<ZoneDetails> currentRangeBreakoutDataList = CandlePatternIdentifier.GetRangeBreakoutDataList();
				// These property casts throw if a key is missing or holds another type. The catch
				// below logs that and draws nothing.
				bool isLiveCandleMode = (bool)marker.Properties["IsLiveCandleModeON"];
				solidBrush = new SolidBrush(Color.Green);
				pen = new Pen(Color.Green);
				solidBrush2 = new SolidBrush(Color.Green);
				int num = (int)marker.Properties["NoOfLastHighCallDataToShow"];
				int num2 = (int)marker.Properties["NoOfLastLowCallDataToShow"];
				// Nothing is drawn unless graph "1781" is in graphInstContainer. All coordinates
				// and boundaries below come from that graph.
				string key = graphInstContainer.Keys.FirstOrDefault((string item) => item == "1781");
				if (!string.IsNullOrEmpty(key))
				{
					GraphDesigner graphDesigner = graphInstContainer[key];
					int num3 = 0;
					bool flag = (bool)marker.Properties["ShowCallMarker"];
					bool flag2 = (bool)marker.Properties["ShowHighMarker"];
					bool flag3 = (bool)marker.Properties["ShowLowMarker"];
					// This walks HighCallDataList from the last entry back, so the newest zones
					// are taken first. It stops once num zones have been added.
					if (num > 0 && marker.HighCallDataList != null)
					{
						int num4;
						for (num4 = marker.HighCallDataList.Count - 1; num4 >= 0; num4--)
						{
							// When ShowLowMarker is true, inactive zones are skipped. When it is
							// false, zones are taken whether active or not.
							if (flag3)
							{
								if (!marker.HighCallDataList[num4].IsActive)
								{
									continue;
								}
								if (flag2 && marker.HighCallDataList[num4].IsHigh && !sortedList.Contains(marker.HighCallDataList[num4]))
								{
									num3++;
									sortedList.Add(marker.HighCallDataList[num4]);
									if (num3 >= num)
									{
										break;
									}
								}
								// ShowCallMarker is what admits IsLow zones here. ShowHighMarker
								// admits IsHigh zones. The Contains check keeps a zone that is
								// both from being added twice.
								if (!flag || !marker.HighCallDataList[num4].IsLow || sortedList.Contains(marker.HighCallDataList[num4]))
								{
									continue;
								}
								num3++;
								sortedList.Add(marker.HighCallDataList[num4]);
								if (num3 >= num)
								{
									break;
								}
								continue;
							}
							if (flag2 && marker.HighCallDataList[num4].IsHigh && !sortedList.Contains(marker.HighCallDataList[num4]))
							{
								num3++;
								sortedList.Add(marker.HighCallDataList[num4]);
								if (num3 >= num)
								{
									break;
								}
							}
							if (flag && marker.HighCallDataList[num4].IsLow && !sortedList.Contains(marker.HighCallDataList[num4]))
							{
								num3++;
								sortedList.Add(marker.HighCallDataList[num4]);
								if (num3 >= num)
								{
									break;
								}
							}
						}
					}
					// The low list gets its own count, capped at num2, separate from the high
					// list.
					num3 = 0;
					if (num2 > 0 && marker.LowCallDataList != null)
					{
						int num5;
						for (num5 = marker.LowCallDataList.Count - 1; num5 >= 0; num5--)
						{
							if (flag3)
							{
								if (!marker.LowCallDataList[num5].IsActive)
								{
									continue;
								}
								// Zones already taken from the high list are skipped here and do
								// not use up the low list's count.
								if (sortedList.Contains(marker.LowCallDataList[num5]))
								{
									continue;
								}
								if (flag2 && marker.LowCallDataList[num5].IsHigh && !sortedList.Contains(marker.LowCallDataList[num5]))
								{
									num3++;
									sortedList.Add(marker.LowCallDataList[num5]);
									if (num3 >= num2)
									{
										break;
									}
								}
								if (!flag || !marker.LowCallDataList[num5].IsLow || sortedList.Contains(marker.LowCallDataList[num5]))
								{
									continue;
								}
								num3++;
								sortedList.Add(marker.LowCallDataList[num5]);
								if (num3 >= num2)
								{
									break;
								}
								continue;
							}
							if (flag2 && marker.LowCallDataList[num5].IsHigh && !sortedList.Contains(marker.LowCallDataList[num5]))
							{
								num3++;
								sortedList.Add(marker.LowCallDataList[num5]);
								if (num3 >= num2)
								{
									break;
								}
							}
							if (flag && marker.LowCallDataList[num5].IsLow && !sortedList.Contains(marker.LowCallDataList[num5]))
							{
								num3++;
								sortedList.Add(marker.LowCallDataList[num5]);
								if (num3 >= num2)
								{
									break;
								}
							}
						}
					}
					foreach (ZoneDetails current in sortedList)
					{
						// "X" is the default label. "Y" replaces it only for zones whose Trend is
						// "1".
						string text = "X";
						// Without a designer, colour depends only on Trend: red for "1", green
						// otherwise. With a designer, the bullish or bearish colour is also chosen
						// by IsHigh or IsLow.
						if (graphDesigner == null)
						{
							if (current.Trend == "1")
							{
								color = ColorConstants.DefaultRedColor;
								text = "Y";
							}
							else
							{
								color = ColorConstants.DefaultGreenColor;
							}
						}
						else if (current.Trend == "1")
						{
							if (current.IsHigh)
							{
								color = Color.FromArgb(graphDesigner.BullishHighMarkerColor);
							}
							else if (current.IsLow)
							{
								color = Color.FromArgb(graphDesigner.BullishLowMarkerColor);
							}
							text = "Y";
						}
						else if (current.IsHigh)
						{
							color = Color.FromArgb(graphDesigner.BearishHighMarkerColor);
						}
						else if (current.IsLow)
						{
							color = Color.FromArgb(graphDesigner.BearishLowMarkerColor);
						}
						// A zone is skipped if the chart data is absent, if either id is 0, or if
						// it starts before the first visible candle (iStartIndex). The count check
						// comes first so the index is valid.
						if (ChartBaseData == null || graphData == null || ChartBaseData.Count <= graphData.iStartIndex || ChartBaseData[graphData.iStartIndex] == null || current == null || current.StartId == 0 || current.EndId == 0 || current.StartId < ChartBaseData[graphData.iStartIndex].Id)
						{
							continue;
						}
						GetMarkerBounds(isLiveCandleMode, current, out var x, out var num7, out var num8, out var num9);
						// A zone whose start or end x lies beyond iBoundry_low of graph 1781 is
						// not drawn.
						if (num7 > (int)graphInstContainer["1781"].iBoundry_low || x > (int)graphInstContainer["1781"].iBoundry_low)
						{
							continue;
						}
						solidBrush.Color = ColorConstants.DefaultMarkerTextColor;
						string text2 = current.HighPrice.ToString();
						pen.Color = solidBrush.Color;
						// Math.Abs keeps the width and height non-negative whatever order the
						// coordinates come in.
						markerGraphics.DrawRectangle(pen, x, num8, Math.Abs(x - num7), Math.Abs(num8 - num9));
						// The fill uses MarkerFillAlpha so the candles under the box stay visible.
						solidBrush2.Color = Color.FromArgb((int)ColorConstants.MarkerFillAlpha, color);
						markerGraphics.FillRectangle(solidBrush2, x, num8, Math.Abs(x - num7), Math.Abs(num8 - num9));
						Font font = new Font(ColorConstants.MarkerFontName, ColorConstants.MarkerFontSize);
						SizeF sizeF = markerGraphics.MeasureString(text2, font);
						if (x + sizeF.Width < (int)graphInstContainer["1781"].iBoundry_low)
						{
							// The high price goes just above the box's top edge, and the low price
							// 2 px below its bottom edge. Each label is drawn only if it fits left
							// of iBoundry_low.
							markerGraphics.DrawString(text2, font, solidBrush, new Point((int)x, (int)(num8 - sizeF.Height)));
						}
						text2 = current.LowPrice.ToString();
						if (x + sizeF.Width < (int)graphInstContainer["1781"].iBoundry_low)
						{
							markerGraphics.DrawString(text2, font, solidBrush, new Point((int)x, (int)(num9 + 2f)));
						}
						float num10 = num9 - num8;
						SizeF sizeF2 = markerGraphics.MeasureString(text, font);
						// The "X"/"Y" label sits 5 px left of the box, at half its height.
						markerGraphics.DrawString(text, font, solidBrush, x - (sizeF2.Width + 5f), (int)(num8 + num10 / 2f));
					}
					return;
				}
				return;
			}
			catch (Exception exception)
			{
				// Errors are logged and swallowed so a bad zone cannot break the chart paint. The
				// finally block still disposes the brushes.
				GeneralEvents.Reference.WriteErrorLog(this, string.Concat(".Chart.GraphContainer.ShowOIMarker", exception.Message, "  :  ", exception.StackTrace));
				return;
			}
			finally
			{
				if (solidBrush != null)
				{
					solidBrush.Dispose();
				}
				if (pen != null)
				{
					pen.Dispose();
				}
				if (solidBrush2 != null)
				{
					solidBrush2.Dispose();
				}
			}
		}

		/// <summary>
		/// This computes the screen rectangle of a zone. startX and endX come from candle ids and
		/// times, and highY and lowY from the zone's prices on graph 1781.
		/// </summary>
		private void GetMarkerBounds(bool isLiveCandleMode, ZoneDetails zone, out float startX, out float endX, out float highY, out float lowY)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			FormatZoneTimes((ITZITools)zone, ref text, ref text2);
			startX = GetXCoordinate((int)zone.StartId, text);
			endX = GetXCoordinate((int)zone.EndId, text2);
			// A zone that starts and ends on the same candle would have zero width. It gets half a
			// candle width instead: with startX 100 and a candle width of 8, endX becomes 104.
			if (startX == endX)
			{
				endX = startX + GetCandleWidth() / 2f;
			}
			// In live candle mode the box always stretches to iBoundry_low, whatever its end id.
			if (isLiveCandleMode)
			{
				endX = graphInstContainer["1781"].iBoundry_low;
			}
			highY = GetYCoordinate(zone.HighPrice, "1781");
			lowY = GetYCoordinate(zone.LowPrice, "1781");
		}

		/// <summary>
		/// This turns the numeric start and end times into comma-separated groups of digits. A
		/// value of 93015 becomes "9,30,15" and 153000 becomes "15,30,00". Values of any other
		/// length leave the caller's string unchanged.
		/// </summary>
		private static void FormatZoneTimes(ITZITools tool, ref string startTime, ref string endTime)
		{
			try
			{
				string value = tool.StartTime.ToString();
				// A 5-digit value has a one-digit leading group, and a 6-digit value a two-digit
				// one. The last two groups are always two digits.
				if (value.Length == 5)
				{
					startTime = value.Substring(0, 1) + "," + value.Substring(1, 2) + "," + value.Substring(3, 2);
				}
				else if (value.Length == 6)
				{
					startTime = value.Substring(0, 2) + "," + value.Substring(2, 2) + "," + value.Substring(4, 2);
				}
				value = tool.EndTime.ToString();
				if (value.Length == 5)
				{
					endTime = value.Substring(0, 1) + "," + value.Substring(1, 2) + "," + value.Substring(3, 2);
				}
				else if (value.Length == 6)
				{
					endTime = value.Substring(0, 2) + "," + value.Substring(2, 2) + "," + value.Substring(4, 2);
				}
			}
			catch (Exception exception)
			{
				// On failure the error is logged, and any time not yet formatted keeps the value
				// passed in.
				GeneralEvents.Reference.WriteErrorLog(null, string.Concat(".Chart.GraphContainer.FormatZoneTimes", exception.Message, "  :  ", exception.StackTrace));
			}
		}

		internal int LastChartDataIndex
		{
			get
			{
				// This is -1 when the chart data is empty.
				return GetChartData(false).Count - 1;
			}
		}
	}
}
