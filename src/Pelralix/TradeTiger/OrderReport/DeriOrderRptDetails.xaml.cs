/*
 * Shows the detail rows of one order in a grid, either order details or trade details, and keeps a
 * per-report column layout in XML. The constructor copies the order's reference, id, status and
 * exchange from a report row into a UCParameters object, which also becomes the DataContext.
 * Choosing a report with a radio button saves any pending layout, switches the report and layout
 * path, and binds a view filtered by order id from the shared tables in RequestUtilityNew. When
 * the grid builds its columns, the saved layout is restored or a default order is applied, and
 * value-change listeners are attached to every column. Those listeners set a dirty flag that
 * SaveLayout consumes. For trade reports, the stored order status gates loading and refresh
 * through IsSafeTransaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.CustomMessageBox;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class DeriOrderRptDetails : UserControl
    {
        /// <summary>
        /// Holds the order's identity values from the source row plus the currently selected report
        /// type. Bindings read it as the DataContext, and every data, layout and redirect step
        /// reads Report and OrderId from it.
        /// </summary>
        private UCParameters _ucParam;
        /// <summary>
        /// Layout XML path for the current report type. It is rebuilt on each report change,
        /// checked when columns are populated, and is the file removed on a layout reset. It starts
        /// empty until a report is chosen.
        /// </summary>
        private string _strColumnLayoutPath = string.Empty;
        /// <summary>
        /// Set by any tracked column width, visibility or position change. SaveLayout writes only
        /// while it is true and then clears it, and a layout reset also clears it.
        /// </summary>
        private bool _isDataChanged = false;
        /// <summary>
        /// Columns that currently carry the three value-change listeners. They are kept so the
        /// listeners can be removed before a fresh set of columns is wired, which stops one column
        /// from collecting duplicate handlers.
        /// </summary>
        private readonly List<GridColumn> _trackedColumns = new List<GridColumn>();

        #region Constructor
        /// <summary>
        /// Report starts as None, so SaveLayout writes nothing and no default column order applies
        /// until a report type is chosen.
        /// </summary>
        public DeriOrderRptDetails(DataRow dr)
        {
            try
            {
                InitializeComponent();
                _ucParam = new UCParameters();
                _ucParam.Report = ReportsName.None;
                // Each cell goes through ToString, so a DBNull cell gives an empty string rather
                // than null. A missing column throws here and the error is logged. In that case
                // the later fields stay unset and DataContext is never assigned.
                _ucParam.PersonalisedXMLPath = dr[DataField.REF_PERSONALIZED_ID].ToString();
                _ucParam.ClientGroup = dr[DataField.REF_CLIENT_GROUP_NAME].ToString();
                _ucParam.ORef = dr[DataField.REF_REFERENCE_NO].ToString();
                _ucParam.OrderId = dr[DataField.REF_ONLINE_ORDER_ID].ToString();
                // The order status is kept in IsTransactionModified, and IsSafeTransaction later
                // compares it against the busy states.
                _ucParam.IsTransactionModified = dr[DataField.REF_ORDER_STATUS].ToString();
                _ucParam.Exchange = dr[DataField.REF_EXTERNAL_IS_EXCHANGE].ToString();
                DataContext = _ucParam;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Replaces only the stored order status with the value from a newer row. The grid, the
        /// other identity fields and the selected report are not touched.
        /// </summary>
        public void UpdateRptOnMultiCast(DataRow dr)
        {
            try
            {
                _ucParam.IsTransactionModified = dr[DataField.REF_ORDER_STATUS].ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// The first request for a report type only sets that type's flag, and later requests
        /// reload the grid. For example, two OrderReport calls set IsNFReport on the first call and
        /// run Prepare_NFOrderData on the second. This method never changes _ucParam.Report, so the
        /// reload uses whatever report is currently selected.
        /// </summary>
        public void UpdateDetailsReport(ReportsName reportType)
        {
            try
            {
                switch (reportType)
                {
                    case ReportsName.OrderReport:
                        if (!_ucParam.IsNFReport)
                            _ucParam.IsNFReport = true;
                        else
                            Prepare_NFOrderData();
                        break;
                    case ReportsName.TradeReport:
                        // On repeat trade requests the grid is reloaded only when the status is
                        // not busy. A busy status shows the error box and leaves the grid
                        // unchanged.
                        if (!_ucParam.IsRdReport)
                            _ucParam.IsRdReport = true;
                        else if (IsSafeTransaction(_ucParam.IsTransactionModified))
                            Prepare_NFOrderData();
                        break;
                }
                // The path is rebuilt from the requested type's name even when no case above
                // matched. Any report type, None included, therefore gets its own file name.
                _strColumnLayoutPath = Path.Combine(FoldersPath.Reference.ReportsLayoutFolderPath, FilePath.ColumnLayout + reportType.ToString() + FileType.xml);
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Restores the saved layout when its file exists, and otherwise lets the default column
        /// order apply. It then rewires the change listeners so the newly built column set is
        /// tracked.
        /// </summary>
        private void grdDetail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                var gridControl = sender as GridControl;

                if (gridControl == null) return;

                bool isApplied = false;
                // Before any report is chosen the path is empty, and File.Exists returns false for
                // it, so the default column order is used.
                if (_strColumnLayoutPath != null)
                {
                    if (File.Exists(_strColumnLayoutPath))
                    {
                        gridControl.RestoreLayoutFromXml(_strColumnLayoutPath);
                        isApplied = true;
                    }
                }

                ColumnResizeEvents(gridControl, isApplied);
                AttachStyleConditionToFont(gridControl);
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.ToString() + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies the default column order for the selected report only. Any other report type,
        /// including None, leaves the columns as they were built.
        /// </summary>
        private void ColumnResizeEvents(GridControl grid, bool isPreferredView = false)
        {
            try
            {
                switch (_ucParam.Report)
                {
                    case ReportsName.OrderReport:
                        NFReport(grid, isPreferredView);
                        break;
                    case ReportsName.TradeReport:
                        RDReport(grid, isPreferredView);
                        break;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.ToString() + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// Moves six order columns to positions 0 through 5, but only when there are columns and no
        /// saved layout was restored. If one of the named columns is absent, its assignment fails
        /// and the error is logged, and the columns after it keep their positions.
        /// </summary>
        private void NFReport(GridControl grid, bool isPreferredView = false)
        {
            try
            {
                if (grid.Columns.Count > 0 && !isPreferredView)
                {
                    grid.Columns[DataField.REF_ONLINE_ORDER_ID].VisibleIndex = 0;
                    grid.Columns[DataField.REF_COMMON_ORDER_REQUEST_ID].VisibleIndex = 1;
                    grid.Columns["BuySell"].VisibleIndex = 2;
                    grid.Columns["ReqQty"].VisibleIndex = 3;
                    grid.Columns["OrderType"].VisibleIndex = 4;
                    grid.Columns["OrderPrc"].VisibleIndex = 5;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        private void RDReport(GridControl grid, bool isPreferredView = false)
        {
            try
            {
                if (grid.Columns.Count > 0 && !isPreferredView)
                {
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// On every new data source, GridControlTool.ClearSortBinding is applied to the grid.
        /// </summary>
        private void grdDetail_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            try
            {
                var gridControl = sender as GridControl;
                if (gridControl != null)
                {
                    GridControlTool.ClearSortBinding(gridControl);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// The radio button's Tag must hold a ReportsName member name; otherwise Enum.Parse throws
        /// and the error is logged before any state changes.
        /// </summary>
        private void rdoOrderDetails_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportsName type = ReportsName.None;
                var radio = sender as RadioButton;
                DataView dorderdetail = null;

                if (radio != null)
                {
                    type = (ReportsName)Enum.Parse(typeof(ReportsName), radio.Tag.ToString());
                    // Saving must come before Report is reassigned because SaveLayout stores the
                    // grid under the current report type. Reversing these steps would file the old
                    // report's column layout under the new type.
                    SaveLayout();

                    _ucParam.Report = type;
                    _strColumnLayoutPath = Path.Combine(FoldersPath.Reference.ReportsLayoutFolderPath, FilePath.ColumnLayout + type.ToString() + FileType.xml);

                    switch (_ucParam.Report)
                    {
                        case ReportsName.OrderReport:
                            dorderdetail = GetDorderDetails();
                            break;
                        case ReportsName.TradeReport:
                            if (!IsSafeTransaction(_ucParam.IsTransactionModified))  // IF TRANSACTION IS IN USE THEN RESTRICT THE USER TO MOVE ON NEW TRANS.
                            {
                                RedirectToCTNTransaction(_ucParam.Report);
                                return;
                            }
                            dorderdetail = GetDorderDetails();
                            break;
                    }

                    // A null or empty view does not clear the grid or show the error text here.
                    // Instead page commands are sent and ShowRow is raised, so the grid keeps its
                    // previous rows.
                    if (dorderdetail != null)
                    {
                        if (dorderdetail.Count > 0)
                        {
                            orderDetail.ItemsSource = null;
                            orderDetail.ItemsSource = dorderdetail;
                            tbkerror.Visibility = Visibility.Collapsed;
                        }
                        else
                            RedirectToCTNTransaction(_ucParam.Report);
                    }
                    else
                        RedirectToCTNTransaction(_ucParam.Report);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reloads the grid for the current report. Unlike the radio handler, an empty view is
        /// still bound and the error text is shown. A null view leaves the old source in place but
        /// also shows the error text.
        /// </summary>
        private void Prepare_NFOrderData()  //NF Dorder
        {
            try
            {
                DataView dorderdetail = null;
                dorderdetail = GetDorderDetails();
                if (dorderdetail != null)
                {
                    orderDetail.ItemsSource = null;
                    orderDetail.ItemsSource = dorderdetail;
                    if (dorderdetail.Count > 0)
                        tbkerror.Visibility = Visibility.Collapsed;
                    else
                        tbkerror.Visibility = Visibility.Visible;
                }
                else
                    tbkerror.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            GetLatestRptDetails();
        }
        /// <summary>
        /// For a trade report, a busy status stops the refresh after the error box. Otherwise
        /// details are requested through SLinkCommand and the redirect runs. The grid itself is not
        /// rebound here.
        /// </summary>
        public void GetLatestRptDetails()
        {
            if (_ucParam.Report == ReportsName.TradeReport)                 // IF CTN TRANSACTION IS IN USE, IT WILL RESTRICITON IN REFRESH BUTTON CLICK.
            {
                if (!IsSafeTransaction(_ucParam.IsTransactionModified)) return;
            }
            SLinkCommand.DeriOrderDetails(ToOrderSingleTon.Reference, _ucParam.Report, _ucParam.OrderId);
            RedirectToCTNTransaction(_ucParam.Report);
        }
        /// <summary>
        /// Sends the page commands for this order id, then raises ShowRow with the reference, order
        /// id and exchange in that order. A failure in either call is logged and the rest is
        /// skipped.
        /// </summary>
        private void RedirectToCTNTransaction(ReportsName type)
        {
            try
            {
                ReportRedirectCTN.SendPageCommands(ToOrderSingleTon.Reference, _ucParam.OrderId);
                GlobalReportEvents.ShowRow(type, new[] { _ucParam.ORef, _ucParam.OrderId, _ucParam.Exchange });
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        /// <summary>
        /// strCompany carries the stored order status. The method returns false after a modal error
        /// box when the trimmed status equals any of six CtnErrors values, so " PENDING " matches
        /// the same as "PENDING" would. A null status throws on Trim and also returns false, but
        /// without a message box.
        /// </summary>
        private bool IsSafeTransaction(string strCompany)
        {
            try
            {
                if (strCompany.Trim() == CtnErrors.IN_PROCESS || strCompany.Trim() == CtnErrors.CLOSE ||
                    strCompany.Trim() == CtnErrors.WAITING || strCompany.Trim() == CtnErrors.PENDING ||
                    strCompany.Trim() == CtnErrors.ERROR || strCompany.Trim() == CtnErrors.ID_QUERY)
                {
                    var result = CustomMessageBox.CustomMessageBox.Show(strCompany + CtnErrors.BUSY_WITH_CTN, ApplicationName.OrderReport,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// The menu item's Tag must name a ReportOptions member. AutoFit finds its grid through the
        /// context menu's PlacementTarget, so it acts only when the menu was opened on a
        /// GridControl. Options without a case are ignored.
        /// </summary>
        private void mnuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var mnuItem = sender as MenuItem;
                if (mnuItem != null)
                {
                    var type = (ReportOptions)Enum.Parse(typeof(ReportOptions), mnuItem.Tag.ToString());
                    switch (type)
                    {
                        case ReportOptions.AutoFit:
                            var contextMenu = mnuItem.Parent as ContextMenu;
                            if (contextMenu == null) return;
                            var grid = contextMenu.PlacementTarget as GridControl;
                            if (grid == null) return;
                            GridFitControl.AutoFit(grid, _ucParam.Report);
                            break;
                        case ReportOptions.Refresh:
                            GetLatestRptDetails();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Layout reset runs only when the layouts folder exists. It deletes the saved file for the
        /// current report, clears the sort binding and drops the dirty flag. File.Delete does
        /// nothing for an absent file, but an empty path throws and is logged, which skips the sort
        /// and flag steps.
        /// </summary>
        private void GridInitializePath()
        {
            try
            {
                if (new DirectoryInfo(FoldersPath.Reference.ReportsLayoutFolderPath).Exists)
                {
                    File.Delete(_strColumnLayoutPath);

                    GridControlTool.ClearSortBinding(orderDetail);
                    _isDataChanged = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Escape only posts a message built from the layout-reset text and the order id. It does
        /// not delete the layout or change the grid itself.
        /// </summary>
        private void grdDetail_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    string strLayout = ErrorLogCommon.layout_reset + _ucParam.OrderId;
                    LOffLineMessageCommon.ShowMessage(GeneralEvents.Reference, this, strLayout, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Detaches the width, visibility and position listeners from the previously tracked
        /// columns, then attaches them to every current column. Removing them first matters because
        /// populating columns again would otherwise stack a second handler on any column object
        /// that is reused.
        /// </summary>
        private void AttachStyleConditionToFont(GridControl grid)
        {
            try
            {
                foreach (var col in _trackedColumns)
                {
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).RemoveValueChanged(col, View_ActualWidthColumnsChanged);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).RemoveValueChanged(col, View_VisibleColumnsChanged);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).RemoveValueChanged(col, View_VisibleIndexColumnsChanged);
                }
                _trackedColumns.Clear();
                // After this loop, any later width, visibility or position change on a column
                // marks the layout dirty, including changes made by AutoFit.
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    _trackedColumns.Add(grid.Columns[i]);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(grid.Columns[i], View_ActualWidthColumnsChanged);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(grid.Columns[i], View_VisibleColumnsChanged);
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).AddValueChanged(grid.Columns[i], View_VisibleIndexColumnsChanged);
                }
                
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Like the other two handlers, this one only raises the dirty flag, and the actual write
        /// waits for SaveLayout.
        /// </summary>
        private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                _isDataChanged = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        private void View_VisibleColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                _isDataChanged = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                _isDataChanged = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fills the request object from UATNewReport_Request.Reference with the current report
        /// type's name and the given action, then passes it to AddNewReport_Request.Perform.
        /// Failures are logged with a different message pair from the rest of the control.
        /// </summary>
        private void AddNewReport(Pelralix.TradeTiger.Global.Constants.eUserAction action)
        {
            try
            {
                UATNewReport uatNewReport = UATNewReport_Request.Reference;
                uatNewReport.ReportType = _ucParam.Report.ToString();
                uatNewReport.UserAction = action;
                AddNewReport_Request.Perform(uatNewReport);
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.cannot_find, ex.Message + ErrorLogCommon.reason + ex.StackTrace);
            }
        }
        #endregion

        #region BarItem Event

        /// <summary>
        /// A null Tag is ignored, and otherwise the Tag must name a ReportOptions member. Unlike
        /// the context menu, AutoFit here always targets orderDetail, and ResetLayout is offered
        /// only from this bar.
        /// </summary>
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                var barbtnitem = sender as BarButtonItem;
                if (barbtnitem != null)
                {
                    if (barbtnitem.Tag != null)
                    {
                        switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), barbtnitem.Tag.ToString()))
                        {
                            case ReportOptions.Refresh:
                                GetLatestRptDetails();
                                break;
                            case ReportOptions.AutoFit:
                                GridFitControl.AutoFit(orderDetail, _ucParam.Report);
                                break;
                            case ReportOptions.ResetLayout:
                                GridInitializePath();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        #endregion
        #region Order-Gride Events

        /// <summary>
        /// Only column header menus are changed: items named ss_1 through ss_4 are disabled while
        /// staying visible, and every other item keeps its state.
        /// </summary>
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column) return;
                for (int i = 0; i < e.Items.Count; i++)
                {
                    if (e.Items[i].Name == "ss_1"
                        || e.Items[i].Name == "ss_2"
                        || e.Items[i].Name == "ss_3"
                        || e.Items[i].Name == "ss_4")
                        e.Items[i].IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
        #endregion
        #region DataSource
        /// <summary>
        /// Builds a view over the shared order or trade detail table, filtered to this order id. It
        /// returns null when the selected table has no rows or when the report is neither type. A
        /// null order id filters on the empty string.
        /// </summary>
        private DataView GetDorderDetails()
        {
            try
            {
                DataView dorderdetail = null;
                if (_ucParam.Report == ReportsName.OrderReport)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Rows.Count > 0)
                    {
                        dorderdetail = new DataView(RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail);
                        // Single quotes are doubled so the id stays inside the quoted filter
                        // literal. For example, an id of O'1 produces the filter column='O''1',
                        // which matches rows whose id is exactly O'1.
                        dorderdetail.RowFilter = DataField.REF_ONLINE_ORDER_ID + "='" + (_ucParam.OrderId ?? string.Empty).Replace("'", "''") + "'";
                    }
                }
                else if (_ucParam.Report == ReportsName.TradeReport)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail.Rows.Count > 0)
                    {
                        dorderdetail = new DataView(RequestUtilityNew.ObjRequestUtilityNew.oNewDerTradeDetails.dtNFTradeDetail);
                        dorderdetail.RowFilter = DataField.REF_ONLINE_ORDER_ID + "='" + (_ucParam.OrderId ?? string.Empty).Replace("'", "''") + "'";
                    }
                }

                return dorderdetail;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Returns true only when the selected report is TradeReport or DeriOrderReport and the
        /// stored order id equals the given one by ordinal, case-sensitive string comparison. With
        /// OrderReport or None selected it returns false for every id.
        /// </summary>
        public bool IsValidMultiCast(string OrderId)
        {
            try
            {
                if (_ucParam.Report == ReportsName.TradeReport || _ucParam.Report == ReportsName.DeriOrderReport)
                {
                    if (_ucParam.OrderId == OrderId)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Writes only when dirty and a report is selected. If GridControlTool.SaveLayout throws,
        /// the flag stays set so the next call tries again. AddNewReport logs its own failures, so
        /// once the save succeeds the flag is cleared even when recording the action fails.
        /// </summary>
        public void SaveLayout()
        {
            try
            {
                if (_isDataChanged)
                {
                    if (this._ucParam.Report != ReportsName.None)
                    {
                        GridControlTool.SaveLayout(orderDetail, _ucParam.Report);
                        AddNewReport(Pelralix.TradeTiger.Global.Constants.eUserAction.ColumnOrderLayout);
                        _isDataChanged = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.ErrorLog(GeneralEvents.Reference, ErrorLogCommon.usercontrol_exception, ex.Message + ErrorLogCommon.showTradex + ex.StackTrace);
            }
        }
    }
}
