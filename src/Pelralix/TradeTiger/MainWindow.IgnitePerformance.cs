using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TraderLibrary;
using Microsoft.Web.WebView2.Core;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;

using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Ticker;


#region AddingTabItmesToRibbonFromConstants
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void CreateIgnitePerformanceWindow(string toolWndKey, bool isAdvTradeReport = false)
        {
            try
            {
                // The performance control is built lazily once and then shared, so every call
                // hands the same instance to the panel.
                if (TradeTigerClient.Reference.UCPerformance == null)
                    TradeTigerClient.Reference.PuIgnitePerformance();

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    ToolIgnitePerformanceRpt = new ToolWindow();
                    ToolIgnitePerformanceRpt.KeyUp += ToolWindow_KeyUp;
                    ToolIgnitePerformanceRpt.Content = TradeTigerClient.Reference.UCPerformance;
                    ToolIgnitePerformanceRpt.CanClose = true;
                    ToolIgnitePerformanceRpt.CanDockInDocumentHost = true;
                    ToolIgnitePerformanceRpt.CanFloat = true;
                    ToolIgnitePerformanceRpt.CanDrag = true;
                    ToolIgnitePerformanceRpt.CanDockAsTabbedDocument = true;
                    ToolIgnitePerformanceRpt.CanDockInToolHosts = false;
                    ToolIgnitePerformanceRpt.CanAutoHide = true;
                    ToolIgnitePerformanceRpt.CanMove = true;
                    ToolIgnitePerformanceRpt.Key = toolWndKey;
                    ToolIgnitePerformanceRpt.Name = toolWndKey;
                    ToolIgnitePerformanceRpt.AreTabsVisible = false;
                    dockSiteMain.ToolWindows.Add(ToolIgnitePerformanceRpt);
                    ToolIgnitePerformanceRpt.Dock(tabbedMdiContainer, Direction.Content);
                    ToolIgnitePerformanceRpt.Show();
                }
                else
                {
                    // A panel that already exists under the key is reused and its content is set
                    // again, so no second window is created under that key.
                    ToolIgnitePerformanceRpt = dockSiteMain.ToolWindows[toolWndKey];
                    ToolIgnitePerformanceRpt.Content = TradeTigerClient.Reference.UCPerformance;
                    ToolIgnitePerformanceRpt.Show();
                }

                // The title is set after both branches, so a reused report panel can switch
                // between the normal and the advanced report title.
                if (isAdvTradeReport == true)
                {
                    ToolIgnitePerformanceRpt.Title = Constants.APP_IGNITE_ADV_REPORT_TITLE;
                }
                else
                {
                    ToolIgnitePerformanceRpt.Title = Constants.APP_IGNITE_REPORT_TITLE;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void CreateIgnitePerformanceChart(string toolWndKey, string tradeType, string assetType, int frm, int to, string customerID)
        {
            try
            {
                // The chart control is built once and shared between every opening of the chart
                // panel.
                if (TradeTigerClient.Reference.UCIgnitePerformanceChart == null)
                    TradeTigerClient.Reference.PuIgnitePerformanceChart();

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    ToolIgnitePerformanceChart = new ToolWindow();
                    ToolIgnitePerformanceChart.KeyUp += ToolWindow_KeyUp;
                    ToolIgnitePerformanceChart.Content = TradeTigerClient.Reference.UCIgnitePerformanceChart;
                    ToolIgnitePerformanceChart.CanClose = true;
                    ToolIgnitePerformanceChart.CanDockInDocumentHost = true;
                    ToolIgnitePerformanceChart.CanFloat = true;
                    ToolIgnitePerformanceChart.CanDrag = true;
                    ToolIgnitePerformanceChart.CanDockAsTabbedDocument = true;
                    ToolIgnitePerformanceChart.CanDockInToolHosts = false;
                    ToolIgnitePerformanceChart.CanAutoHide = true;
                    ToolIgnitePerformanceChart.CanMove = true;
                    ToolIgnitePerformanceChart.Key = toolWndKey;
                    ToolIgnitePerformanceChart.Name = toolWndKey;
                    ToolIgnitePerformanceChart.AreTabsVisible = false;
                    ToolIgnitePerformanceChart.Title = Constants.IGNITE_PERFORMANCE_CHART_TITLE;
                    dockSiteMain.ToolWindows.Add(ToolIgnitePerformanceChart);
                    ToolIgnitePerformanceChart.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    ToolIgnitePerformanceChart = dockSiteMain.ToolWindows[toolWndKey];
                    ToolIgnitePerformanceChart.Title = Constants.IGNITE_PERFORMANCE_CHART_TITLE;
                    ToolIgnitePerformanceChart.Content = TradeTigerClient.Reference.UCIgnitePerformanceChart;
                    // A reused chart panel is docked into the tabbed container again, which puts
                    // it back into the content area even if it had been floated.
                    ToolIgnitePerformanceChart.Dock(tabbedMdiContainer, Direction.Content);
                }

                // The chart is initialised with the requested range and customer after the panel
                // exists, and the panel is shown only after that, so it is never shown with stale
                // chart data.
                TradeTigerClient.Reference.UCIgnitePerformanceChart.InitializeChart(tradeType, assetType, frm, to, customerID);
                ToolIgnitePerformanceChart.Show();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void CreateCloseResCallToolWindow(string toolWndKey)
        {
            try
            {
                // The call-central control is created through PopulateScripAddString when it is
                // missing.
                if (TradeTigerClient.Reference.UCCallCentral == null)
                    TradeTigerClient.Reference.PopulateScripAddString();

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolResearchCallCentral = new ToolWindow();
                    toolResearchCallCentral.KeyUp += ToolWindow_KeyUp;
                    toolResearchCallCentral.Content = TradeTigerClient.Reference.UCCallCentral;
                    toolResearchCallCentral.CanClose = true;
                    toolResearchCallCentral.CanDockInDocumentHost = true;
                    toolResearchCallCentral.CanFloat = true;
                    toolResearchCallCentral.CanDrag = true;
                    toolResearchCallCentral.CanDockAsTabbedDocument = true;
                    toolResearchCallCentral.CanDockInToolHosts = false;
                    toolResearchCallCentral.CanAutoHide = true;
                    toolResearchCallCentral.CanMove = true;
                    toolResearchCallCentral.Key = toolWndKey;
                    toolResearchCallCentral.Name = toolWndKey;
                    toolResearchCallCentral.AreTabsVisible = false;
                    toolResearchCallCentral.Title = Constants.APP_ADV_RESEARCHCALL_TITLE;
                    dockSiteMain.ToolWindows.Add(toolResearchCallCentral);
                    // This panel is never docked or shown here. It is registered, and its float
                    // window is sized to the content.
                    toolResearchCallCentral.FloatSizingBehavior = FloatSizingBehavior.ToContent;
                }
                else
                {
                    toolResearchCallCentral = dockSiteMain.ToolWindows[toolWndKey];
                    toolResearchCallCentral.Title = Constants.APP_ADV_RESEARCHCALL_TITLE;
                    toolResearchCallCentral.Content = TradeTigerClient.Reference.UCCallCentral;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void CreateIgniteHitListWatchToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                // The hit-list open flag is set before the panel is created, and it stays set even
                // if creation fails.
                Pelralix.TradeTiger.Global.Constants.IsIgniteHitListOpen = true;
                // The hit list is attached to the order book on every call, before the panel is
                // created or reused.
                TradeTigerClient.Reference.PlugInIgniteHitListToOrderBook();
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolIgniteHLWatch = new ToolWindow();
                    toolIgniteHLWatch.KeyUp += ToolWindow_KeyUp;
                    toolIgniteHLWatch.Content = TradeTigerClient.Reference.igniteHitListWatch;
                    toolIgniteHLWatch.CanClose = true;
                    toolIgniteHLWatch.CanDockInDocumentHost = true;
                    toolIgniteHLWatch.CanFloat = true;
                    toolIgniteHLWatch.CanDrag = true;
                    toolIgniteHLWatch.CanDockAsTabbedDocument = false;
                    toolIgniteHLWatch.CanDockInToolHosts = false;
                    toolIgniteHLWatch.CanAutoHide = true;
                    toolIgniteHLWatch.CanMove = true;
                    toolIgniteHLWatch.Key = toolWndKey;
                    toolIgniteHLWatch.Name = toolWndKey;
                    toolIgniteHLWatch.AreTabsVisible = false;
                    toolIgniteHLWatch.IsMaximized = false;
                    dockSiteMain.ToolWindows.Add(toolIgniteHLWatch);
                    toolIgniteHLWatch.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolIgniteHLWatch = dockSiteMain.ToolWindows[toolWndKey];
                    toolIgniteHLWatch.Content = TradeTigerClient.Reference.igniteHitListWatch;
                }
                toolIgniteHLWatch.Title = Constants.APP_IGNITE_HITLIST_TITLE;
                toolIgniteHLWatch.Show();

                // Hit-list openings are audited with the Ignite request type, which differs from
                // the NotAll type used for stock ideas.
                UATResearch_Open UatRequestIgniteHitList = UATHelper.GetInstance().GetUATResearch_Open((int)UATRequestType.Ignite);
                UatRequestIgniteHitList.LayoutName = layoutName;
                UatRequestIgniteHitList.ReportType = TTModules.TT_IgniteHitListReport;
                UATHelper.GetInstance().Audit(UatRequestIgniteHitList);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void CreateIgniteHLUpdateToolWindow(string toolWndKey)
        {
            try
            {
                // The update screen is plugged in on every call, not only when the panel is first
                // created.
                TradeTigerClient.Reference.PlugInIgniteHitListUpdateScreen();
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolHLUpdate = new ToolWindow();
                    toolHLUpdate.KeyUp += ToolWindow_KeyUp;
                    toolHLUpdate.Content = TradeTigerClient.Reference.UcIgniteHitListUpdateVM;
                    toolHLUpdate.CanClose = true;
                    toolHLUpdate.CanDockInDocumentHost = true;
                    toolHLUpdate.CanFloat = true;
                    toolHLUpdate.CanDrag = true;
                    toolHLUpdate.CanDockAsTabbedDocument = false;
                    toolHLUpdate.CanDockInToolHosts = false;
                    toolHLUpdate.CanAutoHide = true;
                    toolHLUpdate.CanMove = true;
                    toolHLUpdate.Key = toolWndKey;
                    toolHLUpdate.Name = toolWndKey;
                    toolHLUpdate.AreTabsVisible = false;
                    dockSiteMain.ToolWindows.Add(toolHLUpdate);
                    toolHLUpdate.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolHLUpdate = dockSiteMain.ToolWindows[toolWndKey];
                    toolHLUpdate.Content = TradeTigerClient.Reference.UcIgniteHitListUpdateVM;
                }
                toolHLUpdate.Title = Constants.APP_IGNITE_HITLIST_UPDATE_TITLE;
                toolHLUpdate.Show();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void SetPositionPlannerOrderContextMenuName()
        {
            if (TradeTigerClient.Reference.IsPresetOrderMenuToShow(true))
            {
                // Only client users go on to read the menu header name.
                if (Global.Settings.getInstance().UserType == Constants.UserType.Client)
                {
                    string strName = TradeTigerClient.Reference.GetPositionPlannerOrderPlacementMenuHeaderName();
                }
            }
        }
        /// <summary>
        /// To create OptionChain Tool Window
         /// </summary>
        /// <param name="toolWndKey"></param>
        /// <param name="optChainInfo"></param>
        public void CreateOptionChainCallToolWindow(string toolWndKey, OptionChainInfo optChainInfo)
        {
            try
            {
                // The header is the open-windows tooltip text followed by the scrip name, and it
                // is used both for the market-watch grid and as the panel title.
                string header = Pelralix.TradeTiger.Global.Constants.additionalToolTips[Constants.NO_OF_OPEN_WINDOWS] +
                              OptionChainHelper.getScripName(optChainInfo);

                // The grid is built first and registered under the same key as the tool window, so
                // market-watch lookups and the dock panel share one identifier.
                MarketWatchControl gridFOcontainer = initialiseMarketWatchCollection(this, toolWndKey, header, true, false);

                // Dictionary.Add throws when the key is already present. A second open with the
                // same key therefore jumps to the outer catch, which only logs, before the panel
                // is shown or audited.
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Add(toolWndKey, gridFOcontainer);
                Pelralix.TradeTiger.Global.Constants.LastFocusedOptionChainControl = toolWndKey;
                Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch = toolWndKey;
                // The option-chain control is populated for this key before the grid is added to
                // its container, so UcOptionChain must exist by the time the grid is added.
                TradeTigerClient.Reference.InitializeOptionChain(optChainInfo, toolWndKey);
                TradeTigerClient.Reference.UcOptionChain.GridFOMarketWatchContainer.Children.Add(gridFOcontainer);


                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolOptionChain = new ToolWindow();
                    toolOptionChain.KeyUp += ToolWindow_KeyUp;
                    toolOptionChain.Content = TradeTigerClient.Reference.UcOptionChain;
                    toolOptionChain.CanClose = true;
                    toolOptionChain.CanDockInDocumentHost = true;
                    toolOptionChain.CanFloat = true;
                    toolOptionChain.CanDrag = true;
                    toolOptionChain.CanDockAsTabbedDocument = false;
                    toolOptionChain.CanDockInToolHosts = false;
                    toolOptionChain.CanAutoHide = true;
                    toolOptionChain.CanMove = true;
                    toolOptionChain.Key = toolWndKey;
                    toolOptionChain.Name = toolWndKey;
                    toolOptionChain.AreTabsVisible = false;
                    toolOptionChain.Title = header;
                    dockSiteMain.ToolWindows.Add(toolOptionChain);
                    toolOptionChain.Dock(tabbedMdiContainer, Direction.Content);
                    toolOptionChain.GotFocus += ToolWndMarketWatch_GotFocus;
                }
                else
                {
                    toolOptionChain = dockSiteMain.ToolWindows[toolWndKey];
                    toolOptionChain.Title = header;
                    toolOptionChain.Content = TradeTigerClient.Reference.UcOptionChain;
                    // GotFocus is subscribed on every reuse as well as on creation, so each reopen
                    // of the same panel adds one more call of ToolWndMarketWatch_GotFocus per
                    // focus.
                    toolOptionChain.GotFocus += ToolWndMarketWatch_GotFocus;
                }

                toolOptionChain.Show();

                // The sequence counter is advanced by reference on the shared constant, so every
                // open, including a reuse, moves it forward by one.
                int iOptionChainSequence = OptionChainHelper.GetNextSequenceNumber(ref Pelralix.TradeTiger.Global.Constants.LastFocusedOptionChainNumber);

                #region UAT_OPTION_CHAIN_OPEN
                // The audit has its own try block, so a failure while recording it is logged
                // without undoing the panel that is already shown.
                try
                {
                    UATOptionChain UatRequestIndexCallBTN = UATHelper.GetInstance().GetUATOptionChain();
                    UatRequestIndexCallBTN.Segment = OptionChainHelper.GetSegmentName(optChainInfo);
                    UatRequestIndexCallBTN.ScripName = OptionChainHelper.getScripName(optChainInfo);
                    UATHelper.GetInstance().Audit(UatRequestIndexCallBTN);
                }

                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
                }
                #endregion

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
        public void CreateOptionChainToolWindow(string toolWndKey, DataModel.Tick tick, string scripName)
        {
            try
            {

                string header = Pelralix.TradeTiger.Global.Constants.additionalToolTips[Constants.NO_OF_OPEN_WINDOWS] +
                              scripName;

                MarketWatchControl gridFOcontainer = initialiseMarketWatchCollection(this, toolWndKey, header, true, false);

                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Add(toolWndKey, gridFOcontainer);
                Pelralix.TradeTiger.Global.Constants.LastFocusedOptionChainControl = toolWndKey;
                Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch = toolWndKey;
                TradeTigerClient.Reference.PuOptionChain(tick, toolWndKey);


                // The underlying cash scrip is subscribed using the tick's universe index as
                // token, with the segment fixed to equity cash, before the grid is added to the
                // option-chain container.
                FeedServerExchanges objFeedServerExchanges = TradeTigerClient.Reference.FeedServerExchanges;
                MarketWatchItem objItemMarketWatchItem = new MarketWatchItem();
                objItemMarketWatchItem.InstrumentName = Constants.GetStringFromAssetType(Constants.AT_EQUITY_CASH);
                objItemMarketWatchItem.Segment = Constants.AT_EQUITY_CASH;
                objItemMarketWatchItem.TokenNo = tick.IndexInUniverseList;
                objItemMarketWatchItem.ScripName = com.pelralix.feedCommunication.tickTypes.Tick.getScriptName(tick);
                // The subscription result is kept only in a local variable. The panel opens
                // whether or not the subscription succeeded.
                bool isSubscribed = FeedTradeManager.SubscribeMarketWatch(objFeedServerExchanges, objItemMarketWatchItem, true,
                    Constants.TTModules.TT_StrategyPlanner);
                TradeTigerClient.Reference.UcOptionChain.GridFOMarketWatchContainer.Children.Add(gridFOcontainer);

                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolOptionChain = new ToolWindow();

                    toolOptionChain.KeyUp += ToolWindow_KeyUp;
                    toolOptionChain.Content = TradeTigerClient.Reference.UcOptionChain;
                    toolOptionChain.CanClose = true;
                    toolOptionChain.CanDockInDocumentHost = true;
                    toolOptionChain.CanFloat = true;
                    toolOptionChain.CanDrag = true;
                    toolOptionChain.CanDockAsTabbedDocument = false;
                    toolOptionChain.CanDockInToolHosts = false;
                    toolOptionChain.CanAutoHide = true;
                    toolOptionChain.CanMove = true;
                    toolOptionChain.Key = toolWndKey;
                    toolOptionChain.Name = toolWndKey;
                    toolOptionChain.AreTabsVisible = false;
                    toolOptionChain.Title = header;
                    dockSiteMain.ToolWindows.Add(toolOptionChain);
                    toolOptionChain.Dock(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    toolOptionChain = dockSiteMain.ToolWindows[toolWndKey];
                    toolOptionChain.Title = header;
                    toolOptionChain.Content = TradeTigerClient.Reference.UcOptionChain;
                }

                toolOptionChain.Show();

                int iOptionChainSequence = OptionChainHelper.GetNextSequenceNumber(ref Pelralix.TradeTiger.Global.Constants.LastFocusedOptionChainNumber);

                #region UAT_OPTION_CHAIN_OPEN
                try
                {
                    UATOptionChain UatRequestIndexCallBTN = UATHelper.GetInstance().GetUATOptionChain();
                    // The audit segment is always equity cash here, which matches the segment used
                    // for the subscription above.
                    UatRequestIndexCallBTN.Segment = Constants.GetStringFromAssetType(Constants.AT_EQUITY_CASH);
                    UatRequestIndexCallBTN.ScripName = com.pelralix.feedCommunication.tickTypes.Tick.getScriptName(tick);
                    UATHelper.GetInstance().Audit(UatRequestIndexCallBTN);
                }

                catch (Exception ex)
                {
                    Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
                }
                #endregion

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
        }
    }
}
#endregion
