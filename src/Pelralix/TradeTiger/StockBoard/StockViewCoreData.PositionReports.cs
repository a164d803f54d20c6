/*
 * Builds per-client position tables for the selected scrip from admin report responses, then
 * pushes the filtered rows into the customer holdings shown on the UI. DPSR responses are merged
 * into fy and Fno net-position responses into fz. Rows are looked up by client code, and for fz by
 * scrip name as well, so quantities and values from duplicate entries are summed into one row.
 * After each merge, rows matching FILTER_EXPRESSION with fp are handed through the WPF dispatcher
 * to the holding for that scrip and branch in dicCustomerScripHolding. Other members sort those
 * holdings, reset or re-request on terminal lock and disconnection, and raise the three scrip-wise
 * report requests, using _previousScripCode to skip scrips already requested.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using DevExpress.Data;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// Rebuilds fy from scratch on each call: rows are cleared, then each response entry is
        /// merged by its upper-cased client code, so a client that appears several times ends up in
        /// one row. The rebuild runs under a lock on fy, and the filtered push and change
        /// notification happen after that lock is released. Any exception, such as a bad cast or a
        /// short records array, is reported through GeneralEvents and leaves fy partly filled.
        /// </summary>
        public void AddUpdateDpsrReport(List<AdminReportResponse> dataDpsr, int scripCode)
        {
            try
            {
                lock (fy)
                {
                    fy.Rows.Clear();
                    // Index 0 of the list is never read, because the loop starts at the second
                    // entry.
                    for (var i = 1; i < dataDpsr.Count; i++)
                    {
                        var records = (object[])dataDpsr[i].Records;
                        // An entry whose trimmed first field equals the client code column name is
                        // skipped, so a repeated column-name row never becomes a client row.
                        if (dataDpsr[i].HasRecords && records[0].ToString().Trim() == CLIENT_CODE_COLUMN) continue;

                        var clientCode = records[0].ToString().ToUpper();
                        // Single quotes in the code are doubled, as DataTable filter syntax
                        // requires, so a code such as AB'C becomes 'AB''C' instead of ending the
                        // literal early.
                        var foundRows = fy.Select("LCODE = '" + clientCode.Replace("'", "''") + "'");
                        if (foundRows.Length > 0)
                        {
                            var existingQty = Convert.ToInt32(foundRows[0][NET_QTY_COLUMN]);
                            // Field 12 is the quantity. An empty field counts as zero, and any
                            // other non-numeric text throws and aborts the whole rebuild.
                            var newQty = string.IsNullOrEmpty(records[12].ToString()) ? 0 : Convert.ToInt32(records[12].ToString());
                            // Quantities from duplicate entries are summed: an existing 100 plus a
                            // new 40 stores 140.
                            foundRows[0][NET_QTY_COLUMN] = existingQty + newQty;
                            // The detail from field 3 is replaced only when the new entry's
                            // quantity exceeds the quantity held before this entry, so in the 100
                            // and 40 example the earlier detail stays.
                            if (newQty > existingQty)
                            {
                                foundRows[0][DPSR_DETAIL_COLUMN] = records[3];
                            }
                        }
                        else
                        {
                            var row = fy.NewRow();
                            row[CLIENT_CODE_COLUMN] = clientCode;
                            row[SCRIP_NAME_COLUMN] = records[2];
                            row[DPSR_DETAIL_COLUMN] = records[3];
                            // For a new row, an empty field 12 or 13 is stored as EMPTY_QTY_TEXT
                            // instead of a number.
                            row[NET_QTY_COLUMN] = string.IsNullOrEmpty(records[12].ToString()) ? EMPTY_QTY_TEXT : records[12].ToString();
                            row[DPSR_QTY_COLUMN] = string.IsNullOrEmpty(records[13].ToString()) ? EMPTY_QTY_TEXT : records[13].ToString();
                            // The branch code is filled only when admin user info is found for the
                            // client; otherwise that column stays unset.
                            var adminUserInfo = Utility.GetAdminUserInfo(clientCode);
                            if (adminUserInfo != null)
                            {
                                row[BRANCH_CODE_COLUMN] = adminUserInfo.BranchCode;
                            }
                            fy.Rows.Add(row);
                        }
                    }
                }
                // Runs after the lock on fy is released, and GetFilteredPositionData takes that
                // lock again itself.
                GetFilteredPositionData(scripCode);
                NotifyPositionDataChanged();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }
        /// <summary>
        /// Selects the rows of fy that match FILTER_EXPRESSION with fp, then queues their delivery
        /// to the holding for scripCode whose BranchCode equals fp. Nothing is queued when fy is
        /// null or empty or when no row matches.
        /// </summary>
        private void GetFilteredPositionData(int scripCode)
        {
            try
            {
                var applicableRows = GetScripSpecificRows(scripCode);
                if (fy == null || fy.Rows.Count == 0) return;
                lock (fy)
                {
                    var query = FILTER_EXPRESSION + "'" + fp + "'";
                    var foundRow = fy.Select(query);
                    if (foundRow.Length > 0)
                    {
                        lock (GetCustomerHoldingInfo())
                        {
                            // BeginInvoke only queues the work on the UI thread, so the lambda
                            // runs later, after both locks are released, and receives the captured
                            // foundRow array.
                            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // Takes the dictionary entry for scripCode, then the first holding
                                // in it whose BranchCode equals fp, and passes it the selected
                                // rows.
                                dicCustomerScripHolding.Where(x => x.Key == scripCode).FirstOrDefault().Value.Where(y => y.BranchCode == fp).FirstOrDefault().DpsrPositionUpdate(foundRow);
                            }));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }

        /// <summary>
        /// On terminal lock or disconnect, the selected stock details are reset. Otherwise the
        /// position report is refreshed, but only while the position tab is current.
        /// </summary>
        public void ProcessLockUnlock(bool isDisconnect)
        {
            try
            {
                if (Constants.IsTerminalLocked || isDisconnect)
                {
                    // Invoke is synchronous, so the reset finishes on the UI thread before the
                    // holdings dictionary is cleared on the next line.
                    Utility.WPFParent.Dispatcher.Invoke(new Action(ResetSelectedStockdetails));

                    if (isDisconnect) dicCustomerScripHolding.Clear();
                }
                else if (CurrentCompanyTab == eCompanyTab.Position)
                {
                    NewStockViewPositionRpt();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }

        /// <summary>
        /// Acts only for the branch client type and only when detail exists for the selected scrip.
        /// It then registers the position data, sends the report request and returns that detail's
        /// current scrip code. It returns 0 when nothing was sent or an exception was caught.
        /// </summary>
        internal int NewStockViewPositionRpt()
        {
            try
            {
                if (Constants.UserType.Branch == Constants.ClientType)
                {
                    var oStockViewScripDetail = GetScripDetail(SelectedScripCode);
                    if (oStockViewScripDetail != null)
                    {
                        AddOrRemovePositionData(SelectedScripCode, oStockViewScripDetail.GetCurrentExchangeCode(), true);
                        // An empty string is passed as the last argument of the request.
                        SendRequestForStockRptData(oStockViewScripDetail.GetCurrentScripCode(), oStockViewScripDetail.GetCurrentExchangeCode(), string.Empty);
                        return oStockViewScripDetail.GetCurrentScripCode();
                    }
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }

            return 0;

        }
        /// <summary>
        /// Reissues the position report after a disconnection, but only when the company details
        /// view is open and a scrip is selected.
        /// </summary>
        public void ProcessStockViewPositionRptDisconnection()
        {
            try
            {
                if (Constants.IsCompanyDetailsViewOpen)
                {
                    if (SelectedScripCode > 0) NewStockViewPositionRpt();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }
        #region Position Tab.

        #endregion

        #region Fno Net Tab..

        /// <summary>
        /// Rebuilds fz from the response entries for the selected scrip only, summing quantity and
        /// value per client and scrip name into the buy or sell columns according to side.
        /// SelectedScripName is refreshed from SelectedScripCode first, so entries are matched
        /// against the current selection.
        /// </summary>
        public void AddUpdateFnoNetPosition(List<AdminReportResponse> dataFnoNetPosition)
        {
            try
            {
                SelectedScripName = GetScripName(SelectedScripCode);
                fz.Rows.Clear();
                lock (fz)
                {
                    for (var i = 1; i < dataFnoNetPosition.Count; i++)
                    {
                        double amount = 0d;
                        double extraAmount = 0d;
                        var records = (object[])dataFnoNetPosition[i].Records;
                        // Uses the same skips as the DPSR merge: entry 0 is never read, and an
                        // entry whose first field equals the client code column name is ignored.
                        if (dataFnoNetPosition[i].HasRecords && records[0].ToString().Trim() == CLIENT_CODE_COLUMN) continue;

                        var scripName = records[2].ToString().ToUpper();
                        // Entries for other scrips are dropped by an exact match of the
                        // upper-cased name against SelectedScripName.
                        if (scripName != SelectedScripName) continue;

                        var clientCode = records[0].ToString().ToUpper();
                        var side = records[21].ToString().ToUpper();
                        // Any side other than BUY_SIDE_TEXT, after upper-casing, is treated as a
                        // sell.
                        var isBuy = side == BUY_SIDE_TEXT;
                        // Both values are quote-escaped, and SCRIP_NAME_FILTER_EXPRESSION sits
                        // between them in the filter, so the lookup matches client code and scrip
                        // name together.
                        var foundRows = fz.Select("LCODE = '" + clientCode.Replace("'", "''") + SCRIP_NAME_FILTER_EXPRESSION + scripName.Replace("'", "''") + "'");
                        if (foundRows.Length > 0)
                        {
                            if (isBuy)
                            {
                                foundRows[0][BUY_QTY_COLUMN] = Convert.ToInt32(records[8]) + Convert.ToInt32(foundRows[0][BUY_QTY_COLUMN]);
                                amount = string.IsNullOrEmpty(records[18].ToString()) ? 0d : Convert.ToDouble(records[18]);
                                extraAmount = string.IsNullOrEmpty(records[19].ToString()) ? 0d : Convert.ToDouble(records[19]);
                                // The value adds fields 18 and 19 to the running total, treating
                                // empty fields as zero: an existing 500 plus 200 and 10 gives 710.
                                // The quantity from field 8 has no empty check.
                                foundRows[0][BUY_VALUE_COLUMN] = Convert.ToDouble(foundRows[0][BUY_VALUE_COLUMN]) + amount + extraAmount;
                            }
                            else
                            {
                                foundRows[0][SELL_QTY_COLUMN] = Convert.ToInt32(records[8]) + Convert.ToInt32(foundRows[0][SELL_QTY_COLUMN]);
                                amount = string.IsNullOrEmpty(records[18].ToString()) ? 0d : Convert.ToDouble(records[18]);
                                extraAmount = string.IsNullOrEmpty(records[19].ToString()) ? 0d : Convert.ToDouble(records[19]);
                                foundRows[0][SELL_VALUE_COLUMN] = Convert.ToDouble(foundRows[0][SELL_VALUE_COLUMN]) + amount + extraAmount;
                            }
                        }
                        else
                        {
                            var row = fz.NewRow();
                            // All four numeric columns start at zero, so the side not set below
                            // holds 0 rather than DBNull, which the Convert calls in the summing
                            // branch cannot read.
                            row[BUY_QTY_COLUMN] = 0;
                            row[BUY_VALUE_COLUMN] = 0;
                            row[SELL_QTY_COLUMN] = 0;
                            row[SELL_VALUE_COLUMN] = 0;
                            row[CLIENT_CODE_COLUMN] = clientCode;
                            row[SCRIP_NAME_COLUMN] = scripName;
                            var adminUserInfo = Utility.GetAdminUserInfo(clientCode);
                            if (adminUserInfo != null)
                            {
                                row[BRANCH_CODE_COLUMN] = adminUserInfo.BranchCode;
                            }
                            amount = string.IsNullOrEmpty(records[18].ToString()) ? 0d : Convert.ToDouble(records[18]);
                            extraAmount = string.IsNullOrEmpty(records[19].ToString()) ? 0d : Convert.ToDouble(records[19]);
                            if (isBuy)
                            {
                                row[BUY_QTY_COLUMN] = Convert.ToInt32(records[8]);
                                row[BUY_VALUE_COLUMN] = amount + extraAmount;
                            }
                            else
                            {
                                row[SELL_QTY_COLUMN] = Convert.ToInt32(records[8]);
                                row[SELL_VALUE_COLUMN] = amount + extraAmount;
                            }
                            fz.Rows.Add(row);
                        }
                    }
                    // Called while still holding the lock on fz. The nested lock in
                    // GetFilteredFnoNetPositionData succeeds because a thread can re-enter a lock
                    // it already holds.
                    GetFilteredFnoNetPositionData(SelectedScripCode);
                    NotifyPositionDataChanged();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }

        /// <summary>
        /// Creates fz if needed and adds each column only when it is missing, so repeated calls
        /// leave an existing table and its columns unchanged.
        /// </summary>
        private void CreateNetPositionTable()
        {
            try
            {
                if (fz == null)
                {
                    fz = new DataTable(NET_POSITION_TABLE_NAME);
                }
                DataColumn column = null;
                if (!fz.Columns.Contains(CLIENT_CODE_COLUMN))
                {
                    column = new DataColumn(CLIENT_CODE_COLUMN, Type.GetType(CODE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(SCRIP_NAME_COLUMN))
                {
                    column = new DataColumn(SCRIP_NAME_COLUMN, Type.GetType(TEXT_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(BUY_QTY_COLUMN))
                {
                    column = new DataColumn(BUY_QTY_COLUMN, Type.GetType(CODE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(SELL_QTY_COLUMN))
                {
                    column = new DataColumn(SELL_QTY_COLUMN, Type.GetType(CODE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(BUY_VALUE_COLUMN))
                {
                    column = new DataColumn(BUY_VALUE_COLUMN, Type.GetType(VALUE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(SELL_VALUE_COLUMN))
                {
                    column = new DataColumn(SELL_VALUE_COLUMN, Type.GetType(VALUE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(BRANCH_CODE_COLUMN))
                {
                    column = new DataColumn(BRANCH_CODE_COLUMN, Type.GetType(TEXT_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
                if (!fz.Columns.Contains(FNO_NET_QTY_COLUMN))
                {
                    column = new DataColumn(FNO_NET_QTY_COLUMN, Type.GetType(CODE_COLUMN_TYPE));
                    fz.Columns.Add(column);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }
     
        /// <summary>
        /// Does the same selection and dispatch as GetFilteredPositionData, but on fz, and delivers
        /// the matching rows through DpsrIDColUpdate.
        /// </summary>
        private void GetFilteredFnoNetPositionData(int scripCode)
        {
            try
            {
                if (fz == null || fz.Rows.Count == 0) return;
                lock (fz)
                {
                    var query = FILTER_EXPRESSION + "'" + fp + "'";
                    var foundRow = fz.Select(query);
                    if (foundRow.Length > 0)
                    {
                        lock (GetCustomerHoldingInfo())
                        {
                            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                dicCustomerScripHolding.Where(x=>x.Key== scripCode)?.FirstOrDefault().Value.Where(y=>y.BranchCode== fp)?.FirstOrDefault().DpsrIDColUpdate(foundRow);
                            }));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }
#endregion

        /// <summary>
        /// Builds a sorted copy of the holdings under their lock and applies it later on the UI
        /// thread through SetCustomerHoldingInfo. As coded, Descending and None both give ascending
        /// order by the chosen column, and any other order gives descending. Columns other than the
        /// two handled leave the list null, so nothing is applied.
        /// </summary>
        public void SortPositionData(eColumnName eColName, ColumnSortOrder sd)
        {
            try
            {
                List<CustomerHolding> sortPosition = null;
                lock (GetCustomerHoldingInfo())
                {
                    if (GetCustomerHoldingInfo().Count > 0)
                    {
                        switch (eColName)
                        {
                            case eColumnName.NetPosition:
                                if (sd == ColumnSortOrder.Descending || sd == ColumnSortOrder.None)
                                {
                                    sortPosition = GetCustomerHoldingInfo().OrderBy(l => l.NetPosition).ToList();
                                }
                                else
                                {
                                    sortPosition = GetCustomerHoldingInfo().OrderByDescending(l => l.NetPosition).ToList();
                                }
                                break;
                            case eColumnName.DpsrPosition:
                                if (sd == ColumnSortOrder.Descending || sd == ColumnSortOrder.None)
                                {
                                    sortPosition = GetCustomerHoldingInfo().OrderBy(l => l.TotalDpsrPosition).ToList();
                                }
                                else
                                {
                                    sortPosition = GetCustomerHoldingInfo().OrderByDescending(l => l.TotalDpsrPosition).ToList();
                                }
                                break;
                        }

                        // An empty holdings list or an unhandled column skips the update entirely.
                        if (sortPosition != null && sortPosition.Count > 0)
                        {
                            Utility.WPFParent.Dispatcher.BeginInvoke((Action)delegate()
                            {
                                SetCustomerHoldingInfo(sortPosition);
                            });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore(this, e.ToString());
            }
        }
        #region Activate & Ubscribe-Stock View Call. 
        /// <summary>
        /// Records SelectedScripCode in _previousScripCode and returns true only the first time
        /// that code is seen. A repeated code, or an exception, returns false.
        /// </summary>
        private bool AddOrRemovePositionData()
        {

            try
            {
                lock (_previousScripCode)
                {
                    if (_previousScripCode.Contains(SelectedScripCode))
                    {
                        return false;
                    }
                    else
                    {
                        _previousScripCode.Add(SelectedScripCode);
                        return true;
                    }
                }
              
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore("SCV 016 : ", e);
                return false;
            }

        }
        /// <summary>
        /// Returns true when the scrip is already recorded in _previousScripCode. A scripCode of
        /// zero or less is first resolved from scripName through ScripCodeCash. Nothing is added
        /// here.
        /// </summary>
        private bool AddOrRemovePositionData(int scripCode, string scripName)
        {

            try
            {
                lock (_previousScripCode)
                {
                    if (scripCode > 0)
                    {
                        if (_previousScripCode.Contains(scripCode))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        scripCode = ScripCodeCash(scripName);
                        if (_previousScripCode.Contains(scripCode))
                        {
                            return true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnGeneralMessageFromCore("SCV 018 : ", e);
            }

            return false;
        }
        public void InitiateRequest(bool isReconnection = false)
        {
            // AddOrRemovePositionData runs first, so the scrip code is recorded even on
            // reconnection. Requests go out for a newly seen scrip or on reconnection.
            if (AddOrRemovePositionData() || isReconnection)
            {
                if (SelectedScripCode > 0)
                {
                    if (dl != null)
                    {
                        // The three scrip-wise requests are raised through dl in this fixed order,
                        // and only when dl is set and a scrip is selected.
                        dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseBranchBearDt);
                        dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseBranchBullDt);
                        dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseSecBearDt);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the same three requests without checking _previousScripCode, so it repeats them
        /// for a scrip already requested.
        /// </summary>
        public void InitiateDetailScripRequest()
        {
            if (SelectedScripCode > 0)
            {
                if (dl != null)
                {
                    dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseBranchBearDt);
                    dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseBranchBullDt);
                    dl.OnStockViewPositionRptRequested(Constants.TradeRequestTranCode.GetScripWiseSecBearDt);
                }
            }
        }
        #endregion
    }
}
