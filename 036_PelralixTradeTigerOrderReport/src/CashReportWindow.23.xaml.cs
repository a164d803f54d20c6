using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        #region CashReportWindow

        /// <summary>
        /// Advances the view model time span by one second
        /// </summary>
        private void AddTimeSpanSecond()
        {
            // Each call adds exactly one second, so N calls add N seconds.
            objGeneralVM.TimeSpan = objGeneralVM.TimeSpan.Add(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// On Click event of Modify or Cancel 
        /// </summary>
        /// <param name="order"></param>
        private void DoModifyCancelOrder(IOrder order)
        {
            if (OnModifyCancelOrder != null)
            {
                // The order is always raised as a Modify, even for a cancel click. Nothing happens
                // when no handler is attached.
                OnModifyCancelOrder(order, OrderInvoke.Modify);
            }
        }

        /// <summary>
        /// To Initialize the UI elements
        /// </summary>
        private void InitUI()
        {
            // Setting the source to null first forces a rebind even when it is the same
            // collection.
            cmbCustomerList.ItemsSource = null;
            cmbCustomerList.ItemsSource = UserInfo.ClientListObserver;
            cmbCustomerList.Title = Utils.GetSafeString(54097);
            cmbCustomerList.TextBoxTitle = Utils.GetSafeString(41674);

            if (XCoreReportWindow.SelectedRow == null)
            {
                // This needs at least one client in ClientListObserver; an empty list throws here.
                XCoreReportWindow.SelectedRow = UserInfo.ClientListObserver[0];
            }

            cmbCustomerList.SelectedItem = Utils.GetAdminUserInfo(XCoreReportWindow.SelectedRow);
        }

        #endregion

        #region Grid Format

        /// <summary>
        /// Shows the net turnover totals in the summary row
        /// </summary>
        private void HighlightNetTurnover()
        {
            lock (gridOtherReports)
            {

                gridOtherReports.View.ShowTotalSummary = true;

                // The totals are cleared first so repeated calls do not stack copies. The grid is
                // left with an empty summary row when the report has no rows.
                gridOtherReports.TotalSummary.Clear();

                if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNetposition).dtNetTurnOverReport.Rows.Count > 0)
                {
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9543)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9589)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9669)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Custom, Utils.GetSafeString(9637)).DisplayFormat = Utils.GetSafeString(3596);
                }

            }
        }

        /// <summary>
        /// Shows the derivatives totals in the summary row
        /// </summary>
        private void HighlightDerivativesSummary()
        {
            lock (gridOtherReports)
            {

                gridOtherReports.View.ShowTotalSummary = true;

                // The totals are cleared first so repeated calls do not stack copies. The grid is
                // left with an empty summary row when the report has no rows.
                gridOtherReports.TotalSummary.Clear();

                if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oDPSR).dtDPSRReport.Rows.Count > 0)
                {
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2179)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(10466)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2231)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(2269)).DisplayFormat = Utils.GetSafeString(3596);
                    gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Utils.GetSafeString(66862)).DisplayFormat = Utils.GetSafeString(3596);
                }

            }
        }

        /// <summary>
        /// Clears the order grid
        /// </summary>
        private void RefreshTotalSumarry()
        {
            grdPending.ItemsSource = null;
            ApplySyncAndLazyScrolling(false);
        }

        /// <summary>
        /// Clears the order grid and, when checked, the split order grids
        /// </summary>
        private void ClearOrderGrids()
        {
            grdPending.ItemsSource = null;
            // Value throws when IsChecked is null, as with a three-state checkbox.
            if (chkOrderGroup.IsChecked.Value)
            {
                grdExecuted.ItemsSource = null;
                grdOthers.ItemsSource = null;
            }
        }

        /// <summary>
        /// Clears the report grid
        /// </summary>
        private void ClearReportGrid()
        {
            gridEMFDetails.ItemsSource = null;
        }

        /// <summary>
        /// Clears the summary grid
        /// </summary>
        private void ClearSummaryGrid()
        {
            gridOtherReports.ItemsSource = null;
        }

        /// <summary>
        /// Selects the order rows whose status differs from the delivery booked status
        /// </summary>
        private void SelectDeliveryBookedOrders()
        {
            for (int i = 0; i < grdPending.VisibleRowCount; i++)
            {
                try
                {
                    string Status = Utils.GetString(grdPending.GetCellValue(i, Utils.GetSafeString(7894)));
                    // The cell is read before the handle is checked; an invalid handle is caught
                    // and logged below, and the loop moves on.
                    if (grdPending.IsValidRowHandle(i))
                    {
                        // This selects rows whose status does not match, which is the opposite of
                        // what the summary says.
                        if (Status != Utils.GetSafeString(218))
                        {
                            grdPending.SelectItem(i);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(64474), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                }
            }

        }

        #endregion

        #region Cash Reports EMF Fucntionality ...
        /// <summary>
        /// Selects the first row for branch users, otherwise clears the selection
        /// </summary>
        private void KeepEMFSelected()
        {
            // Branch users keep the first row selected and focused; an empty grid leaves the
            // selection as it is.
            if (UserInfo.CRMid == Constants.User.Branch)
            {
                if (grdPending.VisibleRowCount > 0)
                {
                    gvPending.SelectGridRow(0);
                    gvPending.FocusedRowHandle = 0;
                }
            }
            else
            {
                ClearEMF();
            }
        }

        private void PINOrder(IExecute ValidPin, string BankAccount, List<EMFDetail> EMFBranchDetails)
        {
            string[] user;
            try
            {
                foreach (EMFDetail item in EMFBranchDetails)
                {
                    try
                    {
                        // Holdings whose EMF value is zero are skipped and raise no request; they
                        // still get the 25 ms pause in finally.
                        if (((EMFDetail)item).EMF == 0)
                        {
                            continue;
                        }
                        else
                        {
                            // When the PIN object is not a DPtoMargin, the method returns at once
                            // and no holding in the list gets a transfer.
                            DPtoMargin emfwindow1 = ValidPin as DPtoMargin;
                            if (emfwindow1 == null)
                                return;
                            else
                            {
                                string UserName = Utils.GetString(((EMFDetail)item).ClientCode);
                                string EMFBranchNo = Utils.GetString(((EMFDetail)item).EMF);
                                string MaturityDate = Utils.GetString(((EMFDetail)item).StlDate);
                                // The message order is client code, EMF value, then settlement
                                // date.
                                user = new string[3] { UserName, EMFBranchNo, MaturityDate };
                                emfwindow1.UserID = BankAccount;
                                emfwindow1.Message = user;
                                // A new SaveOrVerify handler is added on each pass and none is
                                // removed, so later transfers on the same window call it once for
                                // each holding sent before.
                                emfwindow1.OnTransfer += new DPtoMargin.OnTransferHandler(SaveOrVerify);
                                if (ValidPin != null)
                                {
                                    ValidPin.Execute();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(52865), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                    }
                    finally
                    {
                        // The finally block pauses 25 ms after every holding, so a list of 40
                        // holdings adds about one second of blocking on the calling thread.
                        Thread.Sleep(25);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(88973), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
            }
        }

        private void TransferOrder(IExecute ValidPin, string BankAccount, List<EMFToDPDetail> EMFBranchDetails)
        {
            string[] user;
            try
            {
                foreach (EMFToDPDetail item in EMFBranchDetails)
                {
                    try
                    {
                        // When the PIN object is not a MargintoDP, the method returns at once and
                        // no holding in the list gets a transfer.
                        MargintoDP emfwindow = ValidPin as MargintoDP;
                        if (emfwindow == null)
                            return;
                        else
                        {
                            string UserName = Utils.GetString(((EMFToDPDetail)item).CltCode);
                            string EMFBranchNo = Utils.GetString(((EMFToDPDetail)item).EMF);
                            string MaturityDate = Utils.GetString(((EMFToDPDetail)item).Date);
                            user = new string[3] { UserName, EMFBranchNo, MaturityDate };
                            // The window is reused for every holding, so UserID and Message must
                            // be set before Execute reads them for this item.
                            emfwindow.UserID = BankAccount;
                            emfwindow.Message = user;
                            // A new SaveOrVerify handler is added on each pass and none is
                            // removed, so a window reused across N holdings raises SaveOrVerify N
                            // times when it next fires.
                            emfwindow.OnTransfer += new MargintoDP.OnTransferHandler(SaveOrVerify);
                            if (ValidPin != null)
                            {
                                ValidPin.Execute();
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(52865), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                    }
                    finally
                    {
                        Thread.Sleep(25);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(89046), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
            }
        }
        #endregion

        #region Events Dispatcher

        /// <summary>
        /// Resets the selection of every row and marks the matching straddle orders as selected
        /// </summary>
        private void CheckAll(GridControl grid)
        {
            bool IsAllChecked;
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                try
                {
                    // The isSelecting flag stays true for SelectItem and SetCellValue, so handlers
                    // can tell these are programmatic changes. It is reset after the try block, so
                    // an exception cannot leave it set.
                    isSelecting = true;
                    grid.SelectItem(i);
                    // Every visible row is selected and its flag column is cleared before the
                    // straddle check below.
                    grid.SetCellValue(i, Utils.GetSafeString(7963), false);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(58233), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                }
                isSelecting = false;

                // A null status also passes this test, but only rows whose status matches exactly
                // are changed below.
                if (grid.GetCellValue(i, Utils.GetSafeString(7894)) == null || Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7894))) == Utils.GetSafeString(218))
                {
                    IsAllChecked = Utils.IsStraddleOrder(Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(276))), Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7915))));

                    if (IsAllChecked == true)
                    {
                        if (Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(7894))) == Utils.GetSafeString(218))
                        {
                            try
                            {
                                // The isProcessing flag stays true for the unselect and the row
                                // edit, so handlers can ignore these changes. It is reset after
                                // the catch block.
                                isProcessing = true;
                                grid.UnselectItem(i);
                                string orderID = Utils.GetString(grid.GetCellValue(i, Utils.GetSafeString(8114)));
                                // The filter is built from the order ID between two fixed strings.
                                // Only the first matching row is flagged, and nothing happens when
                                // there is no match.
                                DataRow[] Rows = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select(string.Concat(Utils.GetSafeString(225), orderID, Utils.GetSafeString(273)));
                                if (Rows.Length > 0)
                                {
                                    // BeginEdit and EndEdit wrap the change, so bound views get
                                    // one update for the row.
                                    Rows[0].BeginEdit();

                                    Rows[0][Utils.GetSafeString(7963)] = true;

                                    Rows[0].EndEdit();
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseLog(Utils.GetSafeString(58288), ex.Message + Utils.GetSafeString(1664) + ex.StackTrace);
                            }
                            isProcessing = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds the order report to one grid, or split over three filtered grids when checked
        /// </summary>
        private void ShowOrderWise(bool copyTable)
        {
            if (chkOrderGroup.IsChecked == false)
            {
                // A copy detaches the grid from the shared table, so later changes to the report
                // table do not show until the grid is bound again.
                DataView dataView = new DataView(copyTable ? ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Copy() : ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport);
                grdPending.ItemsSource = dataView;
                SortDefaultColumn(grdPending);
            }
            else
            {
                // The three views share one table, copied or not, so an edit through one grid
                // shows in the others.
                DataTable orderTable = copyTable ? ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Copy() : ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport;
                DataView dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74299);
                grdPending.ItemsSource = dataView;
                dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74377);
                grdExecuted.ItemsSource = dataView;
                dataView = new DataView(orderTable);
                dataView.RowFilter = Utils.GetSafeString(74430);
                grdOthers.ItemsSource = dataView;

                // Only the first grid gets the default sort; the other two keep the order of their
                // views.
                SortDefaultColumn(grdPending);
            }

        }

        #endregion
    }
}
