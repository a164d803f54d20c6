using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		private void OpenAlertGraphProperties(string exchange, string token, string alertKey, XYChartDataInfo alertData, GraphContainer ocElement, bool isNew, string Toolbar = "")
		{
			try
			{
				ocElement.ChartName = ResourceStrings.Get(52533);
				if (ChartSettings.Reference.ocLastViewed4TimeFrames != null)
				{
					if (ChartSettings.Reference.ocLastViewed4TimeFrames.Count > 0)
					{
						if (isNew)
						{
							int days = 0;
							int daystoKeepIntraday = 0;
							string text = ModuleManager.Reference.GetModuleValue(ModuleID.Chart, ModuleManager.Chart.ChartDays);
							if (text != null)
							{
								// With no ChartDays module value, daystoKeepIntraday stays 0. That
								// counts as under 90, so the intraday-history check in the cap
								// always applies.
								daystoKeepIntraday = Convert.ToInt32(text);
							}
							if (Toolbar == ResourceStrings.Get(26598) && int.TryParse(ocElement.GraphKey.Interval, out days))
							{
								// FirstOrDefault returns null when no saved time frame has this
								// many days with Units equal to 1. The next line then throws, and
								// the outer catch only logs it, so the chart never loads.
								ChartTimeFrames chartTimeFrames = ChartSettings.Reference.ocLastViewed4TimeFrames.FirstOrDefault((ChartTimeFrames lvTimeframe) => lvTimeframe.Days == days && lvTimeframe.Units == 1);
								ocElement.ChartDataInfo.StartDate = chartTimeFrames.FromDate;
								ocElement.ChartDataInfo.EndDate = chartTimeFrames.ToDate;
								ocElement.GraphKey.NoofDays = chartTimeFrames.Days;
								ocElement.GraphKey.Units = chartTimeFrames.Units;
							}
							else if (ResourceStrings.Get(51910).Equals(Toolbar))
							{
								ocElement.ChartDataInfo.StartDate = ChartSettings.Reference.ocLastViewed4TimeFrames[0].FromDate;
								ocElement.ChartDataInfo.EndDate = ChartSettings.Reference.ocLastViewed4TimeFrames[0].ToDate;
								ocElement.GraphKey.NoofDays = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Days;
								ocElement.GraphKey.Period = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Period;
								ocElement.GraphKey.Units = ChartSettings.Reference.ocLastViewed4TimeFrames[0].Units;
							}
							// Ranges over 30 days drop back to 30 in two cases. One is a user who
							// is neither premium nor holds AdvancedChart. The other is when
							// intraday retention is under 90 days and IntradayChartHistory is not
							// held. For example, a 60-day key becomes 30 days, with FromDate 30
							// days back on that exchange.
							if (ocElement.GraphKey.NoofDays > 30 && ((!UserInfo.IsPremiumUser && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvancedChart)) || (daystoKeepIntraday < 90 && !UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IntradayChartHistory))))
							{
								GraphKey graphKey = ocElement.GraphKey;
								long value;
								// The same tick value goes to both the chart data and the graph
								// key, so the two start dates agree.
								ocElement.ChartDataInfo.StartDate = value = Constants.GetDateTicks(ocElement.GraphKey.Exchange, 30, false);
								graphKey.StartDate = value;
								ocElement.GraphKey.NoofDays = 30;
							}
						}
					}
				}
				// Only a newly opened chart is forced to adjusted prices. A chart being reused
				// keeps its current adjustment setting.
				if (isNew)
				{
					ocElement.GraphKey.AdjustType = 1;
					ocElement.AdjustCorpAction = true;
					ocElement.mnuGraph_AdjustCorpAction.Checked = true;
				}
				if (ocElement.GraphKey.DataType == Constants.GraphDataType.Historical)
				{
					// Historical charts always end one day back on this exchange. Days equal to -1
					// means no lower bound, so FromDate is 0.
					ocElement.ChartDataInfo.EndDate = Constants.GetDateTicks(exchange, 1, false);
					if (ocElement.GraphKey.NoofDays == -1)
					{
						ocElement.ChartDataInfo.StartDate = 0L;
					}
					else
					{
						ocElement.ChartDataInfo.StartDate = Constants.GetDateTicks(exchange, ocElement.GraphKey.NoofDays, false);
					}
					// The key is registered only after it carries the final dates, so GetChartData
					// is asked for exactly this range.
					ocElement.GraphKey.StartDate = ocElement.ChartDataInfo.StartDate;
					ocElement.GraphKey.EndDate = ocElement.ChartDataInfo.EndDate;
					ocElement.GraphKey.NoofDays = ocElement.GraphKey.NoofDays;
					RegisterGraphKey(ocElement.GraphKey);
					ocElement.ChartData = ChartDataManager.Reference.GetChartData(ocElement, ocElement.GraphKey);
				}
				else
				{
					// Non-historical data clears the date range and days on the key before it is
					// registered.
					ocElement.GraphKey.StartDate = 0L;
					ocElement.GraphKey.EndDate = 0L;
					ocElement.GraphKey.NoofDays = 0;
					RegisterGraphKey(ocElement.GraphKey);
					ocElement.ChartData = ChartDataManager.Reference.GetChartData(ocElement, ocElement.GraphKey);
				}
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.Error(ResourceStrings.Get(52560) + (exception == null ? null : exception.ToString()));
			}
		}

		internal void InitializeAlertList()
		{
			try
			{
				// The shared static collections are emptied before the handlers are attached and
				// the alerts are loaded. This stops a second initialisation from keeping entries
				// from the earlier list.
				AlertList = new OpenAlertList();
				OpenAlertList.colAlertList.Clear();
				OpenAlertList.colAlertArchieve.Clear();
				AlertList.OnOpenAlertGroup += new OpenAlertList.OpenAlertGroupHandler(OpenAlertGroup);
				AlertList.OnDeleteAlertList += new OpenAlertList.OnDeleteAlertListHandler(DeleteAlertList);
				AlertList.CheckforGraphOpen += new OpenAlertList.CheckforGraphOpenHandler(CheckforGraphOpen);
				AlertList.LoadAlerts();
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(exception);
			}
		}

		private void CheckforGraphOpen(GraphKey alertKey, AlertList alertData)
		{
			if (!string.IsNullOrEmpty(alertKey.Exchange) && !string.IsNullOrEmpty(alertKey.ScripCode))
			{
				// Holding Control opens the alert in a new chart window. The window name is built
				// before the counter is raised, so the counter only moves on for the next opening.
				bool isControlPressed = Keyboard.Modifiers == ModifierKeys.Control;
				string text = ResourceStrings.Get(26659) + Constants.TWGraph.ToString();
				if (isControlPressed)
				{
					Constants.TWGraph++;
				}
				// The first '$'-separated field of Details decides between the full alert chart
				// path and a plain chart open. Index 16 of the same split is read below as the
				// Ignite id for calls and hit lists.
				if (alertData.Details.Split(new char[] { '$' })[0] == ResourceStrings.Get(46456) || alertData.Details.Split(new char[] { '$' })[0] == ResourceStrings.Get(46461))
				{
					OpenGraph(alertKey.Exchange, alertKey.ScripCode, isControlPressed, text, alertKey, null, false, false, false, ResourceStrings.Get(51910), false, true, null, false);
					// This assumes OpenGraph has just made the new chart LastFocusChart. The
					// container is found three parents up and may be null, and the code below
					// checks for that.
					GraphBaseContainer graphBaseContainer = LastFocusChart.Parent.Parent.Parent as GraphBaseContainer;
					string alertType = alertData.AlertType;
					if (alertType != null)
					{
						if (alertType == ResourceStrings.Get(52685))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteCall;
						}
						else if (alertType == ResourceStrings.Get(52708))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteHitList;
						}
						else if (alertType == ResourceStrings.Get(52733))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.IgniteScanner;
						}
						else if (alertType == ResourceStrings.Get(52754))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.AlertToTrade;
						}
						else if (alertType == ResourceStrings.Get(52761))
						{
							LastFocusChart.ChartMode = WinFormChartConstant.Mode.PriceAlert;
							if (graphBaseContainer != null)
							{
								// Only price alerts highlight a single alert on the chart.
								// ReferenceId must parse as a long.
								graphBaseContainer.HighlightAlert(Convert.ToInt64(alertData.ReferenceId));
							}
						}
					}
					if (graphBaseContainer != null)
					{
						if (alertData.AlertType == ResourceStrings.Get(52685))
						{
							IgniteCall igniteCall = IgniteManager.Reference.GetIgniteCall(Convert.ToInt32(alertData.Details.Split(new char[] { '$' })[16]));
							if (alertData.GraphId != null)
							{
								// GraphId is stored on the graph that was most recently opened,
								// and Constants.RecentlyOpenedGraph must be a key in
								// DicGraphCollection.
								FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].IgniteId = Convert.ToInt32(alertData.GraphId);
							}
							graphBaseContainer.LoadIgniteCall(LastFocusChart, igniteCall, true);
							graphBaseContainer.ShowIgniteDetails(igniteCall, LastFocusChart, Constants.eAccessModule.Ignite);
						}
						else if (alertData.AlertType == ResourceStrings.Get(52708))
						{
							IgniteHitList igniteHitList = IgniteManager.Reference.GetHitList(Convert.ToInt32(alertData.Details.Split(new char[] { '$' })[16]));
							if (alertData.GraphId != null)
							{
								FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].IgniteId = Convert.ToInt32(alertData.GraphId);
							}
							LastFocusChart.LoadHitList(igniteHitList, true);
							graphBaseContainer.ShowIgniteDetails(igniteHitList, LastFocusChart, Constants.eAccessModule.Ignite);
						}
						graphBaseContainer.Activate();
					}
				}
				else
				{
					OpenGraph(alertKey.Exchange, alertKey.ScripCode, isControlPressed, text, alertKey, null, false, false, false, ResourceStrings.Get(51910), false, false, null, false);
				}
			}
			// This runs even when the exchange or scrip code is empty, in which case it acts on
			// whatever chart last had focus.
			Reference.LastFocusChart.AdjustCorpAction = true;
			Reference.LastFocusChart.mnuGraph_AdjustCorpAction.Checked = true;
		}

		private void DeleteAlertList(object sender, string alertId, GraphKey alertKey, string alertDetails, string strAlertMessage)
		{
			try
			{
				StatusBar.ShowMessage(strAlertMessage, false);
				// A failure while building the log text is caught here, so it cannot stop the
				// alert being removed from the charts.
				try
				{
					string text = strAlertMessage;
					text = text.Replace(ResourceStrings.Get(13978), ResourceStrings.Get(2809));
					text = text.Replace(ResourceStrings.Get(13993), ResourceStrings.Get(2809));
					Logger.Logger.Reference.Debug(ResourceStrings.Get(52788) + text);
				}
				catch (Exception exception)
				{
					Logger.Logger.Reference.Error(ResourceStrings.Get(52875) + exception.ToString());
				}
				// Details is split on the characters of resource 1415. Field 0 is the tool type
				// name, which Enum.Parse turns into a ToolType, and field 3 is the alert price. An
				// unknown name or a short string throws, and the outer catch logs it.
				decimal d = Convert.ToDecimal(alertDetails.Split(ResourceStrings.Get(1415).ToCharArray())[3]);
				// The price is narrowed to float to match tool.Price. Tools are matched by exact
				// float equality, so a price that rounds differently finds no tool.
				float alertPrice = (float)decimal.ToDouble(d);
				string[] alertParts = alertDetails.Split(ResourceStrings.Get(1415).ToCharArray());
				Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), alertDetails.Split(ResourceStrings.Get(1415).ToCharArray())[0]);
				GraphContainer graphContainer = null;
				// Every open chart for the same exchange, scrip and interval is searched, so the
				// alert is taken off each matching chart.
				foreach (KeyValuePair<string, GraphContainer> item in FeedServerExchanges.DicGraphCollection)
				{
					if (item.Value.GraphKey.Exchange == alertKey.Exchange && item.Value.GraphKey.ScripCode == alertKey.ScripCode && item.Value.GraphKey.Interval == alertKey.Interval)
					{
						graphContainer = item.Value;
						switch (toolType)
						{
						case Constants.ToolType.Line_HorizontalRay:
						{
							// Only the first tool with this type and price is searched. A second
							// tool at the same price keeps its alert.
							HorizontalLineNew horizontalLineNew = graphContainer.lstTools.OfType<HorizontalLineNew>().Where((HorizontalLineNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (horizontalLineNew == null)
							{
								break;
							}
							// A copy of the list is looped over so that Remove does not invalidate
							// the enumeration. Every entry with this alert id is removed,
							// including duplicates.
							foreach (AlertList alertList in horizontalLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									horizontalLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_Retracement:
						{
							ReTracementLineNew reTracementLineNew = graphContainer.lstTools.OfType<ReTracementLineNew>().Where((ReTracementLineNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (reTracementLineNew == null)
							{
								break;
							}
							foreach (AlertList alertList in reTracementLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									reTracementLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_FibonacciExtension:
						{
							FibonacciExtensionLineNew fibonacciExtensionLineNew = graphContainer.lstTools.OfType<FibonacciExtensionLineNew>().Where((FibonacciExtensionLineNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (fibonacciExtensionLineNew == null)
							{
								break;
							}
							foreach (AlertList alertList in fibonacciExtensionLineNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									fibonacciExtensionLineNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_TTTrendLine:
						{
							TTTrendLineNew trendLine = graphContainer.lstTools.OfType<TTTrendLineNew>().Where((TTTrendLineNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (trendLine == null)
							{
								break;
							}
							foreach (AlertList alertList in trendLine.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									trendLine.Alerts.Remove(alertList);
								}
							}
							break;
						}
						case Constants.ToolType.Line_ParallelChannel:
						{
							// A parallel channel is stored as a TTTrendLineNew and told apart only
							// by its ToolType.
							TTTrendLineNew parallelChannel = graphContainer.lstTools.OfType<TTTrendLineNew>().Where((TTTrendLineNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (parallelChannel == null)
							{
								break;
							}
							foreach (AlertList alertList in parallelChannel.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									parallelChannel.Alerts.Remove(alertList);
								}
							}
							break;
						}
						// Ellipses and rectangles share the ZoneRectangleNew type. The ToolType
						// check in the filter separates them.
						case Constants.ToolType.Shape_Rectangle:
						case Constants.ToolType.Shape_Ellipse:
						{
							ZoneRectangleNew zoneRectangleNew = graphContainer.lstTools.OfType<ZoneRectangleNew>().Where((ZoneRectangleNew tool) => tool.ToolType == toolType && tool.Price == alertPrice).FirstOrDefault();
							if (zoneRectangleNew == null)
							{
								break;
							}
							foreach (AlertList alertList in zoneRectangleNew.Alerts.ToArray())
							{
								if (alertList.AlertId == alertId)
								{
									zoneRectangleNew.Alerts.Remove(alertList);
								}
							}
							break;
						}
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(ResourceStrings.Get(52894), exception);
			}
		}

		private void OpenAlertGroup(List<AlertList> alertList)
		{
			// The parameter is set before the module opens, so the group window receives the alert
			// list as it loads.
			ModuleLoader.Reference.SetParameter(ResourceStrings.Get(52991), alertList);
			ModuleLoader.Reference.OpenModule(ResourceStrings.Get(52991), true);
		}

		internal void InitializeAlertGroup()
		{
			try
			{
				AlertGroup = new AlertGroup();
				AlertGroup.OnSaveGroupAlert += new AlertGroup.OnSaveGroupAlertHandler(SaveGroupAlert);
				AlertGroup.OnClosing += new AlertGroup.OnClosingEventHandler(AlertGroupClosing);
			}
			catch (Exception exception)
			{
				Logger.Logger.Reference.LogException(exception);
			}
		}
	}
}
