/*
 * Turns a report context-menu choice into a configured command, runs it, and sends the command's
 * results back out through delegate fields. The main OpenMenu gets an IExecute from the option and
 * checks the grid state and market conditions that option needs. It then casts the command to its
 * concrete type, fills in rows, report details and callbacks into this control, and calls Execute
 * once after the switch. The callbacks it wires are the small private methods further down, and
 * each one forwards its arguments to a delegate only when that delegate is attached. Any exception
 * in the main OpenMenu is logged and not passed on to the caller.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindow.xaml
    /// </summary>
    public partial class FNOReportWindow : UserControl, IComponentConnector
    {

        /// <summary>
        /// Set at the start of a refresh from GetActionGCType, before UpdateDetails gets the chance
        /// to cancel the refresh, so it is assigned even when the refresh stops early.
        /// </summary>
        private TableView _DataGridView;

        /// <summary>
        /// Target of AddInMarketWatchPortFolioGreeks, which the portfolio greeks command calls with
        /// its items; nothing is sent when this is null.
        /// </summary>
        public Action<List<MarketWatchItem>> OnAddInPortFolioGreeksWatch;

        /// <summary>
        /// Raised during a refresh only for a master dealer user: with the admin user selected in
        /// CBAdminUserInfo when advance orders are enabled and SOS services are available, or with
        /// null when advance orders are disabled.
        /// </summary>
        public Action<ReportsName, AdminUserInfo> OnChangeReportHeader;

        /// <summary>
        /// Target of RaisePriceAlert, which the price alert command calls with the item it built
        /// from the chosen row.
        /// </summary>
        public Action<MarketWatchItem> OnPriceAlert;

        /// <summary>
        /// Target of RaiseMarketDepth, which the market depth command calls with the item it built
        /// from the chosen row.
        /// </summary>
        public Action<MarketWatchItem> OnMarketDepth;

        /// <summary>
        /// Each case follows the same pattern: guard checks that can return early, a cast of the
        /// command to the type that option needs, then setting its inputs and callbacks. A return
        /// skips Execute entirely, while a break falls through to the single Execute call after the
        /// switch.
        /// </summary>
        private void OpenMenu(ReportOptions Option)
        {
            try
            {
                DataRowView ORow = null;
                // The market type is read once here and reused by the timing checks, the
                // add-to-market-watch command, the limit statement data source and the windows
                // opened on refresh and history.
                string NFMarketType = GetNFMarketType();
                string Now = this.GetTradeDate();
                // The command object is created before the switch for every option, including
                // options such as ExcelView whose case never touches it. It is still executed
                // afterwards if it is not null.
                IExecute iExecute = Option.CreateExecute();
                switch (Option)
                {
                    case ReportOptions.ModifyOrder:
                    case ReportOptions.CancelOrder:
                        {
                            // A negative current index ends the command before any row is read.
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            // When UpdateDetails(true) returns true, the command is abandoned.
                            // Most order-related cases make this same check before anything else
                            // is built.
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            // Only cancel has to pass the market timing and exchange check here;
                            // modify goes on without it.
                            if (Option == ReportOptions.CancelOrder)
                            {
                                if (!this.CheckMarketTimingsAndExch(NFMarketType))
                                {
                                    return;
                                }
                            }
                            ORow = this.GetCurrentRow() as DataRowView;
                            // A missing row breaks instead of returning. The command is still
                            // executed, with CurrentRow, rptCommand and the callback left unset.
                            if (ORow == null)
                            {
                                break;
                            }
                            // If the option's command is not the modify/cancel type, the method
                            // returns, and Execute is never called.
                            RptNFModifyCancelOrder Obj1 = iExecute as RptNFModifyCancelOrder;
                            if (Obj1 == null)
                            {
                                return;
                            }
                            Obj1.rptCommand = Option;
                            // The order type follows the option: ModifyOrder gives
                            // OrderType.Modify and CancelOrder gives OrderType.Cancel.
                            Obj1.orderType = Option == ReportOptions.ModifyOrder ? OrderType.Modify : OrderType.Cancel;
                            Obj1.CurrentRow = ORow.Row;
                            // The command reports its outcome through OnModifyCancelOrder, as a
                            // tuple of a flag, a message and the order.
                            Obj1.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            break;
                        }
                    case ReportOptions.OrderDetails:
                        {
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            // Order details needs only a current row. There is no market timing
                            // check, because the command only reads the row.
                            ORow = (this.GetCurrentRow() as DataRowView);
                            if (ORow == null)
                            {
                                break;
                            }
                            RptNFOrderDetails Obj5 = iExecute as RptNFOrderDetails;
                            if (Obj5 == null)
                            {
                                return;
                            }
                            Obj5.CurrentRow = ORow.Row;
                            // The market type is fetched again here rather than taken from
                            // NFMarketType. It is passed as the report whose details are
                            // requested.
                            Obj5.Report = this.GetNFMarketType();
                            Obj5.OnGetOrderDetails = new Action<ReportsName, DataRow>(this.OnGetDetails);
                            break;
                        }
                    case ReportOptions.TradeDetails:
                        {
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            ORow = (this.GetCurrentRow() as DataRowView);
                            if (ORow == null)
                            {
                                break;
                            }
                            // Trade details goes on only if the row's TradeDate column, turned
                            // into a string, passes IsTradeDateValid. Otherwise nothing is
                            // executed.
                            if (!this.IsTradeDateValid(ORow[Constants.TradeDate].ToString()))
                            {
                                return;
                            }
                            RptNFTradeDetails Obj6 = iExecute as RptNFTradeDetails;
                            if (Obj6 == null)
                            {
                                return;
                            }
                            Obj6.CurrentRow = ORow.Row;
                            Obj6.Report = this.GetNFMarketType();
                            Obj6.OnGetTradeDetails = new Action<ReportsName, DataRow>(this.OnGetDetails);
                            break;
                        }
                    case ReportOptions.ModifyOR:
                    case ReportOptions.CloseOR:
                    case ReportOptions.BatchCloseOR:
                        {
                            // The OR options check the pending details, then the market timing,
                            // then that at least one row is selected. Any one of these that fails
                            // returns without executing.
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            if (!this.CheckMarketTimingsAndExch(NFMarketType))
                            {
                                return;
                            }
                            if (this.GetSelectedRowCount() <= 0)
                            {
                                return;
                            }
                            TurnOverVM Rvm5 = null;
                            // For close and batch close, the host object is read as a TurnOverVM.
                            // If it is some other type, Rvm5 stays null and the segment checks
                            // below are skipped.
                            if (Option == ReportOptions.CloseOR || Option == ReportOptions.BatchCloseOR)
                            {
                                Rvm5 = (this.xHostObject as TurnOverVM);
                                if (Rvm5 != null)
                                {
                                    string ExchSeg = Rvm5.ExchSeg;
                                    // A segment equal to Constants.C_Temp gets a warning box and
                                    // stops the close, before the access check is reached.
                                    if (ExchSeg != null && ExchSeg == Constants.C_Temp)
                                    {
                                        MsgBox.MessageBoxResult Result3 = MsgBox.Show(C_CloseORErrorMsg, C_CloseORErrorTitle, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Warning, MsgBox.SetButtonFocus.None);
                                        return;
                                    }
                                    // A segment that CommonFunctions.IsClosedOrderButtion rejects
                                    // gets an access-denied message instead.
                                    if (!CommonFunctions.IsClosedOrderButtion(Rvm5.ExchSeg))
                                    {
                                        MsgBox.MessageBoxResult Result4 = MsgBox.Show(C_AccessDeniedMsg, GsCommonlib.GetCMSSReport(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Warning, MsgBox.SetButtonFocus.None);
                                        return;
                                    }
                                }
                            }
                            else if (Option == ReportOptions.ModifyOR)
                            {
                                // Modify OR applies the same two segment checks to an NFOrderVM
                                // host, using its eSegment and its own error message.
                                NFOrderVM Rvm6 = this.xHostObject as NFOrderVM;
                                if (Rvm6 != null)
                                {
                                    string Segment = Rvm6.eSegment;
                                    if (Segment != null && Segment == Constants.C_Temp)
                                    {
                                        MsgBox.MessageBoxResult Result5 = MsgBox.Show(C_ModifyORErrorMsg, C_CloseORErrorTitle, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Warning, MsgBox.SetButtonFocus.None);
                                        return;
                                    }
                                    if (!CommonFunctions.IsClosedOrderButtion(Rvm6.eSegment))
                                    {
                                        MsgBox.MessageBoxResult Result6 = MsgBox.Show(C_AccessDeniedMsg, GsCommonlib.GetCMSSReport(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Warning, MsgBox.SetButtonFocus.None);
                                        return;
                                    }
                                }
                            }
                            GridControl DataGridView = null;
                            DataRow[] SelectedRows = null;
                            // Modify OR takes its rows from the order grid GCFNOOrderGS. Close and
                            // batch close take theirs from GCFNOGS.
                            if (Option == ReportOptions.ModifyOR)
                            {
                                DataGridView = this.GCFNOOrderGS;
                                if (DataGridView == null)
                                {
                                    return;
                                }
                                // Every visible row is collected, whatever the selection is. A row
                                // that is not a DataRowView makes the cast throw, and the outer
                                // catch logs it.
                                SelectedRows = new DataRow[DataGridView.VisibleRowCount];
                                for (int TIt = 0; TIt < DataGridView.VisibleRowCount; TIt++)
                                {
                                    SelectedRows[TIt] = ((DataRowView)DataGridView.GetRow(TIt)).Row;
                                }
                            }
                            else
                            {
                                DataGridView = this.GCFNOGS;
                                if (DataGridView == null)
                                {
                                    return;
                                }
                                // Only a batch close with at least one selected item uses just the
                                // selected records. For example, with 5 visible rows and 2
                                // selected, batch close sends 2 rows and close sends all 5.
                                if (Option == ReportOptions.BatchCloseOR && DataGridView.SelectedItems.Count > 0)
                                {
                                    List<DataRow> lstSelectedRecords = this.GetSelectRecords(DataGridView);
                                    // If GetSelectRecords returns null or an empty list,
                                    // SelectedRows stays null and is passed on that way.
                                    if (lstSelectedRecords != null && lstSelectedRecords.Count > 0)
                                    {
                                        SelectedRows = lstSelectedRecords.ToArray();
                                    }
                                }
                                else
                                {
                                    SelectedRows = new DataRow[DataGridView.VisibleRowCount];
                                    for (int k = 0; k < DataGridView.VisibleRowCount; k++)
                                    {
                                        SelectedRows[k] = ((DataRowView)DataGridView.GetRow(k)).Row;
                                    }
                                }
                            }
                            RptNFModifyCancelOrder Obj2 = iExecute as RptNFModifyCancelOrder;
                            if (Obj2 == null)
                            {
                                return;
                            }
                            if (Rvm5 != null)
                            {
                                Obj2.ExchangeStr = Rvm5.ExchSeg;
                            }
                            // isSelected records whether the grid used has any selection, even
                            // when every visible row was collected. In the example above it is
                            // true for both close and batch close.
                            if (DataGridView.SelectedItems.Count > 0)
                            {
                                Obj2.isSelected = true;
                            }
                            else
                            {
                                Obj2.isSelected = false;
                            }
                            Obj2.rptCommand = Option;
                            // The exchange string passed to the command is the one from
                            // GetExchangeSegment, and this assignment comes after any value taken
                            // from the turnover host.
                            Obj2.ExchangeStr = this.GetExchangeSegment();
                            Obj2.CurrentRows = SelectedRows;
                            Obj2.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            // Besides the single-order callback, the OR commands get
                            // OnSquareOffAllOrder for handing over the whole set of orders they
                            // build.
                            Obj2.OnProcessCancelSqOffAllOrder = new Action<List<IOrder>, OrderType, OrderInvoke>(this.OnSquareOffAllOrder);
                            break;
                        }
                    case ReportOptions.AddToMarketWatch:
                        {
                            // Add to market watch has no grid or market checks. It hands over the
                            // selected items, the options enabled for this report type, the report
                            // type and the market type.
                            AddtoMarketWatch AddToMarketWatchNf = iExecute as AddtoMarketWatch;
                            if (AddToMarketWatchNf == null)
                            {
                                return;
                            }
                            AddToMarketWatchNf.Items = this.GetSelectedMarketWatchItems();
                            AddToMarketWatchNf.EOptionsList = this.EnabledOptionListFromMarketWatch(this.ReportType);
                            AddToMarketWatchNf.Report = this.ReportType;
                            AddToMarketWatchNf.Time = NFMarketType;
                            AddToMarketWatchNf.OnAddToMarketWatch = new Action<Tuple<ReportsName, string, List<MarketWatchItem>>>(this.OnAddToMarketWatch);
                            break;
                        }
                    case ReportOptions.SaveReport:
                        {
                            // Saving checks the pending details first. The save callback is
                            // attached and the SAVE_REPORT user action is recorded before Execute
                            // runs the command.
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            SaveReport obj7 = iExecute as SaveReport;
                            if (obj7 == null)
                            {
                                return;
                            }
                            obj7.OnSaveReport = new Action(this.OnSaveReport);
                            this.OnUserAction(Constants.eUserAction.SAVE_REPORT);
                            break;
                        }
                    case ReportOptions.ExcelView:
                        // Excel view is handled directly by this control. The command created for
                        // the option is still executed afterwards if it exists.
                        this.ExcelView();
                        break;
                    case ReportOptions.PopUpOrder:
                    case ReportOptions.PopUpOrderBKT:
                        {
                            // For pop-up orders the pending details check comes before the index
                            // check, the reverse of the modify and cancel order.
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            // With exactly one selected item, that item's row is used. With no
                            // selection or several selected items, the focused row is used. For
                            // example, with 3 rows selected the focused row is sent.
                            if (this.GCFNOGS.SelectedItems.Count == 1)
                            {
                                ORow = (this.GCFNOGS.GetRow(this.GCFNOGS.GetSelectedRowHandles()[0]) as DataRowView);
                            }
                            else
                            {
                                ORow = (this.GCFNOGS.GetFocusedRow() as DataRowView);
                            }
                            if (ORow == null)
                            {
                                break;
                            }
                            RptNFModifyCancelOrder Obj3 = iExecute as RptNFModifyCancelOrder;
                            if (Obj3 == null)
                            {
                                return;
                            }
                            Obj3.rptCommand = Option;
                            Obj3.CurrentRow = ORow.Row;
                            Obj3.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            // The pop-up handler is added to the Del event with +=, while the
                            // other callbacks on this command are plain assignments.
                            Obj3.Del += new RptNFModifyCancelOrder.OnPopUpOrderHandler(this.OnPopUpOrderDetails);
                            // Only the bracket variant also gets the square-off-all callback,
                            // OnPopUpSquareOffAllOrderBKT.
                            if (Option == ReportOptions.PopUpOrderBKT)
                            {
                                Obj3.OnSqrOffAllBKT = new Action<string, List<IOrder>, OrderInvoke>(this.OnPopUpSquareOffAllOrderBKT);
                            }
                            break;
                        }
                    case ReportOptions.LimitStmt:
                        {
                            // The limit statement command chooses where its data comes from, based
                            // on the report's host object. If none of the branches below matches,
                            // reportFrom keeps whatever value the command already had.
                            LoadWindow Obj = iExecute as LoadWindow;
                            if (Obj == null)
                            {
                                return;
                            }
                            Obj.rptCommand = Option;
                            if (this.ReportType == ReportsName.MarginUtilization)
                            {
                                UlMarginVM Rvm = this.xHostObject as UlMarginVM;
                                if (Rvm != null)
                                {
                                    // OrderStatus is trimmed before the comparison, so a null
                                    // status throws and the outer catch logs it. A status of
                                    // C_Temp returns without executing.
                                    if (Rvm.OrderStatus.Trim() == Constants.C_Temp)
                                    {
                                        return;
                                    }
                                    // The SPEOD application always reads from the archive, before
                                    // the status is looked at. Otherwise NF or NFF gives real time
                                    // and BF or BS gives BSE real time.
                                    if (Constants.AppID == Constants.AppIDs.SPEOD)
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Archive;
                                    }
                                    else if (Rvm.OrderStatus.Equals(Constants.C_TempFO) || Rvm.OrderStatus.Equals(Constants.C_TempFO))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Archive;
                                    }
                                    else if (Rvm.OrderStatus.Equals(Exchange.NF.ToString()) || Rvm.OrderStatus.Equals(Exchange.NFF.ToString()))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Realtime;
                                    }
                                    else if (Rvm.OrderStatus.Equals(Exchange.BF.ToString()) || Rvm.OrderStatus.Equals(Exchange.BS.ToString()))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.RealtimeBSE;
                                    }
                                }
                            }
                            else if (this.ReportType == ReportsName.Portfolio)
                            {
                                // The portfolio report makes the same choice from the turnover
                                // host's exchange segment. The trimmed segment is compared with
                                // C_Temp, but the untrimmed segment is what the Equals checks
                                // below use.
                                TurnOverVM Rvm2 = this.xHostObject as TurnOverVM;
                                if (Rvm2 != null)
                                {
                                    if (Rvm2.ExchSeg.Trim() == Constants.C_Temp)
                                    {
                                        return;
                                    }
                                    if (Constants.AppID == Constants.AppIDs.SPEOD)
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Archive;
                                    }
                                    else if (Rvm2.ExchSeg.Equals(Constants.C_TempFO) || Rvm2.ExchSeg.Equals(Constants.C_TempFO))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Archive;
                                    }
                                    else if (Rvm2.ExchSeg.Equals(Exchange.NF.ToString()) || Rvm2.ExchSeg.Equals(Exchange.NFF.ToString()))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.Realtime;
                                    }
                                    else if (Rvm2.ExchSeg.Equals(Exchange.BF.ToString()) || Rvm2.ExchSeg.Equals(Exchange.BS.ToString()))
                                    {
                                        Obj.reportFrom = Constants.RptLmtStatememtFrom.RealtimeBSE;
                                    }
                                }
                            }
                            // The market type becomes the data source only for the master user
                            // with advance orders enabled. Every other user passes null.
                            Obj.SetDataSource((UserInfo.UserId == Constants.User.Master && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) ? NFMarketType : null);
                            // Both follow-up callbacks are the short OpenMenu overloads below,
                            // chosen by their signatures. They pass the limit window's requests on
                            // to the report window delegates.
                            Obj.OnLoadLimitWindow = new Action<ReportOptions, string>(this.OpenMenu);
                            Obj.OnLoadCurrLimitWindow = new Action<ReportOptions, string, Constants.RptLmtStatememtFrom>(this.OpenMenu);
                            AdvOrdUtil.InitilizeSelectedUserNameID(this);
                            break;
                        }
                    case ReportOptions.ReportHistory:
                        // The shared SQLite connection is replaced, using the client available
                        // limit report table, before the history window opens.
                        ReportOptionsMenu.GlobalSqliteCon = ReportOptionsMenu.GetSQLiteMSTorUSER(((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oClientavailLimit).dtClientavalLmtReport);
                        // The history window gets the market type and the report type's numeric
                        // enum value as a string.
                        CheckMarketAndOpenMenu(ReportsName.ReportHistoryWindow, new string[]
                        {
                            NFMarketType,
                            ((int)this.ReportType).ToString()
                        });
                        break;
                    case ReportOptions.RefreshReport:
                        {
                            this._DataGridView = this.GetActionGCType();
                            // When the pending details cancel a refresh while the terminal is
                            // locked, SystemTryLockAndOpen runs before the return. In every other
                            // case the return is the only effect.
                            if (this.UpdateDetails(true))
                            {
                                if (Constants.IsTerminalLocked)
                                {
                                    this.SystemTryLockAndOpen();
                                }
                                return;
                            }
                            // If IsPopupShown is true for this market type, a warning is shown and
                            // the refresh stops.
                            if (IsPopupShown(NFMarketType))
                            {
                                MsgBox.MessageBoxResult Result = MsgBox.Show(C_ColumnDisplayFeatureAvailMsg, C_ColumnDisplayFeatureAvailTitle, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Warning, MsgBox.SetButtonFocus.None);
                                return;
                            }
                            // A question box is shown when IsClearMarketWatch holds for this
                            // report type. A Yes or No answer returns before the layout change and
                            // the reload.
                            if (IsClearMarketWatch(this.ReportType))
                            {
                                MsgBox.MessageBoxResult Result2 = MsgBox.Show(C_ColumnDisplayPowerUserMsg, C_ColumnDisplayPowerUserTitle, MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Question, MsgBox.SetButtonFocus.None);
                                if (Result2 == MsgBox.MessageBoxResult.Yes || Result2 == MsgBox.MessageBoxResult.No)
                                {
                                    return;
                                }
                            }
                            // The layout change is handled before the header update and the query
                            // reload that follow.
                            this.OnGridLayoutChanged();
                            if (UserInfo.UserType == Constants.UserType.Dealer && UserInfo.UserId == Constants.User.Master && Constants.IsSOSServicesAvailable && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                            {
                                if (this.OnChangeReportHeader != null)
                                {
                                    this.OnChangeReportHeader(this.ReportType, this.CBAdminUserInfo.SelectedItem as AdminUserInfo);
                                }
                            }
                            else if (UserInfo.UserType == Constants.UserType.Dealer && UserInfo.UserId == Constants.User.Master && !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && this.OnChangeReportHeader != null)
                            {
                                this.OnChangeReportHeader(this.ReportType, null);
                            }
                            // Initialising the selected user name and ID has its own try, so a
                            // failure here is logged and the refresh still reloads the report.
                            try
                            {
                                AdvOrdUtil.InitilizeSelectedUserNameID(this);
                            }
                            catch (Exception Ex)
                            {
                                GeneralEvents.Reference.WriteExceptionLog("Error while initializing usernameid ", Ex.Message + Constants.C_LogSeparator + Ex.StackTrace);
                            }
                            try
                            {
                                this.ResetDateRange();
                                // The order report clears the view of the order grid. Every other
                                // report clears GCFNOGS's view and then calls BackupView.
                                if (this.ReportType == ReportsName.FOOrder)
                                {
                                    this.GCFNOOrderGS.View = null;
                                }
                                else
                                {
                                    this.GCFNOGS.View = null;
                                    this.BackupView();
                                }
                                // For users other than the intermediary, the two user report
                                // windows load and open the Portfolio report first, then go on to
                                // their own report.
                                if (UserInfo.UserId != Constants.User.Intermediary)
                                {
                                    if (this.ReportType == ReportsName.RptFOrdUserReportWindow || this.ReportType == ReportsName.RptFOrdUserReportBKTWindow)
                                    {
                                        ReportsUtil.SetFilters(GlobalResource.GetLoadwindow(), ReportsName.Portfolio);
                                        ReportsUtil.OnExecuteQuery(GlobalResource.GetLoadwindow(), ReportsName.Portfolio);
                                        // Separate NF windows are marked open only when the user
                                        // setting for separate report windows is on.
                                        if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                                        {
                                            SetNFWindowsStatus(true);
                                        }
                                        CheckMarketAndOpenMenu(ReportsName.Portfolio, new string[] { NFMarketType });
                                    }
                                }
                                // Filters are applied to the shared load window before the query
                                // is run, for this report type.
                                ReportsUtil.SetFilters(GlobalResource.GetLoadwindow(), this.ReportType);
                                ReportsUtil.OnExecuteQuery(GlobalResource.GetLoadwindow(), this.ReportType);
                                // Only the order and portfolio reports refresh previous prices
                                // from NF, tick data inclusion and tooltips after their query.
                                if (this.ReportType == ReportsName.FOOrder || this.ReportType == ReportsName.Portfolio)
                                {
                                    GetPreviousPriceFromNF(this.xHostObject, TimeSpan.Zero);
                                    this.SetIncludetickData();
                                    this.ChangeToolTip();
                                }
                                CheckMarketAndOpenMenu(this.ReportType, new string[] { NFMarketType });
                            }
                            catch (Exception Ex2)
                            {
                                // The log entry names the report type, so reload failures can be
                                // told apart by report. The port check below still runs after a
                                // logged failure.
                                GeneralEvents Reference = GeneralEvents.Reference;
                                string Msg = "Error In FNOReportWindow loadedevent when reportname ";
                                ReportsName @User = this.ReportType;
                                Reference.WriteExceptionLog(Msg + @User.ToString(), Ex2.Message + Constants.C_LogSeparator + Ex2.StackTrace);
                            }
                            // When the primary port is not connected, columns are frozen in the
                            // multi-pane layout and the FO order and portfolio reports are joined.
                            if (!ReportsUtility.OnPrimaryPortConnected())
                            {
                                FreezeColumnInNFMultiPane(this);
                                ReportsUtil.JoinFOOrderPorfolio();
                            }
                            break;
                        }
                    case ReportOptions.SquareOffAllBKT:
                        {
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            if (!this.CheckMarketTimingsAndExch(NFMarketType))
                            {
                                return;
                            }
                            // With no selected rows this case breaks rather than returns. Execute
                            // then runs on whatever iExecute is, without rptCommand or the
                            // callbacks set.
                            if (this.GetSelectedRowCount() <= 0)
                            {
                                break;
                            }
                            RptNFModifyCancelOrder Obj4 = iExecute as RptNFModifyCancelOrder;
                            if (Obj4 == null)
                            {
                                return;
                            }
                            Obj4.rptCommand = Option;
                            Obj4.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            // A bracket square-off-all uses OnSquareOffAllOrderBKT, the non-pop-up
                            // counterpart of the callback wired for PopUpOrderBKT.
                            Obj4.OnSqrOffAllBKT = new Action<string, List<IOrder>, OrderInvoke>(this.OnSquareOffAllOrderBKT);
                            break;
                        }
                    case ReportOptions.PortfolioGreeks:
                        {
                            // Portfolio greeks makes no grid or market checks. It only gets the
                            // callback that forwards its items to OnAddInPortFolioGreeksWatch.
                            NFPortfolioGreek nfPortfolioGreek = iExecute as NFPortfolioGreek;
                            if (nfPortfolioGreek == null)
                            {
                                return;
                            }
                            nfPortfolioGreek.OnAddInPortFolioGreeksWatch = new Action<List<MarketWatchItem>>(this.AddInMarketWatchPortFolioGreeks);
                            break;
                        }
                    case ReportOptions.ModifyBKTOrder:
                        {
                            // Modifying a bracket order checks the pending details, then the
                            // index, then the market timing. This order differs from
                            // SquareOffBKTOrder, which checks the index first.
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            if (!this.CheckMarketTimingsAndExch(NFMarketType))
                            {
                                return;
                            }
                            ORow = this.GetCurrentRow() as DataRowView;
                            if (ORow == null)
                            {
                                break;
                            }
                            RptNFModifyCancelOrder Obj8 = iExecute as RptNFModifyCancelOrder;
                            if (Obj8 == null)
                            {
                                return;
                            }
                            Obj8.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            Obj8.rptCommand = Option;
                            Obj8.CurrentRow = ORow.Row;
                            // The bracket modify command also gets the single square-off callback,
                            // OnSquareOffOrderBKT, beside the usual modify/cancel callback.
                            Obj8.OnSqrOffBKT = new Action<string, IOrder, OrderInvoke>(this.OnSquareOffOrderBKT);
                            break;
                        }
                    case ReportOptions.DefaultLayout:
                        {
                            DefaultLayout obj = iExecute as DefaultLayout;
                            if (obj == null)
                            {
                                return;
                            }
                            // As with saving, the callback is attached and the reset user action
                            // is recorded before the command runs.
                            obj.OnDefaultLayout = new Action(this.OnDefaultLayout);
                            this.OnUserAction(Constants.eUserAction.RESET_DEFAULT_LAYOUT);
                            break;
                        }
                    case ReportOptions.MarketDepth:
                        {
                            // Market depth skips the pending details and market timing checks,
                            // because it only reads the chosen row.
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            // On the portfolio report, a single selected row wins over the current
                            // row. Other reports, or any other selection count, use GetCurrentRow.
                            if (this.ReportType == ReportsName.Portfolio && this.GCFNOGS.SelectedItems.Count == 1)
                            {
                                ORow = (this.GCFNOGS.GetRow(this.GCFNOGS.GetSelectedRowHandles()[0]) as DataRowView);
                            }
                            else
                            {
                                ORow = (this.GetCurrentRow() as DataRowView);
                            }
                            if (ORow == null)
                            {
                                break;
                            }
                            MarketDepth Obj12 = iExecute as MarketDepth;
                            if (Obj12 == null)
                            {
                                return;
                            }
                            Obj12.CurrRow = ORow.Row;
                            Obj12.ReportType = this.ReportType;
                            // The command sends its MarketWatchItem back through RaiseMarketDepth,
                            // which passes it on to OnMarketDepth.
                            Obj12.OnMarketDepth = new Action<MarketWatchItem>(this.RaiseMarketDepth);
                            break;
                        }
                    case ReportOptions.PriceAlert:
                        {
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            // Price alerts choose their row with the same portfolio
                            // single-selection rule as market depth.
                            if (this.ReportType == ReportsName.Portfolio && this.GCFNOGS.SelectedItems.Count == 1)
                            {
                                ORow = (this.GCFNOGS.GetRow(this.GCFNOGS.GetSelectedRowHandles()[0]) as DataRowView);
                            }
                            else
                            {
                                ORow = (this.GetCurrentRow() as DataRowView);
                            }
                            if (ORow == null)
                            {
                                break;
                            }
                            AddPriceAlert Obj13 = iExecute as AddPriceAlert;
                            if (Obj13 == null)
                            {
                                return;
                            }
                            Obj13.CurrRow = ORow.Row;
                            Obj13.ReportType = this.ReportType;
                            // The alert item comes back through RaisePriceAlert, which passes it
                            // on to OnPriceAlert.
                            Obj13.OnPriceAlert = new Action<MarketWatchItem>(this.RaisePriceAlert);
                            break;
                        }
                    case ReportOptions.SquareOffBKTOrder:
                        {
                            // Squaring off one bracket order checks the index, then the pending
                            // details, then the market timing, before the current row is read.
                            if (this.CurrentIndex() < 0)
                            {
                                return;
                            }
                            if (this.UpdateDetails(true))
                            {
                                return;
                            }
                            if (!this.CheckMarketTimingsAndExch(NFMarketType))
                            {
                                return;
                            }
                            ORow = this.GetCurrentRow() as DataRowView;
                            if (ORow == null)
                            {
                                break;
                            }
                            RptNFModifyCancelOrder Obj9 = iExecute as RptNFModifyCancelOrder;
                            if (Obj9 == null)
                            {
                                return;
                            }
                            Obj9.rptCommand = Option;
                            Obj9.CurrentRow = ORow.Row;
                            Obj9.OnModifyCancelOrder = new Action<Tuple<bool, string, IOrder>>(this.OnModifyCancelOrder);
                            Obj9.OnSqrOffBKT = new Action<string, IOrder, OrderInvoke>(this.OnSquareOffOrderBKT);
                            break;
                        }
                    default:
                        // Options without a case still reach the Execute call below with the
                        // command as it was created.
                        break;
                }
                // Execute runs once, and only for a non-null command. Every case that returned
                // early has already skipped it.
                if (iExecute != null)
                {
                    iExecute.Execute();
                }
            }
            catch (Exception Ex)
            {
                // Any exception from the checks, the casts or Execute ends up here and is only
                // logged, so the caller never sees a failure.
                GeneralEvents.Reference.WriteExceptionLog("Error in FNOReportWindow OpenMenu ", Ex.Message + Constants.C_LogSeparator + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Hands the limit window's follow-up request on to OnLoadReportWindow.
        /// </summary>
        private void OpenMenu(ReportOptions Option, string CustId)
        {
            // Nothing happens when no report window handler is attached.
            if (this._OnLoadReportWindow != null)
            {
                this._OnLoadReportWindow(Option, CustId);
            }
        }

        /// <summary>
        /// Hands the limit window's follow-up request, with the statement's source, on to
        /// OnLoadCurrReportWindow.
        /// </summary>
        private void OpenMenu(ReportOptions Option, string CustId, Constants.RptLmtStatememtFrom From)
        {
            // This overload is chosen over the two-argument one when the limit window also gives
            // the statement's source.
            if (this._OnLoadCurrReportWindow != null)
            {
                this._OnLoadCurrReportWindow(Option, CustId, From);
            }
        }

        /// <summary>
        /// Hands the row the order or trade details command was given on to OnDetailsReport.
        /// </summary>
        private void OnGetDetails(ReportsName Report, DataRow Row)
        {
            if (this.OnDetailsReport != null)
            {
                this.OnDetailsReport(Report, Row);
            }
        }

        /// <summary>
        /// Hands the report, segment and items the add-to-market-watch command gives on to
        /// OnAddInMarketWatch.
        /// </summary>
        private void OnAddToMarketWatch(Tuple<ReportsName, string, List<MarketWatchItem>> Items)
        {
            if (this.OnAddInMarketWatch != null)
            {
                // The tuple is unpacked into report, string and item list, in that order.
                this.OnAddInMarketWatch(Items.Item1, Items.Item2, Items.Item3);
            }
        }

        /// <summary>
        /// Hands the orders of a cancel or square-off-all on to OnProcessAllOrder.
        /// </summary>
        private void OnSquareOffAllOrder(List<IOrder> Orders, OrderType Type, OrderInvoke Invoke)
        {
            if (this.OnProcessAllOrder != null)
            {
                // The orders, their order type and the invoke source are passed on unchanged.
                this.OnProcessAllOrder(Orders, Type, Invoke);
            }
        }

        /// <summary>
        /// Hands the order the pop-up command built on to OnPopUpOrder.
        /// </summary>
        private void OnPopUpOrderDetails(IOrder Order, OrderInvoke Invoke)
        {
            if (this.OnPopUpOrder != null)
            {
                // Unlike the other callbacks, this one is attached to the command's Del event
                // rather than assigned.
                this.OnPopUpOrder(Order, Invoke);
            }
        }

        /// <summary>
        /// Hands the item the market depth command built from the row on to OnMarketDepth.
        /// </summary>
        private void RaiseMarketDepth(MarketWatchItem item)
        {
            if (this.OnMarketDepth != null)
            {
                // Nothing is raised when no market depth listener is attached.
                this.OnMarketDepth(item);
            }
        }

        /// <summary>
        /// Hands the item the price alert command built from the row on to OnPriceAlert.
        /// </summary>
        private void RaisePriceAlert(MarketWatchItem item)
        {
            if (this.OnPriceAlert != null)
            {
                // Nothing is raised when no price alert listener is attached.
                this.OnPriceAlert(item);
            }
        }

        /// <summary>
        /// Hands the items the portfolio greeks command gives on to OnAddInPortFolioGreeksWatch.
        /// </summary>
        private void AddInMarketWatchPortFolioGreeks(List<MarketWatchItem> items)
        {
            if (this.OnAddInPortFolioGreeksWatch != null)
            {
                // The list is passed on as it is, to the public delegate of the same name.
                this.OnAddInPortFolioGreeksWatch(items);
            }
        }
    }
}
