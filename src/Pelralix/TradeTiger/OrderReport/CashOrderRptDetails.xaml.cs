/*
 * Shows one order's detail report (order, trade or trail details) in a grid. The shared report
 * component `componentReport` holds the state: report type, order id, codes and loaded flags.
 * `Initialize` fills it from a report row. The radio-button handler and `UpdateDetailsReport` then
 * bind a view filtered from the shared cached tables, or ask the framework for data when the cache
 * is empty or the order fails validation. The layout path must be set before the grid populates
 * its columns. That step restores a saved XML layout, or applies a default column order and
 * headers. It then hooks column width, visibility and position changes, which write the layout
 * back to XML and raise a user-action event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashOrderRptDetails.xaml
    /// </summary>
    public partial class CashOrderRptDetailsOld
    {
        #region Global Variables

        /// <summary>
        /// Central state for the control: every method reads the current report type, order id,
        /// client and exchange codes from this component rather than from fields of its own.
        /// </summary>
        ORReportComponent componentReport;
        /// <summary>
        /// Set by `Initialize` and read only by `GetOrderNo`, where it matters only for trail
        /// details.
        /// </summary>
        bool isChildRow;

        /// <summary>
        /// Layout file for the current report type; empty until `UpdateDetailsReport` or the radio
        /// handler sets it. An empty path fails the `File.Exists` check, so the grid then falls
        /// back to the default column layout.
        /// </summary>
        string strExportFilePath = string.Empty;
        /// <summary>
        /// Captured by `Initialize` from the row's DroppedOrderID and used by `GetOrderNo` as the
        /// default order number.
        /// </summary>
        string strDroppedOrderId = string.Empty;
        /// <summary>
        /// Keeps its previous value when the row has no CNNOrderNo column; on a first call that is
        /// the empty string.
        /// </summary>
        string strCNNorderNo = string.Empty;

        /// <summary>
        /// Compared with the FILLED and PositionRollover1 constants in `GetOrderNo` to choose
        /// between the CNN and dropped order numbers.
        /// </summary>
        string strCoverOrderId = string.Empty;

        /// <summary>
        /// Columns that currently carry the value-changed handlers, so they can be detached before
        /// the next population attaches them again.
        /// </summary>
        List<GridColumn> hookedColumns = new List<GridColumn>();
        #endregion

        #region Contructor
        /// <summary>
        /// Builds the control with the default report type, then applies visual styles. Any
        /// exception is logged, not rethrown, so a failure leaves the control partly built.
        /// </summary>
        public CashOrderRptDetailsOld()
        {
            try
            {
                InitializeComponent();

                componentReport = new ORReportComponent();
                // Resets the report type to the enum default until `Initialize` supplies the real
                // one.
                RptComponentHelper.ReportsName(componentReport, default(ReportsName));

                VisualHelper.UpdatedVisualStyles(this, componentReport);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.Constructor()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Copies one report row into the component. The order of steps matters: the report type,
        /// `isChildRow`, and the CNN and cover order ids must be set before `GetOrderNo` runs on
        /// the order-number line. Only CNNOrderNo and ExpiryDate are optional. Any other missing
        /// column throws; the catch logs it, and every field after that point stays unset.
        /// </summary>
        public void Initialize(ReportsName rpt, DataRow dr, bool isChildRow)
        {
            try
            {
                // Set first because `GetOrderNo` and the visual style update both read the report
                // type from the component.
                RptComponentHelper.ReportsName(componentReport, rpt);

                this.isChildRow = isChildRow;

                strDroppedOrderId = dr["DroppedOrderID"].GetStringValue();
                if (dr.Table.Columns.Contains("CNNOrderNo"))
                    strCNNorderNo = dr["CNNOrderNo"].GetStringValue();

                strCoverOrderId = dr["CoverOrderID"].GetStringValue();

                RptComponentHelper.UpdateRowDetails(componentReport, dr["DateTime"].GetStringValue());
                // The dropped order id becomes the component's OrderID. Later steps use it for the
                // row filter, the pre-requests, the multicast match and the Escape window name.
                RptComponentHelper.UpdateOrderID(componentReport, dr["DroppedOrderID"].GetStringValue());

                // The displayed order number can differ from the order id; see `GetOrderNo`.
                RptComponentHelper.UpdateOrderNo(componentReport, GetOrderNo());

                RptComponentHelper.TransactionType(componentReport, dr["TransactionType"].GetStringValue());
                RptComponentHelper.Scrip(componentReport, dr["ExchangeDescription"].GetStringValue());
                RptComponentHelper.LimitPrice(componentReport, dr["LimitPrice"].GetStringValue());
                if (dr.Table.Columns.Contains("ExpiryDate"))
                    RptComponentHelper.ExpiryDate(componentReport, dr["ExpiryDate"].GetStringValue());
                RptComponentHelper.Product(componentReport, dr["Product"].GetStringValue());
                RptComponentHelper.StopLoss(componentReport, dr["StoplossPrice"].GetStringValue());
                // A null item or an empty string gives 0; otherwise the text is parsed as a long,
                // so "25" gives 25. Text such as "2.5" throws a FormatException, and the catch
                // ends the method before the visual style update.
                RptComponentHelper.Qty(componentReport, dr["Qty"] == null ? 0L : string.IsNullOrEmpty(dr["Qty"].GetStringValue()) ? 0L : Convert.ToInt64(dr["Qty"].GetStringValue()));

                VisualHelper.UpdatedVisualStyles(this, componentReport);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.Initialize()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }


        /// <summary>
        /// Only a parent row of the trail details report can differ from the dropped order id. If
        /// its cover order id is FILLED or PositionRollover1, the CNN order number is returned
        /// instead. An empty CNN value or "0" returns an empty string, so CNN "0" gives "" and CNN
        /// "12345" gives "12345". A child row, any other cover id, or any other report type returns
        /// the dropped order id. After an exception the method returns whatever had been assigned
        /// so far, which may be empty.
        /// </summary>
        private string GetOrderNo()
        {
            string strOrderNo = string.Empty;

            try
            {
                if (RptComponentHelper.ReportsName(componentReport) == Global.ReportsName.TrailDetails)
                {
                    if (!isChildRow)
                    {
                        if (strCoverOrderId.EqualsIgnoreCase(Constants.FILLED) || strCoverOrderId.EqualsIgnoreCase(Constants.PositionRollover1))
                        {
                            if (string.IsNullOrEmpty(strCNNorderNo) || strCNNorderNo.EqualsIgnoreCase("0"))
                                return string.Empty;
                            else
                                strOrderNo = strCNNorderNo;
                        }
                        else
                            strOrderNo = strDroppedOrderId;
                    }
                    else
                        strOrderNo = strDroppedOrderId;
                }
                else
                    strOrderNo = strDroppedOrderId;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.GetOrderNo()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }

            return strOrderNo;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies a pushed update for this order: only the limit price and stop loss are
        /// refreshed, and every other field keeps the value set by `Initialize`.
        /// </summary>
        public void UpdateRptOnMultiCast(DataRow dr)
        {
            try
            {
                RptComponentHelper.LimitPrice(componentReport, dr["LimitPrice"].GetStringValue());
                RptComponentHelper.StopLoss(componentReport, dr["StoplossPrice"].GetStringValue());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.UpdateRptOnMultiCast()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// The first call for a report type only sets its loaded flag and does not touch the grid.
        /// Later calls rebind the grid from the cache through `ReportGridViewUpdate`. Each call
        /// then focuses the matching radio button and points the layout path at the file for that
        /// type.
        /// </summary>
        public void UpdateDetailsReport(ReportsName reportType)
        {
            try
            {
                switch (reportType)
                {
                    case ReportsName.OrderDetails:

                        if (!RptComponentHelper.DetailsLoaded(componentReport))
                            RptComponentHelper.OrderDetailsLoaded(componentReport, true);
                        else
                            ReportGridViewUpdate();

                        // This only moves keyboard focus; it does not set the button's checked
                        // state.
                        rdoOrderDetails.Focus();

                        break;

                    case ReportsName.TradeDetails:

                        if (!RptComponentHelper.TradeDetailsLoaded(componentReport))
                            RptComponentHelper.TradeDetailsLoaded(componentReport, true);
                        else
                            ReportGridViewUpdate();

                        rdoTradeDetails.Focus();

                        break;

                    case ReportsName.TrailDetails:

                        if (!RptComponentHelper.TrailDetailsLoaded(componentReport))
                            RptComponentHelper.TrailDetailsLoaded(componentReport, true);
                        else
                            ReportGridViewUpdate();

                        rdoTrailDetails.Focus();
                        break;
                }

                // Built after the switch, so a report type with no case still gets a path. For
                // example, TradeDetails gives "CashOrderRptDetails_TradeDetailsChildRow.xml"
                // inside the report folder.
                strExportFilePath = Path.Combine(FoldersPath.Reference.ReportPath, string.Concat("CashOrderRptDetails_", reportType.ToString(), "ChildRow.xml"));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.UpdateDetailsReport()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Runs each time the grid generates its columns. If a saved layout file exists for the
        /// current type, it is restored and only the headers are reapplied, so the saved column
        /// order wins. Without a saved file the default order and headers are applied. The column
        /// change handlers are attached last, after the layout and headers are in place.
        /// </summary>
        private void grdDetail_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                var view = sender as GridControl;
                if (view != null)
                {
                    if (view.View != null)
                    {
                        if (strExportFilePath != null)
                        {
                            // The path is trimmed both here and on restore, so stray spaces in the
                            // folder path do not make a saved layout look missing.
                            if (File.Exists(strExportFilePath.TryTrim()))
                            {
                                view.RestoreLayoutFromXml(strExportFilePath.TryTrim());
                                // Passing true skips the default visible-index assignments so the
                                // restored order is kept; only the header texts are reapplied.
                                UpdateShowIndicatorAndVisibility(view, true);
                            }
                            else
                            {
                                UpdateShowIndicatorAndVisibility(view);
                            }
                        }
                        else
                        {
                            UpdateShowIndicatorAndVisibility(view);
                        }

                        // Add Column Events
                        AddColumnEventOpenFromCache(view);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.grdDetail_ColumnsPopulated()", string.Concat(ex.GetStringValue(), " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Dispatches on the current report type. A type with no case leaves the grid's columns
        /// untouched.
        /// </summary>
        private void UpdateShowIndicatorAndVisibility(GridControl view, bool isImported = false)
        {
            try
            {
                switch (RptComponentHelper.ReportsName(componentReport))
                {
                    case ReportsName.OrderDetails:
                        ShowIndicatorForOrderDetails(view, isImported);
                        break;
                    case ReportsName.TradeDetails:
                        ShowIndicatorForTradeDetails(view, isImported);
                        break;
                    case ReportsName.TrailDetails:
                        ShowIndicatorForTrailDetails(view, isImported);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.UpdateShowIndicatorAndVisibility()", string.Concat(ex.GetStringValue(), " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Without an imported layout, places 14 columns at positions 0 to 13 (Status first,
        /// Remarks last), then sets their headers; Remarks keeps its own header. Each column is
        /// looked up by field name. If the data source lacks one, the lookup fails and the catch
        /// ends the method, leaving the columns after it unchanged.
        /// </summary>
        private void ShowIndicatorForOrderDetails(GridControl view, bool isImported = false)
        {
            try
            {
                if (view.Columns.Count > 0)
                {
                    if (!isImported)
                    {
                        view.Columns["Status"].VisibleIndex = 0;
                        view.Columns["OrderID"].VisibleIndex = 1;
                        view.Columns["OrderNo"].VisibleIndex = 2;
                        view.Columns["TransactionType"].VisibleIndex = 3;
                        view.Columns["Scrip"].VisibleIndex = 4;
                        view.Columns["ExpiryDate"].VisibleIndex = 5;
                        view.Columns["OptionType"].VisibleIndex = 6;
                        view.Columns["DNS"].VisibleIndex = 7;
                        view.Columns["Product"].VisibleIndex = 8;
                        view.Columns["LimitPrice"].VisibleIndex = 9;
                        view.Columns["StopLoss"].VisibleIndex = 10;
                        view.Columns["DateTime"].VisibleIndex = 11;
                        view.Columns["Qty"].VisibleIndex = 12;
                        view.Columns["Remarks"].VisibleIndex = 13;
                    }

                    // Headers are set even when a layout was imported, so saved files cannot
                    // change these texts.
                    view.Columns["OrderID"].Header = Constants.DOID;
                    view.Columns["Status"].Header = "Tx-Status";
                    view.Columns["OrderNo"].Header = "Order No";
                    view.Columns["Scrip"].Header = "Scrip";
                    view.Columns["ExpiryDate"].Header = "Expiry Date";
                    view.Columns["OptionType"].Header = "Option Type";
                    view.Columns["DNS"].Header = "DNS";
                    view.Columns["Product"].Header = "Product";
                    view.Columns["LimitPrice"].Header = "Limit Price";
                    view.Columns["StopLoss"].Header = "Stop Loss";
                    view.Columns["DateTime"].Header = "Date Time";
                    view.Columns["Qty"].Header = "Qty";
                    view.Columns["TransactionType"].Header = "Tx-Type";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.ShowIndicatorForOrderDetails()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Without an imported layout, places 19 trade columns at positions 0 to 18, from TradeID
        /// through LastUpdatedQty, then sets their headers. A missing field name stops the method
        /// at that column, as in the order details version.
        /// </summary>
        private void ShowIndicatorForTradeDetails(GridControl view, bool isImported = false)
        {
            try
            {
                if (view.Columns.Count > 0)
                {
                    if (!isImported)
                    {
                        view.Columns["TradeID"].VisibleIndex = 0;
                        view.Columns["ExchangeOrderID"].VisibleIndex = 1;
                        view.Columns["ExchangeTradeID"].VisibleIndex = 2;
                        view.Columns["Exchange"].VisibleIndex = 3;
                        view.Columns["ExchangeDescription"].VisibleIndex = 4;
                        view.Columns["SecurityID"].VisibleIndex = 5;
                        view.Columns["Symbol"].VisibleIndex = 6;
                        view.Columns["Segment"].VisibleIndex = 7;
                        view.Columns["BuySell"].VisibleIndex = 8;
                        view.Columns["Status"].VisibleIndex = 9;
                        view.Columns["TradedPrice"].VisibleIndex = 10;
                        view.Columns["Qty"].VisibleIndex = 11;
                        view.Columns["TradedQty"].VisibleIndex = 12;
                        view.Columns["ClientID"].VisibleIndex = 13;
                        view.Columns["CNNOrderNo"].VisibleIndex = 14;
                        view.Columns["ProductType"].VisibleIndex = 15;
                        view.Columns["TradeDate"].VisibleIndex = 16;
                        view.Columns["LastUpdatePrice"].VisibleIndex = 17;
                        view.Columns["LastUpdatedQty"].VisibleIndex = 18;
                    }

                    view.Columns["CNNOrderNo"].Header = "CNN Order No";
                    view.Columns["TradeID"].Header = "Trade ID";
                    view.Columns["TradedQty"].Header = "Traded Qty";
                    view.Columns["ExchangeOrderID"].Header = "Exchange Order No";
                    view.Columns["ClientID"].Header = "Client ID";
                    view.Columns["Qty"].Header = "Qty";
                    view.Columns["TradeDate"].Header = "Date";
                    view.Columns["ExchangeTradeID"].Header = "Exchange Trade ID";
                    view.Columns["ProductType"].Header = "Product Type";
                    view.Columns["Exchange"].Header = "Exchange";
                    view.Columns["ExchangeDescription"].Header = "Description";
                    view.Columns["SecurityID"].Header = "Security ID";
                    view.Columns["BuySell"].Header = "Buy/Sell";
                    view.Columns["Symbol"].Header = "Symbol";
                    view.Columns["Status"].Header = "Tx-Status";
                    view.Columns["Segment"].Header = "Segment";
                    view.Columns["LastUpdatePrice"].Header = "Last Update Price";
                    view.Columns["LastUpdatedQty"].Header = "Last Updated Qty";
                    view.Columns["TradedPrice"].Header = "Traded Price";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.ShowIndicatorForTradeDetails()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Sets headers only; `isImported` is not read, so column order always comes from the data
        /// source or a saved layout. LimitPrice is shown as "Trigger Price" in this report.
        /// </summary>
        private void ShowIndicatorForTrailDetails(GridControl view, bool isImported = false)
        {
            try
            {
                if (view.Columns.Count > 0)
                {
                    view.Columns["TrailID"].Header = "Trail ID";
                    view.Columns["LimitPrice"].Header = "Trigger Price";
                    view.Columns["OptType"].Header = "Option Type";
                    view.Columns["DateTime"].Header = "Trail Time";
                    view.Columns["TrailStopLoss"].Header = "Trail Stop Loss";
                    view.Columns["Qty"].Header = "Qty";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.ShowIndicatorForTrailDetails()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Shared Checked handler for the three report radio buttons. Each Tag must hold a
        /// `ReportsName` member name, or `Enum.Parse` throws and the exception is logged. It
        /// switches the component's report type, recomputes the order number and layout path, and
        /// validates trade and trail requests. An invalid request fires a pre-request and returns
        /// without rebinding, so the grid keeps its previous rows. A valid one binds the filtered
        /// view.
        /// </summary>
        private void rdoOrderDetails_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var reportsName = default(ReportsName);

                var rdoBtn = sender as RadioButton;
                if (rdoBtn != null)
                {
                    DataView dv = null;

                    reportsName = (ReportsName)Enum.Parse(typeof(ReportsName), rdoBtn.Tag.GetStringValue());

                    RptComponentHelper.ReportsName(componentReport, reportsName);
                    // Recomputed because `GetOrderNo` depends on the report type that was just
                    // set.
                    RptComponentHelper.UpdateOrderNo(componentReport, GetOrderNo());

                    // Set before binding, so the column population that follows the new source can
                    // find the layout file for this type.
                    strExportFilePath = Path.Combine(FoldersPath.Reference.ReportPath, string.Concat("CashOrderRptDetails_", reportsName.ToString(), "ChildRow.xml"));

                    switch (RptComponentHelper.ReportsName(componentReport))
                    {
                        case ReportsName.OrderDetails:

                            dv = GetOrderDetailsDataView();

                            break;

                        case ReportsName.TradeDetails:

                            if (!IsValidDetailsRequest(RptComponentHelper.ExchangeGroup(componentReport), RptComponentHelper.InstrumentToken(componentReport)))
                            {
                                FirePreRequestsToFramework(RptComponentHelper.ReportsName(componentReport));
                                return;
                            }
                            else
                            {
                                dv = GetOrderDetailsDataView();
                            }
                            break;

                        case ReportsName.TrailDetails:

                            if (!IsValidTrlDetailsRequest())
                            {
                                FirePreRequestsToFramework(RptComponentHelper.ReportsName(componentReport));
                                return;
                            }
                            else
                            {
                                dv = GetOrderDetailsDataView();
                            }
                            break;
                    }

                    // Clearing the source first makes the grid drop the previous binding before
                    // taking the new view.
                    grdDetail.ItemsSource = null;
                    grdDetail.ItemsSource = dv;

                    grdDetail.RefreshData();

                    // A view with rows hides the "no data" label and ends here. Otherwise, with no
                    // table loaded or no matching rows, execution falls through to request data.
                    // The label is not made visible on this path.
                    if (dv != null)
                    {
                        if (dv.Count > 0)
                        {
                            lblDataNotAvailable.Visibility = Visibility.Collapsed;
                            return;
                        }
                    }

                    // Asks the framework for this report's data for the current order when the
                    // cache had nothing to show.
                    FirePreRequestsToFramework(RptComponentHelper.ReportsName(componentReport));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.rdoOrderDetails_Checked()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Rebinds the grid from the cached tables without contacting the framework. A null view
        /// leaves the old source bound and only shows the label; an empty view is bound and the
        /// label is shown.
        /// </summary>
        private void ReportGridViewUpdate()
        {
            try
            {
                DataView dv = null;


                dv = GetOrderDetailsDataView();

                if (dv != null)
                {
                    grdDetail.ItemsSource = null;
                    grdDetail.ItemsSource = dv;

                    grdDetail.RefreshData();

                    if (dv.Count > 0)
                    {
                        lblDataNotAvailable.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        lblDataNotAvailable.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    lblDataNotAvailable.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.ReportGridViewUpdate()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// The refresh button goes straight to a fresh request; it does not rebind from the cache
        /// first.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            GetLatestRptDetails();
        }


        /// <summary>
        /// Applies the same trade and trail validation as the radio handler, but returns silently
        /// when it fails. When the request is valid it asks for this report's data for the current
        /// order, then fires the pre-request. Order details are never validated.
        /// </summary>
        public void GetLatestRptDetails()
        {
            switch (RptComponentHelper.ReportsName(componentReport))
            {
                case ReportsName.TradeDetails:

                    if (!IsValidDetailsRequest(RptComponentHelper.ExchangeGroup(componentReport), RptComponentHelper.InstrumentToken(componentReport)))
                        return;

                    break;

                case ReportsName.TrailDetails:

                    if (!IsValidTrlDetailsRequest())
                        return;

                    break;
            }

            PreRequest.RequestParticularData(Framework.Instance, RptComponentHelper.ReportsName(componentReport), RptComponentHelper.OrderID(componentReport));
            FirePreRequestsToFramework(RptComponentHelper.ReportsName(componentReport));
        }


        /// <summary>
        /// First clears the framework's cached data for this order id. It then fires the
        /// pre-request with three arguments in a fixed order: client code, order id, exchange code.
        /// </summary>
        private void FirePreRequestsToFramework(ReportsName reportsName)
        {
            try
            {
                PreRequest.ClearParticularData(Framework.Instance, RptComponentHelper.OrderID(componentReport));

                PreRequest.FirePreRequest(reportsName, new string[] { RptComponentHelper.ClientCode(componentReport), RptComponentHelper.OrderID(componentReport), RptComponentHelper.ExchangeCode(componentReport) });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.FirePreRequestsToFramework()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Returns true only when the trimmed exchange group matches none of the Cash, FO, FOU, CDU
        /// and LD position-book groups. In addition, the group must differ from the PLD group or
        /// the instrument token must be non-zero. A match with any of the first five gives false. A
        /// PLD group gives false with token 0 and true with token 42. Any exception also gives
        /// false.
        /// </summary>
        private bool IsValidDetailsRequest(string strExcgGroup, long intInstToken)
        {
            try
            {
                if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupCash))
                    if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupFO))
                        if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupFOU))
                            if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupCDU))
                                if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupLD))
                                    if (!strExcgGroup.TryTrim().EqualsIgnoreCase(Constants.PositionBookExcgGroupPLD) || intInstToken != 0)
                                        return true;

                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.IsValidDetailsRequest()", string.Concat(ex.Message, " : ", ex.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Decides whether trail details may be requested from the component's special order
        /// status. A null status, SPCL_ERROR, or any status other than SPCL_FROZEN and DETAILS
        /// gives true. SPCL_FROZEN gives false. For DETAILS, exchange "NS" needs the NSE cash
        /// exchange group, and other exchanges need the further checks below. An exception gives
        /// false.
        /// </summary>
        private bool IsValidTrlDetailsRequest()
        {
            decimal dToken = 0;

            try
            {
                string strSpecialOrderStatus = RptComponentHelper.SpecialOrderStatus(componentReport);
                if (strSpecialOrderStatus != null)
                {
                    if (strSpecialOrderStatus.EqualsIgnoreCase("SPCL_FROZEN"))
                        return false;

                    if (strSpecialOrderStatus.EqualsIgnoreCase("SPCL_ERROR"))
                        return true;

                    if (strSpecialOrderStatus.EqualsIgnoreCase(Constants.DETAILS))
                    {
                        // The NS comparison trims the exchange text and ignores case.
                        if (RptComponentHelper.Exchange(componentReport).TryTrim().EqualsIgnoreCase("NS"))
                        {
                            if (!RptComponentHelper.ExchangeGroup(componentReport).EqualsIgnoreCase(Constants.ExcgGroupNSECash))
                                return false;
                        }
                        else
                        {
                            // Unlike the NS test above, this match uses the untrimmed exchange
                            // text and is case-sensitive.
                            if (!RptComponentHelper.Exchange(componentReport).StartsWith("BS"))
                                return false;

                            // A group beginning with "N/A", in any case, rejects the request.
                            if (RptComponentHelper.ExchangeGroup(componentReport).TryTrim().StartsWithIgnoreCase("N/A"))
                                return false;

                            // A token that fails to parse leaves `dToken` at 0, so it is rejected
                            // just like "0". For example, exchange "BSE", a valid group and token
                            // "500" pass, while token "abc" fails.
                            bool booRetVal = decimal.TryParse(RptComponentHelper.Token(componentReport), out dToken);
                            if (dToken.IsEqualTo(0))
                                return false;
                        }
                    }
                }


                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.IsValidTrlDetailsRequest()", string.Concat(ex.Message, " : ", ex.StackTrace));
                return false;
            }
        }


        /// <summary>
        /// Context-menu handler; the Tag must name a `ReportOptions` member. PageSetup requests
        /// fresh data. Export finds the grid the menu was opened on through the ContextMenu's
        /// PlacementTarget, so the item must sit directly in that menu or nothing is exported.
        /// </summary>
        private void mnuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var mnuItem = sender as MenuItem;
                if (mnuItem != null)
                {
                    switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), mnuItem.Tag.GetStringValue()))
                    {
                        case ReportOptions.PageSetup:
                            GetLatestRptDetails();
                            break;

                        case ReportOptions.Export:

                            var cMenu = mnuItem.Parent as ContextMenu;
                            if (cMenu == null)
                                return;
                            var grdView = cMenu.PlacementTarget as GridControl;
                            if (grdView == null)
                                return;
                            ReportGridHelper.ExportToExcel(grdView, RptComponentHelper.ReportsName(componentReport));

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.grdDetail1_GridMenu()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }



        /// <summary>
        /// Reached from the toolbar Save option. It runs only when the report folder exists, hands
        /// the current layout path to the grid helper, then refreshes the grid.
        /// </summary>
        private void RestoreLayout()
        {
            try
            {
                if (Framework.FileEx(FoldersPath.Reference.ReportPath).Exists())
                {
                    ReportGridHelper.RestoreLayout(strExportFilePath);
                    grdDetail.RefreshData();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.RestoreLayout()", string.Concat(e.Message, " : ", e.StackTrace));
            }
        }

        /// <summary>
        /// Escape calls `CreateUpdateWindow` with the name "Details_" plus the current order id, so
        /// order "A1" gives "Details_A1".
        /// </summary>
        private void grdDetail_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    string strWindowName = string.Concat("Details_", RptComponentHelper.OrderID(componentReport));
                    AddEditWin.CreateUpdateWindow(GeneralEvents.Reference, this, strWindowName, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.grdDetail_KeyDown()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        #endregion

        #region Grid Column Events

        /// <summary>
        /// Detaches the handlers from every column hooked last time before hooking the current
        /// columns. Without that step, a column kept across populations would carry the handlers
        /// twice and write the layout once per copy. The property descriptor also keeps a reference
        /// to each hooked column until its handler is removed.
        /// </summary>
        private void AddColumnEventOpenFromCache(GridControl view)
        {
            try
            {
                foreach (var oldCol in hookedColumns)
                {
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.ActualWidthProperty, typeof(GridColumn)).RemoveValueChanged(oldCol, View_ActualWidthColumnsChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.VisibleProperty, typeof(GridColumn)).RemoveValueChanged(oldCol, View_VisibleColumnsChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.VisibleIndexProperty, typeof(GridColumn)).RemoveValueChanged(oldCol, View_VisibleIndexColumnsChanged);
                }
                // The list now tracks only the columns hooked by the loop below, ready for the
                // next population to undo.
                hookedColumns.Clear();

                for (int i = 0; i < view.Columns.Count; i++)
                {
                    hookedColumns.Add(view.Columns[i]);
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(view.Columns[i], View_ActualWidthColumnsChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(view.Columns[i], View_VisibleColumnsChanged);
                    System.ComponentModel.DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.BaseColumn.VisibleIndexProperty, typeof(GridColumn)).AddValueChanged(view.Columns[i], View_VisibleIndexColumnsChanged);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.AddColumnEventOpenFromCache()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Fires on every change of a column's actual width, including each step of a drag resize.
        /// Each call writes the whole grid layout to XML for the current report type and raises a
        /// ColumnStyleUpdate user action.
        /// </summary>
        private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var col = sender as GridColumn;
                if (col == null)
                    return;

                var myGridControl = col.GridControl as GridControl;
                if (myGridControl == null)
                    return;

                ReportGridHelper.ExportToXml(myGridControl, RptComponentHelper.ReportsName(componentReport));

                UpdateUAT(Constants.eUserAction.ColumnStyleUpdate);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.View_ActualWidthColumnsChanged()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Same export and user action as the width handler, triggered when a column is shown or
        /// hidden.
        /// </summary>
        private void View_VisibleColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var col = sender as GridColumn;
                if (col == null)
                    return;
                var myGridControl = col.GridControl as GridControl;
                if (myGridControl == null)
                    return;

                ReportGridHelper.ExportToXml(myGridControl, RptComponentHelper.ReportsName(componentReport));

                UpdateUAT(Constants.eUserAction.ColumnStyleUpdate);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.View_VisibleColumnsChanged()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Same export and user action, triggered when a column moves to a new position.
        /// </summary>
        private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var col = sender as GridColumn;
                if (col == null)
                    return;

                var myGridControl = col.GridControl as GridControl;
                if (myGridControl == null)
                    return;

                ReportGridHelper.ExportToXml(myGridControl, RptComponentHelper.ReportsName(componentReport));

                UpdateUAT(Constants.eUserAction.ColumnStyleUpdate);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.View_VisibleIndexColumnsChanged()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        #endregion

        #region Money Tracs

        /// <summary>
        /// Raises the user-action event with the report type as the integer value of the current
        /// `ReportsName` and the given action.
        /// </summary>
        private void UpdateUAT(Constants.eUserAction userAction)
        {
            try
            {
                var oUATNewReport = UATNewReport.Reference;

                oUATNewReport.ReportType = Convert.ToInt32(RptComponentHelper.ReportsName(componentReport));
                oUATNewReport.UserAction = userAction;
                App.UATEvents.RaiseUATNewReportReqReceived(oUATNewReport);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.UpdateUAT()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }
        #endregion
        #region ToolBar Events  
        /// <summary>
        /// Toolbar handler; the Tag must parse as a `ReportOptions` member. PageSetup requests
        /// fresh data, Export exports `grdDetail` itself, and Save calls `RestoreLayout`.
        /// </summary>
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                var btnItemClick = sender as BarButtonItem;
                if (btnItemClick != null)
                {
                    switch ((ReportOptions)Enum.Parse(typeof(ReportOptions), btnItemClick.Tag.GetStringValue()))
                    {
                        case ReportOptions.PageSetup:
                            GetLatestRptDetails();
                            break;
                        case ReportOptions.Export:
                            ReportGridHelper.ExportToExcel(grdDetail, RptComponentHelper.ReportsName(componentReport));
                            break;
                        case ReportOptions.Save:
                            RestoreLayout();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.btnItemClick_Click()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Hides the sort and filter entries in column header menus by matching their captions
        /// case-insensitively. Other menu types return at once. Content is cast to string, so a
        /// non-string item throws, and the catch leaves the items after it unchecked.
        /// </summary>
        private void gvDetail_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType != GridMenuType.Column)
                    return;

                for (int i = 0; i < e.Items.Count; i++)
                {
                    if (((string)e.Items[i].Content).EqualsIgnoreCase("Sort Ascending") ||
                        ((string)e.Items[i].Content).EqualsIgnoreCase("Sort Descending") ||
                        ((string)e.Items[i].Content).EqualsIgnoreCase("Filter Editor") ||
                        ((string)e.Items[i].Content).EqualsIgnoreCase("Show Filter Popup"))
                        e.Items[i].IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.gvDetail_ShowGridMenu()", string.Concat(ex.Message, " : ", ex.StackTrace));
            }
        }

        #endregion
        #region Get ReportSpecific DataView

        /// <summary>
        /// Picks the shared cached table for the current report type and returns a view filtered to
        /// rows whose DroppedOrderID equals the current order id. A table with no columns means it
        /// has not been loaded, so null is returned. Null is also returned for an unmatched type or
        /// on error. Callers treat null as "nothing to show".
        /// </summary>
        private DataView GetOrderDetailsDataView()
        {
            try
            {
                DataView dv = null;

                switch (RptComponentHelper.ReportsName(componentReport))
                {
                    case ReportsName.OrderDetails:

                        if (RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails.Columns.Count > 0)
                        {
                            dv = RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails.ToDataView();
                            // Quotes are escaped so an id like O'1 yields the filter
                            // DroppedOrderID='O''1' instead of a broken expression.
                            dv.RowFilter = string.Concat("DroppedOrderID='", EscapeFilterValue(RptComponentHelper.OrderID(componentReport)), "'");
                        }

                        break;

                    case ReportsName.TradeDetails:

                        if (RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.Columns.Count > 0)
                        {
                            dv = RequestUtilityNew.ObjRequestUtilityNew.oNewTradeDetails.dtTradeDetail.ToDataView();
                            dv.RowFilter = string.Concat("DroppedOrderID='", EscapeFilterValue(RptComponentHelper.OrderID(componentReport)), "'");
                        }

                        break;

                    case ReportsName.TrailDetails:

                        if (RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Columns.Count > 0)
                        {
                            dv = RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.ToDataView();
                            dv.RowFilter = string.Concat("DroppedOrderID='", EscapeFilterValue(RptComponentHelper.OrderID(componentReport)), "'");
                        }

                        break;
                }
                return dv;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("CashOrderRptDetails.GetOrderDetailsDataView()", string.Concat(ex.Message, " : ", ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted RowFilter literal. A null id
        /// returns null, which the concatenation treats as empty, so the filter becomes
        /// DroppedOrderID=''.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// True only while the trade or trail details report is showing and the given id matches
        /// the current order id, ignoring case. The order details report always returns false, as
        /// does any exception.
        /// </summary>
        public bool IsValidMultiCast(string OrderId)
        {
            try
            {
                if (RptComponentHelper.ReportsName(componentReport) == ReportsName.TradeDetails || RptComponentHelper.ReportsName(componentReport) == ReportsName.TrailDetails)
                    if (RptComponentHelper.OrderID(componentReport).EqualsIgnoreCase(OrderId))
                        return true;

                return false;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RisePostNewErrorLog("ORRouterService.xaml.IsValidMultiCast()", string.Concat(ex.Message, " : ", ex.StackTrace));
                return false;
            }
        }

        #endregion
    }
}
