/*
 * Decides which stop-loss and cover columns a user may see, and reloads report data on request. It
 * also builds the derived child rows that are merged into dtReportChild for the report grid.
 * IscolumnVisibleStopLoss chooses its answer from the rights bit, then the user id, then the
 * exchange. UpdateReuestDataSource runs only while the terminal is unlocked and the selected item
 * of hk matches the requested report. GetTransferAmt and GetLimtAmt copy one source row, reset its
 * numeric fields, remap its status and buy/sell flag, and merge the result into the shared
 * dtReportChild table.
 */
using System;
using System.Data;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Application = System.Windows.Forms.Application;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep
    {
        /// <summary>
        /// Applies only to StopLoss, StopLossSI and Cover; every other order type falls through to
        /// true. For those types, a user with the rights bit set is decided by role. ADMIN always
        /// sees the column. BO, DEALER and RM get a per-exchange answer for NSE and BSE, and true
        /// on any other exchange. Any other user id gets true. For example, a DEALER on MCX gets
        /// true because the inner switch has no MCX case.
        /// </summary>
        private bool IscolumnVisibleStopLoss(AdvOrderType orderType, Exchange exchange)
        {
            try
            {
                switch (orderType)
                {
                    case AdvOrderType.StopLoss:
                    case AdvOrderType.StopLossSI:
                        if (GenericClass.GetBitStatusForRights())
                        {
                            switch (UserInfo.UserId)
                            {
                                case Constants.User.ADMIN:
                                    return true;
                                case Constants.User.BO:
                                    switch (exchange)
                                    {
                                        case Exchange.NSE:
                                            return G.GetisBOVisibleSReportStopLossNSE();
                                        case Exchange.BSE:
                                            return G.GetisBOVisibleSReportStopLossBSE();
                                    }
                                    return true;
                                case Constants.User.DEALER:
                                    switch (exchange)
                                    {
                                        case Exchange.NSE:
                                            return G.GetisDealerVisibleSReportStopLossNSE();
                                        case Exchange.BSE:
                                            return G.GetisDealerVisibleSReportStopLossBSE();
                                    }
                                    return true;
                                case Constants.User.RM:
                                    switch (exchange)
                                    {
                                        case Exchange.BSE:
                                            return G.GetisRemVisibleSReportStopLossBSE();
                                        case Exchange.NSE:
                                            return G.GetisRemVisibleSReportStopLossNSE();
                                    }
                                    return true;
                                default:
                                    return true;
                            }
                        }
                        // With the rights bit off, both branches return false, so stop-loss
                        // columns are hidden on every exchange.
                        switch (exchange)
                        {
                            case Exchange.NSE:
                            case Exchange.MCX:
                                return false;
                            default:
                                return false;
                        }
                    case AdvOrderType.Cover:
                        if (GenericClass.GetBitStatusForRights())
                        {
                            switch (UserInfo.UserId)
                            {
                                case Constants.User.ADMIN:
                                    return true;
                                case Constants.User.BO:
                                    switch (exchange)
                                    {
                                        case Exchange.NSE:
                                            return G.GetisBOVisibleSReportCoverNSE();
                                        case Exchange.BSE:
                                            return G.GetisBOVisibleSReportCoverBSE();
                                    }
                                    return true;
                                case Constants.User.DEALER:
                                    switch (exchange)
                                    {
                                        case Exchange.NSE:
                                            return G.GetisDealerVisibleSReportCoverNSE();
                                        case Exchange.BSE:
                                            return G.GetisDealerVisibleSReportCoverBSE();
                                    }
                                    return true;
                                case Constants.User.RM:
                                    switch (exchange)
                                    {
                                        case Exchange.NSE:
                                            return G.GetisRemVisibleSReportCoverNSE();
                                        case Exchange.BSE:
                                            return G.GetisRemVisibleSReportCoverBSE();
                                    }
                                    return true;
                                default:
                                    return true;
                            }
                        }
                        // Same result as the stop-loss case: without the rights bit, cover columns
                        // are hidden whatever the exchange.
                        switch (exchange)
                        {
                            case Exchange.NSE:
                            case Exchange.MCX:
                                return false;
                            default:
                                return false;
                        }
                }
                return true;
            }
            catch (Exception exception)
            {
                // Any exception hides the column, because false is returned after logging.
                GeneralEvents.Reference.ErrorLog(this, "IscolumnVisibleStopLoss" + exception);
                return false;
            }
        }

        /// <summary>
        /// Gets report from server as per the report type
        /// </summary>
        /// <param name="reportName"></param>
        [Modifications("2014-01-10", "IsGetLatest Flag set true Bcoze is getlatest click", "2.4.0.7")]
        public void UpdateReuestDataSource(string reportName)
        {
            try
            {
                // A locked terminal returns before anything else runs, so no request is sent and
                // the grid is not cleared.
                if (Constants.IsTerminalLocked) return;

                fn = true;
                // The reload runs only when IsFrmCustDnt is off and the selected item of hk, as a
                // string, equals reportName exactly. Any mismatch, including a case difference,
                // leaves the grid untouched.
                if (!Constants.IsFrmCustDnt)
                {
                    if (Convert.ToString(hk.SelectedItem) == reportName)
                    {
                        switch (reportName)
                        {
                            case "Turnover Report":
                                // While G.MainWindow has sRequestForCommLmt set, the break skips
                                // the turnover request entirely. The later reset of
                                // selectedTurnOverScrip still runs.
                                if (G.MainWindow != null)
                                    if (G.MainWindow.sRequestForCommLmt) break;
                                SelectedIndex = hk.SelectedIndex;
                                // The request string is built by plain concatenation:
                                // GetDataFromServer, then the report name, then strTunOver. The
                                // turnover view is then switched with the fixed value 2 rather
                                // than the selected index of hk.
                                EventManager.OnRequest(this, Constants.GetDataFromServer + reportName + Constants.strTunOver);
                                TurnOverSelection(2);
                                break;
                            default:
                                SelectedIndex = hk.SelectedIndex;
                                // The grid is cleared before BindCombo so that the row count
                                // checked below reflects only the freshly bound data. An empty
                                // result triggers the no-data error dialog.
                                ClearGrid(gridControl);
                                BindCombo(reportName);
                                EventManager.UpadteReportPageStatus(this, reportName);
                                EventManager.CreateTrackRecord(this, reportName);
                                if (GetnoofrowsFromGrid(gridControl) <= 0) GF.ShowError(G.MainWindow, ConstantMessages.Errornodataavailable, GF.ErrorManager());
                                // After binding, the turnover selection follows the current index
                                // of hk and the result is shown in the title. The order here means
                                // the title counts the rows just loaded.
                                TurnOverSelection(hk.SelectedIndex);
                                ShowResultinTitle(gridControl);
                                break;
                        }
                        // After either branch, the scrip selection is reset to the all-scrips
                        // constant, so a later turnover filter starts from every scrip.
                        selectedTurnOverScrip = Constants.STrnAll;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged under the name OnRefresh_Click with message and stack trace,
                // and nothing is rethrown.
                GeneralEvents.Reference.ErrorLog(this, "OnRefresh_Click" + exception.Message + "..." + exception.StackTrace);
            }
        }

        #region Event Handelers .. Text Box Key Handeller

        private void txtTransferAmt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The current text of jy and its caret position go to the numeric check together
                // with the key event. PreviewKeyDown fires before the text changes, so the key can
                // be judged against the text as it stands.
                CommonFunctions.PropertyDecimalCheckingNumeric(jy.Text, jy.SelectionStart, e);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ErrorLog(this, "txtTransferAmt_PreviewKeyDown" + exception);
            }
        }

        private void cmbScripName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void cmbOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void cmbStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Returns the opposite side for a buy/sell flag, keeping the same form of constant. Sell
        /// maps to Buy and ReadSell to ReadBuy. Both Buy and BuyFlag map to Sell, and ReadBuy maps
        /// to ReadSell. Any other value, including null, yields an empty string.
        /// </summary>
        private static string GetBsFlag(string groupRow)
        {
            try
            {
                switch (groupRow)
                {
                    case Constants.Sell:
                        return Constants.Buy;
                    case Constants.ReadSell:
                        return Constants.ReadBuy;
                    case Constants.Buy:
                    case Constants.BuyFlag:
                        return Constants.Sell;
                    case Constants.ReadBuy:
                        return Constants.ReadSell;
                }
                return string.Empty;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteErrorLog("GetBsFlag", exception);
                return string.Empty;
            }
        }

        [Modifications("2014-01-10", "Child FullyExcuted status not update here", "2.4.0.7")]
        private void GetTransferAmt(DataRow dr)
        {
            try
            {
                var dtGrpParent = GF.GetDataTable();
                var row = dr;
                // The Rows.Contains call with three values relies on dtReportChild having a
                // three-column primary key: exchange order number, basket name and script. A row
                // is built only when the source row's key is absent, which keeps one derived row
                // per source order.
                if (!dtReportChild.Rows.Contains(new object[] { row[Constants.strExchangeOrderNo], row[Constants.strBasketName], row[Constants.strScript] }))
                {
                    // Clone copies only the schema, so the new table holds exactly one row copied
                    // from the source by ItemArray. Its column order must therefore match
                    // dtReportChild.
                    dtGrpParent = dtReportChild.Clone();
                    dtGrpParent.Rows.Add(row.ItemArray);

                    foreach (DataRow gr in dtGrpParent.Rows)
                    {
                        gr[Constants.strVisibility] = Constants.Visibility;
                        // The derived row carries the opposite side of the source row. The
                        // transfer amount comes from the transferred value for sell rows and from
                        // the order value for buy or other rows.
                        gr[Constants.strBSflag] = GetBsFlag(Convert.ToString(row[Constants.strBSflag]));
                        if (Convert.ToString(row[Constants.strBSflag]) == Constants.Sell || Convert.ToString(row[Constants.strBSflag]) == Constants.ReadSell)
                        {
                            gr[Constants.strTransferamount] = row[Constants.sTransferredValue];
                        }
                        else
                        {
                            gr[Constants.strTransferamount] = row[Constants.strOrderValue];

                        }
                        // Executed and remaining quantities are zeroed so the derived row adds
                        // nothing to execution totals. GetLimtAmt differs here by keeping the
                        // requested quantity as the remaining quantity.
                        gr[Constants.strExcutedQuantity] = 0;
                        gr[Constants.strExecutedAmount] = 0;
                        gr[Constants.strExcutedPer] = 0;
                        gr[Constants.strRemQty] = 0;
                        // The status is remapped in priority order: full execution first, then
                        // part execution by sub-status or status, then a "New" sub-status mapped
                        // to pending. In any other case the status copied from the source row is
                        // left unchanged.
                        if (Convert.ToString(row[Constants.strStatus]).Trim() == Constants.CHIDedFullExecuted)
                        {
                            gr[Constants.strStatus] = Constants.CHIDedFullExecuted;
                        }
                        else if (Convert.ToString(row[Constants.strSubStatus]).Trim() == Constants.PartExcuted || Convert.ToString(row[Constants.strStatus]).Trim() == Constants.CHIDedPartExcuted)
                        {
                            gr[Constants.strStatus] = Constants.CHIDedPartExcuted;
                        }
                        else if (Convert.ToString(row[Constants.strSubStatus]).Trim().Equals("New"))
                        {
                            gr[Constants.strStatus] = Constants.CHIDedPending;
                        }
                        // The sub-status is overwritten only after the status checks have read it.
                        // Moving this line above them would stop the part-executed and "New"
                        // checks from ever matching.
                        gr[Constants.strSubStatus] = Constants.strsubordermergedrows;
                        gr[Constants.strGroupRemarks] = Constants.strsubordermergedrows;
                        gr[Constants.strString_Token] = Constants.strsubordermergedrows;
                        gr[Constants.strRejected_Reason] = Constants.strsubordermergedrows;
                        gr[Constants.strDouble_OrderNumber] = Constants.strsubordermergedrows;
                        gr[Constants.strStop_Loss] = 0;
                        gr[Constants.strTarget] = 0;
                        gr[Constants.sTransferredValue] = 0;
                        gr[Constants.strOrderValue] = 0;
                        gr[Constants.strRequestedQuantity] = 0;
                        gr[Constants.strGrouping] = Constants.Visibility;
                        // The basket name and script are replaced, so the derived row's key
                        // differs from the source row's. Its script value is taken from the
                        // source's visibility column.
                        gr[Constants.strBasketName] = Constants.strCHIFED;
                        gr[Constants.strScript] = row[Constants.strVisibility];
                    }
                }
                // DataTable.Merge with a primary key updates any row whose key matches and adds
                // the others. When the Contains check fails, the table from GF.GetDataTable is
                // merged instead.
                dtReportChild.Merge(dtGrpParent);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ErrorLog(this, "GetTransferAmt" + exception);
            }
        }

        [Modifications("2014-01-10", "Child FullyExcuted status not update here", "2.4.0.7")]
        private void GetLimtAmt(DataRow dr)
        {
            try
            {
                var dtGrpParent = GF.GetDataTable();
                var row = dr;
                // Same key check as GetTransferAmt; the derived row is built only when the source
                // row's three-part key is absent from dtReportChild.
                if (!dtReportChild.Rows.Contains(new object[] { row[Constants.strExchangeOrderNo], row[Constants.strBasketName], row[Constants.strScript] }))
                {
                    dtGrpParent = dtReportChild.Clone();
                    dtGrpParent.Rows.Add(row.ItemArray);

                    foreach (DataRow gr in dtGrpParent.Rows)
                    {
                        gr[Constants.strVisibility] = Constants.Visibility;
                        gr[Constants.strBSflag] = GetBsFlag(Convert.ToString(row[Constants.strBSflag]));
                        // The amount sources are the reverse of GetTransferAmt. A sell row takes
                        // its order value and any other row takes its transferred value.
                        if (Convert.ToString(row[Constants.strBSflag]) == Constants.Sell || Convert.ToString(row[Constants.strBSflag]) == Constants.ReadSell)
                        {
                            gr[Constants.strTransferamount] = row[Constants.strOrderValue];
                        }
                        else
                        {
                            gr[Constants.strTransferamount] = row[Constants.sTransferredValue];

                        }
                        gr[Constants.strExcutedQuantity] = 0;
                        gr[Constants.strExecutedAmount] = 0;
                        gr[Constants.strExcutedPer] = 0;
                        // Unlike GetTransferAmt, the remaining quantity keeps the source's
                        // requested quantity. The requested quantity itself is then zeroed further
                        // down.
                        gr[Constants.strRemQty] = row[Constants.strRequestedQuantity];
                        // The status is remapped in the same priority order as GetTransferAmt. It
                        // must read the sub-status before that sub-status is overwritten further
                        // down.
                        if (Convert.ToString(row[Constants.strStatus]).Trim() == Constants.CHIDedFullExecuted)
                        {
                            gr[Constants.strStatus] = Constants.CHIDedFullExecuted;
                        }
                        else if (Convert.ToString(row[Constants.strSubStatus]).Trim() == Constants.PartExcuted || Convert.ToString(row[Constants.strStatus]).Trim() == Constants.CHIDedPartExcuted)
                        {
                            gr[Constants.strStatus] = Constants.CHIDedPartExcuted;
                        }
                        else if (Convert.ToString(row[Constants.strSubStatus]).Trim().Equals("New"))
                        {
                            gr[Constants.strStatus] = Constants.CHIDedPending;
                        }
                        gr[Constants.strGroupRemarks] = Constants.strsubordermergedrows;
                        gr[Constants.strString_Token] = Constants.strsubordermergedrows;
                        gr[Constants.strRejected_Reason] = Constants.strsubordermergedrows;
                        gr[Constants.strDouble_OrderNumber] = Constants.strsubordermergedrows;
                        gr[Constants.strSubStatus] = Constants.strsubordermergedrows;
                        gr[Constants.strStop_Loss] = 0;
                        gr[Constants.strTarget] = 0;
                        gr[Constants.sTransferredValue] = 0;
                        gr[Constants.strOrderValue] = 0;
                        gr[Constants.strRequestedQuantity] = 0;
                        gr[Constants.strGrouping] = Constants.Visibility;
                        // The composite basket constant keeps these rows' keys apart from the rows
                        // GetTransferAmt adds, even when the exchange order number and script
                        // match.
                        gr[Constants.strBasketName] = Constants.strCHIDedcomposite;
                        gr[Constants.strScript] = row[Constants.strVisibility];
                    }
                }
                // The merge follows the same rule as in GetTransferAmt: rows with a matching
                // primary key are updated and new keys are added.
                dtReportChild.Merge(dtGrpParent);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ErrorLog(this, "GetLimtAmt" + exception);
            }
        }

        #endregion
    }
}
