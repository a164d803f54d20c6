/*
 * Switches a chart to a new instrument, interval or price setting and rebuilds its panels, tools
 * and studies to match. RatioGraph takes an ActualPrice value and may leave early on a pending
 * redraw, an unchanged price, some modes or bid/ask data. Otherwise it sets the chart value,
 * applies tick counts, brick sizes and PE-band EPS, rebuilds graph data, then recalculates
 * plotters and redraws. ChangeOfScrip and ChangeScrip clear or reset state and reload data for the
 * current GraphKey. AddToLastViewed14TimeFrames keeps a shared most-recent-first list of
 * timeframes, and getPrevGrRecBottom finds the bottom pixel of the panel above a given position.
 */
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Chart
{

	public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
	{
		private void RatioGraph(float ActualPrice, bool isStudyUpdate = false, bool isFromTemplate = false)
		{
			try
			{
				graphData.isFromTemplate = isFromTemplate;
				// These flags live on the shared Constants class, so clearing them affects every
				// chart, not only this control.
				Constants.IsZoneAnalysis1 = Constants.IsZoneAnalysis2 = Constants.IsZoneAnalysis3 = Constants.IsZoneAnalysis4 = false;
				if (FundamentalAnalysisRightPanel.getSelectedTool() != null)
				{
					FundamentalAnalysisRightPanel.UpdateButtonForSelectedTool(eSelectToolSelection.NotSelected);
				}
				if (!isStudyUpdate)
				{
					// The label is refreshed only when the interval text differs from the price's
					// text: with Interval "5" and ActualPrice 5f both read "5" and nothing is
					// updated.
					if (GraphKey.Interval != ActualPrice.ToString())
					{
						Updatelabel();
					}
				}
				// A pending redraw flag is consumed here: it is reset to 0 and the control
				// refreshed, so only the next call goes on to rebuild.
				if (Constants.ChartRedrawFlag.ToString() == Constants.RedrawPendingFlag)
				{
					Constants.ChartRedrawFlag = 0;
					this.Refresh();
					return;
				}
				// The check reads graphData.LastPrice, while the step after it writes this
				// control's LastPrice property.
				if (graphData.LastPrice == ActualPrice)
				{
					return;
				}
				this.LastPrice = ActualPrice;
				// EPS is rounded to an integer before the zero test, so an EPS of 0.4 counts as
				// zero and 0.6 does not.
				if (this.GetModeName() == GraphMode.FastEventTrader.ToString() || (this.GetModeName() == GraphMode.OrderStrike.ToString() && Convert.ToInt32(Convert.ToSingle(this.GetChartBuffer().EPS)) == 0))
				{
					this.Refresh();
					return;
				}
				try
				{
					string graphDataType = this.GraphKey.DataType;
					if (graphDataType != null)
					{
						// CASH data forces the default data type and daily intervals; BIDASK sets
						// atc and returns from the whole method, skipping every later step.
						if (graphDataType == GraphDataHelper.DataType.CASH)
						{
							this.GraphKey.GraphDataType = Constants.GraphDataType.DEFAULT;
							this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
						}
						else if (graphDataType == GraphDataHelper.DataType.BIDASK)
						{
							atc = GraphMode.OrderStrike.ToString();
							return;
						}
					}
					// Off the UI thread, SetRatioChartValue is queued with BeginInvoke and not
					// awaited; on the UI thread, SetChartValue is called directly instead.
					if (this.InvokeRequired)
					{
						IAsyncResult result = this.BeginInvoke(new System.Windows.Forms.MethodInvoker(SetRatioChartValue));
					}
					else
					{
						this.SetChartValue();

					}
					if (Constants.CurrentTools == Constants.ToolType.DrawAlertLine || Constants.CurrentTools == Constants.ToolType.DrawTimeInstrument)
					{
						if (IndicatorHelper.CurrentIndicatorType == IndicatorType.Move)
						{
							IndicatorHelper.SetDefaultMode(IndicatorType.Select);
						}
					}
				}
				catch (System.InvalidOperationException ex)
				{
					// Failures in the chart-value step are logged, and the method still goes on to
					// the tick and tool setup below.
					ExceptionUtility.LogError(GeneralEvents.Reference, this, ex.Message + ", " + ex.StackTrace);
				}
				catch (System.Exception ex)
				{
					ExceptionUtility.LogError(GeneralEvents.Reference, this, ex.Message + ", " + ex.StackTrace);
				}
				if (graphData.No_Tick_OnScreen_Zoom == -1)
				{
					// The default tick count is 22 percent of the screen width with a floor of 5:
					// a width of 1920 gives about 422, and a width of 20 gives 4, which is raised
					// to 5.
					var tick = ChartGlobals.Current.ScreenWidth * 22 / 100;
					graphData.DefaultTickCount = (tick < 5 ? 5 : tick);

				}
				// A value of -1 means no tick count was chosen, so the default reset is used; any
				// other value is applied as is.
				if (noOfTickToDisp == -1)
				{
					graphData.ForReset_No_Tick_OnScreen(false);
				}
				else
				{
					graphData.No_Tick_OnScreen = noOfTickToDisp;
				}

				// letobj is re-added only when the tool list holds no LetterNew, so repeated calls
				// do not add it twice.
				if (this.lstTools.Count(n => (n is LetterNew)) == 0 && letobj != null)
					this.lstTools.Add(letobj);

				// For a Renko base study, the brick size is recomputed from the ATR period and
				// signal column unless the study already uses the ATR brick option.
				if (Convert.ToString(this.GetStudyKey("0")) == WinFormChartConstant.RenkoChart)
				{
					isRenkoIntervalChanged = true;
					RenkoChart b = this.graphInstContainer[Convert.ToString(this.GetStudyKey("0"))] as RenkoChart;
					if (b != null)
					{
						if (b.RenkoBrickSizeOption != Constants.RenkoBrickSizeOption.RENKO_ATR)
						{
							b.BricksSize(ofrmStudy.CalculateRenkoBrickSize(b.uiATRPeriod.ToString(), b.SignalColumn, false, null, decimal.Zero));
						}
					}
				}
				this.ResetYScaleValueRange();
				if (this.IsLoadChartContainer)
				{
					foreach (GraphDesigner g in this.graphInstContainer.Values)
					{
						if (g is PEBand)
						{
							// A PE band with zero fixed EPS takes EPS from the chart buffer when
							// its text has no "EPS" after the first character (IndexOf returns -1
							// or 0) and the exchange code is a key in dicDFTPEBands.
							if (Convert.ToInt32((g as PEBand).FixEPS) == 0)
							{
								string exc = this.ExCode(_graphKey);
								if ((g as PEBand).CCText.IndexOf("EPS") <= 0)
								{
									if (Constants.dicDFTPEBands.ContainsKey(exc))
									{
										var chartBuffer = this.ChartBuffer;
										(g as PEBand).FixEPS = Convert.ToSingle(chartBuffer.EPS);
									}
								}
							}
						}
					}
				}
				// The result is kept; false triggers the fallback handling after the redraw.
				var result1 = SetGraphData(false, null, true, false, false);
				// After the data rebuild, Renko charts re-read their base data and apply the same
				// tick-count rule again.
				if (Convert.ToString(this.GetStudyKey("0")) == WinFormChartConstant.RenkoChart)
				{
					ChartBaseData = this.GetBaseChartData();
					if (noOfTickToDisp == -1)
					{
						graphData.ForReset_No_Tick_OnScreen(false);
					}
					else
					{
						graphData.No_Tick_OnScreen = noOfTickToDisp;
					}
				}
				DisplayPEBand();
				#region Dispose AnalysisIndicator from Memory
				try
				{
					// A failure while releasing the analysis indicator is logged and does not stop
					// the redraw steps that follow.
					IndicatorMemoryHelper.Release(avh.GetAnalysisIndicator());
				}
				catch (Exception ex)
				{
					ExceptionUtility.LogError(GeneralEvents.Reference, this, "ErrorID: "
						+ ErrorID.Unhandled_Exception + ", Message:" + ex.Message
						+ ", " + ex.StackTrace);
				}
				#endregion
				List<GraphDataItem> listOfOriginalData = OriginalExdata();
				// Tool coordinates and the last pixel column are updated before plotters are
				// recalculated, and the repaint comes after both.
				this.ArrangeToolCoordinates(lstTools);
				UpdateLastPixelColumnOfArea();
				this.ReCalculateAllPlottersOnChangeScrip(true);
				this.Invalidate();
				this.Refresh();
				// As with the chart value, the redraw is queued without waiting when called off
				// the UI thread.
				if (this.InvokeRequired)
				{
					IAsyncResult redrawResult = this.BeginInvoke(new System.Windows.Forms.MethodInvoker(InvokeRedrawGraph));
				}
				else
				{
					this.RedrawGraph();
				}
				this.RefreshChartInfo();
				// When SetGraphData fails and a study other than an ATCLine exists, the first
				// non-empty key is used. For data types other than EQUITY and INDEX, a message is
				// shown, RatioSlotAreaObj runs, and the method returns before the final Y-scale
				// reset.
				if (result1 == false)
				{
					if (graphInstContainer.Count(n => (!(n.Value is ATCLine))) > 0)
					{
						string key = graphInstContainer.Keys.FirstOrDefault(n => !string.IsNullOrEmpty(n));
						if (GraphKey.DataType != GraphDataHelper.DataType.EQUITY)
						{
							if (GraphKey.DataType != GraphDataHelper.DataType.INDEX)
							{
								var dr = CustomMessageBox.CustomMessageBox.Show("You are not able see all Studies because Sticky requires higher resolution", AppMessages.MessageCaption);
								this.RatioSlotAreaObj(key);
								return;
							}
						}

						PEBand pb = this.graphInstContainer[key] as PEBand;
						if (pb != null)
						{
							// The dictionary is copied before the loop because writing to it
							// during its own enumeration would throw; every stored PE value is set
							// to 0.
							foreach (KeyValuePair<int, float> k in new Dictionary<int, float>(pb.dicStudyPEValues))
								pb.dicStudyPEValues[k.Key] = 0f;
						}
					}
				}
				// The Y-scale range is reset again so it reflects the rebuilt data and studies.
				this.ResetYScaleValueRange();
			}
			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this, "ErrorID: " + ErrorID.Unhandled_Exception + ", Message:" + ex.Message + ", " + ex.StackTrace);
			}
		}

		public void AddToLastViewed14TimeFrames()
		{
			try
			{
				if (ChartGlobals.Current.ocLastViewed4TimeFrames == null)
					ChartGlobals.Current.ocLastViewed4TimeFrames = new List<ChartTimeFrames>();
				var foundItem = ChartGlobals.Current.ocLastViewed4TimeFrames.FirstOrDefault(x => x.Exchange == this.GraphKey.Exchange && x.InsCode == this.GraphKey.InstCode && x.DataProvider == this.GraphKey.DataProvider && x.Interval == this.GraphKey.Interval && x.TimeGap == this.GraphKey.TimeGap);
				// Entries match on exchange, instrument code, data provider, interval and time
				// gap; the new entry copies these five fields from GraphKey.
				ChartTimeFrames cTifr = new ChartTimeFrames();
				cTifr.Exchange = this.GraphKey.Exchange;
				cTifr.InsCode = this.GraphKey.InstCode;
				cTifr.DataProvider = this.GraphKey.DataProvider;
				cTifr.Interval = this.GraphKey.Interval;
				cTifr.TimeGap = this.GraphKey.TimeGap;
				GraphBaseContainer _gContainer = null;
				// When called off the UI thread, the parent lookup runs on the UI thread through
				// Invoke, which waits for it to finish. If no GraphBaseContainer is found, the list
				// is left unchanged.
				if (this.InvokeRequired)
					this.Invoke((Action)(() =>
					{
						_gContainer = this.Parent.Parent.Parent as GraphBaseContainer;

					}));
				else
					_gContainer = this.Parent.Parent.Parent as GraphBaseContainer;

				if (_gContainer != null)
				{
					string timeFrame = _gContainer.GetTimeInterval(cTifr);
					cTifr.TimeFrame = timeFrame;
					foundItem = ChartGlobals.Current.ocLastViewed4TimeFrames.FirstOrDefault(x => x.Exchange == cTifr.Exchange && x.InsCode == cTifr.InsCode && x.DataProvider == cTifr.DataProvider && x.Interval == cTifr.Interval && x.TimeGap == cTifr.TimeGap);
					// A new entry goes to the front, and the last entry is dropped first when four
					// or more are held: [A,B,C,D] plus E gives [E,A,B,C]. A match is replaced by
					// the new object at the front: [A,B,C] with C matched gives [C',A,B].
					if (foundItem == null)
					{
						if (ChartGlobals.Current.ocLastViewed4TimeFrames.Count < 4)
							ChartGlobals.Current.ocLastViewed4TimeFrames.Insert(0, cTifr);
						else
						{
							ChartGlobals.Current.ocLastViewed4TimeFrames.RemoveAt(ChartGlobals.Current.ocLastViewed4TimeFrames.Count - 1);
							ChartGlobals.Current.ocLastViewed4TimeFrames.Insert(0, cTifr);
						}

					}
					else
					{
						int index = ChartGlobals.Current.ocLastViewed4TimeFrames.IndexOf(foundItem);
						ChartGlobals.Current.ocLastViewed4TimeFrames.RemoveAt(index);
						ChartGlobals.Current.ocLastViewed4TimeFrames.Insert(0, cTifr);
					}
				}
				// The tab image is updated even when no parent container was found.
				this.UpdateImgTabTimeFrame(this.GraphKey);
			}

			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this, "Updating_TF_In_Last4ViewedTF, " + ex);
			}
		}
		public float getPrevGrRecBottom(int pos)
		{
			float top = 0;
			try
			{
				// Position 1 is the top panel, so its upper edge is 0.
				if (pos == 1)
				{
					return 0;
				}
				// In the first pass, the base study (key from GetStudyKey("0")) is matched at pos
				// - 2 and its bottom gets BidPanelHeight added. Other studies are matched at pos -
				// 1. Both need AreaGr set. For pos 3, this looks for the base study at 1 or
				// another study at 2.
				foreach (KeyValuePair<string, GraphDesigner> kv in this.graphInstContainer)
				{
					if (kv.Key == Convert.ToString(this.GetStudyKey("0")))
					{
						if (kv.Value.GiCurrentAssetsNumber == pos - 2 && kv.Value.AreaGr)
						{
							var srtLeg = kv.Value.RecGraph;
							return srtLeg.Bottom + BidPanelHeight;
						}
					}
					else if (kv.Value.GiCurrentAssetsNumber == pos - 1)
					{
						if (kv.Value.AreaGr)
						{
							var srtLeg = kv.Value.RecGraph;
							return srtLeg.Bottom;
						}
					}
				}
				// The second pass drops the AreaGr test and matches only pos - 2.
				foreach (KeyValuePair<string, GraphDesigner> kv in this.graphInstContainer)
				{
					if (kv.Key == Convert.ToString(this.GetStudyKey("0")))
					{
						if (kv.Value.GiCurrentAssetsNumber == pos - 2)
						{
							var srtLeg = kv.Value.RecGraph;
							return srtLeg.Bottom + BidPanelHeight;
						}
					}
					else
					{
						if (kv.Value.GiCurrentAssetsNumber == pos - 2)
						{
							var srtLeg = kv.Value.RecGraph;
							return srtLeg.Bottom;
						}
					}
				}
				// Last throws when no entry has a number below pos - 1; the exception is logged
				// and 0 is returned.
				var px = graphInstContainer.Last(n => (n.Value.GiCurrentAssetsNumber < pos - 1));
				if (px.Key != null)
				{
					var _recGraph = px.Value.RecGraph;
					top = _recGraph.Bottom;

					if (px.Key == Convert.ToString(this.GetStudyKey("0")))
					{
						top = top + BidPanelHeight;
					}
				}

			}
			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this, "ErrorID: " + ErrorID.Unhandled_Exception + ", " + ex);

			}
			return top;
		}
		public void ChangeOfScrip()
		{
			try
			{
				// Price statistics and message fields are cleared and the control is repainted
				// before the new graph loads.
				this.HighPrice = 0;
				this.Updatelabel();
				this.LowPrice = 0;
				this.TotalTradedVolume = 0;
				this.TotalRecordsNotInSameDay = 0;
				this.LastClosePrice = 0;
				this.LastRecordDate = 0;
				this.msg = "";
				this.JustCheck = 0;
				this.Invalidate();
				this.Refresh();
				// Cash data resets the key to the default description with zeroed PIN, instrument
				// code and SIN.
				if (this.GraphKey.DataType == GraphDataHelper.DataType.CASH)
				{
					this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
					this.GraphKey.GraphDataType = Constants.GraphDataType.DEFAULT;
					this.GraphKey.Desc = Constants.DefaultGraphDesc;
					this.GraphKey.PIN = 0L;
					this.GraphKey.InstCode = 0L;
					this.GraphKey.SIN = 0;
				}
				string exKey = this.GetExchangeKey();
				this.LoadGraph(this.GraphKey);
				this.RefreshChartInfo();
				object baseContainer = this.BaseContainer;
				// Invoke runs UpdateBaseContainer on the UI thread and blocks until it completes.
				object invokeResult = this.Invoke(new System.Windows.Forms.MethodInvoker(this.UpdateBaseContainer));
			}
			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this, "ErrorID: " + ErrorID.Unhandled_Exception + ", Message:" + ex.Message + ", " + ex.StackTrace);
			}
		}

		/// <summary>
		/// this function called for ChangeOfScrip From ChartBook
		/// </summary>
		public void ChangeOfScrip(bool FromChartbook)
		{
			try
			{
				// Nothing happens when FromChartbook is false. This overload keeps the price
				// statistics and raises OnChangeScrip before LoadGraph, so handlers see the key
				// before data loads.
				if (FromChartbook)
				{
					this.Invalidate();
					this.Refresh();
					if (this.GraphKey.DataType == GraphDataHelper.DataType.CASH)
					{
						this.GraphIntervalType = WinFormChartConstant.GraphIntervalType.DAILY;
						this.GraphKey.GraphDataType = Constants.GraphDataType.DEFAULT;
						this.GraphKey.Desc = Constants.DefaultGraphDesc;
						this.GraphKey.PIN = 0L;
						this.GraphKey.InstCode = 0L;
						this.GraphKey.SIN = 0;
					}
					string exKey = this.GetExchangeKey();

					if (OnChangeScrip != null)
					{
						this.OnChangeScrip(this.GraphKey);
					}
					this.LoadGraph(this.GraphKey);
				}
			}

			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this, "ErrorID: " + ErrorID.Unhandled_Exception + ", Message:" + ex.Message + ", " + ex.StackTrace);
			}
		}
		public void ChangeScrip(string excode, bool isIgniteCall = false, bool isFromRefreshGraph = false)
		{
			try
			{
				// Clearing this flag turns off the PE-band EPS fill that RatioGraph performs only
				// while it is set.
				this.IsLoadChartContainer = false;
				if (!isIgniteCall)
				{
					// LA/QA state is reset unless this is an ignite call or the mode is ATC or
					// StockInvestor.
					if (this.GetMode() != WinFormChartConstant.Mode.ATC && this.GetMode() != WinFormChartConstant.Mode.StockInvestor)
						this.ResetLA_QA();
				}
				GraphBaseContainer _gContainer = null;
				if (this.BaseContainer != null)
				{
					// Off the UI thread, both lambdas are queued in order and share the captured
					// _gContainer, so the volume reload sees the container found by the lookup.
					if (this.InvokeRequired)
						this.BeginInvoke((Action)(() =>
						{
							_gContainer = this.Parent.Parent.Parent as GraphBaseContainer;

						}));
					else
						_gContainer = this.Parent.Parent.Parent as GraphBaseContainer;

					if (this.InvokeRequired)
						this.BeginInvoke((Action)(() =>
						{
							if (_gContainer != null)
							{
								_gContainer.ReloadVolumeDateWise();
							}

						}));
					else if (_gContainer != null)
						_gContainer.ReloadVolumeDateWise();
				}

				if (this.GraphIntervalType == WinFormChartConstant.GraphIntervalType.DAILY)
				{
					// Daily charts with a time gap of -1 and no data provider fall back to default
					// settings and skip loading.
					if (this.GraphKey.TimeGap == (-1) && this.GraphKey.DataProvider == 0L)
					{
						this.SetGraphDefault();

						return;
					}
				}
				iscurrency = false;
				// After the data loads, plotters are recalculated and tool positions refreshed
				// before the repaint.
				this.LoadScripData(excode, isFromRefreshGraph);

				this.ReCalculateAllPlottersOnChangeScrip(true);
				this.RefreshToolPositions();
				this.Refresh();
			}
			catch (ArgumentNullException argN)
			{
				// ArgumentNullException is caught before ArgumentException because it derives from
				// it; all three handlers log the same error ID.
				ExceptionUtility.LogError(GeneralEvents.Reference, this,
											"ErrorID: " + ErrorID.Problem_encountered_while_Loading_Chart_try_to_change_time_frame_again + ",  " + argN);
			}
			catch (ArgumentException argE)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this,
											"ErrorID: " + ErrorID.Problem_encountered_while_Loading_Chart_try_to_change_time_frame_again + ",  " + argE);
			}
			catch (Exception ex)
			{
				ExceptionUtility.LogError(GeneralEvents.Reference, this,
											"ErrorID: " + ErrorID.Problem_encountered_while_Loading_Chart_try_to_change_time_frame_again + ",  " + ex);
			}
		}
	}
}
