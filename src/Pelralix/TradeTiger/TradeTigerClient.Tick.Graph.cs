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
	/// <summary>
	/// The handlers the client's chart opener (InvokeGraph) wires on each chart and its base container, and the steps it
	/// calls: the chart key's registration and the chart data load. A handler whose request has no built path in the
	/// client writes the request to the program's log.
	/// </summary>
	public sealed partial class TradeTigerClient
	{
		/// <summary>Registers the chart's key as the recently opened chart.</summary>
		private void UpdateGraphKey(string key)
		{
			Constants.RecentlyOpenedGraph = key;
		}

		/// <summary>
		/// Loads a chart's data: the chart takes the exchange and scrip and the bars held for the scrip
		/// (GraphContainer.LoadChartBuffer), and the scrip's history is asked of the server together with its feed
		/// (BuildAndSendGraphRequest: intraday for an intraday chart, daily otherwise); the reply brings the bars
		/// (FeedServerExchanges.IntegrateGraphData).
		/// </summary>
		private void LoadGraphData(string exCode, string scripCode, bool isNew, string key, GraphContainer graphContainer, XYChartDataInfo xyChartDataInfo, bool IsFromATCAlertWindow, bool IsAlertCall, bool IsViaShortCut, string invokfrom, bool isLoadChartContainer, bool isAlertToTrade, List<MarketWatchItem> lstm)
		{
			if (graphContainer == null)
			{
				return;
			}
			graphContainer.GraphKey.Exchange = exCode;
			graphContainer.GraphKey.ScripCode = scripCode;
			graphContainer.LoadChartBuffer();
			this.BuildAndSendGraphRequest(graphContainer, graphContainer.GraphIntervalType == WinFormChartConstant.GraphIntervalType.INTRADAY ? Constants.GraphDataType.INTRADAY : Constants.GraphDataType.DAILY, exCode, scripCode);
			graphContainer.Invalidate();
		}

		/// <summary>
		/// A chart's period changed (OnIntervalChange: its period items, the ribbon's period gallery, its timeframe
		/// shortcuts): the scrip's history of the chart's period is asked of the server (BuildAndSendGraphRequest: intraday
		/// for an intraday chart, daily otherwise), whose reply loads the chart's bars. A period item's click is the chart
		/// that had the focus last.
		/// </summary>
		private void Graph_OnIntervalChange(object sender, EventArgs e)
		{
			GraphContainer graphContainer = sender as GraphContainer ?? this.LastFocusChart;
			if (graphContainer != null)
			{
				this.BuildAndSendGraphRequest(graphContainer, graphContainer.GraphIntervalType == WinFormChartConstant.GraphIntervalType.INTRADAY ? Constants.GraphDataType.INTRADAY : Constants.GraphDataType.DAILY, graphContainer.GraphKey.Exchange, graphContainer.GraphKey.ScripCode);
			}
		}

		/// <summary>
		/// Clears a chart before it is pointed at another scrip: its scrip details, bars and buffers are dropped and it
		/// is redrawn.
		/// </summary>
		private void ClearGraph(GraphContainer graphContainer)
		{
			graphContainer.ScripInfo = null;
			graphContainer.ChartBaseData = new List<GraphDataItem>();
			graphContainer.mapListChartBufferContainer.Clear();
			graphContainer.Invalidate();
		}

		/// <summary>Adds the chart's scrips to the focused market watch, tagged as coming from the chart module.</summary>
		private void Graph_OnAddToMWandSaveScripList(Constants.BullBearNames sender, List<MarketWatchItem> e)
		{
			if (e != null && e.Count > 0)
			{
				this.FeedServerExchanges.AddScripsToMarketWatch(e, true, Constants.TTModules.Graph);
			}
		}

		/// <summary>The chart asks for its current tick data.</summary>
		private void Graph_OnADDCurrentTickData(object graphInfo)
		{
			GeneralEvents.Reference.LogInfo("Chart: current tick data " + graphInfo);
		}

		/// <summary>Shows a chart's status text in the status bar.</summary>
		private void Graph_OnStatusMessage(string message)
		{
			GeneralEvents.Reference.InvokeStatusMessage(this, message);
		}

		/// <summary>
		/// A chart's tools changed (a tool deleted or copied): the other open charts of its scrip show its tools set to be
		/// replicated (IsToolReplicate) too. A chart without a tool of that name takes the tool's Clone, marked as drawn on
		/// this chart (OriginallyDrawnGraphName) unless it names another; a tool drawn here that this chart no longer holds
		/// is taken away. Each of those charts is drawn again.
		/// </summary>
		private void Graph_OnMultiGraphToolsDraw(GraphContainer container, bool fromChartSettings)
		{
			if (container == null)
			{
				return;
			}
			string origin = container.GraphKey.ToString();
			foreach (GraphContainer chart in this.FeedServerExchanges.DicGraphCollection.Values.Where(other => other != container && other.GraphKey.Exchange == container.GraphKey.Exchange && other.GraphKey.ScripCode == container.GraphKey.ScripCode).ToList())
			{
				Predicate<Pelralix.TradeTiger.Chart.ITool> dropped = own => own.OriginallyDrawnGraphName == origin && !container.lstTools.Any(tool => tool.Name == own.Name);
				chart.lstTools.RemoveAll(dropped);
				chart.oToolHolder.RemoveAll(dropped);
				foreach (Pelralix.TradeTiger.Chart.ITool tool in container.lstTools.Where(tool => tool.IsToolReplicate && !chart.lstTools.Any(own => own.Name == tool.Name)).ToList())
				{
					Pelralix.TradeTiger.Chart.ITool copy = (Pelralix.TradeTiger.Chart.ITool)tool.Clone();
					if (string.IsNullOrEmpty(copy.OriginallyDrawnGraphName))
					{
						copy.OriginallyDrawnGraphName = origin;
					}
					chart.lstTools.Add(copy);
					chart.oToolHolder.Add(copy);
				}
				chart.Invalidate();
			}
		}

		/// <summary>
		/// Opens the chart settings window for the chart that asked, made and loaded by InitializeGraphSettings: the window
		/// shows the program's chart settings, and once they are saved the open charts are drawn with them.
		/// </summary>
		private void Graph_OnGraphSettingsClick(object sender, EventArgs e)
		{
			GraphContainer chart = sender as GraphContainer;
			this.InitializeGraphSettings(sender, chart == null ? null : Convert.ToString(chart.GraphKey), null, null, chart);
			this.GraphSettingsWindowOld.Show();
		}

		private void Graph_OnBuySell(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: buy/sell");
		}

		private void Graph_OnBuySellNew(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: buy/sell");
		}

		/// <summary>Shows the price alert pop-up for the chart's scrip.</summary>
		private void Graph_OnAddToPriceAlert(string symbol, string exchange)
		{
			this.ShowPriceAlertPopUp(symbol, exchange, symbol);
		}

		private void Graph_OnEntryLine(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: entry line");
		}

		/// <summary>The chart's subscription pop-up; nothing is granted here.</summary>
		private void Graph_OnSubScription(Pelralix.TradeTiger.Global.Subcription.SubscriptionPopUp subscription)
		{
			GeneralEvents.Reference.LogInfo("Chart: subscription");
		}

		private void Graph_OnDeleteAlert(string request)
		{
			GeneralEvents.Reference.LogInfo("Chart: delete alert " + request);
		}

		private void Graph_OnAlert2GraphReq(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: alerts of the chart");
		}

		/// <summary>
		/// The chart's removal of its alerts (its remove lines; the record: entity and client | message type | exchange
		/// time | graph key | END): the saved alerts it names leave the program's alert store (AlertList.SerializedAlerts).
		/// Type 14 (the cached alerts too) takes those of the chart's entity and symbol, as the chart gathers them; type 10
		/// (the alerts drawn on screen) those of the chart itself (its key).
		/// </summary>
		private void Graph_OnDeleteAllAlertList(string request)
		{
			string[] fields = (request ?? string.Empty).Split('|');
			if (fields.Length < 4 || string.IsNullOrEmpty(fields[3]))
			{
				return;
			}
			GraphKey chartKey = new GraphKey(fields[3]);
			int removed = Global.AlertList.SerializedAlerts.RemoveAll(alert => !string.IsNullOrEmpty(alert.GraphKey) && (fields[1] == "14"
				? new GraphKey(alert.GraphKey).EntityName == chartKey.EntityName && new GraphKey(alert.GraphKey).Symbol == chartKey.Symbol
				: alert.GraphKey == fields[3]));
			GeneralEvents.Reference.InvokeStatusMessage(this, "Chart alerts removed: " + removed);
		}

		private void Graph_OnGenerateCall(Tuple<IgniteCall, Constants.TradeRequestTranCode> call, Constants.eAccessModule pType)
		{
			GeneralEvents.Reference.LogInfo("Chart: generate call " + pType);
		}

		private void Graph_OnGenerateHL(Tuple<IgniteHitList, Constants.TradeRequestTranCode> hitList)
		{
			GeneralEvents.Reference.LogInfo("Chart: generate hit list");
		}

		private void Graph_OnOddEnhancerCall(Tuple<bool, string, string> oddEnhancer, Constants.eAccessModule pType)
		{
			GeneralEvents.Reference.LogInfo("Chart: odd enhancer call " + pType);
		}

		private void Graph_OnDetailOpen(string exchange, string scripName, int igniteID, WinFormChartConstant.Mode mode)
		{
			GeneralEvents.Reference.LogInfo("Chart: detail " + exchange + " " + scripName + " " + igniteID + " " + mode);
		}

		private void Graph_OnGraphLinkByScrip(GraphKey graphLinkKey)
		{
			GeneralEvents.Reference.LogInfo("Chart: link by scrip " + graphLinkKey);
		}

		private void Graph_OnGraphLinkByExchange(GraphKey graphLinkKey)
		{
			GeneralEvents.Reference.LogInfo("Chart: link by exchange " + graphLinkKey);
		}

		/// <summary>An alert's change on the chart; it is not saved here (false).</summary>
		private bool Graph_OnModifyAlert(AlertList alert, object tool, object chartID, decimal price, bool isNew, GraphContainer container)
		{
			GeneralEvents.Reference.LogInfo("Chart: modify alert " + price);
			return false;
		}

		private void Graph_OnModifyAlertCompleted(string message)
		{
			GeneralEvents.Reference.InvokeStatusMessage(this, message);
		}

		private void Graph_OnATCOrderWindowOpen(OrderInfo order)
		{
			GeneralEvents.Reference.LogInfo("Chart: order window");
		}

		/// <summary>The chart's order (its order toolbar and shortcuts): the order window opens for it (Order).</summary>
		private void Graph_OnATCOrderWindowOpenNew(Pelralix.TradeTiger.OrderServices.IOrder order, Tick tick, OrderInvoke invokedFrom)
		{
			this.Order(order, tick, invokedFrom);
		}

		private void Graph_OnChangeScrip(object payload)
		{
			GeneralEvents.Reference.LogInfo("Chart: change scrip " + payload);
		}

		private void Graph_OnOICurrentTick(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: open interest tick");
		}

		/// <summary>
		/// The chart's XLT option call (its Update XLT Call item): sent to the server as the call watch sends an updated call.
		/// </summary>
		private void Graph_OnXltOptGenerateCall(Tuple<XltOption.XltOptCall, Constants.TradeRequestTranCode> call)
		{
			this.XltOptRequestHandlerInstance_OnCallWatchUpdate(call);
		}

		private void Graph_OnOISRAddedToChart(object sender, EventArgs e)
		{
			GeneralEvents.Reference.LogInfo("Chart: open interest support/resistance added");
		}

		private void Graph_OnOISRMultiFeedToChart(GraphContainer container, List<string> scrips)
		{
			GeneralEvents.Reference.LogInfo("Chart: open interest support/resistance feed " + (scrips == null ? 0 : scrips.Count));
		}

		private void GraphBase_OnATCReportWindowOpen(string exchange, string ScripCode, string ChannelCode, string StrategyCallId)
		{
			GeneralEvents.Reference.LogInfo("Chart: report " + exchange + " " + ScripCode + " " + ChannelCode + " " + StrategyCallId);
		}

		/// <summary>
		/// The chart book moved a chart to another scrip: the chart opener shows the new scrip in that chart (its key in
		/// the chart collection), which asks for the scrip's bars and ticks.
		/// </summary>
		private void GraphBase_OnChangeScripForChartBook(GraphKey oldgk, GraphKey newgk, GraphContainer gc)
		{
			string key = this.FeedServerExchanges.DicGraphCollection.FirstOrDefault(entry => entry.Value == gc).Key;
			if (key != null)
			{
				this.InvokeGraph(newgk.Exchange, newgk.ScripCode, false, key, null, null);
			}
		}
	}
}
