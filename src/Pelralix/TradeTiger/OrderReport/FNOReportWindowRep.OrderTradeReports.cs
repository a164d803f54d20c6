/*
 * Drives an order and trade report panel: it cancels open orders picked from the visible rows of
 * dq, clears and fills report tables in dsReportsRepository, and handles report selection, column
 * pinning and footer totals. UpdateOrderDetailReport and UpdateTradeReport take a lock on dq and
 * then run their populate step on the dispatcher thread of dq, appending rows to table 15 or table
 * 16 and binding that table to eh. ClearAllReports takes the same lock on the UI thread and
 * empties every table, so rows build up across populate calls until it runs. A report selection
 * runs through the selection handler, which may stop early depending on the terminal lock and
 * layout state, then pins columns, sets footer totals and populates the chosen report. Exceptions
 * are written to the log through GeneralEvents.Reference.WriteToLog and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {

        #region Event Handler

        /// <summary>
        /// Scans every visible row and keeps those whose status matches new, partially filled,
        /// partial or open, ignoring case. It builds an order record for each through
        /// AddEachOrderInGrid and passes the whole batch to ch in a single call. A row whose record
        /// comes back null is left out. If ch is null, the scan runs but nothing follows it; if ch
        /// is set and no row qualifies, an error box is shown instead.
        /// </summary>
        private void btnCancelCOPendingOrders_Click()
        {
            try
            {
                // With no visible rows the method returns before the scan, so neither ch nor the
                // message box is reached.
                if (dq.VisibleRowCount <= 0)
                {
                    return;
                }

                List<OrderInfo> CancelOrderslist = new List<OrderInfo>();

                for (int iLoop = 0; iLoop < dq.VisibleRowCount; iLoop++)
                {
                    // Both the cell text and each constant are lowered, so a status such as "New"
                    // matches whatever case the constant uses.
                    string _OrderStatus = dq.GetCellValue(iLoop, Constants.strOrderStatus).ToRLString().ToLower();
                    if (_OrderStatus == Constants.STR_NEW.ToLower() || _OrderStatus == Constants.STR_PARTIALLY_FILLED.ToLower() || _OrderStatus == Constants.STR_PARTIALLY_FILLED.ToLower() || _OrderStatus == Constants.STR_PARTIAL.ToLower() || _OrderStatus == Constants.STR_OPEN_ORDERS.ToLower())
                    {
                        // Every row is built as Constants.OrderType.Normal; a null result drops
                        // that row from the batch rather than stopping the scan.
                        OrderInfo newOrderInfo = AddEachOrderInGrid((Constants.OrderType.Normal), iLoop, true);
                        if (newOrderInfo != null)
                        {
                            CancelOrderslist.Add(newOrderInfo);
                        }
                    }
                }
                if (ch != null)
                {
                    if (CancelOrderslist.Count > 0)
                    {
                        ch(CancelOrderslist);
                    }
                    else
                    {
                        // Reached when rows were scanned but none had a cancellable status, or
                        // every candidate produced a null record.
                        CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show(Constants.CNOOrder, Constants.CNoOrderCollectionToCancel, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    }
                }

            }
            catch (ArgumentOutOfRangeException cex)
            {
                // The two more specific argument exceptions are caught before ArgumentException
                // because C# requires a derived type's handler to come before its base; each
                // handler logs with the same prefix.
                GeneralEvents.Reference.WriteToLog(Constants.btnCancelCOPendingOrders_Click + cex.ToRLString());
            }
            catch (ArgumentNullException cex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.btnCancelCOPendingOrders_Click + cex.ToRLString());
            }
            catch (ArgumentException cex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.btnCancelCOPendingOrders_Click + cex.ToRLString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.btnCancelCOPendingOrders_Click + ex.ToRLString());
            }
        }

        #endregion Event Handler

        #region Global Methods

        /// <summary>
        /// Must run on the dispatcher thread. A call from any other thread queues the method to run
        /// again on that thread and returns at once. On the dispatcher thread it takes the lock on
        /// dq, clears bx, bz and bv where set, empties the repository and unbinds dq.
        /// </summary>
        public void ClearAllReports()
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    // BeginInvoke does not wait, so a caller off the UI thread continues before
                    // anything is cleared. ContextIdle priority puts the clear behind pending
                    // input and rendering work.
                    Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new ThreadStart(ClearAllReports));
                    return;
                }

                // Uses the same lock object as UpdateOrderDetailReport and UpdateTradeReport, so a
                // clear does not interleave with a populate that was started under that lock.
                lock (dq)
                {
                    try
                    {
                        if (bx != null)
                        {
                            bx.Clear();
                        }
                        if (bz != null)
                        {
                            bz.Clear();
                        }
                        if (bv != null)
                        {
                            bv.Clear();
                        }
                        // Clearing the repository removes the rows of all its tables, including
                        // tables 15 and 16, which the populate methods only ever append to.
                        dsReportsRepository.Clear();
                        // Setting ItemsSource to null detaches dq from the data it was showing.
                        dq.ItemsSource = null;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteToLog(Constants.ClearAllReports + ex.Message + ex.StackTrace);
                    }

                }
            }
            catch (Exception cex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.ClearAllReports + cex.ToRLString());
            }
        }

        /// <summary>
        /// Takes the lock on dq on the calling thread and then uses Invoke, which is synchronous,
        /// so the caller waits until the rows are in. A call already on the dispatcher thread
        /// populates directly. An exception raised inside the populate step comes back through
        /// Invoke and is logged here.
        /// </summary>
        public void UpdateOrderDetailReport(List<OrderHistoryReport> reportData)
        {
            try
            {
                lock (dq)
                {
                    if (dq.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        dq.Dispatcher.Invoke(DispatcherPriority.Normal,
                       new ThreadStart(delegate
                      {
                          PopulateOrderDetailReports(reportData);
                      }));
                    }
                    else
                        PopulateOrderDetailReports(reportData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdateOrderDetailReport + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends one row per history entry to table 15 and never replaces existing rows. With an
        /// empty list no rows are added, but the panel is still shown and bound. It then shows ee,
        /// splits dn and dp, binds eh and passes the same list on to PopulateOrderDetails.
        /// </summary>
        private void PopulateOrderDetailReports(List<OrderHistoryReport> data)
        {
            foreach (OrderHistoryReport orderHistoryReportData in data)
            {
                // Rows.Add assigns values by position, so the order of this array must follow the
                // column order of table 15; bm fills the last column of every row.
                object[] objRowTradeData = new object[] 
                {    
                    orderHistoryReportData.ExchOrderId, 
                    orderHistoryReportData.ExchangeTime, 
                    orderHistoryReportData.Qty, 
                    orderHistoryReportData.TradedQty,
                    orderHistoryReportData.LimitPrice,
                    orderHistoryReportData.TradePrice,
                    orderHistoryReportData.StopPrice,
                    bm
                };

                dsReportsRepository.Tables[15].Rows.Add(objRowTradeData);
            }

            // Star heights split the space in a 70:30 ratio. For example, with 500 pixels
            // available, dn gets 350 and dp gets 150.
            ee.Visibility = Visibility.Visible;
            dn.Height = new GridLength(70, GridUnitType.Star);
            dp.Height = new GridLength(30, GridUnitType.Star);

            // Rebinding and refreshing make the rows appended above visible in eh before the
            // detail step runs with the unfiltered list.
            eh.ItemsSource = (dsReportsRepository.Tables[15]);
            eh.RefreshData();
            PopulateOrderDetails(data);

        }

        /// <summary>
        /// Follows the same lock-then-Invoke pattern as UpdateOrderDetailReport, applied to trade
        /// details. An out-of-range table index or row array is logged under its own handler, with
        /// the same text as the general handler.
        /// </summary>
        public void UpdateTradeReport(List<TradeDetailReportResponse> reportData)
        {
            try
            {
                lock (dq)
                {
                    if (dq.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        dq.Dispatcher.Invoke(DispatcherPriority.Normal,
                       new ThreadStart(delegate
                       {
                           PopulateTradeReports(reportData);
                       }));
                    }
                    else
                        PopulateTradeReports(reportData);
                }
            }
            catch (IndexOutOfRangeException cex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdateTradeReport + cex.Message + cex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdateTradeReport + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a 16-value row for each trade but adds it to table 16 only when its
        /// TradeBuyOrSell equals bm. Trades on the other side are kept out of the table, yet
        /// PopulateTradeDetails still receives the whole list. Unlike the order history path, it
        /// binds and runs the detail step before it shows ee and sets the row heights.
        /// </summary>
        private void PopulateTradeReports(List<TradeDetailReportResponse> data)
        {
            foreach (TradeDetailReportResponse tradeDetailReportData in data)
            {
                object[] objRowTradeData = new object[] 
                {    
                    tradeDetailReportData.Channel,
                    tradeDetailReportData.ClientCode,
                    tradeDetailReportData.ClientName,
                    tradeDetailReportData.ExecutingBroker,
                    tradeDetailReportData.Symbol,
                    tradeDetailReportData.ExpDate,
                    tradeDetailReportData.StrikePrice,
                    tradeDetailReportData.CallPut,
                    tradeDetailReportData.TradePrice,
                    tradeDetailReportData.TradeBuyOrSell,
                    tradeDetailReportData.ExchangeOrderID, 
                    tradeDetailReportData.OrderTime, 
                    tradeDetailReportData.Quantity,
                    tradeDetailReportData.PendingQty,
                    tradeDetailReportData.OpenClose,
                    tradeDetailReportData.Status
                };
                // Rows that fail this comparison are discarded. If no trade matches, eh is bound
                // to a table 16 that holds only rows left over from earlier calls.
                if (bm == tradeDetailReportData.TradeBuyOrSell)
                {
                    dsReportsRepository.Tables[16].Rows.Add(objRowTradeData);
                }

            }
            // Binding happens after the loop, so one refresh covers all rows appended in this
            // call.
            eh.ItemsSource = dsReportsRepository.Tables[16];
            eh.RefreshData();
            PopulateTradeDetails(data);
            ee.Visibility = Visibility.Visible;
            dn.Height = new GridLength(70, GridUnitType.Star);
            dp.Height = new GridLength(30, GridUnitType.Star);
        }

        #endregion Global Methods

        #region Private Methods

        /// <summary>
        /// Returns when nothing is selected. Otherwise it always runs RefreshViewHandl, sideBarCL
        /// and GetLatestReport first. When the terminal is locked, it unlocks it and may return
        /// early in three ways: an FNO layout entry exists, bt is already true, or bq(true) returns
        /// false. When the terminal is not locked, it discards any layout entries. Only the paths
        /// that get past these checks reach docking, footer totals and population for the selected
        /// report.
        /// </summary>
        private void cmbReports_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if (co.SelectedItem == null)
                {
                    return;
                }

                RefreshViewHandl(co.SelectedItem.ToRLString());

                sideBarCL();

                GetLatestReport();

                if (Constants.IsTerminalLocked)
                {
                    UnlockTheTerminal();
                    // With an FNO layout entry present, this pass sets IsFrmCustDnt to false and
                    // bt to true, then returns before docking, footer and populate.
                    if (Constants.dicReportsFromLayout.ContainsKey(Constants.cstrFNO))
                    {
                        Constants.IsFrmCustDnt = false;
                        bt = true;
                        bool Result = Constants.dicReportsFromLayout[Constants.cstrFNO];

                        if (Constants.dicReportsFromLayout.Count() == 0)
                        {
                            bool isStartTimer = bq(false);
                        }

                        return;
                    }

                    // A bt value of true left by an earlier pass is reset here and this pass
                    // returns, so only the next locked selection goes on to bq.
                    if (bt)
                    {
                        bt = false; return;
                    }

                    // Docking, footer and populate run only when bq(true) returns true.
                    if (!bq(true))
                        return;
                }
                else if (Constants.dicReportsFromLayout.Count() > 0)
                {
                    // Clearing here means layout entries left over from earlier do not send a
                    // later locked pass down the layout branch.
                    Constants.dicReportsFromLayout.Clear();
                }

                // All three steps use the same selected-item text; columns are pinned and footer
                // totals are set before PopulateReports runs.
                ColuumnsDocking(co.SelectedItem.ToRLString());
                UpdateFooterValue(co.SelectedItem.ToRLString());

                PopulateReports(co.SelectedItem.ToRLString());

            }
            catch (NullReferenceException ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.ComboBoxCMB_SelectionChanged + ex.Message + Constants.StackTrace + ex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.ComboBoxCMB_SelectionChanged + ex.Message + Constants.StackTrace + ex.StackTrace);
            }
        }


        /// <summary>
        /// Calls the SelectLayoutManagerOption handler directly, passing null for both the sender
        /// and the event arguments.
        /// </summary>
        public void GetLatestReport()
        {
            SelectLayoutManagerOption(null, null);
        }

        /// <summary>
        /// Pins columns of dq to the left for three report names, so they stay in view during
        /// horizontal scrolling; any other name changes nothing. Position fixes the column at index
        /// 1 at width 90, instrument name at 220, and strike and option at 70, and makes all four
        /// read-only. Debit/credit sets index 1 to width 45 and instrument name to 220. Portfolio
        /// margin only pins index 1, index 18 and seven named columns. If an index lookup throws
        /// because the grid has too few columns, the remaining steps of that case are skipped and
        /// the exception is logged.
        /// </summary>
        public void ColuumnsDocking(string reportName)
        {
            try
            {
                switch (reportName)
                {
                    case Constants.FNO_POSITION:
                        if (dq.Columns[1] != null)
                        {
                            dq.Columns[1].FixedStyle = FixedStyle.Left;
                            dq.Columns[1].Width = 90;
                            dq.Columns[1].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                        }
                        if (dq.Columns[Constants.strInstName] != null)
                        {
                            dq.Columns[Constants.strInstName].FixedStyle = FixedStyle.Left;
                            dq.Columns[Constants.strInstName].Width = 220;
                            dq.Columns[Constants.strInstName].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                        }
                        if (dq.Columns[Constants.strStrkPri] != null)
                        {
                            dq.Columns[Constants.strStrkPri].FixedStyle = FixedStyle.Left;
                            dq.Columns[Constants.strStrkPri].Width = 70;
                            dq.Columns[Constants.strStrkPri].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                        }
                        if (dq.Columns[Constants.strOption] != null)
                        {
                            dq.Columns[Constants.strOption].FixedStyle = FixedStyle.Left;
                            dq.Columns[Constants.strOption].Width = 70;
                            dq.Columns[Constants.strOption].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                        }
                        break;
                    case Constants.FNO_DEBITCREDIT:
                        if (dq.Columns[1] != null)
                        {
                            dq.Columns[1].FixedStyle = FixedStyle.Left;
                            dq.Columns[1].Width = 45;
                            dq.Columns[1].AllowEditing = DevExpress.Utils.DefaultBoolean.False;

                        }
                        if (dq.Columns[Constants.strInstName] != null)
                        {
                            dq.Columns[Constants.strInstName].FixedStyle = FixedStyle.Left;
                            dq.Columns[Constants.strInstName].Width = 220;
                            dq.Columns[Constants.strInstName].AllowEditing = DevExpress.Utils.DefaultBoolean.False;


                        }
                        break;
                    case Constants.FNO_PORTFOLIOMARGIN:
                        if (dq.Columns[1] != null)
                        {
                            dq.Columns[1].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[18] != null)
                        {
                            dq.Columns[18].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strTOT_MR] != null)
                        {
                            dq.Columns[Constants.strTOT_MR].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strClientName] != null)
                        {
                            dq.Columns[Constants.strClientName].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strOPTMR] != null)
                        {
                            dq.Columns[Constants.strOPTMR].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strFUTEQMR] != null)
                        {
                            dq.Columns[Constants.strFUTEQMR].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strExecutingBroker] != null)
                        {
                            dq.Columns[Constants.strExecutingBroker].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strSymbol] != null)
                        {
                            dq.Columns[Constants.strSymbol].FixedStyle = FixedStyle.Left;
                        }
                        if (dq.Columns[Constants.strExpiryDt] != null)
                        {
                            dq.Columns[Constants.strExpiryDt].FixedStyle = FixedStyle.Left;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.ColuumnsDocking + ex.Message);
            }

        }

        /// <summary>
        /// Returns with no visible rows, which leaves whatever summaries were there before.
        /// Otherwise it clears the totals and adds Sum summaries that share one display format:
        /// seven for debit/credit and three for portfolio margin. Each set is added only when its
        /// backing report table has rows; any other report name ends with an empty footer.
        /// </summary>
        public void UpdateFooterValue(string reportName)
        {
            try
            {
                if (dq.VisibleRowCount == 0)
                {
                    return;
                }

                // Clearing first stops repeated calls for the same report from stacking duplicate
                // totals.
                dq.TotalSummary.Clear();

                switch (reportName)
                {
                    case Constants.FNO_DEBITCREDIT:
                        // The condition checks the row count of the net position table held by
                        // ReportServices, not the visible rows of dq.
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count > 0)
                        {
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strBL).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strSL).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strpcfbsl).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strftbsl).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strcurfutnetsalebuy).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strot_opnetsalebuy).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strNEGPNL).DisplayFormat = Constants.strPCrDR;
                        }
                        break;
                    case Constants.FNO_PORTFOLIOMARGIN:
                        // Portfolio margin totals likewise depend on the row count of the UL-wise
                        // margin table, not on what dq shows.
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Count > 0)
                        {
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strFUTEQMR).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strOPTMR).DisplayFormat = Constants.strPCrDR;
                            dq.TotalSummary.Add(DevExpress.Data.SummaryItemType.Sum, Constants.strTOT_MR).DisplayFormat = Constants.strPCrDR;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdateFooterValue + ex.Message);
            }

        }

        #endregion Private Methods
    }
}
