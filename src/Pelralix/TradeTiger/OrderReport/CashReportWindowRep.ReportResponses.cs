/*
 * Handles the menu commands of a cash report view and takes in report responses that may arrive on
 * any thread. The layout menu items save or delete a grid layout XML file whose name comes from
 * hk's text. The order menu items send modify, cancel and queue commands either to the new order
 * control path or to the ModifyOrder path, depending on Constants.IsNewOrderControl. Most actions
 * are logged through ReportSettings. Each response method first re-runs itself synchronously on
 * the dispatcher of gridControl or jv and then returns, so its work runs on that UI thread.
 * Obligation, share obligation, DP and SR responses append items, bind a collection and refresh
 * the grid. Order detail and trade responses rebuild a DataTable and set visibility flags on
 * matching rows of the shared dtOrderReport table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        #region Button Click
        /// <summary>
        /// Saves the grid layout to PATH_CONFIG + REPORT_LAYOUT_FOLDER + BACKSLASH +
        /// SETTINGS_FILE_REPORTS + hk's text + XML_EXTENSION. For example, text "Cash" gives a file
        /// of the form ...SETTINGS_FILE_REPORTS + "Cash" + XML_EXTENSION inside the layout folder.
        /// Any exception is shown as a tooltip with its stack trace and is not rethrown.
        /// </summary>
        private void mnuSaveLayout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                string sLayoutName = Constants.SETTINGS_FILE_REPORTS + hk.Text.ToString() + Constants.XML_EXTENSION;
                DirectoryInfo mydir = new DirectoryInfo(Constants.PATH_CONFIG + Constants.REPORT_LAYOUT_FOLDER);
                // The layout folder must exist before SaveLayoutToXml can write the file, so it is
                // created on first save.
                if (!mydir.Exists)
                {
                   
                    mydir.Create();
                }
                // This path must match, part for part, the one that mnuRemoveLayout_ItemClick
                // deletes and the one ObligatiReportResponse passes to ReportSettings; otherwise a
                // saved layout would not be found or removed.
                StringBuilder _stringbuilder = new StringBuilder(Constants.PATH_CONFIG).Append(Constants.REPORT_LAYOUT_FOLDER).Append(Constants.BACKSLASH).Append(sLayoutName);
                gridControl.SaveLayoutToXml(_stringbuilder.ToString());

                // The action is logged only after the file has been written, so a failed save
                // skips the log and goes to the catch.
                ReportSettings(Constants.eUserAction.ReportLayoutSave);
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_LAYOUT_SAVE_ERROR + Constants.STRING_SPACE + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Deletes the layout file for hk's current text, using the same path rule as
        /// mnuSaveLayout_ItemClick. If the folder or the file is missing, nothing happens and no
        /// action is logged.
        /// </summary>
        private void mnuRemoveLayout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                string sLayoutName = Constants.SETTINGS_FILE_REPORTS + hk.Text.ToString() + Constants.XML_EXTENSION;
                DirectoryInfo mydir = new DirectoryInfo(Constants.PATH_CONFIG + Constants.REPORT_LAYOUT_FOLDER);
                if (mydir.Exists)
                {
                    // Delete File
                    if (File.Exists(Constants.PATH_CONFIG + Constants.REPORT_LAYOUT_FOLDER + Constants.BACKSLASH + sLayoutName))
                    {
                        // Resetting the attributes to Normal first matters because File.Delete
                        // throws on a read-only file.
                        File.SetAttributes(Constants.PATH_CONFIG + Constants.REPORT_LAYOUT_FOLDER + Constants.BACKSLASH + sLayoutName, FileAttributes.Normal);
                        File.Delete(Constants.PATH_CONFIG + Constants.REPORT_LAYOUT_FOLDER + Constants.BACKSLASH + sLayoutName);

                        // The removal is logged only when a file was actually deleted.
                        ReportSettings(Constants.eUserAction.ReportLayoutRemove);
                    }
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_LAYOUT_DELETE_ERROR + Constants.STRING_SPACE + ex.StackTrace);
            }
        }

        /// <summary>
        /// Logs the action and then runs the same fetch as the Get button, passing null for both
        /// the sender and the event arguments.
        /// </summary>
        private void mnugetlatest_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ReportSettings(Constants.eUserAction.ReportGetLatest);
            btnGet_Click(null, null);
        }

        /// <summary>
        /// The menu item's label (ji's content) picks the command by comparing it with constant
        /// strings, so changing a label constant changes which case runs. An unmatched label does
        /// nothing. Exceptions are shown in full through ex.ToString() via string concatenation.
        /// </summary>
        private void mnuModify_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                switch (ji.Content.ToString())
                {
                    case Constants.REPORT_MENU_MODIFY:
                        // In the new order control path this case passes a Global.OrderType value,
                        // while Place Order and Cancel Replace below pass Global.OrderInvoke
                        // values.
                        if (Constants.IsNewOrderControl)
                        {
                            ModifyOrderNewOrderControl(Pelralix.TradeTiger.Global.OrderType.Modify);
                        }
                        else
                        {
                            OrderInfo oOrderInfo = ModifyOrder(Constants.OrderType.Modify, Constants.REPORT_MENU_MODIFY, gvCash.Grid, false);
                        }  
                        break;

                    case Constants.REPORT_MENU_PLACE_ORDER:
                        {
                            if (Constants.IsNewOrderControl)
                            {
                                ModifyOrderNewOrderControl(Pelralix.TradeTiger.Global.OrderInvoke.PlaceOrder);
                            }
                            else
                            {
                                // On the ModifyOrder path, Place Order and Cancel Replace also
                                // pass REPORT_MENU_MODIFY as the second argument; only the first
                                // argument tells them apart.
                                OrderInfo oOrderInfo = ModifyOrder(Constants.OrderType.PlaceOrder, Constants.REPORT_MENU_MODIFY, gvCash.Grid, false);
                            }
                            break;
                        }

                    case Constants.REPORT_MENU_ORDER_CANCEL_REPLACE:
                        {
                            if (Constants.IsNewOrderControl)
                            {
                                ModifyOrderNewOrderControl(Pelralix.TradeTiger.Global.OrderInvoke.CancelReplace);
                            }
                            else
                            {
                                OrderInfo oOrderInfo = ModifyOrder(Constants.OrderType.CancelReplace, Constants.REPORT_MENU_MODIFY, gvCash.Grid, false);
                            }
                            break;
                        }

                    // Manual placement does not depend on IsNewOrderControl and is called with
                    // null sender and arguments.
                    case Constants.REPORT_MENU_MANUAL_PLACE:
                        ManualOrder(null, null);
                        break;

                    default:
                        break;
                }    
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_MODIFY_ERROR + ex);
            }
        }

        /// <summary>
        /// Picks the command from jj's label: a single cancel or cancel all, each sent to the new
        /// or the older order path. An unknown label is ignored.
        /// </summary>
        private void mnuCancel_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                switch (jj.Content.ToString()) 
                {
                    case Constants.REPORT_MENU_CANCEL_ORDER:
                        if (Constants.IsNewOrderControl)
                        {
                            ModifyOrderNewOrderControl(Pelralix.TradeTiger.Global.OrderType.Cancel);
                        }
                        else
                        {
                            OrderInfo oOrderInfo = ModifyOrder(Constants.OrderType.Cancel, Constants.REPORT_MENU_CANCEL_ORDER, gvCash.Grid, false);
                        }
                        break;

                    case Constants.REPORT_MENU_CANCEL_ALL_ORDER:
                        if (Constants.IsNewOrderControl)
                        {
                            ModifyOrderNewOrderControl(Pelralix.TradeTiger.Global.OrderInvoke.CancelAll);
                        }
                        else
                        {
                            OrderInfo oOrderInfo = ModifyOrder(Constants.OrderType.CancelAll, Constants.REPORT_MENU_CANCEL_ALL_ORDER, gvCash.Grid, false);
                        }
                        break;

                    default:
                        break;
                }  
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_CANCEL_ERROR + ex);
            }
        }

        /// <summary>
        /// Picks the queue command from jk's label. Only the pending queue case logs a user action,
        /// and it does so before cancelling. The open queue case logs nothing.
        /// </summary>
        private void mnuCancelAll_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                switch (jk.Content.ToString())
                {
                    case Constants.REPORT_CANCEL_PENDING_QUEUE:  
                        ReportSettings(Constants.eUserAction.ReportCancelAllPending);

                        if (Constants.IsNewOrderControl)
                        {
                            CancelPendingQueueNewOrderControl();
                        }
                        else
                        {
                            CancelPendingQueue();
                        }
                        break;

                    case Constants.REPORT_MENU_CANCEL_OPEN_QUEUE:
                        if (Constants.IsNewOrderControl)
                        {
                            CancelOpenQueueNewOrderControl();
                        }
                        else
                        {
                            CancelOpenQueue();
                        }
                        break;

                    default:
                        break;
                }  
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_CANCEL_PENDING_ERROR + ex);
            }
        }

        /// <summary>
        /// If jl's label equals REPORT_MENU_ORDER_DETAILS, this fetches the selected order through
        /// the path chosen by IsNewOrderControl and does nothing more in this method. Any other
        /// label logs the action and opens the order details report.
        /// </summary>
        private void mnuOrderDetails_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                if (jl.Content.ToString() == Constants.REPORT_MENU_ORDER_DETAILS)
                {
                    if (Constants.IsNewOrderControl)
                    {
                        IOrder olstOrders = GetSelectedOrderNewOrderControl();
                    }
                    else
                    {
                        OrderInfo olstOrders = GetOrderInfo(gvCash.Grid);
                    }
                }
                else
                {
                    ReportSettings(Constants.eUserAction.ReportOrderDetails);
                    ReportOrderDetails(null, null);
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_ORDER_DETAIL_ERROR + ex);
            }
        }

        /// <summary>
        /// Logs the action first and then opens trade details, with no try block. An exception from
        /// either call goes to the caller of this handler.
        /// </summary>
        private void mnuTradeDetails_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ReportSettings(Constants.eUserAction.ReportTradeDetails);
            ReportTradeDetails(null, null);
        }

        private void mnuAddMarketWatch_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            AddToMarketWatch();
        }

        /// <summary>
        /// Stores the report number of the selected entry in hk as the last selected report, then
        /// logs the save.
        /// </summary>
        private void mnuSave_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected, so there is no report number to
                // store and the handler returns without logging.
                if (hk.SelectedIndex == -1)
                {
                    return;
                }
                // The number comes from RepHeader.GetReportNumber using hk's Tag text and the
                // selected index. A null Tag throws here and is caught below.
                SaveLastSelectedReportNames(Pelralix.TradeTiger.Global.RepHeader.GetReportNumber(hk.Tag.ToString(), hk.SelectedIndex).ToString());
                ReportSettings(Constants.eUserAction.ReportSave);
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_SAVEASDEFAULT_ERROR + ex);
            }
        }

        /// <summary>
        /// Every key first goes through it.ResetSearchString. Arrow and page keys are then passed
        /// on to GeneralEvents, and Enter triggers the Get action.
        /// </summary>
        private void cmbCustomerList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                it.ResetSearchString(e, false);

                if (e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Right || e.Key == Key.Down || e.Key == Key.Next || e.Key == Key.Prior)
                {
                    // The WPF key is turned into a WinForms key by name. This works because Left,
                    // Up, Right, Down, Next and Prior, and the PageUp/PageDown names those values
                    // may print as, all exist in System.Windows.Forms.Keys.
                    System.Windows.Forms.Keys key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                    bool handled = GeneralEvents.Reference.KeyPressed(this, key);
                }

                if (e.Key == Key.Enter)
                {
                    // The wait cursor is set before the fetch starts, so it shows while
                    // btnGet_Click runs on this thread.
                    Cursor = Cursors.Wait;

                    btnGet_Click(this, e);
                    // Marking Enter as handled stops it from being routed on to other handlers
                    // after the fetch.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CASH_KEYDOWN_ERROR + ex);
            }
        }

        private void cmbCustomerList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            it.PressedKey = string.Empty;
        }

        private void cmbCustomerList_LostFocus(object sender, RoutedEventArgs e)
        {
            it.PressedKey = string.Empty;
        } 

        #endregion

        /// <summary>
        /// Fills the obligation grid. When called off the UI thread, Dispatcher.Invoke blocks the
        /// caller until the UI thread has run this same method with the same list. The return then
        /// stops the body from running a second time on the calling thread.
        /// </summary>
        public void ObligatiReportResponse(List<ObligationReport> oObligationReport)
        {
            try
            {
                if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                {
                    gridControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new ThreadStart(delegate()
                        {
                            ObligatiReportResponse(oObligationReport);
                        }
                            ));
                    return;
                }

                // Each item is passed to AddObligationReport, and gw is bound only after all items
                // have been added. An empty list still rebinds and refreshes the grid.
                oObligationReport.ForEach(AddObligationReport);

                gridControl.ItemsSource = gw;
                gridControl.RefreshData();
                DefaultValues(gridControl);
                // The layout file name is built exactly as in mnuSaveLayout_ItemClick, so the name
                // of the saved layout for hk's current text is what gets passed here.
                ReportSettings(Constants.SETTINGS_FILE_REPORTS + hk.Text.ToString() + Constants.XML_EXTENSION);
                // Hiding runs last, so the hidden column ends up hidden even if the default values
                // or the settings step made it visible.
                if (gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible) gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible = false;

            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_OBILIGATION_ERROR + Constants.STRING_SPACE + ex.StackTrace + Constants.STRING_SPACE + ex.Message);
            }
        }

        /// <summary>
        /// Same thread handoff and bind-then-refresh flow as ObligatiReportResponse, but for share
        /// obligations bound through gx. It differs in two ways: CheckDefaultedValue runs before
        /// DefaultValues, and no layout file is passed to ReportSettings.
        /// </summary>
        public void ShareObligatiReportResponse(List<ShareObligationReport> oShareObligationReport)
        {
            try
            {
                // The inner catches handle every exception from the body, including those raised
                // during the marshalled call. The outer catch is reached only if showing the inner
                // tooltip throws.
                try
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                            new ThreadStart(delegate()
                            {
                                ShareObligatiReportResponse(oShareObligationReport);
                            }
                                ));

                        return;
                    }

                    oShareObligationReport.ForEach(AddShareObligationReport);

                    gridControl.ItemsSource = gx;
                    gridControl.RefreshData();
                    CheckDefaultedValue(gridControl);
                    DefaultValues(gridControl);

                    if (gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible) gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible = false;
                }
                catch (IndexOutOfRangeException ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SHAREOBLIGATION_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
                catch (Exception ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SHAREOBLIGATION_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SHAREOBLIGATION_ERROR + Constants.STRING_SPACE + ex.StackTrace + Constants.STRING_SPACE + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ShareObligatiReportResponse for DP detail items: each is added through
        /// AddDPDetail, then gy is bound, refreshed, checked and defaulted, and the hidden column
        /// is hidden.
        /// </summary>
        public void DPDetailResponse(List<DPDetail> oDPDetail)
        {
            try
            {
                try
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                             new ThreadStart(delegate()
                             {
                                 DPDetailResponse(oDPDetail);
                             }
                             ));

                        return;
                    }

                    oDPDetail.ForEach(AddDPDetail);

                    gridControl.ItemsSource = gy;
                    gridControl.RefreshData();
                    CheckDefaultedValue(gridControl);
                    DefaultValues(gridControl);

                    if (gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible) gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible = false;
                }
                catch (IndexOutOfRangeException ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_DPDETAIL_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
                catch (Exception ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_DPDETAIL_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_DPDETAIL_ERROR + Constants.STRING_SPACE + ex.StackTrace + Constants.STRING_SPACE + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as ShareObligatiReportResponse for SR detail items: each is added through
        /// AddSRDetail, then gz is bound, refreshed, checked and defaulted, and the hidden column
        /// is hidden.
        /// </summary>
        public void SRDetailResponse(List<SRDetail> oSRDetail)
        {
            try
            {
                try
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                             new ThreadStart(delegate()
                             {
                                 SRDetailResponse(oSRDetail);
                             }
                             ));

                        return;
                    }

                    oSRDetail.ForEach(AddSRDetail);

                    gridControl.ItemsSource = gz;
                    gridControl.RefreshData();
                    
                    CheckDefaultedValue(gridControl);
                    DefaultValues(gridControl);

                    if (gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible) gridControl.Columns[Constants.REPORT_HIDDEN_COLUMN].Visible = false;
                }
                catch (IndexOutOfRangeException ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SRDETAIL_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
                catch (Exception ex)
                {
                    ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SRDETAIL_ERROR + Constants.STRING_SPACE + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_SRDETAIL_ERROR + Constants.STRING_SPACE + ex.StackTrace + Constants.STRING_SPACE + ex.Message);
            }
        }

        /// <summary>
        /// Marshals onto jv's dispatcher rather than gridControl's before building the order detail
        /// table. The Invoke call blocks until CreateOrderDetailTable has finished on that thread.
        /// </summary>
        public void OrderDetailResponse(string RequestID, List<OrderDetails> listOrderDetails)
        {
            try
            {
                if (jv.Dispatcher.Thread != Thread.CurrentThread)
                {
                    jv.Dispatcher.Invoke(DispatcherPriority.Normal,
                         new ThreadStart(delegate()
                         {
                             OrderDetailResponse(RequestID, listOrderDetails);
                         }
                         ));

                    return;
                }

                CreateOrderDetailTable(RequestID, listOrderDetails);
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_ORDERREPONSE_ERROR + Constants.STRING_SPACE + ex.StackTrace + Constants.STRING_SPACE + ex.Message);
            }
        }

        /// <summary>
        /// Replaces dtReportDetails with a new table on every call, so rows from earlier responses
        /// are dropped. It then flags the matching rows of the shared order report table so their
        /// detail views show.
        /// </summary>
        private void CreateOrderDetailTable(string RequestID, List<OrderDetails> listOrderDetails)
        {
            try
            {
                dtReportDetails = GeneralMethods.Reference.CreateOrderDetailColumns();

                foreach (OrderDetails obj in listOrderDetails)
                {
                    // The 11 values must stay in the same order as the columns created by
                    // CreateOrderDetailColumns, because Rows.Add assigns them by position. The
                    // order ID derived from RequestID fills the last column of every row.
                    object[] objRow = {
                                          obj.ExchngOrderNo,
                                          obj.LastModifiedTime,
                                          obj.ActivityType,
                                          obj.OrderStatus,
                                          obj.FilledQty,
                                          obj.PendingQty,
                                          obj.OrderPrice,
                                          obj.StopLossPrice,
                                          obj.TategerOrderNo,
                                          obj.OrderPlacedTime,                                         
                                          GetOrderID(RequestID)
                                      };
                    dtReportDetails.Rows.Add(objRow);
                }

                // Selects the rows of dtOrderReport whose ExCOrdID equals GetOrderID(RequestID).
                // This step runs even when listOrderDetails is empty, so the rows are still
                // flagged.
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("ExCOrdID='" + GetOrderID(RequestID) + "'"))
                {
                    // detailVisible and orderVisible are forced to Visible. ActionTime, ActionType
                    // and OrderStatus are normalised to Visible or Collapsed.
                    dr["detailVisible"] = Visibility.Visible;
                    // Convert.ToString turns DBNull into an empty string, so a null cell becomes
                    // Collapsed. A stored Visible stays Visible, and any other Visibility value
                    // becomes Collapsed. For example, Hidden becomes Collapsed and DBNull becomes
                    // Collapsed.
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["ActionTime"])))
                    {
                        if ((Visibility)dr["ActionTime"] == Visibility.Visible)
                        {
                            dr["ActionTime"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["ActionTime"] = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        dr["ActionTime"] = Visibility.Collapsed;
                    }

                    dr["orderVisible"] = Visibility.Visible;
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["ActionType"])))
                    {
                        if ((Visibility)dr["ActionType"] == Visibility.Visible)
                        {
                            dr["ActionType"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["ActionType"] = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        dr["ActionType"] = Visibility.Collapsed;
                    }

                    // OrderStatus follows the same rule as ActionTime and ActionType. Unlike
                    // those, it has no forced flag set beside it.
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["OrderStatus"])))
                    {
                        if ((Visibility)dr["OrderStatus"] == Visibility.Visible)
                        {
                            dr["OrderStatus"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["OrderStatus"] = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        dr["OrderStatus"] = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_CREATEORDERDETAIL_ERROR + Constants.STRING_SPACE + ex.ToString());
            }
        }

        /// <summary>
        /// Marshals onto jv's dispatcher and runs UpdateTrade there. The UI-thread pass also runs
        /// GetTrademe, while the calling thread returns straight after Invoke. Both exception types
        /// only show the exception text as a tooltip.
        /// </summary>
        public void TradeRptResponse(string RequestID, List<TradeReportResponse> listTradeDetails)
        {
            try
            {
                if (jv.Dispatcher.Thread != Thread.CurrentThread)
                {
                    jv.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new ThreadStart(delegate()
                        {
                            TradeRptResponse(RequestID,listTradeDetails);
                        }
                        ));
                    return;
                }
                else
                {
                    // UpdateTrade has no thread check of its own. Here it is reached only on the
                    // thread that owns jv.
                    UpdateTrade(RequestID, listTradeDetails);
                }

                // GetTrademe runs only on the UI thread, once per response.
                GetTrademe(listTradeDetails);
            }
            catch (IndexOutOfRangeException ex)
            {
                ToolTipRotator.PopupTipRotator(this, ex.ToString());
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds dtReportTrade from CreateTradeReportColumns, keeping only trades for the order
        /// that RequestID maps to. It then sets visibility flags on the matching order report rows,
        /// with rules that differ from CreateOrderDetailTable.
        /// </summary>
        public void UpdateTrade(string RequestID, List<TradeReportResponse> listTradeRpt)
        {
            try
            {
                dtReportTrade = GeneralMethods.Reference.CreateTradeReportColumns();

                foreach (TradeReportResponse obj in listTradeRpt)
                {
                    // The 13 values must match the column order of CreateTradeReportColumns. The
                    // order ID goes in the second column, after the exchange order number.
                    object[] objRow = {
                                          obj.ExchngOrderNo,
                                          GetOrderID(RequestID),
                                          obj.ExchangeTransactionTime,
                                          obj.TradeQty,
                                          obj.TradePrice,
                                          obj.PendingQty,
                                          obj.BookType,
                                          obj.TradeID,
                                          obj.VolumeLoggedInPrice,
                                          obj.PriceXTemplate,
                                          obj.LTP,
                                          obj.BrokerID,
                                          obj.PriceTraderID
                                      };
                    // Only trades whose ExchngOrderNo equals the order ID are added. For example,
                    // if RequestID maps to order X, a trade for X is kept and a trade for Y in the
                    // same list is skipped.
                    if (GetOrderID(RequestID) == obj.ExchngOrderNo)
                    {
                       dtReportTrade.Rows.Add(objRow);
                    }
                }

                // Same row filter as in CreateOrderDetailTable: rows whose ExCOrdID matches the
                // order ID.
                foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("ExCOrdID='" + GetOrderID(RequestID) + "'"))
                {
                    dr["detailVisible"] = Visibility.Visible;
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["ActionTime"])))
                    {
                        if ((Visibility)dr["ActionTime"] == Visibility.Visible)
                        {
                            dr["ActionTime"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["ActionTime"] = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        dr["ActionTime"] = Visibility.Collapsed;
                    }

                    // Unlike the order detail path, orderVisible is not forced here. It keeps
                    // Visible only if it already held Visible, and becomes Collapsed when empty or
                    // DBNull or holding any other value.
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["orderVisible"])))
                    {
                        if ((Visibility)dr["orderVisible"] == Visibility.Visible)
                        {
                            dr["orderVisible"] = Visibility.Visible;
                        }
                        else
                        {
                            dr["orderVisible"] = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        dr["orderVisible"] = Visibility.Collapsed;
                    }
                    // ActionType is forced to Visible, while OrderStatus is left as it is on the
                    // trade path.
                    dr["ActionType"] = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                ToolTipRotator.PopupTipRotator(this, Constants.REPORT_UPDATETRADE_ERROR + Constants.STRING_SPACE + ex.StackTrace);
            }
        }
    }
}
