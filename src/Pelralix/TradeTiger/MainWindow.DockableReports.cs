using Microsoft.Win32;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Shell;
using System.Windows.Markup;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Downloader;
using ActiproSoftware.Windows.Controls.Docking;
using System.Windows.Automation.Peers;
using System.Windows.Documents;
using System.ServiceModel;
using Pelralix.TradeTiger.OrderServices;
using System.Windows.Automation;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TradeTigerLayer;
using Page = System.Windows.Controls.Page;
using ToolWindow = ActiproSoftware.Windows.Controls.Docking.ToolWindow;
namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Method to open derivatives report
        /// </summary>
        /// <returns></returns>
        #region MenuEventHandlers

        
        public bool DerivativesReport()
        {
            // Return contract: false when the rights check blocks the report or an exception is
            // logged, true otherwise. Only a branch head with IsNewFOReport set has the report
            // opened here; every other allowed path just returns true.
            try
            {
                // Only Dealer, BranchHead and ProfessionalClient get a rights check; any other
                // user type falls through the switch and is allowed.
                Constants.User userType = Reference.GetUserType();
                switch (userType)
                {
                    case Constants.User.Dealer:
                        {
                            // A true result from the all-rights lookup means the user is blocked:
                            // the message is shown and the report must not open.
                            if (UserService.GetDealerAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                return false;
                            }
                            // A dealer who passes returns straight away, so the report is never
                            // opened from this method for a dealer.
                            return true;
                        }
                    case Constants.User.BranchHead:
                        {
                            if (UserService.GetBranchHeadAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                return false;
                            }
                            // Only on this path does the method itself open the report, and only
                            // when the new F&O report is switched on.
                            if (Constants.IsNewFOReport)
                            {
                                UIHelper.Instance.ShowOrderReport(this, Constants.TTModules.DerivativeReport, CustId, false);
                            }
                            break;
                        }
                    case Constants.User.ProfessionalClient:
                        {
                            // With advance orders enabled, the customer rights lookup is skipped
                            // entirely and the client is always allowed.
                            if (!LoginManager.Reference.IsAdvanceOrderEnabled)
                            {
                                if (UserService.GetCustomerAllRightDetails(LoginManager.Reference.LoginId))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                    
                                    return false;
                                }
                            }
                            break;
                        }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same rules as DerivativesReport, but it never opens a report itself. On a block it also
        /// moves focus back to the client list.
        /// </summary>
        public bool CashReport()
        {
            try
            {
                Constants.User userType = Reference.GetUserType();
                switch (userType)
                {
                    case Constants.User.Dealer:
                        {
                            if (UserService.GetDealerAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                // Focus goes back to the client list so the user can pick another
                                // client after the block message.
                                this.cmbPBClientList.Focus();
                                return false;
                            }
                            return true;
                        }
                    case Constants.User.BranchHead:
                        {
                            if (UserService.GetBranchHeadAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                this.cmbPBClientList.Focus();
                                return false;
                            }
                            break;
                        }
                    case Constants.User.ProfessionalClient:
                        {
                            if (!LoginManager.Reference.IsAdvanceOrderEnabled)
                            {
                                if (UserService.GetCustomerAllRightDetails(LoginManager.Reference.LoginId))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                    this.cmbPBClientList.Focus();
                                    return false;
                                }
                            }
                            break;
                        }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same checks and return contract as CashReport. The only differences are that failures
        /// are logged with message and stack trace, and no report is opened.
        /// </summary>
        public bool IsValidCustomer()
        {
            try
            {
                Constants.User user = Reference.GetUserType();
                switch (user)
                {
                    case Constants.User.Dealer:
                        {
                            if (UserService.GetDealerAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                this.cmbPBClientList.Focus();
                                return false;
                            }
                            return true;
                        }
                    case Constants.User.BranchHead:
                        {
                            if (UserService.GetBranchHeadAllRightDetails(LoginManager.Reference.LoginId))
                            {
                                CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                this.cmbPBClientList.Focus();
                                return false;
                            }
                            break;
                        }
                    case Constants.User.ProfessionalClient:
                        {
                            if (!LoginManager.Reference.IsAdvanceOrderEnabled)
                            {
                                if (UserService.GetCustomerAllRightDetails(LoginManager.Reference.LoginId))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(TradeTiger.Tools.Messages.Reference.AllRightMessaage, TradeTiger.Tools.Messages.Reference.CaptionMessageBox, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                    this.cmbPBClientList.Focus();
                                    return false;
                                }
                            }
                            break;
                        }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error while validating customer: " + ex.Message + " " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Hosts the single shared market-by-order view in a tool window keyed by title. A second
        /// call with the same title reuses the existing window instead of adding another.
        /// </summary>
        private void AddDockableWindow(string title)
        {
            try
            {
                ToolWindow toolWindow = null;
                // The shared MBO view is created lazily and reused by every call.
                if (MarketByOrderDetails.Reference.MboDetails == null)
                {
                    MarketByOrderDetails.Reference.MboDetails = new MBODetails();
                }

                if (DockSite.GetToolWindow(dockSiteMain, title) == null)
                {
                    // The window is locked to bottom docking. CanFloat is set true and then false,
                    // and the later value applies.
                    toolWindow = new ToolWindow();
                    toolWindow.CanFloat = true;
                    toolWindow.CanHide = false;
                    toolWindow.CanAutoHide = false;
                    toolWindow.CanDockAsTabbedDocument = false;
                    toolWindow.CanDockLeft = false;
                    toolWindow.CanDockRight = false;
                    toolWindow.CanDockAsDocument = false;
                    toolWindow.CanFloat = false;
                    toolWindow.CanDockTop = false;
                    toolWindow.CanDockBottom = true;
                    toolWindow.Content = MarketByOrderDetails.Reference.MboDetails;
                    toolWindow.Tag = title;
                    toolWindow.Name = title;
                    toolWindow.TabIndex = 0;
                    toolWindow.Title = title;
                    UIHelper.Instance.AddToDockableWindow(dockSiteMain, toolWindow);
                    // Shown floating at (250,200) with a 250x300 size once, right after it is
                    // added.
                    UIHelper.Instance.ShowFloatingWindow(toolWindow, new System.Windows.Point(250, 200), new System.Windows.Size(250, 300));
                }
                else
                {
                    toolWindow = DockSite.GetToolWindow(dockSiteMain, title);
                    // The existing window is re-pointed at the shared view in case its content was
                    // replaced.
                    toolWindow.Content = MarketByOrderDetails.Reference.MboDetails;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog("Error while adding DockableWindow", ex);
            }
        }
        #endregion

        /// <summary>
        /// Removes the market watch key from the schemes of the given list
        /// </summary>
        /// <param name="key">key of marketwatch</param>
        /// <param name="scripskey">list of MarketWatchItem that were removed from the market watch</param>
        private void tradeTigerMFMarketWatch_OnScripsRemoved(object sender, string key, List<MarketWatchItem> scripskey)
        {
            try
            {
                // ScripInMarketWatch maps each scheme token to the keys of the watches that hold
                // it. Here only this watch's key is dropped; the token entry stays even when its
                // list becomes empty.
                foreach (MarketWatchItem item in scripskey)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch.ContainsKey(GetMarketWatchItem(item)))
                    {
                        TradeTigerClient.Reference.FeedServerExchanges.MFExchange.ScripInMarketWatch[GetMarketWatchItem(item)].SafeRemove(key);
                    }
                }
                // Menu state follows the last focused watch, not the one that raised the event.
                // For example, removing rows from a background watch still enables the menus when
                // the focused watch has rows.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].gridControl1.VisibleRowCount > 0)
                    {
                        IsEnableMarketWatchMenusForDockManager(true);
                    }
                    else
                    {
                        IsEnableMarketWatchMenusForDockManager(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

    }
}
