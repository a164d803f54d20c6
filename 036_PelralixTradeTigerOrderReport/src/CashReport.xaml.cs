using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region [ ... Load CustomerList ... ]

        private void LoadClientList()
        {
            try
            {
                // Once the combo has items it is only re-selected, never rebound, so the list is
                // bound once per control.
                if (cmbCustomerList.Items.Count > 0)
                {
                    SetCustomerListIndex();
                    return;
                }

                // ItemsSource may only be set on the combo's own dispatcher thread; calls from
                // other threads are handed to BindClientList there.
                if (cmbCustomerList.Dispatcher.Thread != Thread.CurrentThread)
                {
                    cmbCustomerList.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(BindClientList));
                }
                else
                {
                    // Clearing ItemsSource first forces the combo to rebind even if the same
                    // collection instance is assigned again.
                    cmbCustomerList.ItemsSource = null;
                    cmbCustomerList.ItemsSource = UserInfo.ClientListObserver;
                    cmbCustomerList.DisplayMemberPath = Constants.ClientListDisplayMember;
                    cmbCustomerList.SelectedValuePath = Constants.ClientListValueMember;
                    // With no client chosen yet the first client in the list becomes the default.
                    // An empty ClientListObserver throws here and the exception is only logged.
                    if (UserInfo.SelectedClientInfo == null)
                    {
                        UserInfo.SelectedClientInfo = UserInfo.ClientListObserver[0];
                    }

                    cmbCustomerList.SelectedValue = UserInfo.SelectedClientInfo.CustId;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("LoadClientList", ex.ToString());
            }
        }

        #endregion

        #region [ ... Set CustomerList Row Index ... ]

        public void SetCustomerListIndex()
        {
            try
            {
                // Selection is only pushed to the combo for admin users with advance order
                // enabled; for everyone else the combo is left as it is.
                if (currentlyLoggedInUserTag == User.AdminUser)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        // Same default-to-first rule as LoadClientList; an empty client list
                        // throws and is only logged.
                        if (UserInfo.SelectedClientInfo == null)
                        {
                            UserInfo.SelectedClientInfo = UserInfo.ClientListObserver[0];
                        }

                        cmbCustomerList.SelectedValue = UserInfo.SelectedClientInfo.CustId;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("SetCustomerListIndex", ex.ToString());
            }
        }

        #endregion

        #region [ ... Total Summary ... ]

        private void ResetTotalSummary()
        {
            try
            {
                // Existing summary items are cleared and the footer hidden before
                // UpdateTotalSummary runs, so no stale totals remain if it adds nothing.
                gridOtherReports.TotalSummary.Clear();
                gridOtherReports.View.ShowTotalSummary = false;
                UpdateTotalSummary();
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " ResetTotalSummary", exp.Message + " " + exp.StackTrace);
            }
        }

        private void SetTotalSummary()
        {
            try
            {
                // Position margin totals live on the um grid, so its row count is checked; every
                // other report checks ui instead.
                if (ReportName == ReportsName.PositionMargin)
                {
                    if (gridEMFDetails.VisibleRowCount == 0)
                    {
                        return;
                    }
                }

                if (gridOtherReports.VisibleRowCount == 0 && ReportName != ReportsName.PositionMargin)
                {
                    return;
                }

                // Totals are only built once the report has finished loading, so partial data is
                // never summed.
                if (ReportWrapper.Reference.GetReportStatus(ReportName) != ReportStatus.Completed)
                {
                    return;
                }

                switch (ReportName)
                {
                    case ReportsName.TradeBook:
                        if (gridOtherReports.ItemsSource == null)
                        {
                            return;
                        }

                        // Trade and order book summaries are added on the grid's dispatcher thread
                        // because this method can be called from other threads.
                        gridOtherReports.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(AddTradeBookSummary));
                        break;

                    case ReportsName.OrderBook:
                        if (gridOtherReports.ItemsSource == null)
                        {
                            return;
                        }

                        gridOtherReports.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(AddOrderBookSummary));
                        break;

                    case ReportsName.Limits:
                        // The footer is shown and cleared even when the limit table is empty, so
                        // an empty report shows a blank footer rather than old totals.
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        // Empty source tables get no sum item, leaving the footer empty instead of
                        // showing a total of zero.
                        if (((PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit).dtIntradayLimitDetails.Rows.Count == 0)
                        {
                            break;
                        }

                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColIntradayLimit).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    case ReportsName.UnSettledPos:
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        if (((PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos).dtUnSettledPos.Rows.Count == 0)
                        {
                            break;
                        }

                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColUnSettledValue).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    // Both net position views share one summary of buy and sell value.
                    case ReportsName.NetPosition:
                    case ReportsName.NetPositionDetail:
                        gridOtherReports.View.ShowTotalSummary = true;
                        gridOtherReports.TotalSummary.Clear();
                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyValue).DisplayFormat = Constants.SummarySumFormat;
                        gridOtherReports.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellValue).DisplayFormat = Constants.SummarySumFormat;
                        break;

                    // Position margin uses amount and quantity formats on the um grid and sums
                    // every value, quantity, P and L and margin column.
                    case ReportsName.PositionMargin:
                        gridEMFDetails.View.ShowTotalSummary = true;
                        gridEMFDetails.TotalSummary.Clear();
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColNetValue).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColBuyQty).DisplayFormat = Constants.SummaryQtyFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColSellQty).DisplayFormat = Constants.SummaryQtyFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMtm).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColRealizedPL).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColUnrealizedPL).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginRequired).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginAvailable).DisplayFormat = Constants.SummaryAmountFormat;
                        gridEMFDetails.TotalSummary.Add(SummaryItemType.Sum, Constants.ColMarginShortfall).DisplayFormat = Constants.SummaryAmountFormat;
                        break;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " SetTotalSummary", exp.Message + " " + exp.StackTrace);
            }
        }

        #endregion

        #region Working with available report UI

        public void DisplayReport(string CustID = null)
        {
            try
            {
                // A null or empty id leaves the current client selection unchanged.
                if (!string.IsNullOrEmpty(CustID))
                {
                    SetClientListRowIndex(CustID);
                }

                LogEvents(ReportOptions.ReportVisable);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("DisplayReport", ex.Message + " : " + ex.StackTrace);
            }
        }

        private void SetClientListRowIndex(string CustID)
        {
            try
            {
                // Nothing is selected until the combo has been filled with clients.
                if (cmbCustomerList.Items.Count <= 0)
                {
                    return;
                }

                // If no client matches, FirstOrDefault yields null, IndexOf returns -1, and
                // setting SelectedIndex to -1 clears the selection.
                int selectedClientRowIndex = UserInfo.ClientListObserver.IndexOf(UserInfo.ClientListObserver.FirstOrDefault(client => client.CustId == CustID));
                cmbCustomerList.SelectedIndex = selectedClientRowIndex;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PrintDebugLog("SetClientListRowIndex", ex.Message + " : " + ex.StackTrace);
            }
        }

        #endregion

        #region [ ... OrderBook Private Method ... ]

        private void CheckReportAction(Constants.eUserAction reportActions)
        {
            try
            {
                UATNewReport UserAction = new UATNewReport();

                // The report enum value is logged as its integer value.
                UserAction.ReportType = Convert.ToInt32(ReportName);

                UserAction.UserAction = reportActions;

                HelperWrap.UserActionLog(UserAction);
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog("Pelralix.ART.CashReport, CheckReportAction ", exp.Message + " StackTrace : " + exp.StackTrace);
            }
        }

        #endregion [ : ]

        #region [ ... Get SelectedAdminUserInfo ... ]

        /// <summary>
        /// Returns the client picked in the combo only for admin users who pass admin validation
        /// and have advance order enabled; every other case returns null, including on error.
        /// </summary>
        public AdminUserInfo getSelectedAdminUserInfo()
        {
            try
            {
                if (currentlyLoggedInUserTag == User.AdminUser)
                {
                    if (userValidationForAdmin())
                    {
                        if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                        {
                            return cmbCustomerList.SelectedItem as AdminUserInfo;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        #endregion [ ... Get SelectedAdminUserInfo ... ]

        #region [ ... Get SelectedCustid ... ]

        public string getSelectedCustid()
        {
            try
            {
                // A client id already held in Constants takes priority over the combo selection.
                string selCuid = Constants.SelectedCustID;
                if (!string.IsNullOrEmpty(selCuid))
                {
                    return selCuid;
                }
                else
                {
                    if (currentlyLoggedInUserTag == User.AdminUser)
                    {
                        if (userValidationForAdmin())
                        {
                            // Admins without advance order enabled, or failing validation, fall
                            // back to the logged-in client's own id; non-admin users get null.
                            if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                            {
                                AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                                // An empty combo selection yields null rather than falling back to
                                // the logged-in client.
                                if (info == null)
                                {
                                    return null;
                                }

                                return info.CustId;
                            }
                            else
                            {
                                return UserInfo.ClientCustId;
                            }
                        }
                        else
                        {
                            return UserInfo.ClientCustId;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        private string GetSelectedClientName()
        {
            try
            {
                // Follows the same precedence as getSelectedCustid, returning the client name
                // instead of the id.
                string selCuid = Constants.SelectedCustName;
                if (!string.IsNullOrEmpty(selCuid))
                {
                    return selCuid;
                }
                else
                {
                    if (currentlyLoggedInUserTag == User.AdminUser)
                    {
                        if (userValidationForAdmin())
                        {
                            if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                            {
                                AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                                if (info == null)
                                {
                                    return null;
                                }

                                return info.CustName;
                            }
                            else
                            {
                                return UserInfo.ClientCustName;
                            }
                        }
                        else
                        {
                            return UserInfo.ClientCustName;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        private string GetSelectedClientGroupName()
        {
            try
            {
                // Unlike the id and name lookups, branch users get the logged-in client's group
                // and other non-admin users get the stored group name, not null.
                User loggedInUser = currentlyLoggedInUserTag;
                if (loggedInUser == User.AdminUser)
                {
                    if (userValidationForAdmin())
                    {
                        if ((userValidationForAdmin()) && (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled))
                        {
                            AdminUserInfo info = cmbCustomerList.SelectedItem as AdminUserInfo;
                            return info == null ? null : info.CustGrpName;
                        }
                        else
                        {
                            return UserInfo.ClientCustClientGroup;
                        }
                    }
                    else
                    {
                        return UserInfo.ClientCustClientGroup;
                    }
                }
                else if (loggedInUser == User.BranchUser)
                {
                    return UserInfo.ClientCustClientGroup;
                }
                else
                {
                    return Constants.SelectedClientGroupName;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return null;
            }
        }

        #endregion [ ... ]

        #region [ ... Callbacks ... ]

        private void OnPopUpOrders(IOrder order, OrderInvoke reportAction = OrderInvoke.None)
        {
            // The order is only forwarded when a handler is attached and the order is not null.
            if (OnPopUpOrder != null)
            {
                if (order != null)
                {
                    OnPopUpOrder(order, reportAction);
                }
            }
        }

        private void OnProcessAllOrders(List<IOrder> listIorder, Global.OrderType orderType, OrderInvoke reportAction)
        {
            if (OnProcessAllOrder != null)
            {
                OnProcessAllOrder(listIorder, orderType, reportAction);
            }
        }

        private void OnAddInMarketWatches(Tuple<ReportsName, string, List<MarketWatchItem>> ExploreGridList)
        {
            // Item1 of the tuple, the report name, is not passed on; only the watch name and its
            // items reach the handler.
            string selectedMarketWatch = ExploreGridList.Item2;
            List<MarketWatchItem> selectedMarketWatchItems = ExploreGridList.Item3;
            if (OnAddInMarketWatch != null)
            {
                OnAddInMarketWatch(selectedMarketWatch, selectedMarketWatchItems);
            }
        }

        private void OnChangeNoteInMarketWatch(string selectedMarketWatch)
        {
            if (nc != null)
            {
                nc(selectedMarketWatch);
            }
        }

        private void OnLoadHeatMapData(List<MarketWatchItem> heatMap)
        {
            if (OnLoadHeatMap != null)
            {
                OnLoadHeatMap(heatMap);
            }
        }

        private void LoadChartbookOnUI(string watchname, string note, List<MarketWatchItem> lstInstruments)
        {
            if (OnLoadChartbook != null)
            {
                OnLoadChartbook(watchname, note, lstInstruments);
            }
        }

        private void LoadMarketDepth(MarketWatchItem marketwatchItem)
        {
            if (OnMarketDepth != null)
            {
                OnMarketDepth(marketwatchItem);
            }
        }

        //To Check if Terminal is locked, Show Message
        internal static bool IsTerminalLocked(bool ShowMessage = true)
        {
            // Any exception is treated as locked (returns true), so callers stop rather than act
            // on an unknown lock state.
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    // The lock message is suppressed while a layout is loading, but the call still
                    // reports the terminal as locked.
                    if (ShowMessage && !IsLayoutLoading)
                        GeneralEvents.Reference.IsTerminalLocked(TTModules.ExchangeConnect);

                    return true;
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog("", exp.ToString());
                return true;
            }
        }

        /// <summary>
        /// Returns true when the square-off must not go ahead and false when it may. Any exception,
        /// such as an unparsable price or a missing column, also returns true, so a failure never
        /// lets the action through.
        /// </summary>
        private bool SquareOffShowMessage(DataRow selectedRow, bool IgnoreMessage = false, string ProcessName = "Square off")
        {
            try
            {
                // Trade book rows with a BO product type are always refused, before any price
                // check. With IgnoreMessage set the refusal is silent but still returns true.
                if (ReportName == ReportsName.TradeBook)
                {
                    Exchange exch = XTSWrapper.Exchange(selectedRow[TradeBook.ExchCol].ToString());
                    if (XTSWrapper.ConvertProductType(selectedRow[TradeBook.ProductTypeCol].ToString(), exch, false) == ProductType.BO)
                    {
                        if (IgnoreMessage)
                            return true;

                        MessageBox.Show(Constants.MsgSquareOffNotAllowedForBO, Constants.CaptionTWS, ShowClientMsgSendButton: SetButtonFocus.None);
                        return true;
                    }
                }

                // A row whose price parses to zero is refused; Math.Sign of 0m is 0, so 0.00 and
                // -0 are both caught. The price column depends on the report, trade book or order
                // book.
                if (Math.Sign(ReportName == ReportsName.TradeBook ? Convert.ToDecimal(selectedRow[TradeBook.PriceCol].ToString()) : Convert.ToDecimal(selectedRow[OrderBook.PriceCol].ToString())) == 0)
                {
                    if (!IgnoreMessage)
                        MessageBox.Show(Constants.MsgPriceIsZero + ProcessName + " ", Constants.CaptionTWS, ShowClientMsgSendButton: SetButtonFocus.None);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(this, exp.ToString());
                return true;
            }
        }

        #endregion  [ : ]

        #region  --- Application WisePreference Layout Setting ---

        private void ApplyColumnTemplates()
        {
            try
            {
                switch (ReportName)
                {
                    case ReportsName.HeatMap:
                        // Each style is looked up once from sd and applied to the same column on
                        // all three heat map grids.
                        Style changeStyle = grdPending.TryFindResource(Constants.ChangeCellStyle) as Style;
                        if (changeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[Constants.ColChange];
                                // Columns that already have a cell style keep it, so running this
                                // again never overwrites a style that is in place.
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = changeStyle;
                                }
                            }
                        }

                        Style percentChangeStyle = grdPending.TryFindResource(Constants.PercentChangeCellStyle) as Style;
                        if (percentChangeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[Constants.ColPercentChange];
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = percentChangeStyle;
                                }
                            }
                        }

                        Style exchangeStyle = grdPending.TryFindResource(Constants.ExchangeCellStyle) as Style;
                        if (exchangeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[TradeBook.ExchCol];
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = exchangeStyle;
                                }
                            }
                        }
                        break;

                    case ReportsName.Market:
                        // The trend column is only created by populating the columns when na is
                        // false; otherwise a missing column is left missing.
                        if (gridOtherReports.Columns[Constants.ColTrend] == null && !na)
                        {
                            gridOtherReports.PopulateColumns();
                        }

                        GridColumn trendColumn = gridOtherReports.Columns[Constants.ColTrend];
                        // The trend template is only set on a visible trend column that has no
                        // template yet.
                        if (trendColumn != null && trendColumn.Visible && trendColumn.DisplayTemplate == null)
                        {
                            trendColumn.DisplayTemplate = FindResource(Constants.TrendCellTemplate) as ControlTemplate;
                        }
                        break;

                    case ReportsName.PositionMargin:
                    case ReportsName.ClientPositionMargin:
                        // Position margin reports use the um grid, so their styles and templates
                        // are cleared there instead of on ui.
                        foreach (GridColumn column in gridEMFDetails.Columns)
                        {
                            column.CellStyle = null;
                            column.DisplayTemplate = null;
                        }
                        break;

                    default:
                        // All other reports have their column styles and templates removed so none
                        // carry over from another report.
                        foreach (GridColumn column in gridOtherReports.Columns)
                        {
                            column.CellStyle = null;
                            column.DisplayTemplate = null;
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " ApplyColumnTemplates", exp.Message + " : " + exp.StackTrace);
            }
        }

        /// <summary>
        /// To restore layout from file and bind to grid
        /// </summary>
        /// <param name="ReportLayout">File Name</param>
        public void RestoreLayout(string ReportLayout)
        {
            try
            {
                // A request for the default Market layout is mapped to the file name built from
                // the Market folder name.
                string view = Constants.DefaultString + ReportsName.Market.ToString() + Constants.LayoutStr;
                if (ReportLayout == view)
                {
                    ReportLayout = Constants.DefaultString + FoldersPath.GetFolderName(ReportsName.Market) + Constants.LayoutStr;
                }

                StringBuilder sbLayOutFilePath = new StringBuilder(GeneralMethod.ApplicationData()).Append(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ReportLayoutPath).Append(ReportLayout);
                // A missing layout file is skipped quietly and the grid keeps its current layout.
                if (File.Exists(sbLayOutFilePath.ToString()))
                    gridOtherReports.RestoreLayoutFromXml(sbLayOutFilePath.ToString());
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " RestoreLayout", exp.Message + " : " + exp.StackTrace);
            }
        }

        #endregion  [ ... ]

        #region [ ... ColumnsPopulated Event ... ]

        private void gridOrderReport_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                // When the mo layout file exists, the market watch grid is only refreshed and no
                // colours, templates or snapshot layout are applied.
                if (mo != null && File.Exists(mo.ToString()))
                {
                    if (grid.Name == Constants.DataGridMarketWatch)
                    {
                        UpdateMarketWatchListGrid();
                    }
                }
                else if (grid.Name == Constants.DataGridMarketWatch)
                {
                    LoadMarketWatchSpecificColor(grid, false);

                    Nullable<bool> mIsHeatMapChecked = chkOrderGroup.IsChecked;
                    // Heat map grids sx and tq are coloured only when the heat map option is
                    // checked; a null IsChecked counts as unchecked.
                    if (mIsHeatMapChecked == true)
                    {
                        LoadMarketWatchSpecificColor(grdExecuted, false);
                        LoadMarketWatchSpecificColor(grdOthers, false);
                        Loadrecord();
                    }

                    // Row style and column templates are applied before the header selection and
                    // the snapshot layout are loaded.
                    ChangeRowStyle();

                    ApplyColumnTemplates();

                    SelectHeader();
                    LoadColumnSnapShotLayout(grid);
                }

                // The position margin grid gets its colours, snapshot layout, copied layout and
                // sort only when no mp layout file exists.
                if (grid.Name == btnPosMargin && !File.Exists(mp.ToString()))
                {
                    TableView view = grid.View as TableView;

                    LoadMarketWatchSpecificColor(grid, false);
                    LoadColumnSnapShotLayout(grid);
                    CopyLayout(grid);
                    SortingOnGridColumn(view, 0.00);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " gridOrderReport_ColumnsPopulated", exp.ToString() + " : " + exp.StackTrace);
            }
        }

        #endregion [ : ]
    }
}
