/*
 * Filters and places news bubbles, sets a screen offset for bubbles by news type, hit-tests supply
 * and demand zones on mouse-down, and records Renko bar offsets for drawing tools being changed.
 * All of it works on the shared lstTools collection and on static selection state in Defines and
 * SelectTool. A news symbol reaches lstTools only after it is checked against the chart's current
 * scrip, exchange and visible range. A zone click writes the selected tool and click point into
 * the shared state and opens the properties window. After a modify action, each tool's Renko
 * distances are stored, or zeroed on non-Renko charts, and its selected and dragging flags are
 * cleared.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Adds the symbol only when its scrip code and exchange match ScripInfo and its BaseX is
		/// visible. A Results symbol is also dropped when the graph is not daily, or when lstTools
		/// already holds a Results NewsSymbol for the same scrip and exchange. Other types are
		/// never checked for duplicates. Any exception is logged with its stack trace, and nothing
		/// is added.
		/// </summary>
		private void AddNewsBubbleTool(NewsSymbol newsSymbol)
		{
			// Counts existing Results bubbles for the same scrip and exchange. The loop breaks on
			// the first match, so num is only ever 0 or 1.
			int num = 0;
			try
			{
				IEnumerator<NewsSymbol> enumerator = this.lstTools.OfType<NewsSymbol>().GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						NewsSymbol current = enumerator.Current;
						// The static string.Equals treats two nulls as equal, so symbols with null
						// codes still match each other.
						if (string.Equals(current.ScripCode, newsSymbol.ScripCode))
						{
							if (string.Equals(current.Exchange, newsSymbol.Exchange))
							{
								if (current.InformationType == Constants.NewsTypes.Results)
								{
									if (newsSymbol.InformationType == Constants.NewsTypes.Results)
									{
										num++;
										break;
									}
								}
							}
						}
					}
				}
				finally
				{
					if (enumerator != null)
					{
						enumerator.Dispose();
					}
				}
				if (string.Equals(newsSymbol.ScripCode, this.ScripInfo.ScripCode))
				{
					if (string.Equals(newsSymbol.Exchange, this.ScripInfo.Exchange))
					{
						// && binds tighter than ||, so this reads (Results and not daily) or num >
						// 0. num can only be positive for an incoming Results symbol. Example: a
						// Results bubble on an intraday graph returns here, while a News bubble on
						// the same graph carries on.
						if (newsSymbol.InformationType == Constants.NewsTypes.Results && this.ScripInfo.GraphDataType != Constants.GraphDataType.Daily || num > 0)
						{
							return;
						}
						// A symbol whose BaseX is out of view is simply not added; nothing here
						// keeps it for later.
						if (this.IsBaseXVisible(newsSymbol.BaseX))
						{
							this.lstTools.Add(newsSymbol);
						}
					}
				}
			}
			catch (Exception ex)
			{
				SLog.Log(GeneralEvents.Reference, this, "Exception : AddNewsBubbleTool" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Pushes finalY down by a fixed step for each type: News 10, CorporateAction 30,
		/// Announcement 50, Results 10. The step is taken only if the new value stays strictly
		/// above the bottom of the instance's DrawRectangle. Example: with finalY 480 and bottom
		/// 500, News gives 490, but CorporateAction would give 510, so it stays 480. Other types,
		/// or a lookup that throws, return finalY unchanged.
		/// </summary>
		private int SelectedItemFinalYAxis(NewsSymbol newsSymbol, int finalY)
		{
			try
			{
				// InformationType holds one value, so at most one of these four independent checks
				// adds an offset.
				if (newsSymbol.InformationType == Constants.NewsTypes.News)
				{
					if (finalY + 10 < this.graphInstContainer[newsSymbol.InstanceId].DrawRectangle.Bottom)
					{
						finalY += 10;
					}
				}
				if (newsSymbol.InformationType == Constants.NewsTypes.CorporateAction)
				{
					if (finalY + 30 < this.graphInstContainer[newsSymbol.InstanceId].DrawRectangle.Bottom)
					{
						finalY += 30;
					}
				}
				if (newsSymbol.InformationType == Constants.NewsTypes.Announcement)
				{
					if (finalY + 50 < this.graphInstContainer[newsSymbol.InstanceId].DrawRectangle.Bottom)
					{
						finalY += 50;
					}
				}
				if (newsSymbol.InformationType == Constants.NewsTypes.Results)
				{
					if (finalY + 10 < this.graphInstContainer[newsSymbol.InstanceId].DrawRectangle.Bottom)
					{
						finalY += 10;
					}
				}
			}
			catch (Exception ex)
			{
				SLog.Log(GeneralEvents.Reference, this, "Exception : SelectedItemFinalYAxis" + ex.Message + ", " + ex.StackTrace);
			}
			return finalY;
		}

		/// <summary>
		/// Each matching zone is tested against the click, but the loop does not stop at a hit.
		/// Where zones overlap, the last matching zone in lstTools becomes SelectedTool, and the
		/// properties window is opened once per hit.
		/// </summary>
		private void SelectZoneToolOnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Returns only when the user lacks the TechnicalDrawingTools module and the app is not
			// in demo mode; either one allows selection.
			if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TechnicalDrawingTools) && !Defines.IsDemo)
			{
				return;
			}
			// No hit-testing runs while an instance change has not yet been rendered, since zone
			// positions would be stale.
			if (!this.IsInstanceChangedNotRendered)
			{
				using (IEnumerator<ZoneRectangleNew> enumerator = this.lstTools.OfType<ZoneRectangleNew>().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ZoneRectangleNew zoneRectangleNew = enumerator.Current;
						// The rolling-gap filter applies only when FutureRollingGapInfo is loaded;
						// otherwise rolling-gap zones are hit-tested like any other.
						if (Defines.FutureRollingGapInfo != null)
						{
							if (zoneRectangleNew.Type == Constants.ToolType.SupplyZone || zoneRectangleNew.Type == Constants.ToolType.DemandZone)
							{
								if (zoneRectangleNew != null && zoneRectangleNew.IsFutureRollingGap)
								{
									// When rolling-gap data is loaded, a rolling-gap zone is
									// skipped, and zones later in lstTools are still checked.
									continue;
								}
							}
						}
						Constants.ToolType type = zoneRectangleNew.Type;
						if (type == Constants.ToolType.DemandZone || type == Constants.ToolType.SupplyZone)
						{
							if (Defines.CurrentIndicator == IndicatorType.Select)
							{
								// Pixel X of the zone's start point, used only to place the
								// properties window for manually entered zones.
								int num3 = (int)this.GetPixelX(DesignerUtsRelated.GetShowBaseX(zoneRectangleNew.StartPoint), zoneRectangleNew.StartTime);
								Rectangle hBarPos = this.GetHBarPos(zoneRectangleNew);
								// A click counts if it lands on the horizontal bar area or on the
								// zone's caption rectangle.
								if (hBarPos.Contains(e.X, e.Y) || zoneRectangleNew.recZoneCaption.Contains(e.X, e.Y))
								{
									// Global selection state is set before SelectedTool so that
									// other handlers reading Defines see a consistent tool type
									// and segment.
									Defines.SetSelectToolSelection(eSelectToolSelection.SelectedNotReleased);
									Defines.SetSelectedTool(this.ParentForm, IndicatorType.Select, this.InstanceId);
									Defines.SelectedToolType = zoneRectangleNew.Type;
									Defines.SelectedSegmentCode = zoneRectangleNew.SegmentCode;
									this.SelectedTool = zoneRectangleNew;
									SelectTool.SelectedPt.X = e.X;
									SelectTool.SelectedPt.Y = e.Y;
									this.GetParentControl("pnlMainChart").Parent.Focus();
									// Non-manual zones anchor the window at the bar rectangle.
									// Manual zones keep the bar's Y and size but use the start
									// point's pixel X.
									if (!zoneRectangleNew.IsManualEntry)
									{
										SelectToolWindow.OpenToolObjectProperties(hBarPos);
									}
									else
									{
										SelectToolWindow.OpenToolObjectProperties(new Rectangle(num3, hBarPos.Y, hBarPos.Width, hBarPos.Height));
									}
									this.Invalidate();
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Acts only when tool.Action equals this method's name. On a Renko chart it takes the bar
		/// index of a tool anchor from GetTransformBars and the bar index of the dragged point from
		/// TransformBars. It stores their absolute difference in a field chosen by the tool type.
		/// On other chart types it zeroes those fields instead. Types not listed only have their
		/// flags cleared at the end.
		/// </summary>
		public void SetRenkoIndexForModifyingTool(ITool tool)
		{
			try
			{
				// Each case casts to the class expected for that Type. A failed cast lands in the
				// catch, so IsSelected and IsDragging stay set.
				switch (tool.Type)
				{
				case Constants.ToolType.TrendLine:
				case Constants.ToolType.ExtendedLine:
				{
					TTTrendLineNew tttrendLineNew = (TTTrendLineNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							// Example: start anchor at bar 120 and the dragged start at bar 115
							// gives XStart = 5. Math.Abs drops the direction, so bar 125 also
							// gives 5.
							int num = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(tttrendLineNew.StartPoint), tttrendLineNew.startTime);
							int transformBars = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(tttrendLineNew.EndPoint), tttrendLineNew.EndTime);
							int num2 = 0;
							int i = 0;
							// Start is checked before End, so a line flagged as both only updates
							// its start offset.
							if (tttrendLineNew.IsStart)
							{
								num2 = tttrendLineNew.XStart;
								i = this.TransformBars(tttrendLineNew.NewStartPoint.X, false);
								tttrendLineNew.XStart = Math.Abs(num - i);
								if (tttrendLineNew.IsStartLinked)
								{
									// num2 was read before XStart was overwritten, so a linked
									// start moves the old start offset into StartY.
									tttrendLineNew.StartY = num2;
								}
							}
							else if (tttrendLineNew.IsEnd)
							{
								num2 = tttrendLineNew.XStart;
								i = this.TransformBars(tttrendLineNew.NewEndPoint.X, false);
								// The end offset is measured from the end anchor and stored in
								// StartY.
								tttrendLineNew.StartY = Math.Abs(transformBars - i);
								if (tttrendLineNew.IsEndLinked)
								{
									// num2 holds the previous XStart, so a linked end keeps the
									// stored start offset.
									tttrendLineNew.XStart = num2;
								}
							}
						}
						else
						{
							tttrendLineNew.XStart = 0;
							tttrendLineNew.StartY = 0;
						}
					}
					break;
				}
				case Constants.ToolType.Retracement:
				{
					ReTracementLineNew reTracementLineNew = (ReTracementLineNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							// Bottom and top offsets each use their own anchor; bottom wins if
							// both are selected.
							int transformBars2 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(reTracementLineNew.BotStartPoint), reTracementLineNew.BottomStartTime);
							int transformBars3 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(reTracementLineNew.TopStartPoint), reTracementLineNew.TopStartTime);
							int num3 = 0;
							if (reTracementLineNew.IsBottomSelected)
							{
								num3 = this.TransformBars(reTracementLineNew.BotEndPoint.X, false);
								reTracementLineNew.BottomX = Math.Abs(transformBars2 - num3);
							}
							else if (reTracementLineNew.IsTopSelected)
							{
								num3 = this.TransformBars(reTracementLineNew.TopEndPoint.X, false);
								reTracementLineNew.TopX = Math.Abs(transformBars3 - num3);
							}
						}
						else
						{
							reTracementLineNew.BottomX = 0;
							reTracementLineNew.TopX = 0;
						}
					}
					// These flags are cleared on every call, whatever the Action or chart type.
					reTracementLineNew.IsBottomSelected = false;
					reTracementLineNew.IsTopSelected = false;
					break;
				}
				case Constants.ToolType.Symbol:
				{
					SymbolNew symbolNew = (SymbolNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars4 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(symbolNew.SymbolStartPoint), symbolNew.SymbolStartTime);
							int i = 0;
							if (symbolNew.IsSymbolSelected)
							{
								// Only XStart is updated on Renko; StartY is touched only by the
								// non-Renko reset.
								i = this.TransformBars(symbolNew.EndPoint.X, false);
								symbolNew.XStart = Math.Abs(transformBars4 - i);
							}
						}
						else
						{
							symbolNew.XStart = 0;
							symbolNew.StartY = 0;
						}
					}
					break;
				}
				case Constants.ToolType.Letter:
				{
					LetterNew letterNew = (LetterNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars5 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(letterNew.TextStartPoint), letterNew.TextStartTime);
							int i = 0;
							if (letterNew.IsTextSelected)
							{
								i = this.TransformBars(letterNew.EndPoint.X, false);
								// For letters the Renko distance goes into TextStartHeight.
								letterNew.TextStartHeight = Math.Abs(transformBars5 - i);
							}
						}
						else
						{
							letterNew.TextStartHeight = 0;
							letterNew.XStart = 0;
						}
					}
					break;
				}
				case Constants.ToolType.VerticalLine:
				{
					VerticalLineNew verticalLineNew = (VerticalLineNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars6 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(verticalLineNew.TextStartPoint), verticalLineNew.TextStartTime);
							int num4 = 0;
							if (verticalLineNew.IsLeftPoint)
							{
								// Unlike the other tools, the vertical line passes true as
								// TransformBars' second argument.
								num4 = this.TransformBars(verticalLineNew.EndPoint.X, true);
								verticalLineNew.VerticalX = Math.Abs(transformBars6 - num4);
							}
						}
						else
						{
							verticalLineNew.VerticalX = 0;
						}
					}
					break;
				}
				case Constants.ToolType.FibonacciExtension:
				{
					FibonacciExtensionLineNew fibonacciExtensionLineNew = (FibonacciExtensionLineNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							// Top, bottom and middle each have their own anchor. Only the first
							// selected part, in that order, is updated.
							int transformBars7 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(fibonacciExtensionLineNew.TopStartPoint), fibonacciExtensionLineNew.TopStartTime);
							int transformBars8 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(fibonacciExtensionLineNew.BotStartPoint), fibonacciExtensionLineNew.BottomStartTime);
							int transformBars9 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(fibonacciExtensionLineNew.MidStartPoint), fibonacciExtensionLineNew.MiddleStartTime);
							int num5 = 0;
							if (fibonacciExtensionLineNew.IsTopDottedLine)
							{
								num5 = this.TransformBars(fibonacciExtensionLineNew.TopEndPoint.X, false);
								fibonacciExtensionLineNew.XStart = Math.Abs(transformBars7 - num5);
							}
							else if (fibonacciExtensionLineNew.IsBottomDottedLine)
							{
								num5 = this.TransformBars(fibonacciExtensionLineNew.BotEndPoint.X, false);
								fibonacciExtensionLineNew.BotX = Math.Abs(transformBars8 - num5);
							}
							else if (fibonacciExtensionLineNew.IsMidDottedLine)
							{
								num5 = this.TransformBars(fibonacciExtensionLineNew.MidEndPoint.X, false);
								fibonacciExtensionLineNew.MiddleX = Math.Abs(transformBars9 - num5);
							}
						}
						else
						{
							fibonacciExtensionLineNew.XStart = 0;
							fibonacciExtensionLineNew.MiddleX = 0;
						}
					}
					break;
				}
				case Constants.ToolType.DemandZone:
				case Constants.ToolType.SupplyZone:
				{
					ZoneRectangleNew zoneRectangleNew = (ZoneRectangleNew)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars10 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(zoneRectangleNew.StartPoint), zoneRectangleNew.StartTime);
							int transformBars11 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(zoneRectangleNew.EndPoint), zoneRectangleNew.EndTime);
							int num6 = 0;
							// The up offset is measured from the start anchor and the down offset
							// from the end anchor.
							if (zoneRectangleNew.IsUpSide)
							{
								num6 = this.TransformBars(zoneRectangleNew.UpPoint.X, false);
								zoneRectangleNew.UpX = Math.Abs(transformBars10 - num6);
							}
							else if (zoneRectangleNew.IsDownSide)
							{
								num6 = this.TransformBars(zoneRectangleNew.DownPoint.X, false);
								zoneRectangleNew.DownX = Math.Abs(transformBars11 - num6);
							}
						}
						else
						{
							zoneRectangleNew.UpX = 0;
							zoneRectangleNew.DownX = 0;
						}
					}
					break;
				}
				case Constants.ToolType.Target1:
				case Constants.ToolType.Target2:
				case Constants.ToolType.Target3:
				case Constants.ToolType.Target4:
				case Constants.ToolType.Target5:
				{
					// All five target types share the Target1New class, and only the up side is
					// updated on Renko.
					Target1New target1New = (Target1New)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars12 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(target1New.StartPoint), target1New.startTime);
							int num7 = 0;
							if (target1New.IsUpSide)
							{
								num7 = this.TransformBars(target1New.UpPoint.X, false);
								target1New.UpX = Math.Abs(transformBars12 - num7);
							}
						}
						else
						{
							target1New.UpX = 0;
							target1New.DownX = 0;
						}
					}
					break;
				}
				case Constants.ToolType.PitchFork:
				{
					PitchFork pitchFork = (PitchFork)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars13 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(pitchFork.Point1), pitchFork.Point1Time);
							int transformBars14 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(pitchFork.Point2), pitchFork.Point2Time);
							int transformBars15 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(pitchFork.Point3), pitchFork.Point3Time);
							int num8 = 0;
							// Point1 takes priority over Point2, and Point2 over Point3. Their
							// distances go into XStart, YStart and X in that order.
							if (pitchFork.IsPoint1)
							{
								num8 = this.TransformBars(pitchFork.EndPoint1.X, false);
								pitchFork.XStart = Math.Abs(transformBars13 - num8);
							}
							else if (pitchFork.IsPoint2)
							{
								num8 = this.TransformBars(pitchFork.EndPoint2.X, false);
								pitchFork.YStart = Math.Abs(transformBars14 - num8);
							}
							else if (pitchFork.IsPoint3)
							{
								num8 = this.TransformBars(pitchFork.EndPoint3.X, false);
								pitchFork.X = Math.Abs(transformBars15 - num8);
							}
						}
						else
						{
							pitchFork.XStart = 0;
							pitchFork.X = 0;
						}
					}
					// The arrow flag is cleared on every call, like the selection flags below.
					pitchFork.IsUpDownArrow = false;
					break;
				}
				case Constants.ToolType.News:
				{
					NewsSymbol newsSymbol = (NewsSymbol)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							// News symbols pass BaseX directly instead of going through
							// GetShowBaseX.
							int transformBars16 = this.GetTransformBars(newsSymbol.BaseX, newsSymbol.Time);
							int num9 = 0;
							if (newsSymbol.IsEye)
							{
								num9 = this.TransformBars(newsSymbol.EndPoint.X, false);
								newsSymbol.EyeX = Math.Abs(transformBars16 - num9);
							}
						}
						else
						{
							newsSymbol.EyeX = 0;
							newsSymbol.FavX = 0;
						}
					}
					break;
				}
				case Constants.ToolType.FibonacciTime:
				{
					FibonacciTime fibonacciTime = (FibonacciTime)tool;
					if (string.Equals(tool.Action, "SetRenkoIndexForModifyingTool"))
					{
						if (this.ChartType == WinFormChartConstant.ChartType.RenkoChart)
						{
							int transformBars17 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(fibonacciTime.IndexPoint), fibonacciTime.Time);
							int transformBars18 = this.GetTransformBars(DesignerUtsRelated.GetShowBaseX(fibonacciTime.Month2Point), fibonacciTime.Month2);
							// val keeps the old MaintainIndex only when IsMaintainIndex is set.
							// The two checks below are independent, so both can run in one call.
							// If only IsMonth2 is set, a linked IndexX receives 0.
							int val = 0;
							int num10 = 0;
							if (fibonacciTime.IsMaintainIndex)
							{
								val = fibonacciTime.MaintainIndex;
								num10 = this.TransformBars(fibonacciTime.MaintainIndexEndPoint.X, false);
								fibonacciTime.IndexX = Math.Abs(transformBars17 - num10);
								if (fibonacciTime.IsMonth1Linked)
								{
									fibonacciTime.Month1X = val;
								}
							}
							if (fibonacciTime.IsMonth2)
							{
								num10 = this.TransformBars(fibonacciTime.Month2EndPoint.X, false);
								fibonacciTime.Month1X = Math.Abs(transformBars18 - num10);
								if (fibonacciTime.IsIndexLinked)
								{
									fibonacciTime.IndexX = val;
								}
							}
						}
						else
						{
							fibonacciTime.IndexX = 0;
							fibonacciTime.Month1X = 0;
						}
					}
					break;
				}
				}
				// Reached for every tool type, including unlisted ones. It is skipped only when an
				// exception is thrown earlier.
				tool.IsSelected = false;
				tool.IsDragging = false;
			}
			catch (Exception ex)
			{
				SLog.Log(GeneralEvents.Reference, this, "Exception : SetRenkoIndexForModifyingTool" + ex.Message + ", " + ex.StackTrace);
			}
		}
	}
}
