/*
 * Keeps the latest quote and bar values (open, high, low, close, bid, offer, last trade,
 * previous-bar values) and chart layout and state values for a Windows Forms chart control, each
 * behind a property with a private backing field. Most setters only store the value. The
 * TWGraphName, IsDataWindowVisible and IsToolMenu setters also update the chart-book name or
 * refresh part of the UI. The methods raise the alert-delete events, force a garbage collection,
 * return the chart-book parent name, pick the hide/unhide tools that overlap the loaded bars, and
 * reset manual pane-height changes. Errors are reported as status messages instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		// Backing fields of the properties below, under the names their accessors read.
		private string axx; // TWGraphName
		private long axy; // Date
		private float axz; // Open
		private float aya; // High
		private float ayb; // Low
		private float ayc; // Close
		private long ayd; // Qty
		private float aye; // Bid
		private long ayf; // BidQty
		private float ayg; // Offer
		private long ayh; // OfferQty
		private string ayi; // Percent
		private float ayj; // LTP
		private float ayk; // PrevLTP
		private long ayl; // LTQ
		private string aym; // LastTradedTime
		private float ayn; // PrevClose
		private float ayo; // PrevOpen
		private float ayp; // PrevHigh
		private float ayq; // PrevLow
		private float ayr; // TickAvg
		private float ays; // Volume
		private TTTrendLineNew ayy; // ClipBoardTrend
		private int ayt; // DataWindowSize
		private bool ayz; // IsMaximized
		private int azb; // ZoneGraphObjectIndex
		private int aza; // GraphObjectIndex
		private float azj; // GraphAreaWidth
		private float azk; // GraphAreaHeight
		private float azl; // GraphAreaLeft
		private float azm; // GraphAreaTop
		private int azn; // CrossHairWidth
		private int azo; // CrossHairHeigth
		private int azp; // RectveriValWidth
		private int azq; // RectveriValHeight
		private char atd; // IsScaleLog_Lnr
		private string atc; // DataCompletedStatus
		private bool azs; // IsAdjustMarketHours
		private ChartBuffer azt; // ChartBuffer
		private bool azu; // ModifyStudy
		private bool azv; // RemoveStudy
		private DateTime azw; // StartDate
		private DateTime azx; // EndDate
		private int azy; // StartIndex
		private int azz; // EndIndex
		private GraphKey awa; // graphKeyPR


		/// <summary>
		/// Backing delegate for OnCompareChartClosed; the add and remove accessors combine handlers
		/// into it and remove them again.
		/// </summary>
		private OnCompareChartClosedHandler axr;
		public event OnCompareChartClosedHandler OnCompareChartClosed
		{
			add { axr += value; }
			remove { axr -= value; }
		}

		public bool IsCorpActRequired
		{
			get { return axu; }
			set { axu = value; }
		}

		public string TWGraphName
		{
			get { return axx; }
			// Setting a name also marks the control as a TWGraph in ChartCtrForChartBook, which is
			// the value GenerateRelativeChartBookParentName returns.
			set
			{
				axx = value;
				ChartCtrForChartBook = Constants.TWGraph.ToString();
			}
		}

		public long Date
		{
			get { return axy; }
			set { axy = value; }
		}

		public float Open
		{
			get { return axz; }
			set { axz = value; }
		}

		public float High
		{
			get { return aya; }
			set { aya = value; }
		}

		public float Low
		{
			get { return ayb; }
			set { ayb = value; }
		}

		public float Close
		{
			get { return ayc; }
			set { ayc = value; }
		}

		public long Qty
		{
			get { return ayd; }
			set { ayd = value; }
		}

		public float Bid
		{
			get { return aye; }
			set { aye = value; }
		}

		public long BidQty
		{
			get { return ayf; }
			set { ayf = value; }
		}

		public float Offer
		{
			get { return ayg; }
			set { ayg = value; }
		}

		public long OfferQty
		{
			get { return ayh; }
			set { ayh = value; }
		}

		public string Percent
		{
			get { return ayi; }
			set { ayi = value; }
		}

		public float LTP
		{
			get { return ayj; }
			set { ayj = value; }
		}

		public float PrevLTP
		{
			get { return ayk; }
			set { ayk = value; }
		}

		public long LTQ
		{
			get { return ayl; }
			set { ayl = value; }
		}

		public string LastTradedTime
		{
			get { return aym; }
			set { aym = value; }
		}

		public float PrevClose
		{
			get { return ayn; }
			set { ayn = value; }
		}

		public float PrevOpen
		{
			get { return ayo; }
			set { ayo = value; }
		}

		public float PrevHigh
		{
			get { return ayp; }
			set { ayp = value; }
		}

		public float PrevLow
		{
			get { return ayq; }
			set { ayq = value; }
		}

		public float TickAvg
		{
			get { return ayr; }
			set { ayr = value; }
		}

		public float Volume
		{
			get { return ays; }
			set { ays = value; }
		}

		public bool IsEditable
		{
			get { return _IsEditable; }
			set { _IsEditable = value; }
		}

		public TTTrendLineNew ClipBoardTrend
		{
			get { return ayy; }
			set { ayy = value; }
		}

		public int DataWindowSize
		{
			get { return ayt; }
			set { ayt = value; }
		}

		public bool IsMaximized
		{
			get { return ayz; }
			set { ayz = value; }
		}

		public int ZoneGraphObjectIndex
		{
			get { return azb; }
			set { azb = value; }
		}

		public int GraphObjectIndex
		{
			get { return aza; }
			set { aza = value; }
		}

		public bool IsDataWindowVisible
		{
			get { return azc; }
			set
			{
				// The field is stored before RefreshDataWindow runs, so the refresh reads the new
				// visibility.
				azc = value;
				RefreshDataWindow();
			}
		}

		public bool IsToolMenu
		{
			get { return azi; }
			set
			{
				// Stored first so that RefreshToolMenu sees the new value.
				azi = value;
				RefreshToolMenu();
			}
		}

		public float GraphAreaWidth
		{
			get { return azj; }
			set { azj = value; }
		}

		public float GraphAreaHeight
		{
			get { return azk; }
			set { azk = value; }
		}

		public float GraphAreaLeft
		{
			get { return azl; }
			set { azl = value; }
		}

		public float GraphAreaTop
		{
			get { return azm; }
			set { azm = value; }
		}

		public int CrossHairWidth
		{
			get { return azn; }
			set { azn = value; }
		}

		public int CrossHairHeigth
		{
			get { return azo; }
			set { azo = value; }
		}

		public int RectveriValWidth
		{
			get { return azp; }
			set { azp = value; }
		}

		public int RectveriValHeight
		{
			get { return azq; }
			set { azq = value; }
		}

		/// <summary>
		/// Not held in this class; the interval is read live from graphData each time.
		/// </summary>
		public float GetTickInterval()
		{
			return graphData.TickInterval;
		}

		public char IsScaleLog_Lnr
		{
			get { return atd; }
			set { atd = value; }
		}

		public string DataCompletedStatus
		{
			get { return atc; }
			set { atc = value; }
		}

		public float TickSpace
		{
			get { return atl; }
			set { atl = value; }
		}

		public bool IsVerticalLineEnabled
		{
			get { return atg; }
			set { atg = value; }
		}

		public bool IsHorzontalLineEnabled
		{
			get { return atf; }
			set { atf = value; }
		}

		public bool IsAdjustMarketHours
		{
			get { return azs; }
			set { azs = value; }
		}

		public ChartBuffer ChartBuffer
		{
			get { return azt; }
			set { azt = value; }
		}

		public bool ModifyStudy
		{
			get { return azu; }
			set { azu = value; }
		}

		public bool RemoveStudy
		{
			get { return azv; }
			set { azv = value; }
		}

		public DateTime StartDate
		{
			get { return azw; }
			set { azw = value; }
		}

		public DateTime EndDate
		{
			get { return azx; }
			set { azx = value; }
		}

		public int StartIndex
		{
			get { return azy; }
			set { azy = value; }
		}

		public int EndIndex
		{
			get { return azz; }
			set { azz = value; }
		}

		public GraphKey graphKeyPR
		{
			get { return awa; }
			set { awa = value; }
		}

		#region Events

		/// <summary>
		/// Raises the delete all alert event
		/// </summary>
		/// <param name="request">Request for delete all alert</param>
		private void RaiseOnDeleteAllAlertFromGraph(string request)
		{
			// The handler is invoked only when at least one subscriber is attached; calling a null
			// delegate would throw.
			if (onDeleteAllAlertList != null)
			{
				onDeleteAllAlertList(request);
			}
		}

		/// <summary>
		/// Raises the delete alert event
		/// </summary>
		/// <param name="request">Request for delete alert</param>
		public void RaiseOnDeleteAlertFromGraph(string request)
		{
			// Same guard as the delete-all case: no subscribers means no call.
			if (onDeleteAlert != null)
			{
				onDeleteAlert(request);
			}
		}


		#endregion

		private void ReleaseMemory()
		{
			try
			{
				// Forces a full collection; any exception goes to the status bar instead of the
				// caller.
				GC.Collect();
			}
			catch (Exception eventArgs)
			{
				GeneralEvents.Reference.RaiseStatusMessage(this, PopWindow.ErrorTitle + PopWindow.EventArgsErrorMessage(eventArgs));
			}
		}

		public string GenerateRelativeChartBookParentName()
		{

			string strGT = string.Empty;
			try
			{
				// Concatenating with an empty literal gives an empty string rather than null when
				// ChartCtrForChartBook is null.
				strGT = "" + ChartCtrForChartBook;
			}
			catch (Exception eventArgs)
			{
				// On failure the method still returns, giving the empty string set above.
				GeneralEvents.Reference.RaiseStatusMessage(this, PopWindow.ErrorTitle + "GenerateRelativeChartBookParentName() :" + PopWindow.EventArgsErrorMessage(eventArgs));
			}
			return strGT;
		}

		public List<ITool> GetHideUnHideTools()
		{
			// Starts empty so that an exception in the filter below returns an empty list rather
			// than null.
			var liTool = new List<ITool>();
			try
			{
				// Only tools that pass IsHideUnHideTool are considered; each is then checked
				// against the span of loaded bars in lstPriceDataFut.
				liTool = oToolHolder.Where(IsHideUnHideTool).ToList();
				// Removals are made from liTool while looping over this separate copy, because
				// removing from a List during its own foreach throws InvalidOperationException.
				var hideList = new List<ITool>();
				foreach (ITool tool in liTool)
				{
					hideList.Add(tool);
				}

				foreach (ITool tool in hideList)
				{
					switch (tool.ToolType)
					{
						case Constants.ToolType.Zone:
						case Constants.ToolType.ZoneRectangle:
							ZoneRectangleNew oZone = (ZoneRectangleNew)tool;
							// With no loaded bars the overlap test cannot be made, so every tool
							// of every type is kept.
							if (lstPriceDataFut.Count > 0)
							{
								// Kept only when the zone's span overlaps the loaded bars: the
								// first bar is at or before ZoneETS and the last bar is at or
								// after ZoneSTE. With bars 100..200, a zone 150..250 is kept and
								// 210..250 is removed.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(oZone.ZoneETS) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(oZone.ZoneSTE)))
									liTool.Remove(oZone);
							}
							// If a cast or Convert.ToInt32 throws, the catch below returns liTool
							// with only the removals made so far.
							break;
						case Constants.ToolType.Trend:
						case Constants.ToolType.TrendByStore:
							TTTrendLineNew trendLine = (TTTrendLineNew)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// Same overlap rule as zones, with ETS as the right edge and STE
								// as the left. With bars 100..200, a line from 180 to 260 is kept,
								// and a line from 20 to 90 is removed.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(trendLine.ETS) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(trendLine.STE)))
									liTool.Remove(trendLine);
							}
							break;
						case Constants.ToolType.HorzLine:
							SymbolNew symbol = (SymbolNew)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// A horizontal line is tested at one point, and only against the
								// first bar. With bars 100..200, X_Axis 90 is removed and X_Axis
								// 250 is kept.
								if (lstPriceDataFut[0].tickIndex > Convert.ToInt32(symbol.X_Axis))
									liTool.Remove(symbol);
							}
							break;
						case Constants.ToolType.Rtl:
							ReTracementLineNew Rtl = (ReTracementLineNew)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// For retracement lines FTS acts as the right edge and TE as the
								// left edge of the overlap test.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(Rtl.FTS) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(Rtl.TE)))
									liTool.Remove(Rtl);
							}
							break;
						case Constants.ToolType.FibonacciFan:
							FibonacciFan fibonacciFan = (FibonacciFan)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// Kept when RightPoint is at or after the first bar and LeftPoint
								// is at or before the last bar.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(fibonacciFan.RightPoint) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(fibonacciFan.LeftPoint)))
									liTool.Remove(fibonacciFan);
							}
							break;
						case Constants.ToolType.FibonacciArc:
							FibonacciArc fibonacciArc = (FibonacciArc)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// Arcs use SRighPoint and SLeftPoint as their right and left
								// edges.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(fibonacciArc.SRighPoint) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(fibonacciArc.SLeftPoint)))
									liTool.Remove(fibonacciArc);
							}
							break;
						case Constants.ToolType.MeasureTool:
							MeasureTool measureTool = (MeasureTool)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// The measure tool's span runs from LTSMeasure to RTSMeasure.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(measureTool.RTSMeasure) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(measureTool.LTSMeasure)))
									liTool.Remove(measureTool);
							}
							break;
						case Constants.ToolType.FibonacciExtensionLine:
							FibonacciExtensionLineNew fibExtLine = (FibonacciExtensionLineNew)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// Extension lines are tested with STE2 as the right edge and ETS1
								// as the left edge.
								if (!(lstPriceDataFut[0].tickIndex <= Convert.ToInt32(fibExtLine.STE2) && lstPriceDataFut[lstPriceDataFut.Count - 1].tickIndex >= Convert.ToInt32(fibExtLine.ETS1)))
									liTool.Remove(fibExtLine);
							}
							break;
						case Constants.ToolType.LetterTool:
							LetterNew letter = (LetterNew)tool;
							if (lstPriceDataFut.Count > 0)
							{
								// Letters, like horizontal lines, are removed only when they sit
								// before the first loaded bar.
								if (lstPriceDataFut[0].tickIndex > Convert.ToInt32(letter.X_Axis))
									liTool.Remove(letter);
							}
							break;
					}
				}
			}
			catch (Exception exp)
			{
				// The error is reported and the partly filtered list is still returned below.
				GeneralEvents.Reference.RaiseStatusMessage(this, PopWindow.ErrorTitle + "Popup" + PopWindow.EventArgsErrorMessage(exp));
			}
			return liTool;
		}

		public void ResetAreaAdjustment()
		{
			try
			{
				foreach (GraphDesigner gD in graphInstContainer.Values)
				{
					// Clears each pane's manual height change so that the resize below lays panes
					// out as if never adjusted.
					gD.changeInHeight = 0;
				}
				// Cleared before resizing so that the layout code sees no pending adjustment.
				anyAreaAdjustment = false;
				// The panel is resized first and then the container, both after every height
				// reset.
				ResizeGraphPanel();
				ResizeGraphContainer();
			}
			catch (Exception eventArgs)
			{
				GeneralEvents.Reference.RaiseStatusMessage(this, PopWindow.ErrorTitle + "ResetAreaAdjustment() :" + PopWindow.EventArgsErrorMessage(eventArgs));
			}
		}
	}
}
