/*
 * Handles keys pressed in the client-selection combo so that dealer and admin users can switch the
 * active customer. On Enter it checks the connection and takes the customer id from the combo's
 * selected item (admin user id) or from the typed text in txtUserID (otherwise). It then resets
 * the MF report and order-window state, pushes the stored MF profile and position lists through
 * the customer-change updaters, and refreshes the matching tool windows. It compares the id with
 * ReportData.LastCustomerSelectionClient to ask before repeating a selection, then either selects
 * the customer directly or sends the id through code-sharing processing. Independently of Enter,
 * every key from a dealer whose user id is not the customer one also reaches
 * HandleSelectionChnageForPBClient, and any exception is logged and swallowed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Microsoft.Win32;

using Pelralix.TradeTiger.AddScrip;

using Pelralix.TradeTiger.CustomMessageBox;

using Pelralix.TradeTiger.Downloader;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TradeTigerLayer;


using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Ignite;
using Application = System.Windows.Application;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderReport;


using Pelralix.TradeTiger.Indices;

using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.AdvancedMarketSummary;

using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.BulkOrder;

using Pelralix.TradeTiger.Chart;
using Brushes = System.Windows.Media.Brushes;

using WinForms = System.Windows.Forms;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Thin wrapper around the shared busy indicator, called once a new selection has passed
        /// the repeat check and before the selection request is issued.
        /// </summary>
        private void WB()
        {
            Order.CommonFunctions.ShowBusy();
        }

        private void cmbPBClientList_KeyDown(object sender, KeyEventArgs e)
        {
            string titleMF;
            try
            {
                // Only Enter commits a selection; every other key skips to the dealer check at the
                // end of the try block.
                if (e.Key == Key.Return)
                {
                    // The flag is set before any of the early returns below, so it stays true even
                    // when the connection check, validation or repeat prompt stops the handler.
                    Constants.IsFrmCustDnt = true;
                   
                    // Users of any other type skip the whole Enter handling, though the dealer
                    // check at the end still runs.
                    if (UserInfo.UserType == Constants.UserType.Dealer || UserInfo.UserType == Constants.UserType.Admin)
                    {
                        // With no live connection, the warning text is written into the client
                        // text box itself, so the box no longer holds an id and nothing else is
                        // changed.
                        if (!TradeTigerClient.Reference.GetConnectionFlag())
                        {
                            txtUserID.Text = "Network Connection Interrupted";
                            return;
                        }
                        
                        // CustNameId is the display form later stored in the CustId field, while
                        // the local CustId is the key used for the repeat check, the customer
                        // lookup and code sharing.
                        string CustNameId = string.Empty;
                        string CustId = string.Empty;

                        if (UserInfo.UserId == Constants.User.Admin)
                        {
                            // A null selection casts to null and gets a warning, but an item of
                            // another type throws InvalidCastException, which the outer catch
                            // logs.
                            if ((AdminUserInfo)(cmbPBClientList.SelectedItem) == null)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Client not found for MF Request", "Mutil Fund", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }

                            CustNameId = AdminUserInfo.GetCustWithCustomerId((AdminUserInfo)(cmbPBClientList.SelectedItem));

                            FindResource("vm");
                            // The selected client is stored app-wide here, ahead of the report,
                            // order-window and profile updates that follow in this branch.
                            App.CurrentClientInfo = cmbPBClientList.SelectedItem as AdminUserInfo;
                            CustId = AdminUserInfo.GetCustWithCustomerId(App.CurrentClientInfo);

                            // The two report refreshes are each gated by their own global flag, so
                            // either, both or neither may run.
                            if (Constants.IsNewReport == true)
                            {
                                cmbPBClientList_SelectionChanged();
                            }
                            if (Constants.IsNewFOReport == true)
                            {
                                cmbParentsFO_SelectionChanged();
                            }

                            if (ToolWndMFReport != null)
                            {
                                // titleMF receives the same title string as the tool window.
                                ToolWndMFReport.Title = titleMF = "MF Reports - " + AdminUserInfo.GetCustNameNId(App.CurrentClientInfo);
                            }
                            // The MF pre-request flag is cleared on every client change in both
                            // the admin and customer branches.
                            Constants.IsMFPreRequestFlag = false;

                            if (TradeTigerClient.Reference.oMFOrderReportControl != null)
                            {
                                TradeTigerClient.Reference.oMFOrderReportControl.MFReports_ResetFunds();
                            }

                            if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                            {
                                TradeTigerClient.Reference.oNormalOrderWindow.ResetValuesOnCustomerSelectionChange();
                            }
                            // Both updaters read lists held on the MF exchange, so each call is
                            // skipped while that exchange is null.
                            if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                            {
                                UpdateCustomerProfileOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.CustomerProfileResponceList);
                            }
                            if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                            {
                                UpdatePositionReportsOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.PositionReportResponseList);
                            }
                            // In the admin branch the PB-client selection handler runs here,
                            // before the tool-window refresh and repeat prompt below.
                            HandleSelectionChnageForPBClient(cmbPBClientList, e, false);
                        }
                        else
                        {
                            // Customer users get the plain report title with no client name and
                            // the same resets, then still go through the typed-text validation
                            // below.
                            if (UserInfo.UserId == Constants.User.Customer)
                            {
                                if (ToolWndMFReport != null)
                                {
                                    ToolWndMFReport.Title = titleMF = "MF Reports";
                                }
                                Constants.IsMFPreRequestFlag = false;

                                if (TradeTigerClient.Reference.oMFOrderReportControl != null)
                                {
                                    TradeTigerClient.Reference.oMFOrderReportControl.MFReports_ResetFunds();
                                }

                                if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                                {
                                    TradeTigerClient.Reference.oNormalOrderWindow.ResetValuesOnCustomerSelectionChange();
                                }

                                if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                                {
                                    UpdateCustomerProfileOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.CustomerProfileResponceList);
                                }

                                if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                                {
                                    UpdatePositionReportsOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.PositionReportResponseList);
                                }                               
                            }
                            
                            bool IsValid;
                            double id;
                            // Validity comes only from whether the trimmed text parses; CustId
                            // below is the untrimmed text, so " 1024 " passes the parse and is
                            // used with its spaces.
                            IsValid = double.TryParse(txtUserID.Text.Trim(), out id);
                            CustNameId = txtUserID.Text;
                            // Text equal to the logged-in user's own display form, for example
                            // "X(42) - " for customer name X and login 42, ends the handler with
                            // no further change.
                            if (Convert.ToString(txtUserID.Text) == Convert.ToString(App.CustomerName) + "(" + UserInfo.LoginID + ") - ")
                            {
                                return;
                            }
                            // Text such as "ABC" fails the parse, shows a message and empties the
                            // box, while "1024" continues.
                            if (IsValid == false)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Incorrect Client");
                                txtUserID.Clear();
                                return;
                            }
                            FindResource("vm");
                            CustId = txtUserID.Text;
                            if (ToolWndMFReport != null && TradeTigerClient.Reference.oMFOrderReportControl != null)
                            {
                                TradeTigerClient.Reference.oMFOrderReportControl.MFReports_ResetFunds();
                            }

                            if (TradeTigerClient.Reference.oMFOrderReportControl != null)
                            {
                                TradeTigerClient.Reference.oMFOrderReportControl.MFReports_ResetFunds();
                            }

                            if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                            {
                                TradeTigerClient.Reference.oNormalOrderWindow.ResetValuesOnCustomerSelectionChange();
                            }

                            if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                            {
                                UpdateCustomerProfileOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.CustomerProfileResponceList);
                            }

                            if (TradeTigerClient.Reference.TradingServerExchanges.MFTExchange != null)
                            {
                                UpdatePositionReportsOnCustomerChangeFromCombo(TradeTigerClient.Reference.TradingServerExchanges.MFTExchange.PositionReportResponseList);
                            }
                        }
                        // Windows are picked by title substring, and each test adds separately, so
                        // a title such as "Mutual Fund Reports" is added twice and refreshed
                        // twice.
                        var selectedGroups = new List<ToolWindow>();

                        foreach (ToolWindow grp in dockSiteMain.ToolWindows)
                        {
                            if (grp.Title.Contains("Mutual Fund"))
                            {
                                selectedGroups.Add(grp);
                            }
                            if (grp.Title.Contains("Reports"))
                            {
                                selectedGroups.Add(grp);
                            }
                            if (grp.Title.Contains("Portfolio"))
                            {
                                selectedGroups.Add(grp);
                            }
                            if (grp.Title.Contains("Position") || grp.Title.Contains("Holding"))
                            {
                                selectedGroups.Add(grp);
                            }
                        }
                        // The refresh runs before the repeat prompt, so these windows are
                        // refreshed even when the user then answers No.
                        selectedGroups.ForEach(RefreshToolWindowOnCustomerSelection);

                        // A repeat is a match with the last id recorded below; the static
                        // string.Equals also treats two nulls as equal.
                        if (string.Equals(ReportData.LastCustomerSelectionClient, CustId))
                        {
                            var answer = CustomMessageBox.CustomMessageBox.Show("Same selection, Do you want to refresh?", "Refresh",
                                                                                  CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                                                                                  CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                                                                                  CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            if (answer == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                            {
                                return;
                            }
                        }

                        // The field receives the display form, which in the admin branch comes
                        // from the same helper as the local CustId.
                        this.CustId = CustNameId;

                        WB();

                        // Admin users look the id up in the customer collection; a found record is
                        // selected directly, otherwise the id takes the code-sharing route.
                        if (UserInfo.UserId == Constants.User.Admin)
                        {
                            CustomerInformation custinfo = AdminUserInfo.GetCustomerInformationFromCustomerCollection(CustId);

                            if (custinfo != null)
                            {
                                // The key event is marked handled only on the direct-selection
                                // path.
                                e.Handled = true;

                                AdminUserInfo.SelectCustomerOnCustomerMarketClientInfoRequest(TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange, custinfo);
                                // Clearing the last selection after a direct select means pressing
                                // Enter again on the same client gives no repeat prompt.
                                ReportData.LastCustomerSelectionClient = string.Empty;
                                Logger.Logger.Instance.WriteDebugLog("Selected client " + CustId);

                                // Client-wide values are reset only when IsSelectedAdminCustomer
                                // returns true for the found record.
                                if (AdminUserInfo.IsSelectedAdminCustomer(custinfo))
                                {
                                    TradeTigerClient.Reference.ResetValuesOnCustomerSelectionChange();
                                }
                            }
                            else
                            {
                                // Recording the id here makes the next Enter with the same id ask
                                // before refreshing again.
                                ReportData.LastCustomerSelectionClient = CustId;
                                var codeToProcess = AdminUserInfo.GetCustomerIdAndCodeSharing(TradeTigerClient.Reference.CodeSharingData, CustId);
                                ChildWindow.GetSingleChildClass(TradeTigerClient.Reference).ProcessingOnNewCodeCD(codeToProcess, false);
                                Logger.Logger.Instance.WriteDebugLog("Last selected client " + CustId);
                            }
                        }
                        else
                        {
                            // Users other than the admin always take the code-sharing route and
                            // record the id for the repeat check.
                            ReportData.LastCustomerSelectionClient = CustId;
                            var codeToProcess = AdminUserInfo.GetCustomerIdAndCodeSharing(TradeTigerClient.Reference.CodeSharingData, CustId);
                            ChildWindow.GetSingleChildClass(TradeTigerClient.Reference).ProcessingOnNewCodeCD(codeToProcess, false);
                            Logger.Logger.Instance.WriteDebugLog("Last selected client " + CustId);
                        }
                    }
                }

                // This check runs for every key, so for a dealer pressing Enter in the admin
                // branch the PB-client handler runs twice, once above and once here.
                if (UserInfo.UserId != Constants.User.Customer)
                {
                    if (UserInfo.UserType == Constants.UserType.Dealer)
                    {
                        HandleSelectionChnageForPBClient(cmbPBClientList, e, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is logged and not rethrown, so steps already done before a
                // failure, such as flags, resets and refreshes, stay applied.
                Logger.Logger.WriteLogFile("Exception in cmbPBClientList_KeyDown : " + ex);
            }
        }
    }
}
