/*
 * Lays out the DevExpress order-report grids and tracks which master rows are expanded.
 * ApplyGrouping fixes column order, visibility, width and header text, and skips layout when
 * IsLive is set. The expand and collapse handlers find the row in aa by order unique id and set or
 * clear its fcIsMasterRowExpanded flag. CreateBKTRows and IsShowExpander match rows in the static
 * dtReportChild table on fcUpstreamOrderId, and LoadReportDetails copies aa under a lock.
 * OnDetailActionClick logs a trace entry, then passes chosen report actions to ReportsNotifier and
 * the OnDetailsReport event.
 */
#region NameSpaces

using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

#endregion

namespace Pelralix.TradeTiger.AdminReport
{
    #region OrderReport User Control

    public partial class AdminReportRep 
    {
        #region Private Methods

        /// <summary>
        /// Sets up the report columns in three stages: layout (order, visibility, width) only when
        /// IsLive is false, then header text, then columns that are always hidden. When IsLive is
        /// true, any order or width the user has set is left alone and only headers and hidden
        /// columns are reapplied.
        /// </summary>
        private void ApplyGrouping(GridControl grid, bool IsLive = false)
        {
            try
            {
                // A grid with no columns yet, for example before its data source is bound, is left
                // as it is.
                if (grid.Columns.Count > 0)
                {
                    // fcAccountId is the only column checked before use. Nearly every other column
                    // is indexed directly below and must exist in the bound data.
                    if (grid.Columns[EngineConstants.fcAccountId] == null) return;

                    if (IsLive == false)
                    {
                        #region Set ColumnWidth
                        // Only the grid named "grdAdminReport" gets a fixed column order. Other
                        // grids keep their own order but still get the visibility and width
                        // settings.
                        if (grid.Name == "grdAdminReport")
                        {
                            // VisibleIndex values run from 0 to 28 with no gaps. To add a column,
                            // give it an index in this run and move the ones after it up by one.
                            grid.Columns[EngineConstants.fcAccountId].VisibleIndex = 0;
                            grid.Columns[EngineConstants.fcClientID].VisibleIndex = 1;
                            grid.Columns[EngineConstants.fcScripCode].VisibleIndex = 2;
                            grid.Columns[EngineConstants.fcScripTicker].VisibleIndex = 3;
                            grid.Columns[EngineConstants.fcRestingQuantity].VisibleIndex = 4;
                            grid.Columns[EngineConstants.fcTradeVALUE].VisibleIndex = 5;
                            grid.Columns[EngineConstants.fcOrderReceivedTime].VisibleIndex = 6;
                            grid.Columns[EngineConstants.fcOrderType].VisibleIndex = 7;
                            grid.Columns[EngineConstants.fcProductType].VisibleIndex = 8;
                            grid.Columns[EngineConstants.fcOrderInsertionTime].VisibleIndex = 9;
                            grid.Columns[EngineConstants.fcOrderModificationTime].VisibleIndex = 10;
                            grid.Columns[EngineConstants.fcUpdatedTime].VisibleIndex = 11;
                            grid.Columns[EngineConstants.fcModifiedBroadcastTime].VisibleIndex = 12;
                            grid.Columns[EngineConstants.fcFirstBroadcastTime].VisibleIndex = 13;
                            grid.Columns[EngineConstants.fcOrderBroadcastTime].VisibleIndex = 14;
                            grid.Columns[EngineConstants.fcOrderUniquID].VisibleIndex = 15;
                            grid.Columns[EngineConstants.fcOrderStatus].VisibleIndex = 16;
                            grid.Columns[EngineConstants.fcAmendmentCount].VisibleIndex = 17;
                            grid.Columns[EngineConstants.fcTradedQuantity].VisibleIndex = 18;
                            grid.Columns[EngineConstants.fcLeg].VisibleIndex = 19;
                            grid.Columns[EngineConstants.fcLegMoved].VisibleIndex = 20;
                            grid.Columns[EngineConstants.fcAkamaiOrderId].VisibleIndex = 21;
                            grid.Columns[EngineConstants.fcBulkTransactionId].VisibleIndex = 22;
                            grid.Columns[EngineConstants.fcStrategyName].VisibleIndex = 23;
                            grid.Columns[EngineConstants.fcTriggerPrice].VisibleIndex = 24;
                            grid.Columns[EngineConstants.fcExpiry].VisibleIndex = 25;
                            grid.Columns[EngineConstants.fcClientOrderId].VisibleIndex = 26;
                            grid.Columns[EngineConstants.fcAccountUniqueID].VisibleIndex = 27;
                            grid.Columns[EngineConstants.fcNin].VisibleIndex = 28;
                        }

                        // Every column given a VisibleIndex above is shown here, so the fixed
                        // order is also what the user sees.
                        grid.Columns[EngineConstants.fcAccountId].Visible = true;
                        grid.Columns[EngineConstants.fcClientID].Visible = true;
                        grid.Columns[EngineConstants.fcScripCode].Visible = true;
                        grid.Columns[EngineConstants.fcScripTicker].Visible = true;
                        grid.Columns[EngineConstants.fcRestingQuantity].Visible = true;
                        grid.Columns[EngineConstants.fcTradeVALUE].Visible = true;
                        grid.Columns[EngineConstants.fcOrderReceivedTime].Visible = true;
                        grid.Columns[EngineConstants.fcOrderType].Visible = true;
                        grid.Columns[EngineConstants.fcProductType].Visible = true;
                        grid.Columns[EngineConstants.fcOrderInsertionTime].Visible = true;
                        grid.Columns[EngineConstants.fcOrderModificationTime].Visible = true;
                        grid.Columns[EngineConstants.fcUpdatedTime].Visible = true;
                        grid.Columns[EngineConstants.fcModifiedBroadcastTime].Visible = true;
                        grid.Columns[EngineConstants.fcFirstBroadcastTime].Visible = true;
                        grid.Columns[EngineConstants.fcOrderBroadcastTime].Visible = true;
                        grid.Columns[EngineConstants.fcOrderUniquID].Visible = true;
                        grid.Columns[EngineConstants.fcOrderStatus].Visible = true;
                        grid.Columns[EngineConstants.fcAmendmentCount].Visible = true;
                        grid.Columns[EngineConstants.fcTradedQuantity].Visible = true;
                        grid.Columns[EngineConstants.fcLeg].Visible = true;
                        grid.Columns[EngineConstants.fcLegMoved].Visible = true;
                        grid.Columns[EngineConstants.fcAkamaiOrderId].Visible = true;
                        grid.Columns[EngineConstants.fcBulkTransactionId].Visible = true;
                        grid.Columns[EngineConstants.fcStrategyName].Visible = true;
                        grid.Columns[EngineConstants.fcTriggerPrice].Visible = true;
                        grid.Columns[EngineConstants.fcExpiry].Visible = true;
                        grid.Columns[EngineConstants.fcClientOrderId].Visible = true;
                        grid.Columns[EngineConstants.fcAccountUniqueID].Visible = true;
                        grid.Columns[EngineConstants.fcNin].Visible = true;
                        // fcRDMAccountID and fcExchangeId are hidden but still get widths and
                        // headers. They stay in the column chooser, so the user can show them
                        // again.
                        grid.Columns[EngineConstants.fcRDMAccountID].Visible = false;
                        grid.Columns[EngineConstants.fcExchangeId].Visible = false;

                        grid.Columns[EngineConstants.fcAccountId].Width = 90;
                        grid.Columns[EngineConstants.fcRDMAccountID].Width = 120;
                        grid.Columns[EngineConstants.fcOrderUniquID].Width = 110;
                        grid.Columns[EngineConstants.fcExchangeId].Width = 90;
                        grid.Columns[EngineConstants.fcClientID].Width = 140;
                        grid.Columns[EngineConstants.fcScripCode].Width = 90;
                        grid.Columns[EngineConstants.fcRestingQuantity].Width = 90;
                        grid.Columns[EngineConstants.fcTradeVALUE].Width = 90;
                        grid.Columns[EngineConstants.fcOrderReceivedTime].Width = 100;
                        grid.Columns[EngineConstants.fcOrderInsertionTime].Width = 90;
                        grid.Columns[EngineConstants.fcOrderModificationTime].Width = 90;
                        grid.Columns[EngineConstants.fcModifiedBroadcastTime].Width = 120;
                        grid.Columns[EngineConstants.fcOrderType].Width = 90;
                        grid.Columns[EngineConstants.fcProductType].Width = 120;
                        grid.Columns[EngineConstants.fcUpdatedTime].Width = 120;
                        grid.Columns[EngineConstants.fcOrderStatus].Width = 140;
                        grid.Columns[EngineConstants.fcFirstBroadcastTime].Width = 120;
                        grid.Columns[EngineConstants.fcOrderBroadcastTime].Width = 140;
                        grid.Columns[EngineConstants.fcAmendmentCount].Width = 90;
                        grid.Columns[EngineConstants.fcClientOrderId].Width = 90;
                        grid.Columns[EngineConstants.fcExpiry].Width = 90;
                        grid.Columns[EngineConstants.fcAccountUniqueID].Width = 120;
                        grid.Columns[EngineConstants.fcBulkTransactionId].Width = 120;
                        grid.Columns[EngineConstants.fcLeg].Width = 150;
                        grid.Columns[EngineConstants.fcLegMoved].Width = 140;
                        grid.Columns[EngineConstants.fcMultileg].Width = 90;
                        grid.Columns[EngineConstants.fcTradedQuantity].Width = 120;
                        grid.Columns[EngineConstants.fcAkamaiOrderId].Width = 140;
                        grid.Columns[EngineConstants.fcStrategyName].Width = 100;
                        grid.Columns[EngineConstants.fcTriggerPrice].Width = 140;
                        grid.Columns[EngineConstants.fcScripTicker].Width = 100;
                        grid.Columns[EngineConstants.fcNin].Width = 160;
                    }

                    #endregion

                    // Headers are set in live and non-live mode alike. fcAccountId and
                    // fcClientOrderId use their field-name constants as header text.
                    grid.Columns[EngineConstants.fcAccountId].Header = EngineConstants.fcAccountId;
                    grid.Columns[EngineConstants.fcRDMAccountID].Header = "RDM Account";
                    grid.Columns[EngineConstants.fcOrderUniquID].Header = "Order Id";
                    grid.Columns[EngineConstants.fcExchangeId].Header = "Exchange";
                    grid.Columns[EngineConstants.fcClientID].Header = "Client Id";
                    grid.Columns[EngineConstants.fcScripCode].Header = "Scrip Code";
                    grid.Columns[EngineConstants.fcRestingQuantity].Header = "Resting Qty";
                    grid.Columns[EngineConstants.fcTradeVALUE].Header = "Trade Value";
                    grid.Columns[EngineConstants.fcOrderReceivedTime].Header = "Received Time";
                    grid.Columns[EngineConstants.fcOrderInsertionTime].Header = "Insertion Time";
                    grid.Columns[EngineConstants.fcOrderModificationTime].Header = "Modification Time";
                    grid.Columns[EngineConstants.fcModifiedBroadcastTime].Header = "Modified Broadcast Time";
                    grid.Columns[EngineConstants.fcOrderType].Header = "Order Type";
                    grid.Columns[EngineConstants.fcProductType].Header = "Product Type";
                    grid.Columns[EngineConstants.fcUpdatedTime].Header = "Updated Time";
                    grid.Columns[EngineConstants.fcOrderStatus].Header = "Order Status";
                    grid.Columns[EngineConstants.fcFirstBroadcastTime].Header = "First Broadcast Time";
                    grid.Columns[EngineConstants.fcOrderBroadcastTime].Header = "Order Broadcast Time";
                    grid.Columns[EngineConstants.fcAmendmentCount].Header = "Amendment Count";
                    grid.Columns[EngineConstants.fcClientOrderId].Header = EngineConstants.fcClientOrderId;
                    grid.Columns[EngineConstants.fcExpiry].Header = "Expiry";
                    grid.Columns[EngineConstants.fcAccountUniqueID].Header = "Account Unique Id";
                    grid.Columns[EngineConstants.fcBulkTransactionId].Header = "Bulk Transaction Id";
                    grid.Columns[EngineConstants.fcLeg].Header = "Leg";
                    grid.Columns[EngineConstants.fcLegMoved].Header = "Leg Moved";
                    grid.Columns[EngineConstants.fcMultileg].Header = "Multileg";
                    grid.Columns[EngineConstants.fcTradedQuantity].Header = "Traded Qty";
                    grid.Columns[EngineConstants.fcAkamaiOrderId].Header = "Akamai Order Id";
                    grid.Columns[EngineConstants.fcStrategyName].Header = "Strategy Name";
                    grid.Columns[EngineConstants.fcTriggerPrice].Header = "Trigger Price";
                    grid.Columns[EngineConstants.fcScripTicker].Header = "Scrip Ticker";

                    if (grid.Name == "grdAdminReport")
                    {
                        grid.Columns[EngineConstants.fcAccountId].Width = 68;
                        // fcNin is also removed from the column chooser, so users of
                        // grdAdminReport cannot bring it back.
                        grid.Columns[EngineConstants.fcNin].Visible = false;
                        grid.Columns[EngineConstants.fcNin].ShowInColumnChooser = false;
                    }

                    // The account, client and scrip columns stay in the grid but are taken out of
                    // the column chooser, so the user cannot hide them there.
                    grid.Columns[EngineConstants.fcAccountId].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcClientID].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcScripCode].ShowInColumnChooser = false;
                    // Each column from here down is both hidden and removed from the chooser, so
                    // it cannot be shown from the grid UI. fcIsMasterRowExpanded is one of them,
                    // as it only holds expand state.
                    grid.Columns[EngineConstants.fcManagerId].Visible = false;
                    grid.Columns[EngineConstants.fcManagerId].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcBranchId].Visible = false;
                    grid.Columns[EngineConstants.fcBranchId].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcIPAddress].Visible = false;
                    grid.Columns[EngineConstants.fcIPAddress].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcMultileg].Visible = false;
                    grid.Columns[EngineConstants.fcMultileg].ShowInColumnChooser = false;
                    // fcBankName is this class's own field name rather than an EngineConstants
                    // one. It is checked for null because the bound data may not have that column.
                    if (grid.Columns[fcBankName] != null)
                    {
                        grid.Columns[fcBankName].Visible = false;
                        grid.Columns[fcBankName].ShowInColumnChooser = false;
                    }
                    grid.Columns[EngineConstants.fcQtyDisclosed].Visible = false;
                    grid.Columns[EngineConstants.fcQtyDisclosed].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcIsMasterRowExpanded].Visible = false;
                    grid.Columns[EngineConstants.fcIsMasterRowExpanded].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcNetValue].Visible = false;
                    grid.Columns[EngineConstants.fcNetValue].ShowInColumnChooser = false;
                    grid.Columns[EngineConstants.fcOrderUniquID].Header = "Order No";
                    grid.Columns[EngineConstants.fcOrderStatus].Header = "Status";
                }
            }
            catch (Exception ex)
            {
                // Errors are logged at info level with the message and stack trace, and the grid
                // keeps whatever settings were applied before the failure.
                ApplicationLogger.LogInfo(GeneralEvents.Reference, "", ex.Message + " " + ex.StackTrace);
            }
        }



        void grdBracket_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when a master row is expanded. It records the expanded state in aa so it can be
        /// read later, then arranges for the detail grid to be shown.
        /// </summary>
        private void gridOrderReport_MasterRowExpanded(object sender, RowEventArgs e)
        {
            var grid = sender as GridControl;
            if (grid == null) return;

            // The id is read from the grid cell, not from a data object. A null cell becomes an
            // empty string through Convert.ToString.
            string OrderUniqueId = Convert.ToString(grid.GetCellValue(e.RowHandle, EngineConstants.fcOrderUniquID));
            // Single quotes are doubled for DataTable filter syntax, so an id of O'12 gives the
            // filter fcOrderUniquID='O''12' and cannot end the string literal early.
            DataRow[] listcompOrder = aa.Select(EngineConstants.fcOrderUniquID + "='" + OrderUniqueId.Replace("'", "''") + "'");
            if (listcompOrder.Length > 0)
            {
                // Only the first matching row is updated. Rows with a duplicate order id keep
                // their old flag.
                listcompOrder[0].BeginEdit();
                listcompOrder[0][EngineConstants.fcIsMasterRowExpanded] = true;
                listcompOrder[0].EndEdit();
                // AcceptChanges commits every pending change in aa, not only this edit, so any
                // rows still marked as added or modified in aa also become unchanged.
                aa.AcceptChanges();
                // ShowDetailsGrid is queued at Loaded priority, not called directly, so it runs
                // after the dispatcher's pending layout and render work for the expansion.
                var Regionalopr = Dispatcher.BeginInvoke(new Action(ShowDetailsGrid), System.Windows.Threading.DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// Returns a live DataView of dtReportChild rows whose fcUpstreamOrderId equals orderId. A
        /// null orderId is matched as an empty string.
        /// </summary>
        public DataView CreateBKTRows(string orderId)
        {
            try
            {
                DataView dv = null;
                dv = new DataView(dtReportChild);
                // Quotes are doubled the same way as in the expand handler, so ids with
                // apostrophes filter correctly.
                dv.RowFilter = EngineConstants.fcUpstreamOrderId + "='" + (orderId ?? string.Empty).Replace("'", "''") + "'";
                // When nothing matches, null is returned rather than an empty view, so callers
                // must handle null as well as a view.
                if (dv.Count > 0)
                {
 
                        return dv;
                }

                return null;
            }
            catch (Exception ex) { LogError("Order Report bkt row " + ex.Message + " " + ex.StackTrace); return null; }
        }

        private void LoadReportDetails()
        {
            try
            {
                // The copy is made while holding a lock on aa, so it cannot overlap another block
                // that holds the same lock while changing the table.
                lock (aa)
                {
                    // DataTable.Copy copies both structure and rows into dtReportChildTemp, so
                    // later changes to aa do not show up in it.
                    dtReportChildTemp = aa.Copy();
               }

            }
            catch (Exception ex)
            {
                ApplicationLogger.LogInfo(GeneralEvents.Reference, "LoadReportDetails", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reverses the expand handler by clearing the flag on the first matching row and
        /// committing all of aa's changes. No detail grid is scheduled here.
        /// </summary>
        void gridOrderReport_MasterRowCollapsed(object sender, RowEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid == null) return;

                string OrderUniqueId = Convert.ToString(grid.GetCellValue(e.RowHandle, EngineConstants.fcOrderUniquID));
                DataRow[] listcompOrder = aa.Select(EngineConstants.fcOrderUniquID + "='" + OrderUniqueId.Replace("'", "''") + "'");
                if (listcompOrder.Length > 0)
                {
                    listcompOrder[0].BeginEdit();
                    listcompOrder[0][EngineConstants.fcIsMasterRowExpanded] = false;
                    listcompOrder[0].EndEdit();
                    aa.AcceptChanges();

                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogInfo(GeneralEvents.Reference, "", ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// Static check, usable by code without an instance, that returns true when at least one
        /// dtReportChild row has orderId as its upstream id. It returns false when the table is
        /// empty, when nothing matches, or when the lookup throws.
        /// </summary>
        public static bool IsShowExpander(string orderId)
        {
            bool returnvalue = false;
            try
            {
                // When the table is empty the filter is not run at all.
                if (dtReportChild.Rows.Count > 0)
                {
                    // Assigning inside the return keeps returnvalue and the result the same. A
                    // null orderId is matched as an empty string.
                    if (dtReportChild.Select(EngineConstants.fcUpstreamOrderId + "='" + (orderId ?? string.Empty).Replace("'", "''") + "'").Length > 0) { return returnvalue = true; }
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString(ex) already holds the exception's stack trace, so the logged
                // text contains it twice.
                ApplicationLogger.LogInfo(GeneralEvents.Reference, "IsShowExpander", Convert.ToString(ex) + " " + ex.StackTrace);
            }
            return returnvalue;
        }

        private void grdOrderDetails_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
        }




        /// <summary>
        /// Forwards a details request to OnDetailsReport subscribers. When there are none, nothing
        /// happens.
        /// </summary>
        private void Orders_OnDetailsReport(ReportsName name, DataRow row, bool isLive)
        {

            if (OnDetailsReport != null)
                OnDetailsReport(name, row, isLive);

        }
        /// <summary>
        /// Handles a detail-action click for a report row. It applies a view check for one report
        /// type, writes a trace entry, then forwards the action according to the report name.
        /// </summary>
        private void OnDetailActionClick(ReportsName name, DataRow row, bool isLive)
        {
            try
            {
                // For HistoricalOrderReport the action goes ahead only if CheckViewFromFrontEnd
                // allows this row. If not, the method returns before any trace entry is written.
                if (name == ReportsName.HistoricalOrderReport && !CheckViewFromFrontEnd(row))
                    return;

                // A trace entry with the user id, the row's order unique id and the report name is
                // written for every report name that gets this far, including ones the switch then
                // ignores.
                GeneralEvents.EncryptTraceyLogInfo(UserInfo.UserId, StringTools.GetString(row, EngineConstants.fcOrderUniquID), name);

                switch (name)
                {

                    case ReportsName.HistoricalOrderReport:
                    case ReportsName.HistoricalOrderTrailReport:
                    case ReportsName.PelralixClientCompeteOrderReport:
                        // The notifier gets the row's RDM account id and then its order unique id,
                        // in that order. OnDetailsReport is then called directly, not through
                        // Orders_OnDetailsReport.
                        ReportsNotifier.RaiseReportDetailAction(name, new string[] { StringTools.GetString(row, EngineConstants.fcRDMAccountID), StringTools.GetString(row, EngineConstants.fcOrderUniquID) });
                        OnDetailsReport(name, row, isLive);
                        break;
                    // The two month-wise reports take the same steps as the historical group,
                    // passing the same two values.
                    case ReportsName.PelralixClientMonthWiseBackOfficeReport:
                    case ReportsName.PelralixClientMonthWiseFrontOfficeReport:
                        ReportsNotifier.RaiseReportDetailAction(name, new string[] { StringTools.GetString(row, EngineConstants.fcRDMAccountID), StringTools.GetString(row, EngineConstants.fcOrderUniquID) });
                        OnDetailsReport(name, row, isLive);
                        break;
                    // PelralixClientOrderBook, like any name not listed, does nothing beyond the
                    // trace entry.
                    case ReportsName.PelralixClientOrderBook:
                        break;
                }
            }
            catch (Exception ex)
            {

                // Exceptions from the check, the trace entry or the forwarding go to
                // GeneralEvents.Reference.OnException with this method's name.
                GeneralEvents.Reference.OnException("OnDetailActionClick", ex);
            }

        }

       
       
    }

   #endregion
}
