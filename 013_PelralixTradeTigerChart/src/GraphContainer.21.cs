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
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
        // Backing fields of the properties below, under the names their accessors read; no piece declares them.
        private Dictionary<string, ChartBuffer> atj; // CompareScripIndex
        private Dictionary<string, ChartBuffer> atk; // CompareScrip
        private string atn; // SubGraphName
        private string avc; // ActionToPerform
        private string avf; // TrendingOIDataUniqueID
        private string avg; // TrendingOISubUniqueID
        private int avi; // DayCount
        private string avj; // MWToolWindowKey
        private long avk; // CurrentXLTCallId
        private long avl; // CurrentTradeHunterCallId
        private bool avm; // IsTrendingOIScripChange


		private OnAddToMWandSaveScripListHandler atp;
		private OnGenerateCallHandler atq;
		private OnGenerateHLHandler atr;
		private OnOddEnhancerCallHandler ats;
		private OnDetailOpenHandler att;
		private OnATCOrderWindowOpenHandler aty;
		private OnATCOrderWindowOpenHandlerNew atz;
		private OnADDCurrentTickDataHandler aua;

		/// <summary>
		/// The add and remove accessors of every event below work the same way without a lock. Each
		/// reads the current delegate, builds the combined or reduced one, and swaps it in only if
		/// the field still holds what was read. If another thread changed the field in between, the
		/// loop retries, so no subscription is lost.
		/// </summary>
		public event OnAddToMWandSaveScripListHandler OnAddToMWandSaveScripList
		{
			add
			{
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler = atp;
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler2;
				do
				{
					oAddToMWandSaveScripListHandler2 = oAddToMWandSaveScripListHandler;
					OnAddToMWandSaveScripListHandler value2 = (OnAddToMWandSaveScripListHandler)Delegate.Combine(oAddToMWandSaveScripListHandler2, value);
					oAddToMWandSaveScripListHandler = Interlocked.CompareExchange(ref atp, value2, oAddToMWandSaveScripListHandler2);
				}
				while ((object)oAddToMWandSaveScripListHandler != oAddToMWandSaveScripListHandler2);
			}
			remove
			{
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler = atp;
				OnAddToMWandSaveScripListHandler oAddToMWandSaveScripListHandler2;
				do
				{
					oAddToMWandSaveScripListHandler2 = oAddToMWandSaveScripListHandler;
					OnAddToMWandSaveScripListHandler value2 = (OnAddToMWandSaveScripListHandler)Delegate.Remove(oAddToMWandSaveScripListHandler2, value);
					oAddToMWandSaveScripListHandler = Interlocked.CompareExchange(ref atp, value2, oAddToMWandSaveScripListHandler2);
				}
				while ((object)oAddToMWandSaveScripListHandler != oAddToMWandSaveScripListHandler2);
			}
		}

		/// <summary>
		/// This uses the same compare-and-swap retry as OnAddToMWandSaveScripList.
		/// </summary>
		public event OnGenerateCallHandler OnGenerateCall
		{
			add
			{
				OnGenerateCallHandler oGenerateCallHandler = atq;
				OnGenerateCallHandler oGenerateCallHandler2;
				do
				{
					oGenerateCallHandler2 = oGenerateCallHandler;
					OnGenerateCallHandler value2 = (OnGenerateCallHandler)Delegate.Combine(oGenerateCallHandler2, value);
					oGenerateCallHandler = Interlocked.CompareExchange(ref atq, value2, oGenerateCallHandler2);
				}
				while ((object)oGenerateCallHandler != oGenerateCallHandler2);
			}
			remove
			{
				OnGenerateCallHandler oGenerateCallHandler = atq;
				OnGenerateCallHandler oGenerateCallHandler2;
				do
				{
					oGenerateCallHandler2 = oGenerateCallHandler;
					OnGenerateCallHandler value2 = (OnGenerateCallHandler)Delegate.Remove(oGenerateCallHandler2, value);
					oGenerateCallHandler = Interlocked.CompareExchange(ref atq, value2, oGenerateCallHandler2);
				}
				while ((object)oGenerateCallHandler != oGenerateCallHandler2);
			}
		}

		public event OnGenerateHLHandler OnGenerateHL
		{
			add
			{
				OnGenerateHLHandler oGenerateHLHandler = atr;
				OnGenerateHLHandler oGenerateHLHandler2;
				do
				{
					oGenerateHLHandler2 = oGenerateHLHandler;
					OnGenerateHLHandler value2 = (OnGenerateHLHandler)Delegate.Combine(oGenerateHLHandler2, value);
					oGenerateHLHandler = Interlocked.CompareExchange(ref atr, value2, oGenerateHLHandler2);
				}
				while ((object)oGenerateHLHandler != oGenerateHLHandler2);
			}
			remove
			{
				OnGenerateHLHandler oGenerateHLHandler = atr;
				OnGenerateHLHandler oGenerateHLHandler2;
				do
				{
					oGenerateHLHandler2 = oGenerateHLHandler;
					OnGenerateHLHandler value2 = (OnGenerateHLHandler)Delegate.Remove(oGenerateHLHandler2, value);
					oGenerateHLHandler = Interlocked.CompareExchange(ref atr, value2, oGenerateHLHandler2);
				}
				while ((object)oGenerateHLHandler != oGenerateHLHandler2);
			}
		}

		public event OnOddEnhancerCallHandler OnOddEnhancerCall
		{
			add
			{
				OnOddEnhancerCallHandler oOddEnhancerCallHandler = ats;
				OnOddEnhancerCallHandler oOddEnhancerCallHandler2;
				do
				{
					oOddEnhancerCallHandler2 = oOddEnhancerCallHandler;
					OnOddEnhancerCallHandler value2 = (OnOddEnhancerCallHandler)Delegate.Combine(oOddEnhancerCallHandler2, value);
					oOddEnhancerCallHandler = Interlocked.CompareExchange(ref ats, value2, oOddEnhancerCallHandler2);
				}
				while ((object)oOddEnhancerCallHandler != oOddEnhancerCallHandler2);
			}
			remove
			{
				OnOddEnhancerCallHandler oOddEnhancerCallHandler = ats;
				OnOddEnhancerCallHandler oOddEnhancerCallHandler2;
				do
				{
					oOddEnhancerCallHandler2 = oOddEnhancerCallHandler;
					OnOddEnhancerCallHandler value2 = (OnOddEnhancerCallHandler)Delegate.Remove(oOddEnhancerCallHandler2, value);
					oOddEnhancerCallHandler = Interlocked.CompareExchange(ref ats, value2, oOddEnhancerCallHandler2);
				}
				while ((object)oOddEnhancerCallHandler != oOddEnhancerCallHandler2);
			}
		}

		public event OnDetailOpenHandler OnDetailOpen
		{
			add
			{
				OnDetailOpenHandler oDetailOpenHandler = att;
				OnDetailOpenHandler oDetailOpenHandler2;
				do
				{
					oDetailOpenHandler2 = oDetailOpenHandler;
					OnDetailOpenHandler value2 = (OnDetailOpenHandler)Delegate.Combine(oDetailOpenHandler2, value);
					oDetailOpenHandler = Interlocked.CompareExchange(ref att, value2, oDetailOpenHandler2);
				}
				while ((object)oDetailOpenHandler != oDetailOpenHandler2);
			}
			remove
			{
				OnDetailOpenHandler oDetailOpenHandler = att;
				OnDetailOpenHandler oDetailOpenHandler2;
				do
				{
					oDetailOpenHandler2 = oDetailOpenHandler;
					OnDetailOpenHandler value2 = (OnDetailOpenHandler)Delegate.Remove(oDetailOpenHandler2, value);
					oDetailOpenHandler = Interlocked.CompareExchange(ref att, value2, oDetailOpenHandler2);
				}
				while ((object)oDetailOpenHandler != oDetailOpenHandler2);
			}
		}

		public event OnATCOrderWindowOpenHandler OnATCOrderWindowOpen
		{
			add
			{
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler = aty;
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler2;
				do
				{
					oATCOrderWindowOpenHandler2 = oATCOrderWindowOpenHandler;
					OnATCOrderWindowOpenHandler value2 = (OnATCOrderWindowOpenHandler)Delegate.Combine(oATCOrderWindowOpenHandler2, value);
					oATCOrderWindowOpenHandler = Interlocked.CompareExchange(ref aty, value2, oATCOrderWindowOpenHandler2);
				}
				while ((object)oATCOrderWindowOpenHandler != oATCOrderWindowOpenHandler2);
			}
			remove
			{
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler = aty;
				OnATCOrderWindowOpenHandler oATCOrderWindowOpenHandler2;
				do
				{
					oATCOrderWindowOpenHandler2 = oATCOrderWindowOpenHandler;
					OnATCOrderWindowOpenHandler value2 = (OnATCOrderWindowOpenHandler)Delegate.Remove(oATCOrderWindowOpenHandler2, value);
					oATCOrderWindowOpenHandler = Interlocked.CompareExchange(ref aty, value2, oATCOrderWindowOpenHandler2);
				}
				while ((object)oATCOrderWindowOpenHandler != oATCOrderWindowOpenHandler2);
			}
		}

		public event OnATCOrderWindowOpenHandlerNew OnATCOrderWindowOpenNew
		{
			add
			{
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew = atz;
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew2;
				do
				{
					oATCOrderWindowOpenHandlerNew2 = oATCOrderWindowOpenHandlerNew;
					OnATCOrderWindowOpenHandlerNew value2 = (OnATCOrderWindowOpenHandlerNew)Delegate.Combine(oATCOrderWindowOpenHandlerNew2, value);
					oATCOrderWindowOpenHandlerNew = Interlocked.CompareExchange(ref atz, value2, oATCOrderWindowOpenHandlerNew2);
				}
				while ((object)oATCOrderWindowOpenHandlerNew != oATCOrderWindowOpenHandlerNew2);
			}
			remove
			{
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew = atz;
				OnATCOrderWindowOpenHandlerNew oATCOrderWindowOpenHandlerNew2;
				do
				{
					oATCOrderWindowOpenHandlerNew2 = oATCOrderWindowOpenHandlerNew;
					OnATCOrderWindowOpenHandlerNew value2 = (OnATCOrderWindowOpenHandlerNew)Delegate.Remove(oATCOrderWindowOpenHandlerNew2, value);
					oATCOrderWindowOpenHandlerNew = Interlocked.CompareExchange(ref atz, value2, oATCOrderWindowOpenHandlerNew2);
				}
				while ((object)oATCOrderWindowOpenHandlerNew != oATCOrderWindowOpenHandlerNew2);
			}
		}

		public event OnADDCurrentTickDataHandler OnADDCurrentTickData
		{
			add
			{
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler = aua;
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler2;
				do
				{
					oADDCurrentTickDataHandler2 = oADDCurrentTickDataHandler;
					OnADDCurrentTickDataHandler value2 = (OnADDCurrentTickDataHandler)Delegate.Combine(oADDCurrentTickDataHandler2, value);
					oADDCurrentTickDataHandler = Interlocked.CompareExchange(ref aua, value2, oADDCurrentTickDataHandler2);
				}
				while ((object)oADDCurrentTickDataHandler != oADDCurrentTickDataHandler2);
			}
			remove
			{
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler = aua;
				OnADDCurrentTickDataHandler oADDCurrentTickDataHandler2;
				do
				{
					oADDCurrentTickDataHandler2 = oADDCurrentTickDataHandler;
					OnADDCurrentTickDataHandler value2 = (OnADDCurrentTickDataHandler)Delegate.Remove(oADDCurrentTickDataHandler2, value);
					oADDCurrentTickDataHandler = Interlocked.CompareExchange(ref aua, value2, oADDCurrentTickDataHandler2);
				}
				while ((object)oADDCurrentTickDataHandler != oADDCurrentTickDataHandler2);
			}
		}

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

		public Dictionary<string, ChartBuffer> CompareScripIndex
		{
			get
			{
				return atj;
			}
			private set
			{
				atj = value;
			}
		}

		public Dictionary<string, ChartBuffer> CompareScrip
		{
			get
			{
				return atk;
			}
			private set
			{
				atk = value;
			}
		}

		public string SubGraphName
		{
			get
			{
				return atn;
			}
			set
			{
				atn = value;
			}
		}

		public string ActionToPerform
		{
			get
			{
				return avc;
			}
			set
			{
				avc = value;
			}
		}

		public string TrendingOIDataUniqueID
		{
			get
			{
				return avf;
			}
			set
			{
				avf = value;
			}
		}

		public string TrendingOISubUniqueID
		{
			get
			{
				return avg;
			}
			set
			{
				avg = value;
			}
		}

		internal GraphDesigner GraphDesign
		{
			get
			{
				return avh;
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

		// The chart's exchange, as its key holds it (the pieces read it as Exchange).
		public string Exchange { get { return GraphKey.Exchange; } }

		public GraphKey GraphKey
		{
			get
			{
				return _graphKey;
			}
			set
			{
				_graphKey = value;
				// The key is always stored. It is applied to the chart only when no container load
				// is in progress and ScripCode is non-empty.
				if (!IsLoadChartContainer)
				{
					if (!string.IsNullOrEmpty(value.ScripCode))
					{
						ApplyGraphKey(value);
					}
				}
			}
		}

		public int DayCount
		{
			get
			{
				return avi;
			}
			set
			{
				avi = value;
			}
		}

		public string MWToolWindowKey
		{
			get
			{
				return avj;
			}
			set
			{
				avj = value;
			}
		}

		/// <summary>
		/// clear the list that contains the dummy count of ichimuko  candle.
		/// </summary>
		public void ClearIchimukoDummyCount()
		{
			// Every access to aub goes through this lock, so clearing, removing and counting do
			// not interleave.
			lock (aub)
			{
				aub.Clear();
			}
		}

		/// <summary>
		/// remove the dummy count from list that contains the dummy count of ichimuko  candle.
		/// </summary>
		/// <param name="val">dummy count</param>
		public void RemoveIchimukoDummyCount(int val)
		{
			lock (aub)
			{
				aub.Remove(val);
			}
		}

		/// <summary>
		/// get count of dummy ichimuko candle.
		/// </summary>
		public int GetIchimukoDummyCount()
		{
			lock (aub)
			{
				return aub.Count;
			}
		}

		public long CurrentXLTCallId
		{
			get
			{
				return avk;
			}
			set
			{
				avk = value;
			}
		}

		public long CurrentTradeHunterCallId
		{
			get
			{
				return avl;
			}
			set
			{
				avl = value;
			}
		}

		public bool IsTrendingOIScripChange
		{
			get
			{
				return avm;
			}
			set
			{
				avm = value;
			}
		}
	}
}
