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
