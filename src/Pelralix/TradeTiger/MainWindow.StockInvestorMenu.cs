/*
 * Click handlers for the main window's stock investor ribbon menu, each routing a click to an
 * action reached through TradeTigerClient.Reference or to a web link. The handlers do the
 * following: place buy orders (through option chain or market watch paths), queue lecture series
 * navigation onto the thread pool, open local and global market watches (global capped at five),
 * open a heat map, toggle previous-day lines on the most recently opened chart, and open currency
 * research windows whose controls are created once and then reused. Most handlers log and swallow
 * exceptions instead of surfacing them.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using static Pelralix.TradeTiger.Global.Constants;
using Image = System.Windows.Controls.Image;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Picks the order path from the focused window's title, checked in order: the dock site's
        /// active window, then a focused floating window, then a focused MDI window.
        /// </summary>
        private void rbStockInvOrderWnd_Click(object sender, RoutedEventArgs e)
        {
            string windowTitle = string.Empty;
            string activeWndTitle = string.Empty;
            if (string.IsNullOrEmpty(windowTitle) || string.IsNullOrEmpty(activeWndTitle))
            {
                if (dockSiteMain.ActiveWindow != null)
                {
                    windowTitle = dockSiteMain.ActiveWindow.Title;
                }
                // Floating windows are searched only when the dock site has no active window
                // title; if several report focus, the last one in the collection wins.
                if (windowTitle.Length == 0)
                {
                    foreach (ToolWindow cntrl in dockSiteMain.FloatingWindows)
                    {
                        if (cntrl.IsFocused)
                        {
                            activeWndTitle = cntrl.Title;
                        }
                    }
                }
                // MDI windows are searched only when neither earlier lookup produced a title, so
                // the first match found in the order above decides the path.
                if (activeWndTitle.Length == 0)
                {
                    if (windowTitle.Length == 0)
                    {
                        foreach (ToolWindow thisWindow in dockSiteMain.MdiWindows)
                        {
                            if (thisWindow.IsFocused)
                            {
                                windowTitle = thisWindow.Title;
                            }
                        }
                    }
                }
            }

            try
            {
                // A match on either title routes the buy to the option chain's order handling
                // instead of the market watch order.
                if (windowTitle == (Constants.OPTIONCHAIN_Text) || activeWndTitle == (Constants.OPTIONCHAIN_Text))
                {
                    OrderButton_Click(BuySellType.Buy, Constants.IgOrderType.Regular, false);
                }
                else
                {
                    // Any other window, including none found, gets a plain buy with delivery
                    // product, regular order type and no advanced order type.
                    TradeTigerClient.Reference.MarketWatchOrder(AdvOrderType.None, BuySellType.Buy, Global.ProductType.Delivery, Constants.IgOrderType.Regular);
                }
            }
            catch (Exception ex)
            {
                // Errors from either order path are logged only; the click then ends with no order
                // window and no message to the user.
                Logger.Logger.GetInstance.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Forwards to the stock ideas control's order placement with the same flags; the
        /// arrow-button flag defaults to false for callers that do not set it.
        /// </summary>
        private void OrderButton_Click(BuySellType oBuySellType, Constants.IgOrderType oIgOrderType, bool IsFavStockOrderBtnClk, bool IsArrowBtnClk = false)
        {
            TradeTigerClient.Reference.UCStockIdeas.Placeorder(oBuySellType, oIgOrderType, IsFavStockOrderBtnClk, IsArrowBtnClk);
        }

        private void rmiStockDoItYoursel_Click(object sender, RoutedEventArgs e)
        {
            // Temporary log files are cleared on the UI thread first; navigation then runs on a
            // thread-pool thread, receiving the lecture folder under the reports folder as its
            // state object.
            ClearTempLogFiles();
            bool chk = ThreadPool.QueueUserWorkItem(new WaitCallback(NavigateLectureSeries), FoldersPath.Reference.ReportsFolderPath + @"\Lecture_Series\Learn_To_Invest");
        }

        private void rmiStockFollowYourBroke_Click(object sender, RoutedEventArgs e)
        {
            ClearTempLogFiles();
            // Same sequence as the previous handler, but pointing at a different lecture folder.
            bool chk = ThreadPool.QueueUserWorkItem(new WaitCallback(NavigateLectureSeries), FoldersPath.Reference.ReportsFolderPath + @"\Lecture_Series\Follow_Your_Stock_Broker");
        }

        private void rmbStockInvestorEducation_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkStockInvestorEducation, "", "");
        }

        public void lMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            // The window title is the market watch prefix followed by MarketWatchIndex, so the
            // index decides which numbered window this becomes.
            string title = Constants.MARKETWATCH + MarketWatchIndex;
            MarketWatchControl oMarketWatchControl = CreateBlankMarketWatchWindow(title, true);
            // e can be null when the handler is invoked directly from code rather than by a click,
            // so Handled is set only when an event object exists.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        public void GMarketWacth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A count above four means five are already open. For example, a count of 5 shows
                // the message and opens nothing, while a count of 4 lets a fifth window open.
                if (ClientDataHelper.GetGlobalMarketWatchCount(TradeTigerClient.Reference) > 4)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult ssc = CustomMessageBox.CustomMessageBox.Show("Can not open more than 5 Global Market Watches.");
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    string title = Constants.GLOBALMARKETWATCH + CMarketWatchIndex;
                    // Uses the global prefix and CMarketWatchIndex instead of the local index, and
                    // passes extra arguments ending in true where the local handler uses the
                    // defaults.
                    MarketWatchControl oMarketWatchControl = CreateBlankMarketWatchWindow(title, true, null, null, false, false, false, true);
                    if (e != null)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while counting or creating the window are logged with this method's
                // name and not reported to the user.
                Logger.Logger.GetInstance.WriteLog("GMarketWacth_Click() in MainWindow ErrMsg" + ex.ToString());
            }
        }

        private void LocalLoadScrip_Click(object sender, RoutedEventArgs e)
        {
        }

        private void GlobalLoadScrip_Click(object sender, RoutedEventArgs e)
        {
        }

        private void NewScan_Click(object sender, RoutedEventArgs e)
        {
            LaunchScanner();
        }

        private void ScannerHelp_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkScannerForumInfo, "", "");
        }

        private void ViewAllIndices_Click(object sender, RoutedEventArgs e)
        {
            // The post-increment builds the title from the current heat map count, then advances
            // it. For example, a count of 2 yields a title ending in 2 and leaves 3 for the next
            // window. Unlike the market watch handlers, e is used without a null check.
            CreateHeatMapToolWindow(Constants.HEAT_MAP + TradeTigerClient.Reference.FeedServerExchanges.HeatmapCount++, Constants.EXCHANGE_HEAT_MAP, null, 30, null);
            e.Handled = true;
        }

        private void btnPreviousOpenLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Toggles a previous-day line on the most recently opened chart. If no chart is
                // found, the lookup throws and the exception is only logged. The toggle redraws
                // the chart and Refresh repaints it, so the change shows.
                GraphContainer ctrl = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                ctrl.Toggle_PrevOpenLine("", false);
                ctrl.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex.ToString());
            }
        }

        private void btnPreviousHighLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same lookup, toggle and refresh as the previous open line handler, applied to
                // the previous high line; a missing chart is likewise only logged.
                GraphContainer ctrl = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                ctrl.Toggle_PrevHighLine("", false);
                ctrl.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex.ToString());
            }
        }

        private void btnPreviousLowLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same pattern again for the previous low line.
                GraphContainer ctrl = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                ctrl.Toggle_PrevLowLine("", false);
                ctrl.Refresh();
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex.ToString());
            }
        }

        private void ATCLivetraining_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinksATCLiveTraining, "", "");
        }

        private void AmiBrokerLivetraining_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinksAmiBrokerLiveTraining, "", "");
        }

        private void TradeExecutionscenarios_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkTradeExecutionscenarios, "", "");
        }

        private void btnSymbols_MouseMove(object sender, MouseEventArgs e)
        {
            // Marking the move handled stops the routed mouse event from bubbling to the button's
            // parents.
            e.Handled = true;
        }

        private void rbNewseventsDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkrbNewseventsDemo, "", "");
        }

        private void IntroductiontoSFramework_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkIntroductiontoSFramework, "", "");
        }

        private void Scores_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkScores, "", "");
        }

        private void RiskDisclosuer_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.RiskDisclosusrePDF, "", "");
        }

        private void TermsConditions_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.TermsConditionsPDF, "", "");
        }

        private void OnlineDisputeLink_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.OnlineDisputelink, "", "");
        }

        private void mnuPencil_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Acts on whichever chart last had focus. If there is none, or the action fails,
                // the exception is logged and nothing else happens.
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.FreeDrawing);
            }
            catch (Exception GTE)
            {
                Logger.Logger.GetInstance.WriteLog(GTE);
            }
        }


        private void rbtnCurrencyTechnical_Click(object sender, RoutedEventArgs e)
        {
            // The open flag is set before the window is created, so it is already true while the
            // window opens.
            Constants.IsCurrencyTechCallOpen = true;
            // The factory returns the existing control when one is stored and otherwise creates
            // and stores a new one, so repeated clicks reuse one instance.
            OpenKeyToolWindow(Constants.CURRENCY_TECHNICAL_WATCH, () => TradeTigerClient.Reference.UCCurrTechWatch ?? (TradeTigerClient.Reference.UCCurrTechWatch = new Pelralix.TradeTiger.Research.Controls.UCCurrTechnicalWatch()));
            GlobalMethods.ManageWindowState(this, Constants.CURRENCY_TECHNICAL_WATCH, true);
            // This dereference depends on the stored control being set, which happens when the
            // factory above has run at least once.
            TradeTigerClient.Reference.UCCurrTechWatch.BringIntoView();
        }

        private void rbtnCurrencyFundamental_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the technical watch handler for the fundamental watch, with its own open
            // flag and its own lazily created, reused control.
            Constants.IsCurrencyCallOpen = true;
            OpenKeyToolWindow(Constants.CURRENCY_FUNDAMENTAL_WATCH, () => TradeTigerClient.Reference.UCCurrFundWatch ?? (TradeTigerClient.Reference.UCCurrFundWatch = new Pelralix.TradeTiger.Research.Controls.UCCurrFundamentalWat()));
            GlobalMethods.ManageWindowState(this, Constants.CURRENCY_FUNDAMENTAL_WATCH, true);
            TradeTigerClient.Reference.UCCurrFundWatch.BringIntoView();
        }
    }
}
