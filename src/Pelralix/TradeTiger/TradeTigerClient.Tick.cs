/*
 * Opens a chart for an exchange and scrip code, or retargets the chart already registered under
 * the given key, and sends chart communication messages to the status display. InvokeGraph looks
 * the key up in FeedServerExchanges.DicGraphCollection. A missing key creates a GraphContainer,
 * registers it, creates its window and wires its events to this client's handlers. An existing key
 * clears the chart, drops the old scrip's feed when no other chart shows it, and rewrites the key.
 * Both paths record the key as Constants.RecentlyOpenedGraph and set LastFocusChart, then hand
 * loading to LoadGraphData (inline or on the thread pool) or to the chart book.
 */
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Returns without opening anything when UserInfo.DicModule has a CHART_ANALYSIS entry
		/// whose value is true. Everything else runs inside one try whose catch logs and swallows
		/// exceptions, so callers never see a failure. isNew is overwritten with true whenever a
		/// container is created, and that value steers both the data load and the chart-book step
		/// at the end.
		/// </summary>
		public void InvokeGraph(string exCode, string scripCode, bool isNew, string key, GraphKey graphKey, XYChartDataInfo xyChartDataInfo, bool IsFromATCAlertWindow = false, bool IsAlertCall = false, bool IsViaShortCut = false, string invokfrom = null, bool isLoadChartContainer = false, bool isAlertToTrade = false, List<MarketWatchItem> lstm = null, bool IsLoadLayout = false)
		{
			bool canGoForRefresh = false;
			try
			{
				canGoForRefresh = true;
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.CHART_ANALYSIS))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.CHART_ANALYSIS])
					{
						CustomMessageBox.CustomMessageBox.Show(StringResource.ChartModuleAccessMessage, CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
						return;
					}
				}
				// Blocks until the UI dispatcher has run this empty delegate at Normal priority,
				// which happens only after items queued ahead of it at that priority or higher.
				// Nothing else is done inside the delegate.
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
				{
				}));
				if (canGoForRefresh)
				{
					string text = string.Empty;
					GraphContainer graphContainer = null;
					// A key not yet in the collection gets a new container. The container is added
					// before its window is created and before any event is attached, so it stays
					// registered even if a later step throws.
					if (!this.FeedServerExchanges.DicGraphCollection.ContainsKey(key))
					{
						graphContainer = new GraphContainer(scripCode, scripCode, exCode, this);
						if (graphContainer != null)
						{
							this.FeedServerExchanges.DicGraphCollection.Add(key, graphContainer);
							MainWindow.Reference.CreateGraphWindow(key, graphContainer);
						}
						else
						{
							GeneralEvents.Reference.LogInfo(StringResource.GraphInitializeFailed);
							return;
						}
						// Drawing tools load with the key the container built for itself, before
						// any caller-supplied graphKey replaces it further down.
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.CHART_DRAW_TOOLS))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.CHART_DRAW_TOOLS])
							{
								GraphContainer.LoadDrawingTools(graphContainer.GraphKey, graphContainer);
							}
						}
						this.UpdateGraphKey(key);
						// Events are attached only here, where the container is created. The
						// retarget branch reuses the container with its existing handlers, and
						// attaching the same handler again would make it run twice per event.
						graphContainer.OnMultiGraphToolsDraw += new GraphContainer.OnMultiGraphToolsDrawHandler(this.Graph_OnMultiGraphToolsDraw);
						graphContainer.OnGraphSettingsClick += new GraphContainer.OnGraphSettingsClickHandler(this.Graph_OnGraphSettingsClick);
						graphContainer.OnIntervalChange += new GraphContainer.OnIntervalChangeHandler(this.Graph_OnIntervalChange);
						graphContainer.OnBuySell += new GraphContainer.OnBuySellHanlder(this.Graph_OnBuySell);
						graphContainer.OnBuySellNew += new GraphContainer.OnBuySellHanlderNew(this.Graph_OnBuySellNew);
						graphContainer.OnAddToMWandSaveScripList += new GraphContainer.OnAddToMWandSaveScripListHandler(this.Graph_OnAddToMWandSaveScripList);
						graphContainer.OnAddToPriceAlert += new GraphContainer.OnAddToPriceAlertHandler(this.Graph_OnAddToPriceAlert);
						graphContainer.OnEntryLine += new GraphContainer.OnEntryLineHandler(this.Graph_OnEntryLine);
						graphContainer.OnSubScription += new GraphContainer.OnSubScriptionHandler(this.Graph_OnSubScription);
						graphContainer.OnDeleteAlert += new GraphContainer.OnDeleteAlertHandler(this.Graph_OnDeleteAlert);
						graphContainer.OnAlert2GraphReq += new GraphContainer.OnAlert2GraphReqHandler(this.Graph_OnAlert2GraphReq);
						graphContainer.OnDeleteAllAlertList += new GraphContainer.OnDeleteAllAlertListHandler(this.Graph_OnDeleteAllAlertList);
						graphContainer.SaveAlert += new GraphContainer.SaveAlertHandler(this.SaveAlertToXML);
						graphContainer.OnGenerateCall += new GraphContainer.OnGenerateCallHandler(this.Graph_OnGenerateCall);
						graphContainer.OnGenerateHL += new GraphContainer.OnGenerateHLHandler(this.Graph_OnGenerateHL);
						graphContainer.OnOddEnhancerCall += new GraphContainer.OnOddEnhancerCallHandler(this.Graph_OnOddEnhancerCall);
						graphContainer.OnDetailOpen += new GraphContainer.OnDetailOpenHandler(this.Graph_OnDetailOpen);
						graphContainer.OnLinkByScrip += new GraphContainer.OnGraphLinkByScripHandler(this.Graph_OnGraphLinkByScrip);
						graphContainer.OnLinkByExchange += new GraphContainer.OnGraphLinkByExchangeHandler(this.Graph_OnGraphLinkByExchange);
						graphContainer.OnModifyAlert += new GraphContainer.OnModifyAlertHandler(this.Graph_OnModifyAlert);
						graphContainer.OnModifyAlertCompleted += new GraphContainer.OnModifyAlertCompletedHandler(this.Graph_OnModifyAlertCompleted);
						graphContainer.OnATCOrderWindowOpen += new GraphContainer.OnATCOrderWindowOpenHandler(this.Graph_OnATCOrderWindowOpen);
						graphContainer.OnATCOrderWindowOpenNew += new GraphContainer.OnATCOrderWindowOpenHandlerNew(this.Graph_OnATCOrderWindowOpenNew);
						graphContainer.OnChangeScrip += new GraphContainer.OnChangeScripHandler(this.Graph_OnChangeScrip);
						graphContainer.OnOICurrentTick += new GraphContainer.OnOICurrentTickHandler(this.Graph_OnOICurrentTick);
						graphContainer.OnADDCurrentTickData += new GraphContainer.OnADDCurrentTickDataHandler(this.Graph_OnADDCurrentTickData);
						graphContainer.OnXltOptGenerateCall += new GraphContainer.OnXltOptGenerateCallHandler(this.Graph_OnXltOptGenerateCall);
						graphContainer.OnStatusMessage += new Action<string>(this.Graph_OnStatusMessage);
						graphContainer.OnOISRAddedToChart += new GraphContainer.OnOISRAddedToChartHandler(this.Graph_OnOISRAddedToChart);
						graphContainer.OnOISRMultiFeedToChart += new GraphContainer.OnOISRMultiFeedToChartHandler(this.Graph_OnOISRMultiFeedToChart);
						// The general and the OI communication messages both go to the same status
						// handler.
						graphContainer.OnCommMessage += new Action<string>(this.UpdateCommMessage);
						graphContainer.OnOICommMessage += new Action<string>(this.UpdateCommMessage);
						try
						{
							// The base container sits three levels above the chart; a chart not
							// hosted in one (a shorter parent chain) gets neither of these two
							// events and still opens.
							GraphBaseContainer graphBaseContainer = graphContainer.Parent?.Parent?.Parent as GraphBaseContainer;
							if (graphBaseContainer != null)
							{
								graphBaseContainer.OnATCReportWindowOpen += new GraphBaseContainer.OnATCReportWindowOpenHandler(this.GraphBase_OnATCReportWindowOpen);
								graphBaseContainer.OnChangeScripForChartBook += new GraphBaseContainer.OnChangeScripForChartBookHandler(this.GraphBase_OnChangeScripForChartBook);
							}
						}
						catch (InvalidOperationException ex)
						{
							GeneralEvents.Reference.LogError(StringResource.GraphBaseContainerError + ex.ToString());
						}
						// A caller-supplied key replaces the one the constructor built.
						if (graphKey != null)
						{
							graphContainer.GraphKey = graphKey;
							graphContainer.GraphKey.Periodicity = graphKey.Periodicity;
						}
						// A chart opened from pointer mode is switched to Select mode if it is in
						// any other mode.
						if (invokfrom == StringResource.InvokeFromPointerMode && graphContainer != null)
						{
							if (graphContainer.ChartMode != WinFormChartConstant.Mode.Select)
							{
								graphContainer.ChartMode = WinFormChartConstant.Mode.Select;
							}
						}
						// text records the exchange. isNew is forced to true, so the end of the
						// method treats this as a fresh chart even when the caller passed false.
						text = exCode;
						isNew = true;
					}
					else
					{
						string oldScripCode;
						// Exits early when the most recently opened chart already shows this scrip
						// code and the call did not come from an entry line, an alert or a detail
						// view. The exchange is not compared. Nothing changes unless OIMode is
						// OIModeAll, and a null invokfrom passes all three checks, so it also
						// exits here.
						if (this.FeedServerExchanges.DicGraphCollection.ContainsKey(Constants.RecentlyOpenedGraph))
						{
							GraphContainer recentGraph = this.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
							if (recentGraph != null)
							{
								if (scripCode == recentGraph.GraphKey.ScripCode)
								{
									if (invokfrom != StringResource.InvokeFromEntryLine)
									{
										if (invokfrom != StringResource.InvokeFromAlert)
										{
											if (invokfrom != StringResource.InvokeFromDetail)
											{
												if (ChartSettings.Current.OIMode != StringResource.OIModeAll)
												{
													return;
												}
											}
										}
									}
								}
							}
						}
						// From here the container is retargeted in place. text and oldScripCode
						// keep the old exchange and scrip so the feed and trending OI steps can
						// compare them with the new values.
						graphContainer = this.FeedServerExchanges.DicGraphCollection[key];
						GraphKey currentKey = graphContainer.GraphKey;
						text = currentKey.Exchange;
						oldScripCode = currentKey.ScripCode;
						GraphContainer changedGraph = graphContainer;
						string oldExCode = text;
						// The feed for the old scrip is dropped only if no other chart shows the
						// same exchange and scrip. For example, with two charts on one scrip,
						// retargeting one counts one other match, so the subscription stays.
						if (this.FeedServerExchanges.DicGraphCollection.Values.Count(g => g != changedGraph && g.GraphKey.Exchange == oldExCode && g.GraphKey.ScripCode == oldScripCode) == 0)
						{
							GraphContainer.SubscribeFeed(false, text, oldScripCode);
						}
						// Trending OI is handled only when some open chart carries a TrendingOI
						// study, and it is driven by the most recently opened chart's study, not
						// by the chart being retargeted. This indexer expects the
						// RecentlyOpenedGraph entry to exist; if it is missing, the exception ends
						// the method in the outer catch.
						if (this.FeedServerExchanges.DicGraphCollection.Values.Count(g => g.graphInstContainer.Values.Any(d => d.Study is TrendingOI)) > 0)
						{
							GraphContainer recentGraph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
							if (recentGraph != null)
							{
								GraphDesigner designer = recentGraph.graphInstContainer.Values.FirstOrDefault(d => d.Study is TrendingOI);
								if (designer != null)
								{
									TrendingOI trendingOI = designer.Study as TrendingOI;
									if (trendingOI != null)
									{
										// Any change of exchange or scrip reloads trending OI. In
										// OIModeAll or OIModeSelected, each chart carrying the
										// study reloads it for its own exchange and scrip, but
										// with the recent chart's dates and interval, because
										// containerOI is read from designer. Otherwise only the
										// recent chart reloads. This runs before the key is
										// rewritten below, so if the recent chart is the one being
										// retargeted it still reads its old exchange and scrip.
										if (text != exCode || oldScripCode != scripCode)
										{
											if (ChartSettings.Current.OIMode == StringResource.OIModeAll || ChartSettings.Current.OIMode == StringResource.OIModeSelected)
											{
												foreach (GraphContainer container in this.FeedServerExchanges.DicGraphCollection.Values)
												{
													if (container.graphInstContainer.Values.FirstOrDefault(d => d.Study is TrendingOI) != null)
													{
														TrendingOI containerOI = designer.Study as TrendingOI;
														container.IsTrendingOIVisible = true;
														container.LoadTrendingOI(container.GraphKey.Exchange, container.GraphKey.ScripCode, containerOI.FromDate, containerOI.ToDate, containerOI.Interval);
													}
												}
											}
											else
											{
												recentGraph.IsTrendingOIVisible = true;
												recentGraph.LoadTrendingOI(TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].GraphKey.Exchange, TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].GraphKey.ScripCode, trendingOI.FromDate, trendingOI.ToDate, trendingOI.Interval);
											}
										}
										else
										{
											// With the same exchange and scrip, the trending OI
											// overlay on the recent chart is hidden.
											recentGraph.IsTrendingOIVisible = false;
										}
									}
								}
							}
						}
						// The chart is cleared before the key changes. The new exchange and scrip
						// are then written to the key, and the key is set back on the container.
						this.ClearGraph(graphContainer);
						currentKey.Exchange = exCode;
						currentKey.ScripCode = scripCode;
						graphContainer.GraphKey.Exchange = exCode;
						graphContainer.GraphKey.ScripCode = scripCode;
						graphContainer.GraphKey = currentKey;
						// When no other chart already shows the new exchange and scrip, and the
						// call did not come from OISR, the recent chart's trending OI visibility
						// is set again. It is shown if the exchange or scrip changed and hidden if
						// not.
						if (this.FeedServerExchanges.DicGraphCollection.Values.Count(g => g != changedGraph && g.GraphKey.Exchange == exCode && g.GraphKey.ScripCode == scripCode) == 0)
						{
							if (invokfrom != StringResource.InvokeFromOISR)
							{
								GraphContainer recentOIGraph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
								if (recentOIGraph != null)
								{
									GraphDesigner oiDesigner = recentOIGraph.graphInstContainer.Values.FirstOrDefault(d => d.Study is TrendingOI);
									if (oiDesigner != null)
									{
										if (oiDesigner.Study is TrendingOI)
										{
											if (text != exCode || oldScripCode != scripCode)
											{
												recentOIGraph.IsTrendingOIVisible = true;
											}
											else
											{
												recentOIGraph.IsTrendingOIVisible = false;
											}
										}
									}
								}
							}
						}
						// The scrip info set for the previous scrip is dropped, and drawing tools
						// are reloaded for the rewritten key.
						graphContainer.ScripInfo = null;
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.CHART_DRAW_TOOLS))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.CHART_DRAW_TOOLS])
							{
								GraphContainer.LoadDrawingTools(currentKey, graphContainer);
							}
						}
					}
					// Both branches end here, with the key recorded as the most recent chart and
					// the container as the focused one. The early-exit and trending OI checks of
					// later calls read this entry.
					Constants.RecentlyOpenedGraph = key;
					LastFocusChart = graphContainer;
					GeneralEvents.Reference.LogInfo(StringResource.GraphOpenedLog + graphContainer.GraphKey.ToString());
					if (!IsLoadLayout)
					{
						// Because && binds tighter than ||, data loads when invokfrom is null,
						// when it names neither chart-book source, or when the chart is not new.
						// Only a new chart opened from the chart book skips this step and relies
						// on LoadChartBook below. Layout loads skip it in every case.
						if (invokfrom == null || (!invokfrom.Contains(StringResource.InvokeFromChartBook) && !invokfrom.Contains(StringResource.InvokeFromChartBookLink) || !isNew))
						{
							// Constants.IsThreadPool moves the load to a pool thread. The delegate
							// captures graphContainer and the arguments, and it can run after this
							// method returns, so its exceptions are not caught by the catch here.
							if (Constants.IsThreadPool)
							{
								ThreadPool.QueueUserWorkItem(delegate(object state)
								{
									this.LoadGraphData(exCode, scripCode, isNew, key, graphContainer, xyChartDataInfo, IsFromATCAlertWindow, IsAlertCall, IsViaShortCut, invokfrom, isLoadChartContainer, isAlertToTrade, lstm);
								});
							}
							else
							{
								this.LoadGraphData(exCode, scripCode, isNew, key, graphContainer, xyChartDataInfo, IsFromATCAlertWindow, IsAlertCall, IsViaShortCut, invokfrom, isLoadChartContainer, isAlertToTrade, lstm);
							}
						}
					}
					if (invokfrom != null)
					{
						if (invokfrom.Contains(StringResource.InvokeFromChartBook) || invokfrom.Contains(StringResource.InvokeFromChartBookLink))
						{
							if (isNew)
							{
								// The chart book fills the new chart only when its scrip list is
								// non-empty and the call is not from an alert. A new chart-book
								// chart with an empty list, or one opened from an alert, gets no
								// data load from this method.
								if (ChartSettings.Current.ChartBookScrips.Count != 0 && !IsAlertCall && !isAlertToTrade)
								{
									graphContainer.LoadChartBook(ChartSettings.Current.ChartBookScrips, isNew);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures in either branch, including a missing RecentlyOpenedGraph entry, are
				// logged and the method returns normally. A container already added to the
				// collection stays there.
				GeneralEvents.Reference.LogError(StringResource.InvokeGraphError + ex);
			}
		}

		/// <summary>
		/// Shared target of OnCommMessage and OnOICommMessage on each container created above. It
		/// passes the text to the status message event with this client as sender, and logs any
		/// failure instead of rethrowing it.
		/// </summary>
		private void UpdateCommMessage(string commMessage)
		{
			try
			{
				GeneralEvents.Reference.InvokeStatusMessage(this, commMessage);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(StringResource.UpdateCommMessageError + ex);
			}
		}
	}
}
