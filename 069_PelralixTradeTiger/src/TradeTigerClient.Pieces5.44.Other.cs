using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
        private TopBarSettingWnd topBarSettingWindow;
        private TopBarControlNew topBarControlNew;
        private UpdateCloseResearchCall updCloseResearchCallWindow;

		public TopBarSettingWnd TopBarSettingWindow
		{
			get
			{
				return this.topBarSettingWindow;
			}
			set
			{
				this.topBarSettingWindow = value;
			}
		}

		public TopBarControlNew TopbarWindow
		{
			get
			{
				return this.topBarControlNew;
			}
			set
			{
				this.topBarControlNew = value;
			}
		}

		public UpdateCloseResearchCall UpdateCloseResearchCallWindow
		{
			get
			{
				return this.updCloseResearchCallWindow;
			}
			private set
			{
				this.updCloseResearchCallWindow = value;
			}
		}

		private void UcOptionSheet_OnLtpRequest(bool IsSubscribe, List<Global.MarketWatchItem> optionSheetScrips)
		{
			try
			{
				List<Global.MarketWatchItem> itemList = CHelper.SubscribeUnsubscribeScrip(FeedServerExchanges, optionSheetScrips, IsSubscribe, Global.Constants.TTModules.OptionChain);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		internal void InitOptionChain(Global.OptionChainInfo optChainInfo)
		{
			try
			{
				if (UCOptionChainCntrl == null)
				{
					UCOptionChainCntrl = new UCOptionChain();
					UCOptionChainCntrl.OnFeedSubUnsubRequest += UcOptionSheet_OnLtpRequest;
					UCOptionChainCntrl.OnChangeScrip += UCOptionChainCntrl_OnChangeScrip;
					UCOptionChainCntrl.OnOptionChainActionn += UCOptionChainCntrl_OnOptionChainActionn;
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// An action is ignored unless the action name, the selected grid and the selected row are
		/// all present. The grid value "CE" selects the call leg; any other value is treated as the
		/// put leg.
		/// </summary>
		private void UCOptionChainCntrl_OnOptionChainActionn(OptionChainSelectedItemInfo selectedItemInfo)
		{
			if (selectedItemInfo == null || selectedItemInfo.ActionName.IsNullOrEmpty() || selectedItemInfo.SelectedGrid.IsNullOrEmpty() || selectedItemInfo.SelectedItem == null)
			{
				return;
			}
			// The lowercased action name is matched against the lowercase labels below, including
			// "adv ticker" with its space.
			string actionName = selectedItemInfo.ActionName.ToLower();
			string marketWatchGroupName = Convert.ToString(selectedItemInfo.Params.Exchange).Trim();
			string marketWatchTabName = ((selectedItemInfo.SelectedGrid == "CE") ? selectedItemInfo.SelectedItem.Call.ScripCode : selectedItemInfo.SelectedItem.Put.ScripCode);
			switch (actionName)
			{
			// All six order actions share one path. The Sell side is chosen for "orderput",
			// "betaorderput" and "betaordercall"; every other action here is a Buy.
			case "orderputcall":
			case "orderput":
			case "betaorderput":
			case "betabuycall":
			case "betaordercall":
			case "betabuyput":
				// Orders are refused without a server session (SessionID 0) or while exchange
				// routing is down. In both cases the user is told why and no order is built.
				if (Global.Constants.SessionID == 0L)
				{
					UcMessageBox.Show(null, false, Constants.REQUEST_FROM_SERVER);
					break;
				}
				if (!GlobalMethods.IsSaudaExchRoutingStatusUp())
				{
					UcMessageBox.Show(null, false, Constants.exchRouteError);
					break;
				}
				{
					Global.PriceDetails priceDetails = new Global.PriceDetails();
					priceDetails.Exchange = selectedItemInfo.Params.Exchange;
					if (selectedItemInfo.SelectedGrid == "CE")
					{
						priceDetails.ScripCode = selectedItemInfo.SelectedItem.Call.Token;
						// A sell takes the bid price and a buy takes the ask price. For the call
						// grid, "orderput" and "betaordercall" read the bid. For the put grid,
						// "orderput" and "betaorderput" read the bid.
						if (actionName == "orderput" || actionName == "betaordercall")
						{
							priceDetails.Price = Convert.ToString(selectedItemInfo.SelectedItem.Call.BidPrice);
						}
						else
						{
							priceDetails.Price = Convert.ToString(selectedItemInfo.SelectedItem.Call.AskPrice);
						}
					}
					else
					{
						priceDetails.ScripCode = selectedItemInfo.SelectedItem.Put.Token;
						if (actionName == "orderput" || actionName == "betaorderput")
						{
							priceDetails.Price = Convert.ToString(selectedItemInfo.SelectedItem.Put.BidPrice);
						}
						else
						{
							priceDetails.Price = Convert.ToString(selectedItemInfo.SelectedItem.Put.AskPrice);
						}
					}
					IOrder order = null;
					// IsValidToPlace fills "order" through the ref argument. The fields below are
					// set only after the validity check passes, because on failure the order
					// object is not used beyond the message box.
					Tuple<bool, string> isValidToPlace = GlobalMethods.IsValidToPlace(priceDetails, ref order, (actionName == "orderput" || actionName == "betaorderput" || actionName == "betaordercall") ? Global.Constants.IgOrderType.Sell : Global.Constants.IgOrderType.Buy, null, null, true, false, Global.ProductType.Options);
					if (!GlobalMethods.IsValidScripToSubscribe(isValidToPlace))
					{
						UcMessageBox.Show(order, GlobalMethods.IsValidScripToSubscribe(isValidToPlace), GlobalMethods.ErrorMessageScripToSubscribe(isValidToPlace));
						break;
					}
					order.FeedExchange = priceDetails.FeedExchange;
					// StreamLocalID is parsed from MessageId's text, so MessageId must format as
					// an integer that fits in a long. Otherwise Convert.ToInt64 throws, and
					// nothing in this handler catches it.
					order.StreamLocalID = Convert.ToInt64(order.MessageId.ToString());
					order.BuySell = (actionName == "orderput" || actionName == "betaordercall" || actionName == "betaorderput") ? Global.BuySellType.Sell : Global.BuySellType.Buy;
					order.IsModify = false;
					order.AtMarketOrder = priceDetails.AtMarket;
					order.OrderPrice = priceDetails.Price;
					order.CloseOutTime = priceDetails.CloseOutTime;
					// The order is not sent here. It is handed to the message box together with
					// the validity result, which handles confirmation.
					UcMessageBox.Show(order, GlobalMethods.IsValidScripToSubscribe(isValidToPlace), GlobalMethods.ErrorMessageScripToSubscribe(isValidToPlace));
				}
				break;
			case "marketwatch":
				pelraLixComponentsController.AddScripToDefaultExchange(this, marketWatchGroupName, marketWatchTabName, false, Global.Constants.TTModules.OptionChain, false);
				break;
			case "marketdepth":
				Reference.CreateMarketDepthControlWithScripInfo(marketWatchGroupName, marketWatchTabName, Global.Constants.TTModules.OptionChain);
				break;
			case "adv ticker":
				Reference.LoadAdvTicker(marketWatchGroupName, marketWatchTabName, false, false, false, false, null, null);
				break;
			}
		}

		internal void InitAggregateOI()
		{
			try
			{
				// The aggregate-OI control is built and loaded once. Its callbacks are assigned
				// rather than added, so each callback holds only this one handler.
				if (UcAggregateOI == null)
				{
					UcAggregateOI = new UCAggregateOI();
					UcAggregateOI.OnRequest = FeedSubscriberRequest;
					UcAggregateOI.OnMuseClickAction = OnMuseClickActionHandler;
					UcAggregateOI.OnLoadChartBook = OnLoadChartBookHandler;
					UcAggregateOI.OnLoadOptionChain = LoadUCOptionChain;
					UcAggregateOI.LoadUserControl();
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + "Exception received in InitAggregateOI is" + Ex);
			}
		}

		private void LoadUCOptionChain(Global.OptionChainInfo optChainInfo)
		{
			try
			{
				MainWindow.Reference.LoadOptionChain(optChainInfo);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		private void OnMuseClickActionHandler(string columnName, Global.MarketWatchItem itemData, List<Global.MarketWatchItem> curRowData)
		{
			try
			{
				if (columnName != null)
				{
					switch (columnName)
					{
					case "GraphUrl":
						MainWindow.Reference.ProccessTopBarChange(itemData);
						break;
					case "OpenHeatmap":
						// Without row data there is nothing to plot, so no heatmap is opened.
						if (curRowData == null)
						{
							return;
						}
						// The heatmap name gets a running suffix from HeatmapCount, which is
						// incremented after use. For example, a count of 3 yields name + "3" and
						// leaves the count at 4, so each heatmap opened gets a distinct name.
						MainWindow.Reference.LoadAggregateOIHeatmapChartBook(Common.Constants.AggregateOIHeatmap + FeedServerExchanges.HeatmapCount++, Constants.HeatMap, curRowData, 0, null);
						break;
					}
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + "Exception received in OnMuseClickActionHandler is " + Ex);
			}
		}

		/// <summary>
		/// The first graph whose host is a GraphBaseContainer becomes the last-focused chart, and
		/// the loop stops there. The new chart reuses that window; a new one is created only when
		/// no such graph is found or the collection is empty.
		/// </summary>
		private void OnLoadChartBookHandler(string chartBookName, string scripName, List<Global.MarketWatchItem> curRowData)
		{
			int chartWindowCount = 0;
			bool createNew = true;
			try
			{
				foreach (GraphContainer value in FeedServerExchanges.DicGraphCollection.Values)
				{
					GraphBaseContainer grphWndForm = null;
					// The graph control belongs to Windows Forms, so its parent chain is read on
					// the control's own thread when it is called from elsewhere.
					if (value.InvokeRequired)
					{
						object result = value.Invoke((MethodInvoker)delegate
						{
							grphWndForm = value.Parent.Parent.Parent as GraphBaseContainer;
						});
					}
					else
					{
						grphWndForm = value.Parent.Parent.Parent as GraphBaseContainer;
					}
					if (grphWndForm == null)
					{
						continue;
					}
					ToolWindow toolWindow = (ToolWindow)value.Tag;
					if (toolWindow == null)
					{
						// A matching graph with no ToolWindow tag ends the search without counting
						// it, which leads to a new chart window.
						break;
					}
					Global.Constants.RecentlyOpenedGraph = toolWindow.Name;
					try
					{
						Reference.LastFocusChart = pelraLixComponentsController.FindUniqueGraphInstance<GraphContainer>(FeedServerExchanges.DicGraphCollection, Global.Constants.RecentlyOpenedGraph);
					}
					catch (Exception ex2)
					{
						TTLogger.GetLogger().Error(Constants.LOG + "Exception received in OnLoadChartBookHandler :" + ex2);
					}
					chartWindowCount++;
					break;
				}
				if (FeedServerExchanges.DicGraphCollection.Count == 0)
				{
					createNew = true;
				}
				else
				{
					createNew = chartWindowCount == 0;
				}
				if (FeedServerExchanges.DicGraphCollection.Count == 0)
				{
					createNew = true;
				}
				// When the user setting hides charts, the search above still runs and updates the
				// recently opened graph, but no chart is opened.
				if (Global.UserSettings.Reference.ShowChart)
				{
					OpenChart(chartBookName, scripName, createNew, IsFrompopup: false, IsPreviousChart: false, IsMultiChart: false, "Heatmap", curRowData);
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// This handler always passes addToSubscribe false to the feed locator, for every key the
		/// aggregate-OI control sends.
		/// </summary>
		private void FeedSubscriberRequest(string dataKey)
		{
			try
			{
				FeedHandlerLocator.GetInstance(this).SubscribeOrUnsubscribeKey(dataKey, addToSubscribe: false);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		private void SpanCalculator_OnReqForOptionChain(Global.OptionChainInfo meObj)
		{
			try
			{
				MainWindow.Reference.LoadOptionChain(meObj);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}
    }
}
