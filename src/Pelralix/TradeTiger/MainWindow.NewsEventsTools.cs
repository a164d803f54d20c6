/*
 * Holds the main window's handlers for help links, F&O expiry dropdowns, the News & Events tool
 * windows and the login request sent on reconnect. The link handlers pass a link constant to
 * WebLinks.OpenWebLink. The dropdown and login handlers move their work onto the window's
 * dispatcher thread when they are called from another thread. Each News & Events tool window gets
 * its NewsandEventsCenteral view only on first open, bound to a feed object on
 * TradeTigerClient.Reference, and later opens just show it again. OnWindowClick maps a module type
 * to one of these tool handlers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Market Replay

        private void rmnuitmAmibrokerHowToLnkAB_Click(object sender, RoutedEventArgs e)
        {
            // Empty title and security arguments are passed, unlike the FNA link, which sends a
            // title and WebLinks.OpenSecure.
            WebLinks.OpenWebLink(this, WebLinks.LinkAMIBridgeHTLinkABDemo, "", "");
        }

        private void rmnuitmAOCHowTVPFG_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAOCHowtoViewPFGreeksDemo, "", "");
        }

        private void rmnuitmAOCHowTNG_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAOCHowtoNGreeksDemo, "", "");
        }

        private void rmnuitmAOCWisPO_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAOCWhatisPODemo, "", "");
        }

        #endregion Market Replay

        private void mnuNewIndicators_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkNewIndicatorsDemo, string.Empty, string.Empty);
        }

        private void NSE_DropDownOpened(object sender, EventArgs e)
        {
            // Off the UI thread, the load is queued at Normal priority and the method returns at
            // once, so LoadExpiryDateComboBox always runs on the dispatcher thread and the caller
            // does not wait for it.
            if (!Dispatcher.CheckAccess())
            {
                object dispatcherResult = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    LoadExpiryDateComboBox(Global.Exchange.NSEFO);
                }));
                return;
            }

            LoadExpiryDateComboBox(Global.Exchange.NSEFO);
        }

        private void BSE_DropDownOpened(object sender, EventArgs e)
        {
            // Same thread handling as the NSE handler, but it loads expiry dates for BSEFO.
            if (!Dispatcher.CheckAccess())
            {
                object dispatcherResult = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    LoadExpiryDateComboBox(Global.Exchange.BSEFO);
                }));
                return;
            }

            LoadExpiryDateComboBox(Global.Exchange.BSEFO);
        }

        #region Macro Window Handler
        public void OnMacroClick(object sender, EventArgs e)
        {
            // Null is passed as the event args, which ToolMACRO_Click does not read.
            ToolMACRO_Click(sender, null);
        }

        #endregion Macro Window Handler


        #region News & Events code

        public void OnWindowClick(Global.Constants.NewsNeventsModuleType subWind)
        {
            try
            {
                // CorpAction, Research, BoardMeet and HotStock all open the same corporate-action
                // window. Alert, EDPWindow and any value not listed do nothing.
                switch (subWind)
                {
                    case Global.Constants.NewsNeventsModuleType.EarningsWindow:
                        ToolEW_Click(null, null);

                        break;
                    case Global.Constants.NewsNeventsModuleType.IPOWindow:
                        ToolIPO_Click(null, null);
                        break;
                    case Global.Constants.NewsNeventsModuleType.CorpActionWindow:
                    case Global.Constants.NewsNeventsModuleType.ResearchWindow:
                    case Global.Constants.NewsNeventsModuleType.BoardMeetWindow:
                    case Global.Constants.NewsNeventsModuleType.HotStockWindow:
                        ToolCA_Click(null, null);
                        break;
                    case Global.Constants.NewsNeventsModuleType.MacroWindow:
                        ToolMACRO_Click(null, null);
                        break;
                    case Global.Constants.NewsNeventsModuleType.Alert:
                        break;
                    case Global.Constants.NewsNeventsModuleType.EDPWindow:
                        break;
                }
            }
            catch (Exception exception)
            {
                // Failures from the tool handlers are logged and not rethrown, so a caller never
                // sees an exception from here.
                Logger.Logger.WriteToLogInfo(exception.ToString());
            }
        }

        public void GetTodaysEvents()
        {
            // The work is queued at Background priority on the main window's dispatcher through
            // MainWindow.Reference, and the caller does not wait on the returned operation.
            DispatcherOperation doEventProc = (MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
             {
             }), DispatcherPriority.Background));
        }
        public void GetEarningsQuarter()
        {
            DispatcherOperation doEventProc = (MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
            {
            }), DispatcherPriority.Background));
        }

        public void GetAllNewsNEventsRequest()
        {
            try
            {
                // Exceptions thrown while queuing are logged; anything thrown later inside the
                // queued action happens on the dispatcher and is not caught by this try block.
                object objGetEvents = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                }));
            }
            catch (Exception exception)
            {
                Logger.Logger.WriteToLogInfo(exception.ToString());
            }
        }

        public void DisplayDPSRNews(Global.Constants.NewsNeventsModuleType neType, Global.MarketWatchItem mktitem)
        {
            // No priority is given, so this BeginInvoke overload queues at the dispatcher's
            // default priority.
            DispatcherOperation doEventProc = (MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
            {
            })));
        }


        private void ToolNews_Click(object sender, RoutedEventArgs e)
        {
            AddNewToolWindow("WinNews", MW_News, false);
            // HasContent makes creation happen once. Later clicks reuse the existing view and only
            // redock it, so IsSubscribestockinNews is set only on first open.
            if (!ToolWndNewsNEvents.HasContent)
            {
                ToolWndNewsNEvents.Content = new NewsandEvents.NewsandEventsCenteral(TradeTigerClient.Reference.NEevents);
                TradeTigerClient.Reference.NEevents.IsSubscribestockinNews = true;
            }
            DockShow(ToolWndNewsNEvents);
        }

        #region Request / Receive Function for Video News

        public void IsReconnectNewsNEvents(Global.Constants.NewsNeventsModuleType ModuleType)
        {
            try
            {
                // Uses the static Reference rather than this, so the queued action runs on the
                // main window's dispatcher whichever instance is called.
                DispatcherOperation doEventProc = (Reference.Dispatcher.BeginInvoke(new Action(() =>
                {
                })));
            }
            catch (Exception e)
            {
                Logger.Logger.WriteToLogInfo(e.ToString());
            }
        }

        #endregion
        #endregion


        private void ToolFNA_Click(object sender, RoutedEventArgs e)
        {
            // Ribbon settings are restored before FNA is opened or brought back.
            IgniteAdd.RestoreSettings(ribbonMain, tabReports);
            // Finds an already open FNA window by its title, so repeated clicks show the existing
            // one instead of opening another. Titles that are null or empty are skipped, and the
            // match is case-sensitive.
            foreach (ToolWindow AP in MainWindow.Reference.dockSiteMain.ToolWindows)
            {
                if (!string.IsNullOrEmpty(AP.Title))
                {
                    if (AP.Title.Equals("FNA"))
                    {
                        DockShow(AP);
                        return;
                    }
                }
            }

            // Reached only when no tool window is titled "FNA". The same title is passed here,
            // which lets the loop above find this window next time.
            WebLinks.OpenWebLink(this, WebLinks.LinkNewsFNA, "FNA", WebLinks.OpenSecure);
        }

        private void ToolEW_Click(object sender, RoutedEventArgs e)
        {
            AddNewToolWindow("EARNINGS", MW_NE_EarningsExpectations, false);
            if (!ToolWndEarnings.HasContent)
            {
                ToolWndEarnings.Content = new Pelralix.TradeTiger.NewsandEvents.NewsandEventsCenteral(TradeTigerClient.Reference.NewEarnings);
                // Unlike the other windows, earnings sets both its subscription flag and
                // IsWndVisible, and only on first creation.
                TradeTigerClient.Reference.NewEarnings.IsSubscribeEarnings = true;
                TradeTigerClient.Reference.NewEarnings.IsWndVisible = true;
            }
            DockShow(ToolWndEarnings);
        }

        private void ToolCA_Click(object sender, RoutedEventArgs e)
        {
            AddNewToolWindow("WinCA", MW_NE_Alerts, false);
            if (!ToolWndCA.HasContent)
            {
                ToolWndCA.Content = new Pelralix.TradeTiger.NewsandEvents.NewsandEventsCenteral(TradeTigerClient.Reference.NewCA);
                TradeTigerClient.Reference.NewCA.IsSubscribeCA = true;

            }
            // This window is activated in place instead of going through DockShow like the others.
            ToolWndCA.Activate(true);
        }

        private void ToolMACRO_Click(object sender, RoutedEventArgs e)
        {
            // MacroWindowHandler prepares this window instead of AddNewToolWindow, and no
            // subscription flag is set on its feed.
            MacroWindowHandler("Macro", MW_NE_Macroviews);
            if (!ToolWndMACRO.HasContent)
            {
                ToolWndMACRO.Content = new Pelralix.TradeTiger.NewsandEvents.NewsandEventsCenteral(TradeTigerClient.Reference.NewMacro);
            }
            DockShow(ToolWndMACRO);
        }

        private void ToolIPO_Click(object sender, RoutedEventArgs e)
        {
            AddNewToolWindow("WinIPO", MW_NE_IPOs, false);
            if (!ToolWndIPO.HasContent)
            {
                ToolWndIPO.Content = new Pelralix.TradeTiger.NewsandEvents.NewsandEventsCenteral(TradeTigerClient.Reference.NewIpo);
                // As with the other feeds, the subscription flag is set only when the view is
                // first created.
                TradeTigerClient.Reference.NewIpo.IsSubscribeIPO = true;
            }
            DockShow(ToolWndIPO);
        }
        #region Stay Logged In Facility

        #endregion

        // Default (AutoLogged In) Login Request

        #region Reconnect Part of the Terminal

        private void SendLoginRequest(bool e)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Off the UI thread, the call is re-queued with the same flag and re-enters this
                // method on the dispatcher thread, where CheckAccess passes.
                object dispatcherResult = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    SendLoginRequest(e);
                }));
                return;
            }

            // OpenLoginWindow is expected to set LoginWindow, which is shown on the next
            // line.
            if (LoginWindow == null)
            {
                OpenLoginWindow(null, null);
            }

            // The login window is shown before its server-selection flag is set, so both
            // assignments below land on a window that is already visible.
            LoginWindow.Show();
            // When e is true, auto server selection follows Global.Constants.IsLDAvailable, and
            // when it is false, auto selection is off. For example, e = true with IsLDAvailable =
            // false still gives false. The global constant and the login window property always
            // get the same value.
            Pelralix.TradeTiger.Global.Constants.IsAutoServerSelection = e == true ? Global.Constants.IsLDAvailable : false;
            LoginWindow.IsAutoServerSelection = e == true ? Global.Constants.IsLDAvailable : false;
        }
        #endregion Reconnect Part of the Terminal
    }
}
