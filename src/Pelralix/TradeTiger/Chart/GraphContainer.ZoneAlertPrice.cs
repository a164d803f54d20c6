/*
 * Keeps zone-rectangle tools and their saved alerts in step when a zone is moved or redrawn, and
 * fixes a zone's anchors after a mouse drag. The first method finds the live tool and each saved
 * alert that match the old zone, rewrites the alert's '$'-separated reference with the new zone's
 * points, times and prices, and saves the screen configuration. The drawing method moves the start
 * or end anchor to the clicked bar, swaps anchors so the start comes first, and returns the
 * resulting top and bottom values through its ref parameters. SetZoneAlertPrice picks which
 * modified edge an alert fires on, by trigger type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Matches on the old zone's start point, end point, top and bottom rounded to two
		/// decimals, and tool number. Each live tool that matches is passed zrect through
		/// CopyProperties, and each matching saved alert gets zrect's geometry and fresh target
		/// prices written into its reference string.
		/// </summary>
		public void ModifyZoneToolkeyOfSerializedAlertsToAvoidDuplicateTool(ZoneRectangleNew zrect, ZoneRectangleNew oldZone, string Uid = null)
		{
			try
			{
				foreach (ITradeAlertNew tradeAlertNew in LatestToolHolder.liTool.GetCopy<ITradeAlertNew>())
				{
					if (tradeAlertNew.GetToolType() == Constants.ToolType.ZoneRectangle || tradeAlertNew.GetToolType() == Constants.ToolType.ZoneRectangleNEW)
					{
						// The cast depends on the tool-type check above; tools of other types are
						// skipped.
						ZoneRectangleNew zoneRectangleNew = (ZoneRectangleNew)tradeAlertNew;
						if (oldZone.GetStartPoint().ToString() == zoneRectangleNew.GetStartPoint() && oldZone.GetEndPoint().ToString() == zoneRectangleNew.GetEndPoint())
						{
							// Rounding both sides to two decimals before comparing the strings
							// lets small float drift still match: 101.234 and 101.2349 both become
							// "101.23".
							if (Math.Round(Convert.ToDouble(oldZone.TopZoneValue.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(zoneRectangleNew.TopZoneValue), 2).ToString())
							{
								if (Math.Round(Convert.ToDouble(oldZone.BottomZoneValue.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(zoneRectangleNew.BottomZoneValue), 2).ToString())
								{
									if (oldZone.ToolNumber == zoneRectangleNew.ToolNumber.ToString())
									{
										zoneRectangleNew.CopyProperties(zrect);
									}
								}
							}
						}
					}
				}
				// Only alerts whose screen still exists in the account's dicScreen are handled;
				// ToList iterates over a separate list built from that filter.
				foreach (AlertList alertList in AlertList.SerializedAlerts.Where((AlertList abc) => Variables.objAccount.dicScreen.ContainsKey(abc.ScreenName)).ToList<AlertList>())
				{
					if (alertList != null && alertList.ToolRefCode != null)
					{
						string[] array = alertList.ToolRefCode.Split(new char[]
						{
							'$'
						});
						// Only references whose first field is 820 or 850 are handled. The code
						// reads field 3 as the start point, 4 as the start time, 5 as the top, 6
						// as the end point, 7 as the end time, 8 as the bottom, 12 to 14 as prices
						// and 15 as the tool number. A reference with fewer than 16 fields throws
						// and ends the whole loop through the catch below.
						if (array[0] == "820" || array[0] == "850")
						{
							List<ZoneRectangleNew> list = new List<ZoneRectangleNew>();
							// The same match as in the tool loop, but against the stored fields,
							// so an alert is rewritten only when it was saved for exactly the old
							// zone.
							if (oldZone.GetStartPoint().ToString() == array[3] && oldZone.GetEndPoint().ToString() == array[6])
							{
								if (Math.Round(Convert.ToDouble(oldZone.TopZoneValue.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(array[5]), 2).ToString())
								{
									if (Math.Round(Convert.ToDouble(oldZone.BottomZoneValue.ToString()), 2).ToString() == Math.Round(Convert.ToDouble(array[8]), 2).ToString())
									{
										if (oldZone.ToolNumber == array[15])
										{
											list.Add(oldZone);
										}
									}
								}
							}
							if (list != null)
							{
								if (list.Count > 0)
								{
									array[3] = zrect.GetStartPoint().ToString();
									array[4] = zrect.StartTime.ToString();
									array[6] = zrect.GetEndPoint().ToString();
									array[7] = zrect.EndTime.ToString();
									array[5] = zrect.TopZoneValue.ToString();
									array[8] = zrect.BottomZoneValue.ToString();
									// Trailing zero fractions are stripped from the stored times,
									// for example "09:15:00.0000000" becomes "09:15:00".
									if (!string.IsNullOrEmpty(array[4]))
									{
										if (array[4].Contains(".0000000"))
										{
											array[4] = array[4].Replace(".0000000", string.Empty);
										}
									}
									if (!string.IsNullOrEmpty(array[7]))
									{
										if (array[7].Contains(".0000000"))
										{
											array[7] = array[7].Replace(".0000000", string.Empty);
										}
									}
									// Fresh instances stand in when no target tool is found, so a
									// missing target supplies the EndPrice of a new Target1New.
									Target1New target1New = new Target1New();
									Target1New target1New2 = new Target1New();
									Target1New target1New3 = new Target1New();
									string objId = base.Name;
									// Targets are looked up in oToolHolder in MyAnalysis mode and
									// in lstTools otherwise. A target belongs here when its RefId
									// equals this control's Name. If several match, the last one
									// seen wins.
									if (this.GetMode() == WinFormChartConstant.Mode.MyAnalysis)
									{
										foreach (Target1New ch in this.oToolHolder.OfType<Target1New>())
										{
											if (ch.toolType == "Target1New")
											{
												if (ch.RefId == objId)
												{
													target1New = ch;
												}
											}
											if (ch.toolType == "Target2New")
											{
												if (ch.RefId == objId)
												{
													target1New2 = ch;
												}
											}
											if (ch.toolType == "Target3New")
											{
												if (ch.RefId == objId)
												{
													target1New3 = ch;
												}
											}
										}
									}
									else
									{
										foreach (Target1New target1New4 in this.lstTools.OfType<Target1New>())
										{
											if (target1New4.toolType == "Target1New")
											{
												if (target1New4.RefId == objId)
												{
													target1New = target1New4;
												}
											}
											if (target1New4.toolType == "Target2New")
											{
												if (target1New4.RefId == objId)
												{
													target1New2 = target1New4;
												}
											}
											if (target1New4.toolType == "Target3New")
											{
												if (target1New4.RefId == objId)
												{
													target1New3 = target1New4;
												}
											}
										}
									}
									// Only prices the alert already holds (non-null and non-empty)
									// are replaced with a target's EndPrice, so unused price slots
									// stay empty.
									if (alertList.LowerPrice != null)
									{
										if (alertList.LowerPrice != "")
										{
											alertList.SetLowerPrice(target1New.EndPrice.ToString());
										}
									}
									if (alertList.Object2Price != null)
									{
										if (alertList.Object2Price != "")
										{
											alertList.SetObject2Price(target1New2.EndPrice.ToString());
										}
									}
									if (alertList.UpperPrice != null)
									{
										if (alertList.UpperPrice != "")
										{
											alertList.SetUpperPrice(target1New3.EndPrice.ToString());
										}
									}
								}
							}
							// This write-back runs for every handled alert, matched or not, so
							// fields 12 to 14 always mirror the alert's current prices before the
							// reference is rejoined with '$' and the configuration file is saved.
							if (alertList.LowerPrice != null)
							{
								array[12] = alertList.LowerPrice.ToString();
							}
							if (alertList.Object2Price != null)
							{
								array[13] = alertList.Object2Price.ToString();
							}
							if (alertList.UpperPrice != null)
							{
								array[14] = alertList.UpperPrice.ToString();
							}
							alertList.UpdateAlertFields(string.Join("$", array));
							Variables.UpdateScreenConfigFile();
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any parse or index failure is reported here, and any alerts not yet reached in
				// the loop stay unchanged.
				GeneralEvents.Reference.HandleException(this, e.Message + "\n" + e.ToString());
			}
		}

		/// <summary>
		/// Applies a completed drag to zoneRectangleObj1 at bar index x1 and price y1. When awg is
		/// set, the click becomes the start anchor; when awh is set, it becomes the end anchor.
		/// Anchors are then reordered so the start precedes the end, top and bottom are set from
		/// the two prices, the select tool is restored, and the final top and bottom are copied to
		/// the ref parameters.
		/// </summary>
		private void DrawMonthlyOHLC_Bar_Candle_Line(MouseEventArgs e, int x1, float y1, ZoneRectangleNew zoneRectangleObj1, ref float topZoneValue, ref float bottomZoneValue)
		{
			try
			{
				// Pixel positions of the zone's current corners are computed from its anchor times
				// and prices through GetPointValue.
				int x2 = (int)this.GetPointValue(Convert.ToInt32(zoneRectangleObj1.LeftAnchorTime), zoneRectangleObj1.LowerAnchorTime);
				int x3 = (int)this.GetPointValue(Convert.ToInt32(zoneRectangleObj1.RightAnchorTime), zoneRectangleObj1.UpperAnchorTime);
				int y2 = (int)this.GetPointValue(zoneRectangleObj1.UpperPrice, Convert.ToSingle(this.GetPanelTop("picChart")));
				int y3 = (int)this.GetPointValue(zoneRectangleObj1.LowerPrice, Convert.ToSingle(this.GetPanelTop("picChart")));
				Line line = new Line(new Point(x2, y2), new Point(x3, y3));
				if (this.awg)
				{
					zoneRectangleObj1.UpperPrice = y1;
					zoneRectangleObj1.StartIndex = x1;
					// The date and time come from the bar at x1, so x1 must be a valid index into
					// ChartData.Series.Bars.
					zoneRectangleObj1.LeftAnchorTime = this.ChartData.Series.Bars[x1].Date.ToString();
					zoneRectangleObj1.StartPoint = this.ChartData.Series.Bars[x1].Date.ToString();
					if (this.ChartSettings.Mode_Type != Constants.GraphDataType.Renko)
					{
						zoneRectangleObj1.LowerAnchorTime = this.ChartData.Series.Bars[x1].Time.ToString();
						zoneRectangleObj1.StartTime = this.ChartData.Series.Bars[x1].Time.ToString();
					}
					if (this.ChartSettings.Mode_Type != Constants.GraphDataType.Renko)
					{
						if (zoneRectangleObj1.IntervalUnit == "60")
						{
							if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Line_Only)
							{
								// An empty time would break the HH:mm:ss parse below. An empty
								// start defaults to midnight and an empty end to 23:59:59, so the
								// zone covers the whole day.
								if (zoneRectangleObj1.StartTime.Length == 0)
								{
									zoneRectangleObj1.StartTime = "00:00:00";
									zoneRectangleObj1.LowerAnchorTime = "00:00:00";
								}
								if (zoneRectangleObj1.EndTime.Length == 0)
								{
									zoneRectangleObj1.EndTime = "23:59:59";
									zoneRectangleObj1.UpperAnchorTime = "23:59:59";
								}
							}
						}
						// Times are turned into sortable numbers by joining the hours, minutes and
						// seconds: "09:15:30" becomes 91530 and "14:00:00" becomes 140000. This
						// works only for two-digit fields, and a time with fewer than three parts
						// throws into the catch.
						string[] array = zoneRectangleObj1.LowerAnchorTime.Split(new char[]
						{
							':'
						});
						long num = Convert.ToInt64(string.Concat(array[0], array[1], array[2]));
						string[] array2 = zoneRectangleObj1.UpperAnchorTime.Split(new char[]
						{
							':'
						});
						long num2 = Convert.ToInt64(string.Concat(array2[0], array2[1], array2[2]));
						if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Normal)
						{
							// For Normal charts, a start time later than the end time on the same
							// point swaps the times and the two prices, so the first anchor stays the earlier one.
							if (num > num2 && zoneRectangleObj1.GetStartPoint() == zoneRectangleObj1.GetEndPoint())
							{
								string lowerAnchorTime = zoneRectangleObj1.LowerAnchorTime;
								zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
								zoneRectangleObj1.UpperAnchorTime = lowerAnchorTime;
								lowerAnchorTime = zoneRectangleObj1.StartTime;
								zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
								zoneRectangleObj1.EndTime = lowerAnchorTime;
								float upperPrice = zoneRectangleObj1.UpperPrice;
								zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
								zoneRectangleObj1.LowerPrice = upperPrice;
							}
						}
						else if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Line_Only)
						{
							// In Line_Only mode the points are compared as integers. If both
							// anchors share a point, only the times and prices are swapped when
							// reversed. If the start point is later, the dates, points, times and
							// prices are all swapped.
							if (Convert.ToInt32(zoneRectangleObj1.GetStartPoint()) == Convert.ToInt32(zoneRectangleObj1.GetEndPoint()))
							{
								if (num > num2)
								{
									string lowerAnchorTime2 = zoneRectangleObj1.LowerAnchorTime;
									zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
									zoneRectangleObj1.UpperAnchorTime = lowerAnchorTime2;
									lowerAnchorTime2 = zoneRectangleObj1.StartTime;
									zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
									zoneRectangleObj1.EndTime = lowerAnchorTime2;
									float upperPrice2 = zoneRectangleObj1.UpperPrice;
									zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
									zoneRectangleObj1.LowerPrice = upperPrice2;
								}
							}
							else if (Convert.ToInt32(zoneRectangleObj1.GetStartPoint()) > Convert.ToInt32(zoneRectangleObj1.GetEndPoint()))
							{
								string text = zoneRectangleObj1.LeftAnchorTime;
								zoneRectangleObj1.LeftAnchorTime = zoneRectangleObj1.RightAnchorTime;
								zoneRectangleObj1.RightAnchorTime = text;
								text = zoneRectangleObj1.GetStartPoint();
								zoneRectangleObj1.StartPoint = zoneRectangleObj1.GetEndPoint();
								zoneRectangleObj1.EndPoint = text;
								text = zoneRectangleObj1.LowerAnchorTime;
								zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
								zoneRectangleObj1.UpperAnchorTime = text;
								text = zoneRectangleObj1.StartTime;
								zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
								zoneRectangleObj1.EndTime = text;
								float upperPrice3 = zoneRectangleObj1.UpperPrice;
								zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
								zoneRectangleObj1.LowerPrice = upperPrice3;
							}
						}
					}
				}
				if (this.awh)
				{
					zoneRectangleObj1.LowerPrice = y1;
					zoneRectangleObj1.EndIndex = x1;
					zoneRectangleObj1.RightAnchorTime = this.ChartData.Series.Bars[x1].Date.ToString();
					zoneRectangleObj1.EndPoint = this.ChartData.Series.Bars[x1].Date.ToString();
					if (this.ChartSettings.Mode_Type != Constants.GraphDataType.Renko)
					{
						zoneRectangleObj1.UpperAnchorTime = this.ChartData.Series.Bars[x1].Time.ToString();
						zoneRectangleObj1.EndTime = this.ChartData.Series.Bars[x1].Time.ToString();
					}
					if (this.ChartSettings.Mode_Type != Constants.GraphDataType.Renko)
					{
						// Unlike the start branch, empty times are defaulted here for every
						// non-Renko chart, whatever the interval.
						if (zoneRectangleObj1.StartTime.Length == 0)
						{
							zoneRectangleObj1.StartTime = "00:00:00";
							zoneRectangleObj1.LowerAnchorTime = "00:00:00";
						}
						if (zoneRectangleObj1.EndTime.Length == 0)
						{
							zoneRectangleObj1.EndTime = "23:59:59";
							zoneRectangleObj1.UpperAnchorTime = "23:59:59";
						}
						string[] array3 = zoneRectangleObj1.LowerAnchorTime.Split(new char[]
						{
							':'
						});
						long num3 = Convert.ToInt64(string.Concat(array3[0], array3[1], array3[2]));
						string[] array4 = zoneRectangleObj1.UpperAnchorTime.Split(new char[]
						{
							':'
						});
						long num4 = Convert.ToInt64(string.Concat(array4[0], array4[1], array4[2]));
						if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Normal)
						{
							if (num3 > num4 && zoneRectangleObj1.GetStartPoint() == zoneRectangleObj1.GetEndPoint())
							{
								string lowerAnchorTime3 = zoneRectangleObj1.LowerAnchorTime;
								zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
								zoneRectangleObj1.UpperAnchorTime = lowerAnchorTime3;
								lowerAnchorTime3 = zoneRectangleObj1.StartTime;
								zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
								zoneRectangleObj1.EndTime = lowerAnchorTime3;
								float upperPrice4 = zoneRectangleObj1.UpperPrice;
								zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
								zoneRectangleObj1.LowerPrice = upperPrice4;
							}
						}
						else if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Line_Only)
						{
							// Here the reversed-point case is checked first, and same-point
							// reversed times second, giving the same swaps as in the start branch.
							if (Convert.ToInt32(zoneRectangleObj1.GetStartPoint()) > Convert.ToInt32(zoneRectangleObj1.GetEndPoint()))
							{
								string text2 = zoneRectangleObj1.LeftAnchorTime;
								zoneRectangleObj1.LeftAnchorTime = zoneRectangleObj1.RightAnchorTime;
								zoneRectangleObj1.RightAnchorTime = text2;
								text2 = zoneRectangleObj1.GetStartPoint();
								zoneRectangleObj1.StartPoint = zoneRectangleObj1.GetEndPoint();
								zoneRectangleObj1.EndPoint = text2;
								text2 = zoneRectangleObj1.LowerAnchorTime;
								zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
								zoneRectangleObj1.UpperAnchorTime = text2;
								text2 = zoneRectangleObj1.StartTime;
								zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
								zoneRectangleObj1.EndTime = text2;
								float upperPrice5 = zoneRectangleObj1.UpperPrice;
								zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
								zoneRectangleObj1.LowerPrice = upperPrice5;
							}
							else if (Convert.ToInt32(zoneRectangleObj1.GetStartPoint()) == Convert.ToInt32(zoneRectangleObj1.GetEndPoint()) && num3 > num4)
							{
								string lowerAnchorTime4 = zoneRectangleObj1.LowerAnchorTime;
								zoneRectangleObj1.LowerAnchorTime = zoneRectangleObj1.UpperAnchorTime;
								zoneRectangleObj1.UpperAnchorTime = lowerAnchorTime4;
								lowerAnchorTime4 = zoneRectangleObj1.StartTime;
								zoneRectangleObj1.StartTime = zoneRectangleObj1.EndTime;
								zoneRectangleObj1.EndTime = lowerAnchorTime4;
								float upperPrice6 = zoneRectangleObj1.UpperPrice;
								zoneRectangleObj1.UpperPrice = zoneRectangleObj1.LowerPrice;
								zoneRectangleObj1.LowerPrice = upperPrice6;
							}
						}
					}
				}
				// The higher price becomes the top. Upper 100 and lower 105 give top 105 and
				// bottom 100.
				if (zoneRectangleObj1.UpperPrice > zoneRectangleObj1.LowerPrice)
				{
					zoneRectangleObj1.TopZoneValue = zoneRectangleObj1.UpperPrice;
					zoneRectangleObj1.BottomZoneValue = zoneRectangleObj1.LowerPrice;
				}
				else
				{
					zoneRectangleObj1.TopZoneValue = zoneRectangleObj1.LowerPrice;
					zoneRectangleObj1.BottomZoneValue = zoneRectangleObj1.UpperPrice;
				}
				// Renko zones take their points straight from the left and right anchors and are
				// put in ascending order. This needs the anchors to parse as integers.
				if (this.ChartSettings.Mode_Type == Constants.GraphDataType.Renko)
				{
					zoneRectangleObj1.StartPoint = zoneRectangleObj1.LeftAnchorTime;
					zoneRectangleObj1.EndPoint = zoneRectangleObj1.RightAnchorTime;
					if (Convert.ToInt32(zoneRectangleObj1.GetStartPoint()) > Convert.ToInt32(zoneRectangleObj1.GetEndPoint()))
					{
						string startPoint = zoneRectangleObj1.GetStartPoint();
						zoneRectangleObj1.StartPoint = zoneRectangleObj1.GetEndPoint();
						zoneRectangleObj1.EndPoint = startPoint;
					}
				}
				// When the start time still equals the lower anchor, the end time is realigned to
				// the upper anchor so the two time pairs agree.
				if (zoneRectangleObj1.LowerAnchorTime != null)
				{
					if (zoneRectangleObj1.LowerAnchorTime.Length > 0)
					{
						if (zoneRectangleObj1.LowerAnchorTime == zoneRectangleObj1.StartTime)
						{
							if (zoneRectangleObj1.EndTime != zoneRectangleObj1.UpperAnchorTime)
							{
								zoneRectangleObj1.EndTime = zoneRectangleObj1.UpperAnchorTime;
							}
						}
					}
				}
				// The drag finishes by restoring the default cursor, switching to the Select tool,
				// storing the mouse position and marking the selection as released.
				this.Cursor = Cursors.Default;
				this.ToolSelector.SetSelectedTool(IndicatorType.Select, this.ChartName);
				SelectTool.SelectedPt.X = e.X;
				SelectTool.SelectedPt.Y = e.Y;
				ObjectChooser.SelectedToolSelection = eSelectToolSelection.SelectedButReleased;
				bottomZoneValue = zoneRectangleObj1.BottomZoneValue;
				topZoneValue = zoneRectangleObj1.TopZoneValue;
			}
			catch (Exception e2)
			{
				GeneralEvents.Reference.HandleException(this, e2.Message + "\n" + e2.ToString());
			}
		}

		/// <summary>
		/// Returns the price an alert should fire at after the zone's edges move to modifiedSP and
		/// modifiedEP. For ZoneRectangle, trigger types 6 and 8 take modifiedSP, and 9, 29 and 51
		/// take modifiedEP. ZoneRectangleNEW reverses this: with SP 100 and EP 110, trigger 8 gives
		/// 110. Any other trigger or tool type returns alertPrice unchanged.
		/// </summary>
		public static decimal SetZoneAlertPrice(decimal alertPrice, ZoneRectangleNew zrect, float modifiedSP, float modifiedEP, AlertList objAlert)
		{
			if (zrect.GetToolType() == Constants.ToolType.ZoneRectangle)
			{
				string text = Convert.ToString(objAlert.Trigger_TypeId);
				if (text != null)
				{
					if (text == "6" || text == "8")
					{
						alertPrice = Convert.ToDecimal(modifiedSP);
					}
					else if (text == "9" || text == "29" || text == "51")
					{
						alertPrice = Convert.ToDecimal(modifiedEP);
					}
				}
			}
			else if (zrect.GetToolType() == Constants.ToolType.ZoneRectangleNEW)
			{
				string text2 = Convert.ToString(objAlert.Trigger_TypeId);
				if (text2 != null)
				{
					if (text2 == "6" || text2 == "8")
					{
						alertPrice = Convert.ToDecimal(modifiedEP);
					}
					else if (text2 == "9" || text2 == "29" || text2 == "51")
					{
						alertPrice = Convert.ToDecimal(modifiedSP);
					}
				}
			}
			return alertPrice;
		}
	}
}
