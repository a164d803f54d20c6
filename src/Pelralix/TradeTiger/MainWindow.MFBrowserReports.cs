#region Namespaces
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.IO.Compression;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;
using System.Security;
using System.Web;
using System.Xml.Serialization;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using System.Web.Script.Serialization;
using System.Xml.Xsl;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TraderLibrary;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using System.ServiceProcess;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Links;
#endregion

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs the MF login, product-list and fund-list requests once per process. The static flag
        /// is set only after all three calls return; if any of them throws, the flag stays false
        /// and the next call repeats all three.
        /// </summary>
        public void MFPreRequest()
        {
            try
            {
                if (!Constants.IsMFPreRequestFlag)
                {

                    // This flag is set before the requests are sent.
                    Constants.IsFrmCustDnt = true;

                    // Refreshes the shared user id field, which the unlock checks also use.
                    ix = GetUserId(Singleton.Instance);
                    Singleton.Instance.Do_LoginPreRequisitesForMF(ix);
                    Singleton.Instance.Do_ProductListMFRequisitesForMF(ix);
                    Singleton.Instance.Do_FundListMFPreRequisitesForMF(ix);
                    Constants.IsMFPreRequestFlag = true;
                }

            }
            catch (Exception ex)
            {

                GlobalLogger.Instance.Log(ex.ToString());
            }


        }

        private void CreateBrowserWindow(string path, string toolWndKey, string title, bool isSingleWindow)
        {
            try
            {
                ToolWindow toolWindow = null;
                // With isSingleWindow set, an existing tab whose Title equals toolWndKey is reused
                // instead of creating a second one. A match is found only when the caller passes
                // the same string for title and toolWndKey, because new tabs take their Title from
                // title (line 507).
                if (isSingleWindow)
                {
                    if (LstBrowserWndwWithLockUnlock != null)
                    {
                        if (LstBrowserWndwWithLockUnlock.Count > 0)
                        {
                            toolWindow = LstBrowserWndwWithLockUnlock.FirstOrDefault(wndw => wndw.Title == toolWndKey);
                        }
                    }
                }
                if (toolWindow == null)
                {

                    DockPanel tempDockPanel = new DockPanel();
                    tempDockPanel.LastChildFill = true;

                    // ho is a shared field, so each new tab reassigns it to that tab's loading
                    // caption. Any later use of ho refers to the most recent tab.
                    ho = new TextBlock();
                    ho.FontSize = 20;
                    ho.TextAlignment = TextAlignment.Center;
                    DockPanel.SetDock(ho, Dock.Top);
                    ho.Text = Global.Language.TextLoadingPage;
                    ho.Foreground = Singleton.getBrushforUI();
                    tempDockPanel.Children.Add(ho);
                    if (LstBrowserWndwWithLockUnlock == null)
                    {
                        LstBrowserWndwWithLockUnlock = new List<ToolWindow>();
                    }
                    toolWindow = new ToolWindow();
                    // The tab is registered before it is docked. The single-window lookup above
                    // therefore finds it on the next call even if docking later throws.
                    LstBrowserWndwWithLockUnlock.Add(toolWindow);
                    WebBrowser webBrowser = new WebBrowser();
                    tempDockPanel.Children.Add(webBrowser);
                    webBrowser.PreviewKeyDown += new KeyEventHandler(BrowserFrame_PreviewKeyDown);

                    webBrowser.Source = new Uri(path);
                    // Script errors are suppressed before the tab is shown, so page errors do not
                    // pop up dialogs over the terminal.
                    HideScriptErrors(webBrowser, true);

                    toolWindow.Content = tempDockPanel;
                    // Tag keeps the WebBrowser so handlers can reach it from the tool window
                    // without searching its DockPanel content.
                    toolWindow.Tag = webBrowser;
                    webBrowser.Navigated += new NavigatedEventHandler(toolBrowWin_Navigated);

                    toolWindow.Title = title;
                    // The description uses the key only up to its first space; for example
                    // "Research Page" gives the hyperlink text plus "Research".
                    toolWindow.Description = Global.Language.TextPageHyperlink + toolWndKey.Split(' ')[0];
                    dockSiteMain.Windows.Add(toolWindow);
                    toolWindow.Dock(tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);
                }

                toolWindow.Activate();
                bool isFocused = toolWindow.Focus();
            }
            catch (Exception ex)
            {

                GlobalLogger.Instance.Log("CreateBrowserWindowInBWI" + ex);
            }


        }
        public void CreateBrowserWindow(string path, string toolWndKey, string openSecure)
        {

            try
            {
                // With the Gecko browser enabled, every request goes through OpenBrowserWindow and
                // returns at once. The Ctrl/external rule, the thread handling and the usage
                // record below are skipped.
                if (Constants.IsGeckoBrowEnabled)
                {
                    BrowserOptions browserOptions = new BrowserOptions();
                    browserOptions.Url = path;
                    browserOptions.ToolWindowKey = toolWndKey;
                    OpenBrowserWindow(openSecure, browserOptions, null, false);
                    return;
                }

                if (Keyboard.Modifiers == ModifierKeys.Control || !Constants.IsResponsiveRelease)
                {
                    openSecure = string.Empty;
                }

                if (openSecure.Equals(WebLinks.OpenSecure))
                {
                    if (Util.GetThreadForDispatcher(this.Dispatcher) != Util.GetMainThreadIDForDispatcher())
                    {
                        DispatcherOperation op1 = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                new ThreadStart(delegate
                                {
                                    // The queued call uses the two-argument overload, not this
                                    // method, so the secure option is not checked again on the UI
                                    // thread.
                                    CreateBrowserWindow(path, toolWndKey);
                                }));
                    }
                    else
                    {
                        // BrowserWindow is overwritten on each call, so it always points at the
                        // last tab opened here. Unlike the single-window path, this never reuses
                        // an existing tab.
                        BrowserWindow = new ToolWindow();
                        WebBrowser webBrowser = new WebBrowser();
                        webBrowser.PreviewKeyDown += new KeyEventHandler(BrowserFrame_PreviewKeyDown);
                        webBrowser.Source = new Uri(path);
                        HideScriptErrors(webBrowser, true);
                        BrowserWindow.Content = webBrowser;
                        BrowserWindow.Tag = webBrowser;
                        BrowserWindow.Title = toolWndKey;
                        // News tabs show the full key as their description. Other tabs show only
                        // the first word after the hyperlink text.
                        if (toolWndKey.Contains(Constants.NewsString))
                        {
                            BrowserWindow.Description = toolWndKey;
                        }
                        else
                        {
                            BrowserWindow.Description = Global.Language.TextPageHyperlink + toolWndKey.Split(' ')[0];
                        }
                        dockSiteMain.Windows.Add(BrowserWindow);
                        BrowserWindow.Dock(tabbedMdiContainer, ActiproSoftware.Windows.Controls.Docking.Direction.Content);

                        BrowserWindow.Activate();
                        bool isFocused = BrowserWindow.Focus();
                    }
                }
                else
                {
                    Process.Start(path);
                }
                UATTools uATTools = new UATTools();
                uATTools.Data = path;
                uATTools.SubTranCode = 5;
                GlobalLogger.LogUAT(uATTools);
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex);
            }
        }
        /// <summary>
        /// Sets up MF access before any MF report opens: it blocks admin users who have advanced
        /// orders enabled, authenticates or re-authenticates the current user, runs the one-time
        /// prerequisites, and creates the report window once.
        /// </summary>
        public void MFReport()
        {
            try
            {
                if (Constants.IsLoggedIn)
                {
                    if (UserSetting.Instance.IsAdvanceOrderEnabled)
                    {
                        if (GetUserType() == Constants.User.Admin)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult dr = CustomMessageBox.CustomMessageBox.Show(Global.Language.TextMFNotAvailable, Global.Language.TextMutualFund);
                            return;
                        }
                    }
                }
                ix = GetUserId(Singleton.Instance);
                // An empty user id means MF is unavailable. The user is told so and nothing is
                // authenticated.
                if (string.IsNullOrEmpty(ix))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.Show(Global.Language.TextMFNotAvailable, Global.Language.TextMutualFund);
                    return;
                }
                // Authentication state is kept per user id. An id seen before is re-authenticated
                // with its existing entry. A new id gets an entry first, so the lookup at line 626
                // cannot miss.
                if (MFAuthHolder.Instance.dicMFAuthHolder.ContainsKey(ix))
                {
                    Singleton.Instance.Do_ReAuthenticateForMF(ix);
                }
                else
                {
                    MFAuthHolder.Instance.dicMFAuthHolder.Add(ix, new MFAuthentication());
                    Singleton.Instance.Do_AuthenticateForMF(ix);
                }
                objMFAuthentication = MFAuthHolder.Instance.dicMFAuthHolder[ix];
                // Prerequisites run after authentication. The static flag in MFPreRequest limits
                // them to once per process, even when the user changes.
                MFPreRequest();
                objMFAuthentication.SetMFAccess(MFAccessInvoke.Report);
                // The report control is created only once. Later reports reuse it and just switch
                // pages through MFReportPage.
                if (TradeTigerClient.Reference.oMFOrderReportControl == null)
                {
                    CreateMFReportWindow(Constants.MFReportKey);
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFReport" + ex.Message + ex.StackTrace);
            }
        }

        private void MFOrderReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFOrderReport);

                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFOrderReport);
                    }
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFOrderReport_Click" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This assumes MFReport left oMFOrderReportControl set. If MFReport returned early before
        /// any window existed, the first line throws, and the caller's catch block logs it.
        /// </summary>
        private void MFReportPage(string toolWndKey)
        {
            TradeTigerClient.Reference.oMFOrderReportControl.CreateOrderReportDataGrid(toolWndKey);

            // The popup keyed by MFReportKey is closed only once authentication is accepted.
            // Otherwise it stays open.
            if (objMFAuthentication.MFAuth == MFAuthAccepted.Accepted)
            {
                bool isClosed = WClosePopUpWindow(Constants.MFReportKey, true);
            }

            // For admin users, the report tab title shows the client selected in the client combo
            // box. This assumes an item is selected.
            if (GetUserType() == Constants.User.Admin)
            {
                AdminUserInfo AdminUserInfoObj = (AdminUserInfo)this.cmbPBClientList.SelectedItem;
                ToolWindow tempToolWindow = ToolWndMFReport;
                tempToolWindow.Title = Constants.ClientString + AdminUserInfoObj.PBClientCode;
            }
        }
    }
}
