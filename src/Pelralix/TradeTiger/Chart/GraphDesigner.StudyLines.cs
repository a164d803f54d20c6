/*
 * Draws price overlays on the chart: the latest traded price or an "LTP" tag near the fixed
 * tooltip, and horizontal study lines for a current rate or an upper circuit value. It also holds
 * helpers that pick a pen dash style, find a data item's screen x and test whether a pivot study
 * applies to the current interval. The drawing methods share the class fields studyPen,
 * PivotStudyBrush, fontLabel and recClientArea, and the visible rate range
 * MinRateInCurrentRange..MaxRateInCurrentRange. Each study-line method overwrites the pen's color,
 * width and dash style and the brush color before it draws. Exceptions are caught and logged
 * through GeneralEvents.Reference.Debug, so a failing overlay is skipped and the paint continues.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using WFGlobalNS = Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphDesigner : IDisposable
	{
		private void drawLatestRate(Graphics myGraphics, SolidBrush latestRateBrush, ref SizeF stringSize, ref string strPrice, float currentYPos, float xChartPosition)
		{
			try
			{
				// The label sits 2 px below the current y. When the last traded price is above the
				// previous close, it moves 20 px above instead.
				var yPos = currentYPos + 2;

				if (parent.LastTradedPrice > parent.PreviousClose)
				{
					yPos = currentYPos - 20;
				}

				// Despite its name, yPosition is a horizontal coordinate: it is compared with
				// XFixedToolTipPosition and passed as the x argument of DrawString.
				var yPosition = 0f;
				latestRateBrush.Color = WinFormChartConstant.LatestRateColor();
				// Steps back from the last item time by the exchange time span and keeps only the
				// date. The yyyyMMdd integer key then matches base data items by calendar day,
				// ignoring the time of day.
				var toDate = DateTimeUtil.Before(parent.GraphKey.LastItemTime, WinFormChartConstant.TimeSpanOfExchange());
				toDate = toDate.Date;
				var dateKey = int.Parse(toDate.ToString("yyyyMMdd"));
				var closeItemkey = parent.ChartBaseData.IndexOf(parent.ChartBaseData.FirstOrDefault(x =>
					int.Parse(x.CreatedDate.ToString("yyyyMMdd")) == dateKey));

				// Only a non-block, non-candle chart takes x from the matched item. Every other
				// case leaves x at 0 here.
				if (!WinFormChartConstant.IsGraphBlock())
				{
					if (parent.GraphKey.GraphType != Constants.GraphDataType.candle)
						yPosition = parent.GetGraphItemPoint(closeItemkey);
				}

				// Clamps negative results, such as one from an unmatched index, to the left edge.
				if (yPosition < 0)
					yPosition = 0;

				// With both axes shown, the matched item's x is discarded and a fixed offset of
				// 120 px left of the tooltip x is used.
				if (WinFormChartConstant.IsBothAxis())
				{
					yPosition = parent.XFixedToolTipPosition - 120;
				}

				else if (WinFormChartConstant.IsRightAxis())
				{
					// Right-axis mode takes the midpoint toward the tooltip x. For example, item x
					// 300 and tooltip x 700 give 500; an x of 0 gives 350.
					if (yPosition > 0)
						yPosition = (parent.XFixedToolTipPosition + yPosition) / 2;
					else
						yPosition = (parent.XFixedToolTipPosition / 2);
				}

				// When both flags are set, one combined "~price~" label is drawn and the method
				// returns, so the separate LTP and rate blocks below never run together with it.
				if (WinFormChartConstant.IsShowLtpLabel() && WinFormChartConstant.IsShowLatestRate())
				{
					// The label is drawn only when yPos lies strictly inside the tooltip's
					// vertical band.
					if (yPos > YFixedToolTipPosition && yPos < YFixedToolTipPosition + ToolTipHeight)
					{
						// For currency, N2 shows two decimals with group separators; other prices
						// use the default ToString.
						if (parent.iscurrency)
							strPrice = string.Concat("~", parent.LastTradedPrice.ToString("N2"), "~");
						else
							strPrice = string.Concat("~", parent.LastTradedPrice.ToString(), "~");

						stringSize = myGraphics.MeasureString(strPrice, fontLabel);

						// If the label fits left of the tooltip x, it is drawn at x. In block mode
						// it is centred on x by subtracting half its width, except at x = 0. If x
						// + width equals the tooltip x exactly, neither branch draws.
						if (yPosition + stringSize.Width < parent.XFixedToolTipPosition)
						{
							if (WinFormChartConstant.IsGraphBlock())
								myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition - (yPosition != 0 ? stringSize.Width / 2 : 0), yPos);
							else
								myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition, yPos);
						}
						else if (yPosition + stringSize.Width > parent.XFixedToolTipPosition)
						{
							// A label that would cross the tooltip x is right-aligned against it,
							// but only while the chart x is still left of the tooltip.
							if (xChartPosition < parent.XFixedToolTipPosition)
							{
								var xPos = parent.XFixedToolTipPosition - stringSize.Width;
								if (WinFormChartConstant.IsGraphBlock())
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos - (xPos != 0 ? stringSize.Width / 2 : 0), yPos);
								else
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos, yPos);
							}
						}
					}
					return;
				}

				// Reached only when at most one of the two flags is on, so at most one of the LTP
				// tag and the rate label is drawn.
				if (WinFormChartConstant.IsShowLtpLabel())
				{
					if (yPos > YFixedToolTipPosition)
					{
						if (yPos < YFixedToolTipPosition + ToolTipHeight)
						{
							strPrice = "LTP";
							stringSize = myGraphics.MeasureString(strPrice, fontLabel);
							if (yPosition + stringSize.Width < parent.XFixedToolTipPosition)
							{
								if (WinFormChartConstant.IsGraphBlock())
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition - (yPosition != 0 ? stringSize.Width / 2 : 0), yPos);
								else
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition, yPos);
							}
							else if (yPosition + stringSize.Width > parent.XFixedToolTipPosition)
							{
								if (xChartPosition < parent.XFixedToolTipPosition)
								{
									var xPos = parent.XFixedToolTipPosition - stringSize.Width;
									if (WinFormChartConstant.IsGraphBlock())
										myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos - (xPos != 0 ? stringSize.Width / 2 : 0), yPos);
									else
										myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos, yPos);
								}
							}
						}
					}
				}

				// Unlike the combined label, a non-currency rate here is drawn without the "~"
				// wrapping.
				if (WinFormChartConstant.IsShowLatestRate())
				{
					if (yPos > YFixedToolTipPosition)
					{
						if (yPos < YFixedToolTipPosition + ToolTipHeight)
						{
							if (parent.iscurrency)
								strPrice = string.Concat("~", parent.LastTradedPrice.ToString("N2"), "~");
							else
								strPrice = parent.LastTradedPrice.ToString();

							stringSize = myGraphics.MeasureString(strPrice, fontLabel);
							if (yPosition + stringSize.Width < parent.XFixedToolTipPosition)
							{
								if (WinFormChartConstant.IsGraphBlock())
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition - (yPosition != 0 ? stringSize.Width / 2 : 0), yPos);
								else
									myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, yPosition, yPos);
							}
							else if (yPosition + stringSize.Width > parent.XFixedToolTipPosition)
							{
								if (xChartPosition < parent.XFixedToolTipPosition)
								{
									var xPos = parent.XFixedToolTipPosition - stringSize.Width;
									if (WinFormChartConstant.IsGraphBlock())
										myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos - (xPos != 0 ? stringSize.Width / 2 : 0), yPos);
									else
										myGraphics.DrawString(strPrice, fontLabel, latestRateBrush, xPos, yPos);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("run", ex.ToString()));
			}
		}

		public bool CheckForPivotInterval(PivotStudy pv)
		{
			// The result becomes true only if the chart interval string is found in lstInterval.
			bool result = false;
			// lstInterval is a shared field that is rebuilt on every call.
			if (lstInterval.Count > 0)
				lstInterval.Clear();

			string graphInterval;
			var intervalType = WinFormChartConstant.GetGraphIntervalType(parent);
			graphInterval = intervalType.ToString();

			// Each section count adds the day interval plus the section constants that precede it.
			// For example, StrFour yields Day, Ten, Two, Three. An unmatched value leaves the list
			// empty, so the method returns false.
			switch (EnumUtil.ToString(pv.MaxNumberOfSections))
			{
				case WFGlobalNS.Constants.StrTen:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					break;
				case WFGlobalNS.Constants.StrTwo:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					lstInterval.Add(WFGlobalNS.Constants.StrTen);
					break;
				case WFGlobalNS.Constants.StrThree:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					lstInterval.Add(WFGlobalNS.Constants.StrTen);
					lstInterval.Add(WFGlobalNS.Constants.StrTwo);
					break;
				case WFGlobalNS.Constants.StrFour:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					lstInterval.Add(WFGlobalNS.Constants.StrTen);
					lstInterval.Add(WFGlobalNS.Constants.StrTwo);
					lstInterval.Add(WFGlobalNS.Constants.StrThree);
					break;
				case WFGlobalNS.Constants.StrFive:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					lstInterval.Add(WFGlobalNS.Constants.StrTen);
					lstInterval.Add(WFGlobalNS.Constants.StrTwo);
					lstInterval.Add(WFGlobalNS.Constants.StrThree);
					lstInterval.Add(WFGlobalNS.Constants.StrFour);
					break;
				case WFGlobalNS.Constants.StrSix:
					lstInterval.Add(Constants.StrGraphIntervalDay);
					lstInterval.Add(WFGlobalNS.Constants.StrTen);
					lstInterval.Add(WFGlobalNS.Constants.StrTwo);
					lstInterval.Add(WFGlobalNS.Constants.StrThree);
					lstInterval.Add(WFGlobalNS.Constants.StrFour);
					lstInterval.Add(WFGlobalNS.Constants.StrFive);
					break;
			}

			// The loop has no break; any single match makes the result true.
			foreach (var t in lstInterval)
			{
				if (t == graphInterval)
					result = true;
			}

			return result;
		}

		private static void setDashedPen(Pen pen, string dashedStyle)
		{
			try
			{
				// The style is captured before DashPattern is assigned, because GDI+ switches
				// DashStyle to Custom when a pattern is set. The default case relies on this to
				// restore the earlier style.
				var currentStyle = pen.DashStyle;
				// The 3,3 pattern stays in effect only if the style remains Custom; assigning a
				// named style replaces it.
				pen.DashPattern = new float[] { 3, 3 };

				switch (dashedStyle)
				{
					case "None":
						pen.DashStyle = DashStyle.Solid;
						break;
					case "Dash":
						pen.DashStyle = DashStyle.Dash;
						break;
					case "Dot":
						pen.DashStyle = DashStyle.Dot;
						break;
					case "DashDot":
						pen.DashStyle = DashStyle.DashDot;
						break;
					case "DashDotDot":
						pen.DashStyle = DashStyle.DashDotDot;
						break;
					// An unknown style string, including null, keeps the pen's earlier style.
					default:
						pen.DashStyle = currentStyle;
						break;
				}
			}
			catch (Exception ex)
			{
				// Logs with a null sender because the method is static.
				GeneralEvents.Reference.Debug(null, string.Concat("run", ex.ToString()));
			}
		}

		private void ReturnXRelativeValue(ref int axisIndexNullable, ref int index, GraphContainer g, long itemtime, ref float xScreenPostionValue)
		{
			try
			{
				// The position counter restarts at 0 on every call and is written back to the
				// caller.
				index = 0;
				// Line graphs ignore itemtime and always use the last base data item's point.
				if (g.GraphKey.GraphType == Constants.GraphDataType.line)
				{
					xScreenPostionValue = parent.GetGraphItemPoint(parent.ChartBaseData.Count - 1);
				}
				else
				{
					var graphDataItems = parent.ChartBaseData.GetEnumerator();
					// Linear scan for the first item whose Time equals itemtime. If none matches,
					// axisIndexNullable keeps the caller's value and index ends at the item count.
					while (graphDataItems.MoveNext())
					{
						if (graphDataItems.Current.Time == itemtime)
						{
							axisIndexNullable = index;
							break;
						}
						index++;
					}

					xScreenPostionValue = parent.GetGraphItemPoint(axisIndexNullable);
				}
			}
			catch (InvalidOperationException exInvalidOperation)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("run", exInvalidOperation.ToString()));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("run", ex.ToString()));
			}

		}


		private int CheckPivotIntervaIdentifier(string pivotInt)
		{
			int result = 0;
			try
			{
				// Finds the first cached pivot key whose IntervalIdentifier equals the argument,
				// then returns that entry's ItemsCount. If no key matches, or on an exception, the
				// result is 0.
				GraphKey DynamicIndicatorGraphKey = Constants.dicChartPivotData.Keys.FirstOrDefault(gp => gp.IntervalIdentifier == pivotInt);

				if (DynamicIndicatorGraphKey != null)
				{
					return result = Constants.dicChartPivotData[DynamicIndicatorGraphKey].ItemsCount;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("run", ex.ToString()));
			}
			return result;
		}


		// Current Price Grid
		private void drawStudyLine(Graphics myGraphics, StudyLine studyLine, float xTranslate, string strX, float yRatio, string value)
		{
			try
			{
				// Skips rates outside the visible range before any pen state is changed.
				if (studyLine.SLRate <= MaxRateInCurrentRange && studyLine.SLRate >= MinRateInCurrentRange)
				{
					// A NaN or infinite scale would produce unusable coordinates, so nothing is
					// drawn.
					if (float.IsInfinity(yRatio) || float.IsNaN(yRatio))
						return;

					// Maps the rate to a y value: the bottom of the plot minus the rate's offset
					// above the minimum times the pixels per unit. For example, with top 20,
					// height 400, minimum 100, rate 150 and ratio 4, y = 420 − 200 = 220.
					float translatedYlineValue = (YFixedToolTipPosition + Height) - ((studyLine.SLRate - MinRateInCurrentRange) * yRatio);

					studyPen.Color = studyLine.SLColor;
					studyPen.Width = (float)studyLine.LineGraphWidth;
					PivotStudyBrush.Color = studyLine.SLColor;

					// Applies the dash style last, after color and width are set on the shared
					// pen.
					setDashedPen(studyPen, studyLine.Style);

					if (studyLine.SLRate <= MaxRateInCurrentRange)
					{
						if (studyLine.SLRate >= MinRateInCurrentRange)
						{
							// The line test adds the character count of the formatted rate, not
							// its pixel width, to xTranslate.
							if (xTranslate + studyLine.SLRate.ToString(strX).Length <= recClientArea.Right)
								myGraphics.DrawLine(studyPen, xTranslate, translatedYlineValue, recClientArea.Right, translatedYlineValue);

							// The width is measured with the raw SLStringData. The drawn text
							// blanks "LTP" and "UTP", so for those lines the measured width is
							// larger than the text drawn.
							var measureString = myGraphics.MeasureString(WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.SLStringData, "  ~", studyLine.SLRate.ToString(strX)), fontLabel);

							string st = (studyLine.SLStringData == "LTP" || studyLine.SLStringData == "UTP") ?
								(string.Empty) : studyLine.SLStringData;

							// When it fits, the label starts 10 px right of xTranslate on the
							// line. Otherwise it is right-aligned to the client area and lifted 15
							// px plus the pen width above the line.
							if (xTranslate + measureString.Width <= recClientArea.Right)
							{
								myGraphics.DrawString(
									WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", st, "  ~", studyLine.SLRate.ToString(strX)),
									fontLabel, PivotStudyBrush, xTranslate + 10, translatedYlineValue);
							}
							else
							{
								myGraphics.DrawString(
									WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", st, "  ~", studyLine.SLRate.ToString(strX)),
									fontLabel, PivotStudyBrush, recClientArea.Right - measureString.Width,
									translatedYlineValue - 15 - studyPen.Width);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("Message : ", ex.Message, Constants.StrDelimiterBtwnMesAndSTack, ex.StackTrace));
			}
		}

		//Upper Circuit Grid 
		private void drawUpperStudyLineWhenHighChart(Graphics myGraphics, StudyLine studyLine, float xTranslate, string strRate, float yRatio, string value)
		{
			try
			{
				// Unlike drawStudyLine, there is no range check before this point. The pen and
				// brush below are changed even when the value falls outside the range and nothing
				// is drawn.
				if (float.IsInfinity(yRatio) || float.IsNaN(yRatio))
					return;

				// Same y mapping as drawStudyLine, applied to the upper circuit value.
				float translatedYlineValue = (YFixedToolTipPosition + Height) - ((studyLine.UCValue - MinRateInCurrentRange) * yRatio);

				studyPen.Color = studyLine.UCStudyColor;
				studyPen.Width = (float)studyLine.StudyLineGraphWidth;
				PivotStudyBrush.Color = studyLine.UCStudyColor;
				setDashedPen(studyPen, studyLine.UCDashStyle);

				if (studyLine.UCValue <= MaxRateInCurrentRange)
				{
					if (studyLine.UCValue >= MinRateInCurrentRange)
					{
						// As in drawStudyLine, the line test uses the formatted value's character
						// count rather than its pixel width.
						if (xTranslate + studyLine.UCValue.ToString(strRate).Length <= recClientArea.Right)
						{
							myGraphics.DrawLine(studyPen, xTranslate, translatedYlineValue, recClientArea.Right, translatedYlineValue);
						}

						var measureString = myGraphics.MeasureString(WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.UCSectionStr, "  ~", studyLine.UCValue.ToString(strRate)), fontLabel);

						// The label is placed beside the line, or right-aligned and raised above
						// it when it would overflow the client area.
						if (xTranslate + measureString.Width <= recClientArea.Right)
						{
							myGraphics.DrawString(WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.UCSectionStr, "  ~", studyLine.UCValue.ToString(strRate)),
									fontLabel, PivotStudyBrush, (xTranslate + 10), (translatedYlineValue));
						}
						else
						{
							myGraphics.DrawString(WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.UCSectionStr, "  ~", studyLine.UCValue.ToString(strRate)),
								fontLabel, PivotStudyBrush, (recClientArea.Right - measureString.Width),
								(translatedYlineValue - 15 - studyPen.Width));
						}
					}
				}
			}
			catch (Exception er)
			{
				GeneralEvents.Reference.Debug(this, string.Concat("Message : ", er.Message, Constants.StrDelimiterBtwnMesAndSTack, er.StackTrace));
			}
		}

		// Current Price Grid
		private void drawStudyLineWhenHighChart(Graphics myGraphics, StudyLine studyLine, float xTranslate, string strRate, float yRatio, string value)
		{
			try
			{
				// Unlike drawStudyLine, this version keeps "LTP" and "UTP" in the label text. Its
				// range check runs only after the pen has been reconfigured.
				if (float.IsInfinity(yRatio) || float.IsNaN(yRatio))
					return;

				// The y value is derived the same way as in drawStudyLine: plot bottom minus (rate
				// − minimum) × yRatio.
				var translatedYlineValue = (YFixedToolTipPosition + Height) - ((studyLine.SLRate - MinRateInCurrentRange) * yRatio);

				studyPen.Color = studyLine.SLColor;
				studyPen.Width = (float)studyLine.LineGraphWidth;
				PivotStudyBrush.Color = studyLine.SLColor;

				setDashedPen(studyPen, studyLine.Style);

				if (studyLine.SLRate <= MaxRateInCurrentRange)
				{
					if (studyLine.SLRate >= MinRateInCurrentRange)
					{
						if (xTranslate + studyLine.SLRate.ToString(strRate).Length <= recClientArea.Right)
						{
							myGraphics.DrawLine(studyPen, xTranslate, translatedYlineValue, recClientArea.Right, translatedYlineValue);
						}

						var measureString = myGraphics.MeasureString(WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.SLStringData, "  ~", studyLine.SLRate.ToString(strRate)), fontLabel);

						// The overflow placement matches the other study-line methods: offset 10
						// px when it fits, otherwise right-aligned and lifted by 15 px plus the
						// pen width.
						if (xTranslate + measureString.Width <= recClientArea.Right)
						{
							myGraphics.DrawString(
								WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.SLStringData, "  ~", studyLine.SLRate.ToString(strRate)),
								fontLabel, PivotStudyBrush, (xTranslate + 10), (translatedYlineValue));
						}
						else
						{
							myGraphics.DrawString(
								WFGlobalNS.Developer.Append(Constants.StrRateFormater, value, "~", studyLine.SLStringData, "  ~", studyLine.SLRate.ToString(strRate)),
								fontLabel, PivotStudyBrush, ((recClientArea.Right - measureString.Width)),
								(translatedYlineValue - 15 - studyPen.Width));
						}
					}
				}

			}
			catch (Exception er)
			{
				GeneralEvents.Reference.Debug(this,
					string.Concat("Message : ", er.Message, Constants.StrDelimiterBtwnMesAndSTack, er.StackTrace));
			}
		}
	}
}
