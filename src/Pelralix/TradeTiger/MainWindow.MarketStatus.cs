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
    public partial class MainWindow
    {
        /// <summary>
        /// Applies a status pushed for one exchange segment to the top bar and the market hours
        /// grid. It then rebinds the grid to the segment to display.
        /// </summary>
        public void UpDateMarketStatus(Constants.ExCode excode, string status)
        {
            try
            {
                string strExcodeStatus = GetInitialStatusString(excode);

                // Rows are matched by the name built from the exchange code, so every row with
                // that name gets the new status. If nothing matches, nothing changes and the
                // timings below still update.
                foreach (var run in TopBarData.lstMarketIndex)
                {
                    if (run.Name == strExcodeStatus)
                    {
                        run.Status = Convert.ToString(status);
                    }
                }
                // The set of segments updated depends on the application id. Codes not listed for
                // that id change only the top bar rows above.
                if (Constants.AppID == Constants.AppIDs.TradeTigerTS)
                {
                    switch (excode)
                    {
                        // BSE currency follows the BSE cash segment. While BSE is on holiday,
                        // BSECUR stays "Holiday" whatever status arrives for it.
                        case Constants.ExCode.BSECurrency:
                            // Indexing by key throws KeyNotFoundException if the entry was never
                            // added. The catch below then logs it and skips the grid refresh.
                            if (allMarketTimings["BSE"].Status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Holiday";
                                break;
                            }
                            allMarketTimings["BSECUR"].Status = status;
                            break;
                        case Constants.ExCode.MCX:
                            allMarketTimings["MCX"].Status = status;
                            break;
                        case Constants.ExCode.BSE:
                            allMarketTimings["BSE"].Status = status;
                            // A BSE holiday also puts BSECUR on holiday, then leaves the switch.
                            if (status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Holiday";
                                break;
                            }
                            // When BSE opens, BSECUR is raised to "Open" only if it was held at
                            // "Holiday". Any other BSECUR status is left for its own update.
                            if (status == "Open" && allMarketTimings["BSECUR"].Status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Open";
                            }
                            break;
                        case Constants.ExCode.NCDX:
                            allMarketTimings["NCDX"].Status = status;
                            break;
                        // Both codes drive the single NSECUR entry.
                        case Constants.ExCode.NSECurrency:
                        case Constants.ExCode.CDS:
                            allMarketTimings["NSECUR"].Status = status;
                            break;
                        case Constants.ExCode.MCXSX:
                            allMarketTimings["MCXSX"].Status = status;
                            break;
                        case Constants.ExCode.NSE:
                            allMarketTimings["NSE"].Status = status;
                            break;
                    }
                }
                else if (Constants.AppID == Constants.AppIDs.StockTiger)
                {
                    switch (excode)
                    {
                        // Same BSE/BSECUR coupling as the branch above. This branch has no NSE
                        // case, so NSE updates change only the top bar rows here.
                        case Constants.ExCode.BSECurrency:
                            if (allMarketTimings["BSE"].Status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Holiday";
                                break;
                            }
                            allMarketTimings["BSECUR"].Status = status;
                            break;
                        case Constants.ExCode.MCX:
                            allMarketTimings["MCX"].Status = status;
                            break;
                        case Constants.ExCode.BSE:
                            allMarketTimings["BSE"].Status = status;
                            if (status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Holiday";
                                break;
                            }
                            if (status == "Open" && allMarketTimings["BSECUR"].Status == "Holiday")
                            {
                                allMarketTimings["BSECUR"].Status = "Open";
                            }
                            break;
                        case Constants.ExCode.NCDX:
                            allMarketTimings["NCDX"].Status = status;
                            break;
                        case Constants.ExCode.NSECurrency:
                        case Constants.ExCode.CDS:
                            allMarketTimings["NSECUR"].Status = status;
                            break;
                        case Constants.ExCode.MCXSX:
                            allMarketTimings["MCXSX"].Status = status;
                            break;
                    }
                }
                else if (Constants.AppID == Constants.AppIDs.TigerTrade && excode == Constants.ExCode.NSE)
                {
                    allMarketTimings["NSE"].Status = status;
                }

                // Clear every flag first so that at most one segment ends up marked as selected
                // after this update.
                foreach (var item in allMarketTimings)
                {
                    item.Value.IsSelected = false;
                }
                // Dictionary pairs are structs, so when no segment is open LastOrDefault returns a
                // default pair whose Key is null. The null check below relies on this. When
                // several segments are open, the last one in enumeration order is the one shown.
                var item1 = allMarketTimings.LastOrDefault(x => x.Value.IsOpen);
                string marketStatusToShow = item1.Key;
                if (marketStatusToShow != null)
                {
                    allMarketTimings[marketStatusToShow].IsSelected = true;
                    // A new anonymous object is assigned each time so the binding picks up the
                    // changed exchange and status.
                    MarketHoursGrid.DataContext = new { Exchange = marketStatusToShow, MarketTimings = allMarketTimings, Status = allMarketTimings[marketStatusToShow].Status };
                }
                else
                {
                    // Reached when no segment is open. The last entry is shown instead. If the
                    // dictionary is empty, Last() throws and the catch below only logs it, so the
                    // grid keeps its old binding.
                    var lastsPair = allMarketTimings.Last();
                    lastsPair.Value.IsSelected = true;
                    MarketHoursGrid.DataContext = new { Exchange = allMarketTimings.Last().Key, MarketTimings = allMarketTimings, Status = allMarketTimings.Last().Value.Status };
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Exception in UpDateMarketStatus : " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void UpdateUserTextBox(string text)
        {
            try
            {
                // txtUserID may only be set on its own thread. From other threads the change is
                // queued and applied later.
                if (txtUserID.Dispatcher.Thread != Thread.CurrentThread)
                {
                    txtUserID.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                            new ThreadStart(() => OnUpdateUserTextBox(text)));
                }
                else
                {
                    txtUserID.Text = text;
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.WriteLogFile(exc.ToString());
            }
        }

        /// <summary>
        /// Switches between the client combo and the user id box by user type. Any type other than
        /// Customer or Admin hides both.
        /// </summary>
        public void ChangeUserComboType(Constants.User userType)
        {
            try
            {
                if (cmbPBClientList.Dispatcher.Thread != Thread.CurrentThread)
                {
                    cmbPBClientList.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                            new ThreadStart(() => OnChangeUserComboType(userType)));
                }
                else
                {
                    if (userType == Constants.User.Customer)
                    {
                        cmbPBClientList.Visibility = Visibility.Collapsed;
                        txtUserID.Visibility = Visibility.Visible;
                    }
                    else if (userType == Constants.User.Admin)
                    {
                        cmbPBClientList.Visibility = Visibility.Visible;
                        txtUserID.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        cmbPBClientList.Visibility = Visibility.Collapsed;
                        txtUserID.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.LogException("Exception in ChangeUserComboType", exc);
            }
        }

		/// <summary>
		/// Queued on the dispatcher, so the reports clear after the caller returns.
		/// </summary>
		public void ClearRptsOnCustSelection()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(clearReports));
        }

        /// <summary>
        /// Asks one cash report window for data for the newly chosen client and then brings that
        /// report into view.
        /// </summary>
        private void SendCashReqOnCustSelect(ToolWindow tw, CashReportWindow crntCashReportWindow, AdminUserInfo auserInfo, bool isVisible)
        {
            try
            {
                // A hidden report gets no request. Only the reports tab is brought forward.
                if (!isVisible)
                {
                    ChildWindow.GetSingleChildClass(TradeTigerClient.Reference).BringReportsTabToFront();
                    return;
                }

                // The default name is kept when no window is supplied, although in that case
                // nothing else happens.
                ReportsName crntRptName = ReportsName.SameORCashSalesReport;

                if (crntCashReportWindow != null)
                {
                    crntCashReportWindow.SendERClientReqForCashSale();

                    crntRptName = GetReportsNameForThisControl(crntCashReportWindow);

                    // The flag is set after the request is sent, so the window knows this request
                    // came from a customer change.
                    SetCashReqFromCustomerSelectionFlag(crntCashReportWindow);

                    // The reports setting decides whether the report opens in its own window or
                    // only brings the docked tab forward.
                    if (Global.UserSettings.Reference.ShowSeparateReportsWnd)
                    {
                        SpecifiedReportsViewModel.ShowSpecifiedRptForCustomerSelection(ChildWindow.GetSingleChildClass(TradeTigerClient.Reference), crntRptName);
                        WindowEventManager.OpenSpecifiedReportsWindow(crntCashReportWindow);
                    }
                    else
                    {
                        ChildWindow.GetSingleChildClass(TradeTigerClient.Reference).BringReportsTabToFront();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Exception in SendCashReqOnCustSelect : " + ex.Message + " - " + ex.StackTrace);
            }
        }

        public void SendRptReqOnCustSelection()
        {
            try
            {
                // With docked reports, only the shared cash report window is asked, and only while
                // it is visible.
                if (!Global.UserSettings.Reference.ShowSeparateReportsWnd)
                {
                    if (ToolWndAllCashReport != null)
                    {
                        if (ToolWndAllCashReport.IsVisible)
                        {
                            SendCashReqOnCustSelect(ToolWndAllCashReport, TradeTigerClient.Reference.AllCashRptWindow, App.CurrentClientInfo, true);
                        }
                    }
                }
                else if (Global.UserSettings.Reference.ShowSeparateReportsWnd)
                {
                    foreach (ToolWindow tw in DoctWndSpecifiedReports.ToolWindows)
                    {
                        // Separate windows are found by exact title. Every visible match gets its
                        // own request.
                        if (tw.Title.Equals("CashReportWindow"))
                        {
                            if (tw.IsVisible)
                            {
                                // A window whose content is not a CashReportWindow passes null,
                                // and nothing is sent for it.
                                CashReportWindow crw = tw.Content as CashReportWindow;

                                SendCashReqOnCustSelect(tw, crw, App.CurrentClientInfo, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Exception in SendRptReqOnCustSelection : " + ex.Message + " - " + ex.StackTrace);
            }
        }

		/// <summary>
		/// Marks every segment "Closed". It must run on the UI thread because it touches
		/// MarketHoursGrid.
		/// </summary>
		public void ClearMarketStatus()
        {
            // Off the UI thread, SettingStatusToClosedUI is queued on the dispatcher and this call
            // returns at once, without waiting for it.
            if (Dispatcher.Thread != Thread.CurrentThread)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(SettingStatusToClosedUI));
                return;
            }
            try
            {
                foreach (var value in allMarketTimings)
                {
                    value.Value.Status = "Closed";
                }

                // The grid is rebound only if it was already bound, so a grid that was never shown
                // stays unbound.
                if (MarketHoursGrid.DataContext != null)
                {
                    // After closing everything the last segment is displayed. This throws on an
                    // empty dictionary, and the catch logs it.
                    MarketHoursGrid.DataContext = new { Exchange = allMarketTimings.Last().Key, MarketTimings = allMarketTimings, Status = allMarketTimings.Last().Value.Status };
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("Exception in ClearMarketStatus : " + ex.Message + " - " + ex.StackTrace);
            }
        }
    }
}
