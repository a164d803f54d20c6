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
        private void MFMangeColumns_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    // The popup is shown before the column editor runs and closed after it. The
                    // edit happens while the popup covers the terminal.
                    ShowPopUpWindow("ManageColumns");
                    MFMarketWatchControl mFMarketWatchControl = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                    ManageColumns_OldBplus(Singleton.Instance, mFMarketWatchControl);
                    bool isClosed = WClosePopUpWindow("ManageColumns", true);
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }

        private void MFBuyScheme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the terminal is locked, the user is asked to unlock through
                // Do_CheckForUser, and the action runs only if IsUnlockSucces is true afterwards.
                // All the MF menu and report handlers follow this same pattern.
                if (!Constants.IsTerminalLocked)
                {
                    BuySchemeClick(this, null, null);
                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        BuySchemeClick(this, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFBuyScheme_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFSIP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    NewSIPClick(this, null, null);
                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        NewSIPClick(this, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }

        private void MFFlexSIP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    SIPMFClick(this, null, null);
                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        SIPMFClick(this, null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log(ex.ToString());
            }
        }

        public void CreateBrowserWindowWithLockUnlock(string path, string toolWndKey, string title, string browserOption, bool isSingleWindow = false)
        {
            try
            {
                // Holding Ctrl, or running a build where IsResponsiveRelease is false, clears the
                // option so the page goes to the external handler instead of a docked tab.
                if (Keyboard.Modifiers == ModifierKeys.Control || !Constants.IsResponsiveRelease)
                {
                    browserOption = string.Empty;
                }

                // Only the OpenSecure option opens a docked tab; any other value, including the
                // empty string forced above, hands the URL to the shell through Process.Start, so
                // it opens outside the terminal.
                if (browserOption.Equals(WebLinks.OpenSecure))
                {
                    // Docked windows must be built on the window's dispatcher thread. From any
                    // other thread the work is queued with BeginInvoke and this method returns
                    // before the tab exists.
                    if (Util.GetThreadForDispatcher(this.Dispatcher) != Util.GetMainThreadIDForDispatcher())
                    {
                        DispatcherOperation op1 = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                new ThreadStart(delegate
                                {
                                    // Topmost is set for the duration of the queued build and
                                    // cleared afterwards, so the window comes to the front only
                                    // while the tab is being created.
                                    Topmost = true;
                                    // On the queued path, builds with IsResponsiveRelease false
                                    // use the GeckoFx45 helper, and responsive builds use the
                                    // built-in WebBrowser tab. IsGeckoBrowEnabled is only checked
                                    // on the same-thread path.
                                    if (!(Constants.IsResponsiveRelease))
                                    {
                                        GeckoFx45.CreateBrowserWindow(Singleton.Instance, path, toolWndKey, title, isSingleWindow);
                                    }
                                    else
                                    {
                                        CreateBrowserWindow(path, toolWndKey, title, isSingleWindow);
                                    }
                                    Topmost = false;
                                }));
                    }
                    else if (Constants.IsGeckoBrowEnabled)
                    {
                        CreateGeckoBrowserWindow(path, toolWndKey, title, isSingleWindow);
                    }
                    else
                    {
                        CreateBrowserWindow(path, toolWndKey, title, isSingleWindow);
                    }
                }
                else
                {
                    Process.Start(path);
                }
                // Every call, whether docked or external, writes a usage record with
                // sub-transaction code 5 and the URL as its data.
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

        private void MFPortfolioReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFPortfolioSummaryReport);
                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFPortfolioSummaryReport);

                    }
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFPortfolioReport_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFSIPReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFSIPDetailsReport);

                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFSIPDetailsReport);

                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFSIPReport_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFPostionReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFPositionReport);

                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFPositionReport);

                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFPostionReport_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFCashStatement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFCashStatementReport);



                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFCashStatementReport);

                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFCashStatement_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFProfileReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    MFReport();
                    MFReportPage(Constants.MFProfileReport);

                }
                else
                {
                    UnLockTraderTerminal.Do_CheckForUser(Singleton.Instance, ix);
                    if (IsUnlockSucces)
                    {
                        MFReport();
                        MFReportPage(Constants.MFProfileReport);

                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.Instance.Log("MFPortfolioReport_Click" + ex.Message + ex.StackTrace);
            }
        }

        private void MFResearch_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenWebLink(this, Links.WebLinks.LinkMutualFundResearch, Global.Language.TextMFResearch, Links.WebLinks.OpenSecure);
        }
    }
}
