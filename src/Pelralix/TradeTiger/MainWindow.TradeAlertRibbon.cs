/*
 * Handles the main window's ribbon commands and builds the alert confirmation request string. Most
 * handlers pass a link and a title to WebLinks.OpenWebLink, and several choose a
 * commodity-specific link when Constants.AppID equals Constants.AppIDs.Commodity. The chart
 * handlers read from or act on the graph stored in
 * TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection under the key
 * Constants.RecentlyOpenedGraph. The order settings handler fills a dialog from whichever order
 * window is in use. All shared state comes from the static Constants and from
 * TradeTigerClient.Reference.
 */
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the request as a CDATA block whose fields end in "$", followed by an EXC part
        /// whose fields end in "&lt;XT&gt;". Maxdate is the only input that varies; the other
        /// fields come from Constants or are fixed literals. For example, with Maxdate "X" the
        /// string ends with "X$&lt;/XT&gt;".
        /// </summary>
        public string BuildAlert2GraphConfirmationRequest(string Maxdate)
        {
            // The builder is declared outside the try, so if an exception occurs partway through,
            // the text appended so far is still returned instead of the exception reaching the
            // caller.
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("<CD><![CDATA[ACK" + "$");
                sb.Append(Constants.SessionID + "$");
                // Adding an int to a string produces its decimal text. This line appends "3031$",
                // and the next appends "3031ffffffff$".
                sb.Append(3031 + "$");
                sb.Append(3031 + "ffffffff" + "$");
                sb.Append("Y ]]>" + "$");
                sb.Append("</CD>" + "<EXC>");
                // The fields appear in this order: user ID, the literal 9, exchange type, then
                // Maxdate. Only the last field ends with "$" before its closing "</XT>".
                sb.Append(Constants.TradeTigerUserID + "<XT>");
                sb.Append(9 + "<XT>");
                sb.Append(Constants.ExchangeType + "<XT>");
                sb.Append(Maxdate + "$" + "</XT>");

                // The log runs on every build. A null Maxdate concatenates as empty text, both
                // here and in the request itself.
                Logger.Logger.Instance.D("Alert Subscription/Confirmation Request Maxdate : " + Maxdate);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the caller gets a possibly partial
                // string.
                Logger.Logger.Instance.A("Alert Confirmation Info :", ex);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Any error from opening the alert window is logged with its stack trace and goes no
        /// further than this handler.
        /// </summary>
        private void RibTradeAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenUserAlertWindow();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// TabActive runs first, then OpenWindow, and both use the same window name.
        /// </summary>
        private void OpenUserAlertWindow()
        {
            TabActive(Constants.WindowName.UserAlertWindow, false);
            this.OpenWindow(Constants.WindowName.UserAlertWindow);
        }

        private void rmiControlTraders_Click(object sender, RoutedEventArgs e)
        {
            // This call has no try/catch, so any exception from opening the control trades view
            // propagates out of the handler.
            SuirNewServices.OpenIgniteControlTrades(this);
        }

        /// <summary>
        /// Opening the drop-down runs the same two steps as a click on the button: the plan menu is
        /// loaded first, then the planner is shown with this window as the argument.
        /// </summary>
        private void rmbPositionSizePlanner_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                LoadPlanMenu();
                Utilities.Utilities.ShowTPostionPlanner(this);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, with no stack trace.
                Logger.Logger.Instance.F("MainWindow:Op:Error:[openplan] :" + ex.Message);
            }
        }

        /// <summary>
        /// Matches the drop-down handler step for step, so a click and an opened drop-down give the
        /// same result.
        /// </summary>
        private void rmbPositionSizePlanner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadPlanMenu();
                Utilities.Utilities.ShowTPostionPlanner(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.F("MainWindow:Op:Error:[openplan] :" + ex.Message);
            }
        }

        private void rbATC_Click(object sender, RoutedEventArgs e)
        {
            // An empty title is passed, and the link opens in OpenNewWindow mode.
            WebLinks.OpenWebLink(this, WebLinks.LinkATC, "", WebLinks.OpenNewWindow);
        }

        private void rbAdviseLine_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAdviseLine, "", WebLinks.OpenNewWindow);
        }

        /// <summary>
        /// When the app runs as the commodity build, the commodity variant of the link is used;
        /// otherwise the default link opens. SebiMandate, SubmissionDocs, ChnageProfile and
        /// DigiContractNotes follow the same pattern.
        /// </summary>
        private void rbDailnTrade_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkDailnTradeComm, "", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkDailnTrade, "", WebLinks.OpenNewWindow);
        }

        /// <summary>
        /// Sets the pointer menu from the recent graph's isCrossHair flag, so exactly one of the
        /// two items ends up checked.
        /// </summary>
        private void mousePointer_DropDownOpened(object sender, EventArgs e)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].isCrossHair)
            {
                mniCrossHair.IsChecked = true;
                mniTracker.IsChecked = false;
            }
            else
            {
                mniTracker.IsChecked = true;
                mniCrossHair.IsChecked = false;
            }
        }

        private void mnuTracker_Click(object sender, RoutedEventArgs e)
        {
            // Calls the graph's own menu handler directly with null sender and args. The check
            // marks are then set here rather than reread from the graph.
            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].trackerBallToolStripMenuItem_Click(null, null);

            mniTracker.IsChecked = true;
            mniCrossHair.IsChecked = false;
        }

        private void mnuCrossHair_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the tracker handler: the graph switches mode first, then the two menu checks
            // are flipped the other way.
            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].crossHairToolStripMenuItem_Click(null, null);

            mniCrossHair.IsChecked = true;
            mniTracker.IsChecked = false;
        }

        private void btnPreviousCloseLine_Click(object sender, RoutedEventArgs e)
        {
            // The toggle is followed by Refresh so that the graph redraws with the previous-close
            // line changed.
            GraphContainer graph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
            graph.Toggle_PrevCloseLine("", false);
            graph.Refresh();
        }

        private void btnTickAvgLine_Click(object sender, RoutedEventArgs e)
        {
            // Same toggle-then-Refresh order as the previous-close line, applied to the tick
            // average line.
            GraphContainer graph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
            graph.Toggle_TickAvgLine("", false);
            graph.Refresh();
        }

        private void btnMentorScreen_Click(object sender, RoutedEventArgs e)
        {
            // Any existing mentor screen window is closed with a null argument, then opened again
            // under the same name.
            CloseCustomWindow(Constants.WindowName.MentorScreenWindow, null);
            this.OpenWindow(Constants.WindowName.MentorScreenWindow);
        }

        private void DaringDerivative_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other link handlers, this one passes String.Empty as the last argument
            // instead of a WebLinks open mode.
            WebLinks.OpenWebLink(this, WebLinks.LinkDaringDerivative, "Daring Trader", String.Empty);
        }

        private void ToolsIgniteHitListUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Passes this window and the broadcast window name to GenerateIgniteHits.
            GenerateIgniteHits(this, Constants.WindowName.IgniteBroadCastWindow);
        }

        private void rbtabMyActivity_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rbtabAlertWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void rbtabAtcAlertSrnSetting_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RBI_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // These institution links all open in OpenNewWindow mode, with a fixed display title
            // as the third argument.
            WebLinks.OpenWebLink(this, WebLinks.LinkedRBI, "RBI - Reserve Bank of India", WebLinks.OpenNewWindow);
        }

        private void CDSL_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkedCDSL, "Central Depository Services Private Limited", WebLinks.OpenNewWindow);
        }

        private void PreSession_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPreOpenSession, "NSE - Pre Open Market Session", WebLinks.OpenNewWindow);
        }

        private void SebiMandate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The title is the same in both branches; only the link differs between the commodity
            // build and the default build.
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkSebiPOAChangesComm, "Link to sebi mandate for margin trading and the facility for inclusion of Power of Attorney (PoA)", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkSebiMandatePOAChanges, "Link to sebi mandate for margin trading and the facility for inclusion of Power of Attorney (PoA)", WebLinks.OpenNewWindow);
        }

        private void MergedInOut_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMergerPayInOut, "NSE - Files of merged scripts for Payout/Payin of Securities", WebLinks.OpenNewWindow);
        }

        private void SubmissionDocs_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkSubimpDocsComm, "Submission of Certain documents in electronic form regulations - amendment", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkSubimpDocs, "Submission of Certain documents in electronic form regulations - amendment", WebLinks.OpenNewWindow);
        }

        private void DaysSqrOff_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.Link5DaySqrOff, "Procedure to be put in place till the implementation of no intra-day squaring off", WebLinks.OpenNewWindow);
        }

        private void ChnageProfile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkChangeInProfileComm, "Link of Change in Profile", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkChangeinProfile, "Link of Change in Profile", WebLinks.OpenNewWindow);
        }

        private void BrokerageStructure_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkNewBrokerage, "Brokerage Structure", WebLinks.OpenNewWindow);
        }

        private void TradableScrips_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkLstOfTradableScrips, "List of Tradable Scrips with Peak Margin", WebLinks.OpenNewWindow);
        }

        private void SettlementCycle_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAuctionSettlementCycle, "Auction and Settlement Cycle", WebLinks.OpenNewWindow);
        }

        private void DigiContractNotes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Constants.AppID == Constants.AppIDs.Commodity) WebLinks.OpenWebLink(this, WebLinks.LinkMandateDigiContractNotesComm, "Mandate for Digital Contract Notes", WebLinks.OpenNewWindow);
            else
                WebLinks.OpenWebLink(this, WebLinks.LinkMandateDigiContractNotes, "Mandate for Digital Contract Notes", WebLinks.OpenNewWindow);
        }

        private void PenaltyInsufficientMargin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkPenaltyInsuffMargin, "Penalty on Client for Insufficient Margin", WebLinks.OpenNewWindow);
        }

        private void ResFundMovements_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkRestricMargin, "Restriction of Margin Withdrawal, Commodity and Foreign Exchange", WebLinks.OpenNewWindow);
        }

        private void CircularPeriodicCall_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkCircularOnPeriodicCallAuction, "Circular on Periodic Call Auction", WebLinks.OpenNewWindow);
        }

        private void McxSx_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkMcxSx, "MCX-SX Limited", WebLinks.OpenNewWindow);
        }

        private void RBCustomerAnalytics_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The analytics URL is built from a one-element array holding the current user ID
                // and opens in OpenSecure mode. The status is then written to the console.
                WebLinks.OpenWebLink(this, ApplicationHelper.GetCustomerAnalyticsUrl(new string[] { Constants.TradeTigerUserID }), "Customer Analytics", WebLinks.OpenSecure);
                Console.WriteLine(ApplicationHelper.GetCustomerAnalyticsStatus());
            }
            catch (Exception ex)
            {
                // If building the URL or opening the link fails, the error is logged with its
                // stack trace and no window opens.
                Logger.Logger.Instance.F("MainWindow:Trade Tiger User Analytics:Menu Item Click:Error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void SOrderSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // A SessionID below 1 shows the error box, and the settings dialog is not opened.
                if (Constants.SessionID < 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.OMSErrorPopupLabel, Constants.OMSErrorMaintanancePopupMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else
                {
                    // The dialog is filled from the new order control's eOrderInput when
                    // IsNewOrderControl is set, and from the older OrderWindow otherwise. If the
                    // window in use, or its eOrderInput, is null, the dialog keeps its own default
                    // tick values.
                    OrderSettings ordSettings = new OrderSettings();
                    if (Constants.IsNewOrderControl)
                    {
                        if (TradeTigerClient.Reference.OrderWindowNew != null)
                        {
                            if (TradeTigerClient.Reference.OrderWindowNew.eOrderInput != null)
                            {
                                // The selected price-change tick and the allowed tick count are
                                // copied into the dialog so that it opens showing the current
                                // order window's values.
                                ordSettings.ApplyPriceChangeTick = TradeTigerClient.Reference.OrderWindowNew.eOrderInput.PriceChangeTickSelected;
                                ordSettings.AllowedPriceChangeTickCount = TradeTigerClient.Reference.OrderWindowNew.eOrderInput.AllowedPriceChangeTickCount;
                            }
                        }
                    }
                    else
                    {
                        if (TradeTigerClient.Reference.OrderWindow != null)
                        {
                            ordSettings.ApplyPriceChangeTick = TradeTigerClient.Reference.OrderWindow.ApplyPriceChangeTick;
                            ordSettings.AllowedPriceChangeTickCount = TradeTigerClient.Reference.OrderWindow.AllowedPriceChangeTickCount;
                        }
                    }

                    // OK starts disabled. Owner is set before ShowDialog, so the dialog opens
                    // modal over the main window, and this handler blocks until it closes.
                    ordSettings.OKBtnEnable = false;
                    ordSettings.Owner = this;

                    ordSettings.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Errors from building or showing the dialog are logged with their stack trace,
                // and the handler returns normally.
                Logger.Logger.Instance.F(ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
