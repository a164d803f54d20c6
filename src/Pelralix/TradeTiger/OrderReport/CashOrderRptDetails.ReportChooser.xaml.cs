/*
 * A WPF user control that shows one detail report (order details, trade details or square-off
 * details) for a single order row picked in a parent report. Initialize copies values from that
 * DataRow into a UserActivityRpt parameter object, and every later step reads them back through
 * ReportsBase getters. GetLatestRptDetails clears the grid and sends history and child-order
 * requests. UpdateDetailsReport rebuilds the grid from cached DataTables held by
 * RequestUtilityNew, filtered by client code. Column layout comes from a per-report XML file when
 * one exists, or else from a fixed column order and header set, and the _isFrozenCol flag stops
 * column rebuilds done by code from being saved as user changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global.UAT;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashOrderRptDetails : UserControl
    {
        /// <summary>
        /// Parameter object that every method reads and writes through ReportsBase setters and
        /// getters. What Initialize stores here decides which requests a refresh sends and which
        /// rows the grid filter keeps. Until Initialize runs, it holds only the default report type
        /// set in the constructor.
        /// </summary>
        private UserActivityRpt _mActvtyRptParameters;
        /// <summary>
        /// True only while code rebuilds the grid columns in PopulateGridNew or
        /// SaveGridLayoutToXML. The three column-change handlers return at once while it is set, so
        /// those rebuilds are neither saved as a layout nor reported as usage. If PopulateColumns
        /// throws, the catch leaves the flag true, and later user column changes are not saved
        /// until a rebuild completes.
        /// </summary>
        private bool _isFrozenCol;

        /// <summary>
        /// Set by Initialize. When true, the child-order lookup in Initialize is skipped, and a
        /// pending trade-details refresh skips the child order-type check.
        /// </summary>
        private bool _isAdmin = false;
        /// <summary>
        /// Full path of the layout XML for the current report, set by UpdateDetailsReport. While it
        /// is still empty, File.Exists returns false, so ColumnsPopulated falls back to the fixed
        /// default column setup.
        /// </summary>
        private string _rptName = string.Empty;
        /// <summary>
        /// Builds the parameter object with the default ReportsName and registers it with
        /// ReportsBase, so the object exists before Initialize fills it. Any exception, including
        /// one from InitializeComponent, is logged rather than thrown.
        /// </summary>
        public CashOrderRptDetails()
        {
            try
            {
                InitializeComponent();

                _mActvtyRptParameters = new UserActivityRpt();
                ReportsBase.SetReportTypeInParameter(_mActvtyRptParameters, default(ReportsName));
                ReportsBase.CreateUserActivityReport(this, _mActvtyRptParameters);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> CashOrderRptDetails", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the parent row's order fields into the parameters, selects the matching report in
        /// the combo box, registers the filled parameters and sets the pending radio button. The
        /// row must have the columns OBookType, OOrderNo, OUserId, OSegment, OID, OExp, OClCode and
        /// OTStamp. A missing one throws, the catch logs it, and every field after that point stays
        /// unset. OAlertD and OScripCd are optional and are checked with Columns.Contains first.
        /// </summary>
        public void Initialize(ReportsName rpt, DataRow dr, bool isAdmin = false)
        {
            try
            {
                // The report type is stored before the combo selection changes, so it still holds
                // when no combo item matches rpt.
                ReportsBase.SetReportTypeInParameter(_mActvtyRptParameters, rpt);

                _isAdmin = isAdmin;

                // Setting SelectedIndex raises ComboBox_SelectionChanged, which stores the type
                // parsed from the item's Tag. For a matching item that is the same rpt. When
                // nothing matches, the index is -1, no item is added and the value stored above
                // stays.
                cbReport.SelectedIndex = GetSelectedIndex(rpt);

                ReportsBase.SetOldOrderrInParameter(_mActvtyRptParameters, Convert.ToString(dr["OBookType"]));
                // The System parameter ends up as either the row's OAlertD text or
                // Constants._ALGO. _ALGO is used when the column is absent, the value is null, the
                // value converts to an empty string (DBNull does), or the value already equals
                // _ALGO. Only a non-empty, non-_ALGO OAlertD value is stored as is.
                if (dr.Table.Columns.Contains("OAlertD"))
                {
                    if (dr["OAlertD"] != null)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(dr["OAlertD"])))
                        {
                            if (Convert.ToString(dr["OAlertD"]) != Constants._ALGO)
                            {
                                ReportsBase.SetSystemInParameter(_mActvtyRptParameters, Convert.ToString(dr["OAlertD"]));

                                // For non-admin users, the child order is looked up in the cached
                                // dtReportChildTemp table by OOrderNumber equal to the OAlertD
                                // text. Only the first match is used. When no row matches, the
                                // child parameters keep whatever they held before.
                                if (!_isAdmin)
                                {
                                    DataRow[] drChild = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtReportChildTemp.Select("OOrderNumber='" + Convert.ToString(dr["OAlertD"]) + "'");
                                    if (drChild.Length > 0)
                                    {
                                        ReportsBase.SetChildOrderIDInParameter(_mActvtyRptParameters, Convert.ToString(drChild[0]["OID"]));
                                        ReportsBase.SetChildClientCodeInParameter(_mActvtyRptParameters, Convert.ToString(drChild[0]["OClCode"]));
                                        // A null or empty OTStamp gives 0, and other text is
                                        // parsed as Int64, so "42" becomes 42. Non-numeric text
                                        // throws, which ends Initialize here with the error
                                        // logged.
                                        ReportsBase.SetChildStat(_mActvtyRptParameters, drChild[0]["OTStamp"] == null ? 0 : string.IsNullOrEmpty(Convert.ToString(drChild[0]["OTStamp"])) == true ? 0 : Convert.ToInt64(Convert.ToString(drChild[0]["OTStamp"])));
                                        ReportsBase.SetChildSymbolInParameter(_mActvtyRptParameters, Convert.ToString(drChild[0]["OScripCd"]));
                                        ReportsBase.SetChildSeriesInParameter(_mActvtyRptParameters, Convert.ToString(drChild[0]["OExp"]));
                                    }
                                }
                            }
                            else
                                ReportsBase.SetSystemInParameter(_mActvtyRptParameters, Constants._ALGO);
                        }
                        else
                            ReportsBase.SetSystemInParameter(_mActvtyRptParameters, Constants._ALGO);
                    }
                    else
                        ReportsBase.SetSystemInParameter(_mActvtyRptParameters, Constants._ALGO);
                }
                else
                    ReportsBase.SetSystemInParameter(_mActvtyRptParameters, Constants._ALGO);

                // These fields are stored for every row, whatever the System branch above chose.
                ReportsBase.SetOrderNoInParameter(_mActvtyRptParameters, Convert.ToString(dr["OOrderNo"]));
                ReportsBase.SetUserIdInParameter(_mActvtyRptParameters, Convert.ToString(dr["OUserId"]));
                ReportsBase.SetExchangeInParameter(_mActvtyRptParameters, Convert.ToString(dr["OSegment"]));
                ReportsBase.SetOrderIDInParameter(_mActvtyRptParameters, Convert.ToString(dr["OID"]));
                // OScripCd is optional. When the column is absent, the symbol parameter is left
                // unchanged.
                if (dr.Table.Columns.Contains("OScripCd"))
                {
                    ReportsBase.SetSymbolinParameter(_mActvtyRptParameters, Convert.ToString(dr["OScripCd"]));
                }
                ReportsBase.SetSeriesInParameter(_mActvtyRptParameters, Convert.ToString(dr["OExp"]));
                ReportsBase.SetClientcodeInParameter(_mActvtyRptParameters, Convert.ToString(dr["OClCode"]));
                // Same stamp rule as for the child order: null or empty gives 0, and otherwise the
                // text is parsed as Int64.
                ReportsBase.SetStat(_mActvtyRptParameters, dr["OTStamp"] == null ? 0 : string.IsNullOrEmpty(Convert.ToString(dr["OTStamp"])) ? 0 : Convert.ToInt64(Convert.ToString(dr["OTStamp"])));

                // Registers the parameters again now that they carry the row's values, which
                // replaces the default-only registration from the constructor.
                ReportsBase.CreateUserActivityReport(this, _mActvtyRptParameters);

                // For an _ALGO row, Pending is checked only for admins and is set false otherwise.
                // For a row with a real OAlertD value, Pending is always checked. Refresh and
                // filtering later branch on radioButtonSettled, so this choice decides whether the
                // client code or the System value is used.
                if (ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) == Constants._ALGO)
                {
                    radioButtonPending.IsChecked = (isAdmin == true) ? true : false;
                }
                else
                {
                    radioButtonPending.IsChecked = true;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> Initialize", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the index of the first ComboBoxItem whose Tag text equals the enum name. When
        /// none matches, FirstOrDefault gives null and IndexOf returns -1, so the caller gets -1,
        /// not 0. The value 0 comes only from the path after an exception.
        /// </summary>
        private int GetSelectedIndex(ReportsName rpt)
        {
            try
            {
                ComboBoxItem cb = cbReport.Items.OfType<ComboBoxItem>().FirstOrDefault(q => Convert.ToString(q.Tag) == rpt.ToString());
                return cbReport.Items.IndexOf(cb);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> GetSelectedIndex", "Error : " + ex.Message + "\r" + "Stack Trace : " + ex.StackTrace);
            }
            return 0;
        }

        /// <summary>
        /// Sets the layout path, for example ReportLayFolderPath + "\OrderDetailsRpt.xml", and
        /// rebuilds the grid for the three supported report types. Any other type only changes the
        /// path. Column setup and data selection read the report type stored in the parameters, not
        /// this argument, so the two can differ.
        /// </summary>
        public void UpdateDetailsReport(ReportsName reportType)
        {
            try
            {
                _rptName = FoldersPath.Reference.ReportLayFolderPath + @"\" + reportType + "Rpt.xml";

                switch (reportType)
                {
                    case ReportsName.SquareOffDetails:
                        PopulateGridNew();
                        break;
                    case ReportsName.OrderDetails:
                        PopulateGridNew();
                        break;
                    case ReportsName.TradeDetails:
                        PopulateGridNew();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> UpdateDetailsReport", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the grid's ColumnsPopulated event. If the layout file exists, the saved layout
        /// is restored and then only headers are applied, with true keeping the user's column
        /// order. Otherwise the fixed default order and the headers are both applied.
        /// </summary>
        private void grdDetail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid != null)
                {
                    if ((grid.View) != null)
                    {
                        if (_rptName != null && File.Exists(_rptName))
                        {
                            grid.RestoreLayoutFromXml(_rptName);
                            PopulateOneTimeColumns((GridControl)grid, true);
                        }
                        else
                        {
                            PopulateOneTimeColumns((GridControl)grid, false);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> grdDetail_ColumnsPopulated", "Error : " + Convert.ToString(Ex) + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Chooses the column setup from the report type stored in the parameters. Types other than
        /// the three handled here get no header or order changes.
        /// </summary>
        private void PopulateOneTimeColumns(GridControl grid, bool isGridPopulatedUsingUserActivity = false)
        {
            try
            {
                ReportsName reportName = ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters);

                switch (reportName)
                {
                    case ReportsName.SquareOffDetails:
                        SetOneTimeSquareOffDetailsParam(grid, isGridPopulatedUsingUserActivity);
                        break;
                    case ReportsName.OrderDetails:
                        SetOneTimeParam(grid, isGridPopulatedUsingUserActivity);
                        break;
                    case ReportsName.TradeDetails:
                         SetOneTimeTradeDetailsParam(grid, isGridPopulatedUsingUserActivity);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> PopulateOneTimeColumns", "Error : " + Convert.ToString(Ex) + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Order-details columns. The Count check skips a grid with no columns. The assignments run
        /// in order and stop at the first column the table lacks, and the exception is logged, so
        /// every column named here is expected in the order-details table.
        /// </summary>
        private void SetOneTimeParam(GridControl grid, bool isGridPopulatedUsingUserActivity = false)
        {
            try
            {
                if (grid.Columns.Count > 0)
                {
                    // After a saved layout has been restored, the user's order is kept and only
                    // the captions below are reapplied. Without a layout, fourteen columns get
                    // positions 0 through 13.
                    if (!isGridPopulatedUsingUserActivity)
                    {
                        grid.Columns["OInitiator"].VisibleIndex = 0;
                        grid.Columns["OTerminalId"].VisibleIndex = 1;
                        grid.Columns["OChannel"].VisibleIndex = 2;
                        grid.Columns["OWerehouseCode"].VisibleIndex = 3;
                        grid.Columns["OOrderType"].VisibleIndex = 4;
                        grid.Columns["OSettor"].VisibleIndex = 5;
                        grid.Columns["OExchOrdNo"].VisibleIndex = 6;
                        grid.Columns["OTransacNo"].VisibleIndex = 7;
                        grid.Columns["OSPair"].VisibleIndex = 8;
                        grid.Columns["OScripName_SA"].VisibleIndex = 9;
                        grid.Columns["OAlertId"].VisibleIndex = 10;
                        grid.Columns["OStatus"].VisibleIndex = 11;
                        grid.Columns["OIOCode"].VisibleIndex = 12;
                        grid.Columns["OSErrDesc"].VisibleIndex = 13;
                    }

                    // Captions are applied in both cases. OSErrDesc gets a position above but no
                    // caption here, so it keeps the grid's generated header.
                    grid.Columns["OTerminalId"].Header = "Terminal ID";
                    grid.Columns["OInitiator"].Header = "Order Source";
                    grid.Columns["OChannel"].Header = "Channel";
                    grid.Columns["OOrderType"].Header = "Order Type";
                    grid.Columns["OSettor"].Header = "Settlor";
                    grid.Columns["OExchOrdNo"].Header = "Order No";
                    grid.Columns["OTransacNo"].Header = "Transaction No";
                    grid.Columns["OSPair"].Header = "ID";
                    grid.Columns["OScripName_SA"].Header = "Series";
                    grid.Columns["OAlertId"].Header = "Alert ID";
                    grid.Columns["OStatus"].Header = "Status";
                    grid.Columns["OIOCode"].Header = "Action";
                    grid.Columns["OWerehouseCode"].Header = "Token";
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SetOneTimeParam", "Error : " + ex.Message + "\r" + "Stack Trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Trade-details columns. Without a saved layout, nineteen columns get positions 0 through
        /// 18, and all nineteen get captions in either case. As with order details, the first
        /// column missing from the table ends the method with a logged exception.
        /// </summary>
        private void SetOneTimeTradeDetailsParam(GridControl grid, bool isGridPopulatedUsingUserActivity = false)
        {
            try
            {
                if (grid.Columns.Count > 0)
                {
                    if (!isGridPopulatedUsingUserActivity)
                    {
                        grid.Columns["OTrdToken"].VisibleIndex = 0;
                        grid.Columns["OTrdOrderNo"].VisibleIndex = 1;
                        grid.Columns["OTrdId"].VisibleIndex = 2;
                        grid.Columns["OTrdStamp"].VisibleIndex = 3;
                        grid.Columns["OLC"].VisibleIndex = 4;
                        grid.Columns["OQty"].VisibleIndex = 5;
                        grid.Columns["OSLPrice"].VisibleIndex = 6;
                        grid.Columns["OStlPrice"].VisibleIndex = 7;
                        grid.Columns["OSldGive"].VisibleIndex = 8;
                        grid.Columns["OInitiator"].VisibleIndex = 9;
                        grid.Columns["OMinQty"].VisibleIndex = 10;
                        grid.Columns["OIOCode"].VisibleIndex = 11;
                        grid.Columns["OValue"].VisibleIndex = 12;
                        grid.Columns["OPerc"].VisibleIndex = 13;
                        grid.Columns["OUpdates"].VisibleIndex = 14;
                        grid.Columns["OTotReasonCode"].VisibleIndex = 15;
                        grid.Columns["OBSReasonCode"].VisibleIndex = 16;
                        grid.Columns["OFOrg"].VisibleIndex = 17;
                        grid.Columns["OTime"].VisibleIndex = 18;
                    }

                    grid.Columns["OUpdates"].Header = "Updates";
                    grid.Columns["OTrdToken"].Header = "Trade Token";
                    grid.Columns["OValue"].Header = "Value";
                    grid.Columns["OTrdOrderNo"].Header = "Trade Order No";
                    grid.Columns["OPerc"].Header = "Percentage";
                    grid.Columns["OIOCode"].Header = "Action";
                    grid.Columns["OBSReasonCode"].Header = "Reason Code";
                    grid.Columns["OTrdId"].Header = "Trade ID";
                    grid.Columns["OTotReasonCode"].Header = "Total Reason Code";
                    grid.Columns["OTrdStamp"].Header = "Trade Time";
                    grid.Columns["OLC"].Header = "LC";
                    grid.Columns["OQty"].Header = "Quantity";
                    grid.Columns["OSldGive"].Header = "Sld/Give";
                    grid.Columns["OSLPrice"].Header = "Price";
                    grid.Columns["OInitiator"].Header = "Order Source";
                    grid.Columns["OStlPrice"].Header = "Settlement Price";
                    grid.Columns["OFOrg"].Header = "Origin";
                    grid.Columns["OTime"].Header = "Time";
                    grid.Columns["OMinQty"].Header = "Min Qty";
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SetOneTimeTradeDetailsParam", "Error : " + ex.Message + "\r" + "Stack Trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Square-off columns get captions only, and the flag argument is not read. Column order
        /// therefore comes from the table or from the restored layout file.
        /// </summary>
        private void SetOneTimeSquareOffDetailsParam(GridControl grid, bool isGridPopulatedUsingUserActivity = false)
        {
            try
            {
                if (grid.Columns.Count > 0)
                {
                    grid.Columns["OBatchno"].Header = "Batch No";
                    grid.Columns["OScripName_SA"].Header = "Scrip Name";
                    grid.Columns["OTrlOrderNo"].Header = "Order No";
                    grid.Columns["OStatus"].Header = "Order Status";
                    grid.Columns["ONew"].Header = "New";
                    grid.Columns["OIOCode"].Header = "Action";
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SetOneTimeSquareOffDetailsParam", "Error : " + ex.Message + "\r" + "Stack Trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the filtered cached view. ToTable copies only rows that pass the
        /// view's RowFilter, so the grid is bound to its own copy and not to the shared cached
        /// table. ItemsSource is set to null first so the new table replaces the old binding.
        /// </summary>
        private void PopulateGridNew()
        {
            try
            {
                DataView dv = null;
                dv = GetDataForGrid();
                if (dv != null)
                {
                    grdDetail.ItemsSource = null;
                    grdDetail.ItemsSource = dv.ToTable();
                    // The flag is held true around PopulateColumns, so any column-change handler
                    // raised by the rebuild returns early and does not save a layout.
                    _isFrozenCol = true;
                    grdDetail.PopulateColumns();
                    _isFrozenCol = false;
                    // The empty-state notice shows both for a view with zero rows and, in the else
                    // branch, for a null view, which means an unsupported report or a cached table
                    // with no columns.
                    if (dv.Count > 0)
                        noItems.Visibility = Visibility.Collapsed;
                    else
                        noItems.Visibility = Visibility.Visible;
                }
                else
                {
                    noItems.Visibility = Visibility.Visible;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> PopulateGridNew", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            GetLatestRptDetails();
        }
        /// <summary>
        /// Clears the grid and sends requests for fresh detail data. It does not refill the grid
        /// itself; UpdateDetailsReport does that from the cached tables.
        /// </summary>
        public void GetLatestRptDetails()
        {
            try
            {
                // When CashReportWindow.GetInstance(true) returns true, the grid is cleared and no
                // request is sent.
                if (CashReportWindow.GetInstance(true))
                {
                    grdDetail.ItemsSource = null;
                    return;
                }

                grdDetail.ItemsSource = null;
                switch (ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters))
                {
                    // For trade details, Settled mode checks the order source and old-order flag
                    // of the main order. Pending mode for non-admins checks the child order's
                    // values instead, and admins in pending mode are not checked. A false result
                    // from TypeOfOrder returns with the grid already cleared and no request sent.
                    case ReportsName.TradeDetails:
                        if (radioButtonSettled.IsChecked == true)
                        {
                            if (!TypeOfOrder(ReportsBase.GetOrderSourceFromParameter(_mActvtyRptParameters), ReportsBase.GetOldOrderrFromParameter(_mActvtyRptParameters)))
                                return;
                        }
                        else if (!_isAdmin)
                        {
                            if (!TypeOfOrder(ReportsBase.GetChildOrderSourceFromParameter(_mActvtyRptParameters), ReportsBase.GetChildOldOrderFromParameter(_mActvtyRptParameters)))
                                return;
                        }
                        break;
                    // Square-off details are blocked when the stored request type is
                    // Constants._EDIS.
                    case ReportsName.SquareOffDetails:
                        if (!EDISFilter())
                            return;
                        break;
                    default:
                        break;
                }

                // The book type parameter is keyed by the client code in Settled mode and by the
                // System value in Pending mode. In Pending mode with an empty or _ALGO System
                // value, nothing is set here, and SendMessageForHistoryOrderDetails sends nothing
                // either.
                if (radioButtonSettled.IsChecked == true)
                {
                    BaseRequest.Instance.SetFnOBookTypeParameter(ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters), ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters));
                }
                else if (!string.IsNullOrEmpty(ReportsBase.GetSystemFromParameter(_mActvtyRptParameters)))
                {
                    if (ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) != Constants._ALGO)
                    {
                        BaseRequest.Instance.SetFnOBookTypeParameter(ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters), ReportsBase.GetSystemFromParameter(_mActvtyRptParameters));
                    }
                }
                SendMessageForHistoryOrderDetails(ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> GetLatestRptDetails", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends the order-history request and the child-order request, using the same mode
        /// branching as GetLatestRptDetails. Settled mode passes two values to the child request:
        /// order type and client code. Pending mode with a real System value passes three: order
        /// type, System value and client code.
        /// </summary>
        private void SendMessageForHistoryOrderDetails(ReportsName reportType)
        {
            try
            {
                if (radioButtonSettled.IsChecked == true)
                {
                    BaseRequest.Instance.NewOrderHistory(ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters));
                    ReportsBase.RequestChildOrderForReportType(reportType, new string[] { ReportsBase.GetOrderTypeFromReportParameters(_mActvtyRptParameters), ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters) });
                }
                else if (!string.IsNullOrEmpty(ReportsBase.GetSystemFromParameter(_mActvtyRptParameters)))
                {
                    if (ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) != Constants._ALGO)
                    {
                        BaseRequest.Instance.NewOrderHistory(ReportsBase.GetSystemFromParameter(_mActvtyRptParameters));
                        ReportsBase.RequestChildOrderForReportType(reportType, new string[] { ReportsBase.GetOrderTypeFromReportParameters(_mActvtyRptParameters), ReportsBase.GetSystemFromParameter(_mActvtyRptParameters), ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters) });
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SendMessageForHistoryOrderDetails", "Error : " + ex.Message + "\r" + "Stack Trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false, which blocks the request, for order sources _RMS, _DMS, _BOB, _BOP and
        /// _NEW, and for _NSE when isOldOrder is 0. So _NSE with isOldOrder 1 returns true, and
        /// _NSE with 0 returns false. An exception also returns false.
        /// </summary>
        private bool TypeOfOrder(string strOrderType, Int64 isOldOrder)
        {
            try
            {
                if (Convert.ToString(strOrderType) == Constants._RMS ||
                    Convert.ToString(strOrderType) == Constants._DMS ||
                    Convert.ToString(strOrderType) == Constants._BOB ||
                    Convert.ToString(strOrderType) == Constants._BOP ||
                    Convert.ToString(strOrderType) == Constants._NEW
                    || (Convert.ToString(strOrderType) == Constants._NSE && isOldOrder == 0)
                    )
                    return false;
                return true;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> TypeOfOrder", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns false only when the stored request type equals Constants._EDIS, and also when
        /// reading it throws. Every other value returns true.
        /// </summary>
        private bool EDISFilter()
        {
            try
            {
                switch (ReportsBase.GetRequestTypeFromParameter(_mActvtyRptParameters))
                {
                    case Constants._EDIS:
                        return false;
                    default:
                        break;
                }
                return true;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> EDISFilter", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Context-menu handler. The Tag text must name a ReportOptions value, because Enum.Parse
        /// throws on anything else and the catch logs it. ResetCurrentReport finds its grid through
        /// the menu's PlacementTarget and does nothing when either the menu or the grid cannot be
        /// found.
        /// </summary>
        private void mnuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem bb = sender as MenuItem;
                if (bb != null && bb.Tag != null)
                {
                    switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), Convert.ToString(bb.Tag)))
                    {
                        case ReportOptions.ResetToDefault:
                            GetLatestRptDetails();
                            break;
                        case ReportOptions.ResetCurrentReport:
                            var cm = bb.Parent as ContextMenu;
                            if (cm == null)
                            {
                                return;
                            }
                            var grid = cm.PlacementTarget as GridControl;
                            if (grid == null)
                            {
                                return;
                            }
                            ReportsBase.ResetReports(grid, ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> mnuItem_Click", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Pressing Escape in the grid shows a warning message containing the current client code.
        /// </summary>
        private void grdDetail_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    string message = String.Concat("Client Code : ", ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters));
                    GeneralFunctions.WarningMessage(GeneralEvents.Reference, this, message, false);
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> grdDetail_KeyDown", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the layout after a user column-width change and records a CustomizedColumns usage
        /// event. The sender must be a GridColumn, and its Parent is cast directly to GridControl,
        /// so a parent of another type throws and is logged.
        /// </summary>
        private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                if (_isFrozenCol)
                {
                    return;
                }
                GridColumn col = sender as GridColumn;
                if (col == null)
                    return;

                GridControl grid = (GridControl)col.Parent;
                if (grid == null)
                    return;


                ReportsBase.SaveGridLayout(grid, ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));

                SendUsageData(Constants.eUserAction.CustomizedColumns);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> View_ActualWidthColumnsChanged", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }
        /// <summary>
        /// Unlike the width and order handlers, this one sends the usage event even when the sender
        /// is not a GridColumn. The layout is saved only when the sender is a GridColumn.
        /// </summary>
        private void View_VisibleColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                if (_isFrozenCol)
                {
                    return;
                }
                GridColumn col = sender as GridColumn;
                if (col != null)
                {
                    ReportsBase.SaveGridLayout((GridControl)col.Parent, ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));
                }

                SendUsageData(Constants.eUserAction.CustomizedColumns);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> View_VisibleColumnsChanged", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves the layout after the user moves a column, using the same checks and steps as the
        /// width handler.
        /// </summary>
        private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                if (_isFrozenCol)
                {
                    return;
                }
                GridColumn col = sender as GridColumn;
                if (col == null)
                    return;
                GridControl grid = (GridControl)col.Parent;
                if (grid == null)
                    return;


                ReportsBase.SaveGridLayout(grid, ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));

                SendUsageData(Constants.eUserAction.CustomizedColumns);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> View_VisibleIndexColumnsChanged", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends one usage record for this report. It reuses the object returned by GetInstance and
        /// overwrites its report type, set to the enum's integer value, and its action before
        /// sending.
        /// </summary>
        private void SendUsageData(Constants.eUserAction action)
        {
            try
            {
                UATNewReport u = ServerReceiveMessageHistoryReport.GetInstance();
                u.ReportType = Convert.ToInt32(ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));
                u.UserAction = action;

                ServerReceiveMessageHistoryReport.SendReport(u);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SendUsageData", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Toolbar handler. A null Tag converts to an empty string, which Enum.Parse rejects, and
        /// the catch logs it. ResetCurrentReport here always targets grdDetail, and SaveTheGrid
        /// writes the layout file.
        /// </summary>
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                BarButtonItem bb = sender as BarButtonItem;
                if (bb != null)
                {
                    switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), Convert.ToString(bb.Tag)))
                    {
                        case ReportOptions.ResetToDefault:
                            GetLatestRptDetails();
                            break;
                        case ReportOptions.ResetCurrentReport:
                            ReportsBase.ResetReports(grdDetail, ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters));
                            break;
                        case ReportOptions.SaveTheGrid:
                            SaveGridLayoutToXML();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> btnItemClick_Click", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the current layout to _rptName only when the layout folder exists. It then
        /// regenerates the columns with the flag set, so ColumnsPopulated restores the file just
        /// written without triggering another save.
        /// </summary>
        private void SaveGridLayoutToXML()
        {
            try
            {
                if (new DirectoryInfo(FoldersPath.Reference.ReportLayFolderPath).Exists)
                {
                    grdDetail.SaveLayoutToXml(_rptName);
                    _isFrozenCol = true;
                    grdDetail.PopulateColumns();
                    _isFrozenCol = false;
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> SaveGridLayoutToXML", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// For column header menus only, hides the four items whose link text equals one of the
        /// listed captions. Other menu types are left unchanged.
        /// </summary>
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType == GridMenuType.Column)
                {
                    for (int i = 0; i < e.Menu.ItemLinks.Count; i++)
                    {
                        if ((e.Menu.ItemLinks[i]).ToString() == "Best Fit" || (e.Menu.ItemLinks[i]).ToString() == "Best Fit (all columns)" || (e.Menu.ItemLinks[i]).ToString() == "Freeze Column" || (e.Menu.ItemLinks[i]).ToString() == "Unfreeze Column")
                        {
                            e.Menu.ItemLinks[i].Visible = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> gvDetail_ShowGridMenu", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the DefaultView of the cached table for the stored report type, filtered to rows
        /// with a non-empty OScripCd and an OClCode equal to the client code (Settled mode) or the
        /// System value (Pending mode). Because DefaultView belongs to the shared table, the filter
        /// stays on that view after this call. The method returns null when the table has no
        /// columns, when the report type is not one of the three, or when an exception occurs.
        /// </summary>
        private DataView GetDataForGrid()
        {
            DataView dv=null;
            try
            {
                ReportsName reportName = ReportsBase.GetReportNameFromReportParameters(_mActvtyRptParameters);

                switch (reportName)
                {
                    case ReportsName.OrderDetails:
                        if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails).dtNewOrderDetails.Columns.Count > 0)
                        {
                            dv =((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails).dtNewOrderDetails.DefaultView;
                            // In Pending mode for an _ALGO row, the System value is _ALGO itself,
                            // so only rows whose OClCode equals that constant remain.
                            if (radioButtonSettled.IsChecked == true)
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters) + "'";
                            else
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) + "'";
                        }
                        break;
                    case ReportsName.TradeDetails:
                        if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails).dtTradeDetail.Columns.Count > 0)
                        {
                            dv = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails).dtTradeDetail.DefaultView;
                            if (radioButtonSettled.IsChecked == true)
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters) + "'";
                            else
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) + "'";
                        }
                        break;
                    case ReportsName.SquareOffDetails:
                         if (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails).dtTrlDetails.Columns.Count > 0)
                        {
                            dv = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails).dtTrlDetails.DefaultView;
                            if (radioButtonSettled.IsChecked == true)
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetClientcodeInParameter(_mActvtyRptParameters) + "'";
                            else
                                dv.RowFilter = "OScripCd <> '' And OClCode='" + ReportsBase.GetSystemFromParameter(_mActvtyRptParameters) + "'";
                        }
                         break;
                    default:
                        break;
                }
                return dv;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> GetDataForGrid", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
                return null;
            }         
        }

        /// <summary>
        /// Stores the report type named by the newly selected item's Tag. If TryParse fails,
        /// reportType is left at default(ReportsName) and that value is still stored. The grid is
        /// not refreshed here.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count > 0)
                {
                    ComboBoxItem cbi = e.AddedItems[0] as ComboBoxItem;
                    if (cbi != null)
                    {
                        if (cbi.Tag != null)
                        {
                            ReportsName reportType;
                            Enum.TryParse(Convert.ToString(cbi.Tag), out reportType);

                            ReportsBase.SetReportTypeInParameter(_mActvtyRptParameters, reportType);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.CreateTradeTigerLog("CashOrderRptDetails -> ComboBox_SelectionChanged", "Error : " + Ex.Message + "\r" + "Stack Trace : " + Ex.StackTrace);
            }
        }
    }
}
