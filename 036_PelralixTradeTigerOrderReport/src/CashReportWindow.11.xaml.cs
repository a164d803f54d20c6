using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Returns true only when the connection check passes. A non-empty heartbeat message that
        /// differs from the unique flag means no connection. The flag itself means the
        /// report-service heartbeat messages must also be empty. Any exception is logged and yields
        /// false, so the action is blocked.
        /// </summary>
        private bool ValidateInternetConnection()
        {
            try
            {
                // An empty or null result is treated as connected, and the method returns true
                // without looking at the report-service messages.
                string msgInternet = NCConnection.Instance.IsHeartBeat(objGeneralVM as NCOrderVM);
                if (!string.IsNullOrEmpty(msgInternet))
                {
                    if (msgInternet != Constants.UniqueFlagToCheckInternetStatus)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoInternetMsg, Constants.appName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                        return false;
                    }
                    else
                    {
                        // Both constants are checked in order, and the first non-empty one shows
                        // the no-internet box and stops. Only when both are empty does the method
                        // return true.
                        string[] reportServicesMandatoryResults = new string[] {Constants.BOHeartBeatMsg, Constants.ServerHeartBeatMsg};
                        foreach (string msgReportServices in reportServicesMandatoryResults)
                        {
                            if (!string.IsNullOrEmpty(msgReportServices))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(Constants.NoInternetMsg, Constants.appName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                return false;
                            }
                        }
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, this, e.ToString());
            }
            return false;
        }


        /// <summary>
        /// Maps a tab name to a report type. An unknown or null name falls back to CashOrderReport
        /// rather than throwing, so a mistyped tab constant silently shows as the cash order
        /// report.
        /// </summary>
        internal static ReportsName GetReportType(string reportType)
        {
            switch (reportType)
            {
                case Constants.strMultipleReportTab: return ReportsName.CashOrderReport;
                case Constants.strNetpositionTab: return ReportsName.NetPositionReport;

                case Constants.strDPHoldingTab: return ReportsName.DPHoldingReport;

                case Constants.strTradeTab: return ReportsName.TradeReport;
            }
            return ReportsName.CashOrderReport;
        }
        /// <summary>
        /// With selection true, this raises Limit and logs CashOrderLimit. With selection false, it
        /// raises BasketFile and logs BasketOrderLimit. The event is raised before the user action
        /// is recorded.
        /// </summary>
        private void StatusBeforeExecCommand(bool selection = true)
        {
            try
            {
                OnLimitMouseUp?.Invoke(selection ? ReportsName.Limit : ReportsName.BasketFile, null);
                OnUserActionPerformed(selection ? Constants.eUserAction.CashOrderLimit : Constants.eUserAction.BasketOrderLimit);
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.StatusBeforeExecCommand]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        private void SetDynamicRepSettings(string reportOption)
        {
        }

        /// <summary>
        /// Single-row variant. It does nothing unless the header is a Sell. The row is copied into
        /// UpdateItemData as a dictionary, and both the pop-up and error callbacks route to
        /// OnErrorPopUpWindow.
        /// </summary>
        private void AttachContactPerson(DataRowView drv,IExecute selectedHeader,ProductType prdType,ReportOptions rptOption)
        {
            try
            {
                var selectedViewReg = selectedHeader as Sell;

                if ( selectedViewReg == null )
                    return;
                selectedViewReg.RptOptions = rptOption;
                selectedViewReg.oReportName = prdType;
                selectedViewReg.UpdateItemData = drv.ToDictionary();

                selectedViewReg.OnPopUpOrder = OnErrorPopUpWindow;
                selectedViewReg.OnErrorOrder =OnErrorPopUpWindow;
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.AttachContactPerson]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// Bulk variant. It converts the single-order option into its bulk form before handing the
        /// rows to the Sell header. Any option other than the two "All" options is treated as a
        /// plain modify or cancel.
        /// </summary>
        private void AttachContactPerson(List<DataRow> drv,IExecute selectedHeader,ProductType prdType,ReportOptions rptOption)
        {
            try
            {
                var selectedViewReg = selectedHeader as Sell;

                if ( selectedViewReg == null )
                    return;
                switch ( rptOption )
                {
                    case ReportOptions.ModifyAllOrder:
                    case ReportOptions.CancelAllOrder:
                        // ModifyAllOrder becomes BulkModifyAll, and CancelAllOrder becomes
                        // BulkCancelAll.
                        selectedViewReg.RptOptions = rptOption == ReportOptions.ModifyAllOrder ? ReportOptions.BulkModifyAll : ReportOptions.BulkCancelAll;
                        break;
                    case ReportOptions.ModifyOrder:
                    case ReportOptions.CancelOrder:
                    default:
                        // Because of the default branch, every unlisted option that is not
                        // ModifyOrder maps to BulkCancel, not BulkModify.
                        selectedViewReg.RptOptions = rptOption == ReportOptions.ModifyOrder ? ReportOptions.BulkModify : ReportOptions.BulkCancel;
                        break;
                }

                selectedViewReg.oReportName = prdType;
                selectedViewReg.UpdateBulkData = drv;

                // Successful bulk items go through OnPopUpWindow, which opens the order pop-up.
                // Errors go through OnErrorPopUpWindow.
                selectedViewReg.AddToBulkOrder = OnPopUpWindow;
                selectedViewReg.OnErrorOrder = OnErrorPopUpWindow;
            }
            catch (Exception ex)
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.AttachContactPerson]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        /// <summary>
        /// Finds the first child row for the given number whose status is still open: New,
        /// Received, Sent or ExchangeSuccess. It returns null when none is found, when the lookup
        /// throws, or when a TradeConfirmed row is met first.
        /// </summary>
        private static DataRow FetchActiveRow(string nBuyorderno)
        {
            DataRow drrow = null;
            try
            {
                // Single quotes are doubled so the value stays a literal inside the
                // DataTable.Select filter. For example, O'1 becomes 'O''1'. A null number is
                // treated as an empty string.
                foreach (DataRow drow in ((Pelralix.TradeTiger.ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtReportChild.Select(Constants.eQty+ " = '" + (nBuyorderno ?? string.Empty).Replace("'", "''") + "'"))
                {
                    var iStatus = Constants.GetOrderStatusCode(drow[Constants.orderCurrentStatus].ToString());
                    // Scanning stops at the first TradeConfirmed row. Open rows that come after it
                    // in Select order are never returned.
                    if ( iStatus == OrderCurrentStatus.TradeConfirmed )
                        break;
                    if ( iStatus == OrderCurrentStatus.New
                            || iStatus == OrderCurrentStatus.Received
                            || iStatus == OrderCurrentStatus.Sent
                            || iStatus == OrderCurrentStatus.ExchangeSuccess
                       )
                    {
                        drrow = drow;
                        break;
                    }
                }
            }
            catch ( Exception e )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CreateReport.FormatOrderDataForReport]", e.GetType() + Constants.exMessage + e.Message);
            }
            return drrow;
        }
        /// <summary>
        /// Puts the filters for the current report type back to their defaults and clears the grid
        /// sources, so stale rows are not shown under reset filters.
        /// </summary>
        public void ResetFilterList()
        {
            try
            {
                switch (GetReportType(this))
                {
                    case ReportsName.SingleOrderCash:

                        var concVM = objGeneralVM as NCOrderVM;
                        if ( concVM != null )
                        {
                            concVM.ExchStrValue = Constants.ALL;
                            concVM.ProductTypeValue = Constants.ALL;
                            concVM.ScripStrValue = Constants.ALL;
                            concVM.OrderQtyValue = Constants.ALL;

                            // The client code is restored only when a helper exists, its branch
                            // code is valid, and a branch is selected. Otherwise the current
                            // client code is kept.
                            if ( concVM.ClientHelper != null )
                                if ( concVM.ClientHelper.IsValidBranchCode )
                                    if ( concVM.ClientHelper.selectedBranchCode != null )
                                        concVM.ClientCode = concVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        grdPending.ItemsSource = null;


                        // The secondary grids are cleared only when oe is checked, which matches
                        // ReArrangeColumn, where they are only touched in that state.
                        var isAllHideShowOrderSelected = chkOrderGroup.IsChecked;
                        if ( isAllHideShowOrderSelected.GetValueOrDefault() )
                        {
                            grdExecuted.ItemsSource = null;
                            grdOthers.ItemsSource = null;
                        }
                        break;
                    case ReportsName.NetPosition:

                        var npVM = objGeneralVM as NetPositionVM;
                        if ( npVM != null )
                        {
                            // Index 0 of each list is used as the default entry, so these lists
                            // must be non-empty. An empty list throws and is logged, and the grid
                            // is then left uncleared.
                            npVM.AllBuySell = npVM.lstBuySell[0];
                            npVM.ProductType = npVM.lstProductType[0];
                            if ( npVM.ClientHelper != null )
                                if ( npVM.ClientHelper.IsValidBranchCode )
                                    npVM.ClientCode = npVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        gridOtherReports.ItemsSource = null;
                        break;
                    case ReportsName.DPHoldings:

                        var dpVM = objGeneralVM as DPSRVM;
                        if ( dpVM != null )
                        {
                            dpVM.AllExch = dpVM.lstExch[0];

                            if ( dpVM.ClientHelper != null )
                                if ( dpVM.ClientHelper.IsValidBranchCode )
                                    if ( dpVM.ClientHelper.selectedBranchCode != null )
                                        dpVM.ClientCode = dpVM.ClientHelper.selectedBranchCode as SortScrip;
                        }

                        gridOtherReports.ItemsSource = null;

                        break;
                    default:
                        gridOtherReports.ItemsSource = null;
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ResetFilterList]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }

        private void ProcessAllOrder(List<IOrder> lstIorders, OrderType orderType, OrderInvoke invokeSource)
        {
            OnProcessAllOrder?.Invoke(lstIorders, orderType, invokeSource);
        }
        /// <summary>
        /// Item1 true means the call failed. The message is shown and focus goes back to the grid
        /// row. Otherwise the order is passed on for modify or cancel with no invoke source.
        /// </summary>
        private void OnErrorPopUpWindow(Tuple<bool, string, IOrder> tuple)
        {
            bool isExceptionerror = tuple.Item1;
            string strMsg = tuple.Item2;
            IOrder iOrder = tuple.Item3;
            if ( isExceptionerror )
            {
               CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(strMsg, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                SetFocusedOrderAfterPopingPopUp();
            }
            else
            {
                OnModifyCancelOrder?.Invoke(iOrder, OrderInvoke.None);
            }
        }
        /// <summary>
        /// After a message box, focus is restored to every grid that currently has a Grid bound.
        /// The single cash report has three such grids, and the other reports share one.
        /// </summary>
        private void SetFocusedOrderAfterPopingPopUp()
        {
            try
            {
                if ( GetReportType(this) == ReportsName.SingleOrderCash )
                {
                    if ( gvPending.Grid != null )
                        gvPending.SetFocusedRow();
                    if ( gvExecuted.Grid != null )
                        gvExecuted.SetFocusedRow();
                    if ( gvOthers.Grid != null )
                        gvOthers.SetFocusedRow();
                }
                else
                    if ( gvOtherReports.Grid != null )
                        gvOtherReports.SetFocusedRow();
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.SetFocusedOrderAfterPopingPopUp]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        public void SetFocusedOrderGrid()
        {
            try
            {
                gvPending.SetFocusedRow();
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.SetFocusedOrderGrid]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// Same split as OnErrorPopUpWindow, but a success opens the order pop-up. CD orders open
        /// as Currency, and every other product opens as CD_OrderSM.
        /// </summary>
        private void OnPopUpWindow(Tuple<bool, string, IOrder> tuple)
        {
            try
            {
                bool isExceptionerror = tuple.Item1;
                string strMsg = tuple.Item2;
                IOrder iOrder = tuple.Item3;
                if ( isExceptionerror )
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(strMsg, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    SetFocusedOrderAfterPopingPopUp();
                }
                else
                {
                    OnPopUpOrder?.Invoke(iOrder, iOrder.nProdCode == ProductType.CD ? OrderInvoke.Currency : OrderInvoke.CD_OrderSM);
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.OnPopUpWindow]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        private void OpenPriceAlert(MarketWatchItem pDetails)
        {
            OnPriceAlert?.Invoke(pDetails);
        }
        /// <summary>
        /// Returns true only for a Yes-like answer. Both No and Cancel count as declining.
        /// </summary>
        private bool CancelAlertBox(string message, string title)
        {
            CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(message, title, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            if ( popUpResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || popUpResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel )
                return false;
            return true;
        }
        private void OpenDetailedReport(ReportsName mReportType, DataRow dr)
        {
            try
            {
                if ( OnDetailsReport != null )
                {
                    OnDetailsReport(mReportType, dr);
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.OpenDetailedReport]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// For ChildOrders, a true or null check state hides the children. The flag nj is raised
        /// around the cell write, and the row is collapsed. A false state shows the children only
        /// when Norent is "1". The flag nk is raised, DynamicRep is set true, and the row is
        /// expanded. Otherwise an open row is collapsed. The flags are always cleared in finally,
        /// even on failure.
        /// </summary>
        private void CheckBoxCheckedChange(ReportOptions rptOption, bool? isChecked, TableView tview)
        {
            try
            {
                GridControl gc = (GridControl) tview.DataControl;
                switch ( rptOption )
                {
                    case ReportOptions.ChildOrders:
                        if ( isChecked != false )
                        {
                            try
                            {
                                nj = true;
                                gc.SetCellValue(tview.FocusedRowHandle, "DynamicRep", false);
                                if ( gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                    gc.CollapseMasterRow(tview.FocusedRowHandle, null);
                            }
                            catch ( Exception ex )
                            {
                                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
                            }
                            finally
                            {
                                nj = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // GetCellValue on an empty focused row returns null, so ToString
                                // throws. The inner catch logs it and nk stays false.
                                if ( gc.GetCellValue(tview.FocusedRowHandle, "Norent").ToString() == "1" )
                                {
                                    nk = true;
                                    gc.SetCellValue(tview.FocusedRowHandle, "DynamicRep", true);
                                    if ( !gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                        gc.ExpandMasterRow(tview.FocusedRowHandle, null);
                                }
                                else if ( gc.IsMasterRowExpanded(tview.FocusedRowHandle, null) )
                                {
                                    gc.CollapseMasterRow(tview.FocusedRowHandle, null);
                                }
                            }
                            catch ( Exception ex )
                            {
                                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
                            }
                            finally
                            {
                                nk = false;
                            }
                        }

                        break;

                    case ReportOptions.BulkOrderModification:
                    case ReportOptions.BulkOrderCancellation:
                        // A null check state turns bulk selection off.
                        EnableBulkSelection(isChecked.GetValueOrDefault());
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.CheckBoxCheckedChange]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// Bulk modification is refused while sd still has an items source. The user is told to
        /// clear the reverse and select-all choices first.
        /// </summary>
        private bool ValidateOrder()
        {
            if ( grdPending.ItemsSource != null )
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show("Please Unselect ALL of REVERSE & SELECT ALL ONLY for SQ.OFF in BULK Order Modification", Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Only the single cash, net position and DP holdings reports reset the timer and
        /// outstanding count. The cash order view-model clear is queued on the dispatcher rather
        /// than run inline.
        /// </summary>
        public void ClearReports()
        {
            try
            {
                if ( GetReportType(this) == ReportsName.SingleOrderCash || GetReportType(this) == ReportsName.NetPosition || GetReportType(this) == ReportsName.DPHoldings )
                {
                    objGeneralVM.TimerTemp = TimeSpan.Zero;
                    objGeneralVM.OutstandingOrd = 0;
                    if ( GetReportType(this) == ReportsName.SingleOrderCash )
                    {
                        var concVm = objGeneralVM as NCOrderVM;
                        // If mk is not an NCOrderVM, concVm is null, and the queued action throws
                        // later on the dispatcher, outside this try block.
                        Dispatcher.BeginInvoke(new Action(() => concVm.ClearReport()));
                    }
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ClearReports]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// The three report types listed all call the same method. Every other type does nothing.
        /// </summary>
        public void UpdateMsgConfirmation()
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.DPHoldings:
                        UpdateConfirmationMessage();
                        break;
                    case ReportsName.NetPosition:
                        UpdateConfirmationMessage();
                        break;
                    case ReportsName.SingleOrderCash:
                        UpdateConfirmationMessage();
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.UpdateMsgConfirmation]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// Pins the action columns to the left and blocks sorting on them. Columns missing from a
        /// grid are skipped.
        /// </summary>
        private void DisableSort(GridControl grid)
        {
            try
            {
                if ( grid.Columns["Open"] != null )
                {
                    grid.Columns["Open"].Fixed = FixedStyle.Left;
                    grid.Columns["Open"].AllowSorting = DefaultBoolean.False;
                }
                if ( grid.Columns["ReverseOrder"] != null )
                {
                    grid.Columns["ReverseOrder"].Fixed = FixedStyle.Left;
                    grid.Columns["ReverseOrder"].AllowSorting = DefaultBoolean.False;
                }
                if ( grid.Columns["WaitvsOrderPlaced"] != null )
                {
                    grid.Columns["WaitvsOrderPlaced"].Fixed = FixedStyle.Left;
                    grid.Columns["WaitvsOrderPlaced"].AllowSorting = DefaultBoolean.False;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.DisableSort]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        private void ReArrangeColumn()
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.SingleOrderCash:
                        DisableSort(grdPending);
                        var isAllHideShowOrderSelected = chkOrderGroup.IsChecked;
                        if ( isAllHideShowOrderSelected.GetValueOrDefault() )
                        {
                            DisableSort(grdExecuted);
                            DisableSort(grdOthers);
                        }
                        break;
                    case ReportsName.NetPosition:
                        if ( gridOtherReports.Columns["Open"] != null )
                        {
                            gridOtherReports.Columns["Open"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["Open"].AllowSorting = DefaultBoolean.False;
                        }
                        if ( gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"] != null )
                        {
                            gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["RsDeliveryAlertSqOffDetail"].AllowSorting = DefaultBoolean.False;
                        }
                        break;
                    case ReportsName.DPHoldings:
                    case ReportsName.MultipleOrderCash:
                    case ReportsName.CFSingleOrder:

                        if ( gridOtherReports.Columns["Open"] != null )
                        {
                            gridOtherReports.Columns["Open"].Fixed = FixedStyle.Left;
                            gridOtherReports.Columns["Open"].AllowSorting = DefaultBoolean.False;
                        }
                        if ( gridOtherReports.Columns["ReverseOrder"] != null )
                        {
                            gridOtherReports.Columns["ReverseOrder"].Fixed = FixedStyle.Left;
                            // The reverse order column is also fixed at 120 units wide for these
                            // report types.
                            gridOtherReports.Columns["ReverseOrder"].Width = new GridColumnWidth(120);
                            gridOtherReports.Columns["ReverseOrder"].AllowSorting = DefaultBoolean.False;
                        }
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.ReArrangeColumn]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
        /// <summary>
        /// Applies a market-watch selection as the report filter and runs the search. For the
        /// single cash report, dynamic reporting is switched on first if the global setting is off.
        /// A null scrip code means all scrips. Other report types ignore the call.
        /// </summary>
        public void DisplayReportFromMktwatchMenu(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                switch ( GetReportType(this) )
                {
                    case ReportsName.SingleOrderCash:
                        if ( !Global.UserSettings.GetInstance().DynamicRep )
                            this._CheckDynamicRepOnViewStateChanged(ReportOptions.DynamicReport);
                        var concVM = objGeneralVM as NCOrderVM;
                        if ( concVM != null )
                        {
                            concVM.ExchStrValue = orderInfo.ExchangeCode;
                            concVM.ScripStrValue = Constants.eScripName;
                            if ( orderInfo.ScripCode != null )
                            {
                                concVM.InstrumentTypeValue = orderInfo.ScripCode;
                                concVM.ScripCodeStr = orderInfo.ScripCode;
                            }
                            else
                                concVM.ScripCodeStr = Constants.ALL;
                            ShowDetailsAfterSearch();
                        }
                        break;
                    case ReportsName.NetPosition:
                        var npVM = objGeneralVM as NetPositionVM;
                        if ( npVM != null )
                        {
                            if ( orderInfo.ScripCode != null )
                            {
                                npVM.InstrumentTypeValue = orderInfo.ScripCode;
                                npVM.AllScrip = orderInfo.ScripCode;
                            }
                            else
                                npVM.AllScrip = Constants.ALL;
                            ShowDetailsAfterSearch();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.DisplayReportFromMktwatchMenu]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
    }
}
