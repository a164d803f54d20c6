/*
 * Switches which report table the grid control shows and prepares the grid for it: column
 * visibility, cell templates and styles, footer totals, date ranges and the client selector.
 * UpdateDataSource is the entry point. It rebinds the grid under a lock on gridControl, sets the
 * shared flag gt, then calls ConfigureReport overloads and, for the order report,
 * InitializeDatagrid. InitializeDatagrid reads gt, so gt must be set before it runs. It rewrites
 * unprocessed order rows using ShowColumn, folds linked order rows into dtReportChild, and copies
 * both tables into gm. FooterValue rebuilds the grid totals separately, and LoadUserList fills it
 * from any thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Threading;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Tools;
using System.Windows.Forms.Integration;    
using Pelralix.TradeTiger.StrategyRepository;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        #region Methods

        #region Select ReportType Event Function

        /// <summary>
        /// Rebinds the grid for the report chosen by index: 0 and 1 bind tables 0 and 1, 2 binds
        /// table 2, 3 binds table 3, 4 to 7 bind gw, gx, gy and gz, and 8 and 9 bind tables 5 and
        /// 4. Any other index does nothing. Only case 0 sets gt to false; every other case sets it
        /// to true and calls ResetParentTable first.
        /// </summary>
        [Modifications("2014-01-10", "Is Getlatast Condition Check for BKT child Issue and DataSource change to ItemSource", "2.4.0.7")]
        public void UpdateDataSource(int index)
        {
            try
            {
                // Each case holds the lock for its whole rebind and configure sequence. Any other
                // section that locks gridControl therefore cannot see the grid between losing its
                // old source and getting its new one.
                switch (index)
                {
                    case 0:   //OrderReport

                        // The lock object is the grid itself, so the rebind is serialized with any
                        // other code that locks gridControl.
                        lock (gridControl)
                        {
                            // gt must be false before InitializeDatagrid runs below, because that
                            // method only applies ConfigureReportFormat and ConfigureBackgoround
                            // to rows while gt is false.
                            gt = false;
                            // Clearing the source first detaches the previous report table before
                            // a new one is bound.
                            gridControl.ItemsSource = null;

                            // gn keeps the table that is handed to the ConfigureReport overload.
                            // Cases 4 to 9 do not touch gn, so it keeps whichever table an earlier
                            // case stored.
                            gn = TS_Equity_DataTable.Instance.GetDataTable(0);



                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(0);
                            // Drops any sort order left from the previous report, so rows appear
                            // in the new table's own order.
                            gridControl.ClearSorting();



                            ConfigureReport(this, gn, ReportRecordTypeConstats.ORDER_REPORT);

                            // The grid rows are rebuilt only when fn is true or dtReportChild has
                            // no columns yet. Otherwise the earlier rewrite of the order rows is
                            // left as it is.
                            if (fn || dtReportChild.Columns.Count == 0) InitializeDatagrid();
                            gs = ReportRecordTypeConstats.ORDER_REPORT;
                        }
                        break;


                    case 1://NCTrade Report
                        lock (gridControl)
                        {
                            // Every case except 0 calls ResetParentTable before rebinding.
                            ResetParentTable();
                            gt = true;
                            gridControl.ItemsSource = null;
                            gn = TS_Equity_DataTable.Instance.GetDataTable(1);
                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(1);
                            gridControl.ClearSorting();

                            ConfigureReport(this, gn, ReportRecordTypeConstats.TRADE_REPORT);
                        }
                        break;
                    case 2://NCLater Trade Report
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gridControl.ItemsSource = null;


                            gt = true;
                            gn = TS_Equity_DataTable.Instance.GetDataTable(2);
                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(2);
                            gridControl.ClearSorting();

                            // Unlike its neighbours, this case uses the integer overload. Here
                            // index is always 2, which applies the client filter and the
                            // processed-column template.
                            ConfigureReport(index);
                        }
                        break;
                    case 3://Unfilled Order
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gridControl.ItemsSource = null;
                            gt = true;
                            gn = TS_Equity_DataTable.Instance.GetDataTable(3);
                            // The threshold is inclusive: a table with exactly
                            // Constants.MinRequiredRows rows still shows hq.
                            if (gn.Rows.Count >= Constants.MinRequiredRows)
                            {
                                hq.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                hq.Visibility = Visibility.Collapsed;
                            }
                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(3);
                            gridControl.ClearSorting();

                            ConfigureReport(this, gn, ReportRecordTypeConstats.UNFILLED);

                        }
                        break;

                    case 4:
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gt = true;
                            // Cases 4 to 7 bind prepared sources (gw, gx, gy, gz) instead of a
                            // table from TS_Equity_DataTable, and filter them by the selected
                            // client.
                            gridControl.ItemsSource = gw;
                            gridControl.ClearSorting();
                            // The filter text is the prefix, the selected client value and the
                            // suffix. If hk has no selection, SelectedValue.ToString() throws and
                            // the outer catch reports the failure, leaving the grid bound but
                            // unfiltered.
                            ConfigureReport(this, StringConstants.CLIENT_FILTER_PREFIX + hk.SelectedValue.ToString() + StringConstants.CLIENT_FILTER_SUFFIX);
                            // Both pickers are limited to the five days ending at the exchange
                            // time. With exchange time T, the range is T-5 to T; io starts at T-5
                            // and ip at T, so the initial range spans the whole window.
                            io.MaxValue = Constants.ExchangeTime;
                            io.MinValue = Constants.ExchangeTime.AddDays(-5);
                            io.EditValue = io.MinValue;
                            ip.MaxValue = Constants.ExchangeTime;
                            ip.MinValue = Constants.ExchangeTime.AddDays(-5);
                            ip.EditValue = io.MaxValue;
                            // Auto filtering on the script-name column is switched off for the
                            // filtered reports in cases 4 to 7. It is only written when it is
                            // currently on.
                            if (gridControl.Columns[Constants.ScriptName].AllowAutoFilter)
                            {
                                gridControl.Columns[Constants.ScriptName].AllowAutoFilter = false;
                            }

                           
                        }
                        break;
                    case 5:
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gt = true;
                            gridControl.ItemsSource = gx;
                            gridControl.ClearSorting();
                            ConfigureReport(this, StringConstants.CLIENT_FILTER_PREFIX + hk.SelectedValue.ToString() + StringConstants.CLIENT_FILTER_SUFFIX);
                            // This window starts one day after the exchange time. Any maximum
                            // left from case 4 is lifted so the range stays valid.
                            io.MaxValue = DateTime.MaxValue;
                            ip.MaxValue = DateTime.MaxValue;
                            io.MinValue = Constants.ExchangeTime.AddDays(1);
                            io.EditValue = io.MinValue;
                            ip.MinValue = Constants.ExchangeTime.AddDays(1);
                            // ip starts at io's minimum, which equals its own minimum of exchange
                            // time plus one day. Both pickers therefore open on the same day.
                            ip.EditValue = io.MinValue;
                            if (gridControl.Columns[Constants.ScriptName].AllowAutoFilter)
                            {
                                gridControl.Columns[Constants.ScriptName].AllowAutoFilter = false;
                            }
                        }

                        break;
                    case 6:
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gt = true;


                            gridControl.ItemsSource = gy;
                            gridControl.ClearSorting();
                            // Cases 6 and 7 do not touch io or ip, so the pickers keep whatever
                            // range and values an earlier case left.
                            ConfigureReport(this, StringConstants.CLIENT_FILTER_PREFIX + hk.SelectedValue.ToString() + StringConstants.CLIENT_FILTER_SUFFIX);

                            if (gridControl.Columns[Constants.ScriptName].AllowAutoFilter)
                            {
                                gridControl.Columns[Constants.ScriptName].AllowAutoFilter = false;
                            }
                        }

                        break;
                    case 7:
                        lock (gridControl)
                        {
                            ResetParentTable();
                            gt = true;


                            gridControl.ItemsSource = gz;
                            gridControl.ClearSorting();
                            ConfigureReport(this, StringConstants.CLIENT_FILTER_PREFIX + hk.SelectedValue.ToString() + StringConstants.CLIENT_FILTER_SUFFIX);

                            if (gridControl.Columns[Constants.ScriptName].AllowAutoFilter)
                            {
                                gridControl.Columns[Constants.ScriptName].AllowAutoFilter = false;
                            }
                        }

                        break;
                    case 8://ORDER CHILD
                        lock (gridControl)
                        {
                            ResetParentTable();


                            gt = true;
                            // The child-order cases only rebind and clear sorting, with no
                            // ConfigureReport call. The table index does not follow the case
                            // number: case 8 uses table 5 and case 9 uses table 4.
                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(5);
                            gridControl.ClearSorting();
                        }
                        break;

                    case 9://ORDER CHILD LATER NCTRADE
                        lock (gridControl)
                        {
                            ResetParentTable();


                            gt = true;
                            gridControl.ItemsSource = TS_Equity_DataTable.Instance.GetDataTable(4);
                            gridControl.ClearSorting();
                        }
                        break;
                }
            }
            catch (Exception generalException)
            {
                // Any failure in a case is reported with the update-datasource prefix. The grid
                // keeps whatever source had been assigned before the failing step.
                GeneralEvents.Reference.OnException(this, StringConstants.TS_UPDATE_DATASOURCE + ": " + generalException.Message);
            }

        }
        #region Select ReportFormat Event Function

        /// <summary>
        /// Maps a row's report format and type to the visibility of its format column. FULL, BRIEF,
        /// VIRTUAL, CONOTES, LATERTRADE and OBLIGATION formats are collapsed, and SHARE_OBLIGATION
        /// is visible. DP, SR and ORDERCHILD formats depend on the type. Any other format is
        /// visible.
        /// </summary>
        static Visibility ShowColumn(string formatName, string reportType)
        {
            try
            {
                // C# rejects duplicate case labels, so every constant in each switch has a
                // distinct value, and each format matches at most one branch.
                switch (formatName)
                {
                    case StringConstants.FULL:
                    case StringConstants.BRIEF:
                    case StringConstants.VIRTUAL:
                    case ReportRecordTypeConstats.CONOTESREPORT:
                    case ReportRecordTypeConstats.LATERTRADE_REPORT:
                    case ReportRecordTypeConstats.OBLIGATION_REPORT:
                        return Visibility.Collapsed;
                    case ReportRecordTypeConstats.SHARE_OBLIGATION_REPORT:
                        return Visibility.Visible;
                    case ReportRecordTypeConstats.DP_REPORT:
                    case ReportRecordTypeConstats.SR_REPORT:
                    case ReportRecordTypeConstats.ORDERCHILD_REPORT:
                        // For the DP, SR and ORDERCHILD formats the type decides. For example, DP
                        // with FULL gives Visible, DP with BRIEF gives Collapsed, and DP with any
                        // unlisted type also gives Collapsed.
                        switch (reportType)
                        {
                            case ReportRecordTypeConstats.SHARE_OBLIGATION_REPORT:
                            case StringConstants.FULL:
                            case ReportRecordTypeConstats.ORDERCHILD_REPORT:
                            case ReportRecordTypeConstats.OBLIGATION_REPORT:
                            case ReportRecordTypeConstats.ORDERCHILD_LATER_REPORT:
                            case ReportRecordTypeConstats.NETPOSITION_REPORT:
                                return Visibility.Visible;
                            case ReportRecordTypeConstats.DP_REPORT:
                            case ReportRecordTypeConstats.SR_REPORT:
                            case StringConstants.BRIEF:
                            case StringConstants.VIRTUAL:
                            case ReportRecordTypeConstats.CONOTESREPORT:
                            case ReportRecordTypeConstats.LATERTRADE_REPORT:
                                // These labels only break out of the inner switch, so they reach
                                // the Collapsed return below, the same as unlisted types.
                                break;
                        }
                        return Visibility.Collapsed;
                }
                // Formats not listed fall through to Visible. A null format matches no case, so
                // ShowColumn(null, x) also returns Visible.
                return Visibility.Visible;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException("ShowColumn Failed: ", ex);
                // On failure the column is hidden instead of shown.
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rewrites every unprocessed row of the order-report table for display. It then merges
        /// rows that are linked as children into dtReportChild, and finally snapshots both tables
        /// into gm.
        /// </summary>
        private void InitializeDatagrid()
        {
            try
            {
                // The grid format is applied even when the order-report table turns out to have no
                // columns yet.
                ConfigureGridcontrolFormat();

                // A table with no columns has no IsProcessed column, so the Select filter below
                // could not be evaluated. The method returns before the row work and before gm
                // receives any copies.
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Columns.Count == 0)
                { return; }

                // Select returns an array of the matching rows. Removing rows from the table
                // inside the loop therefore does not disturb this enumeration.
                foreach (DataRow dr in ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("[IsProcessed] = 'False'"))
                {
                    // The per-row try means a failure on one row is logged and the loop moves on
                    // to the next row.
                    try
                    {
                        // These cells hold Visibility values, not text. Every processed row gets
                        // IsActive visible and the Full, Virtual and Brief columns collapsed, with
                        // only the report-format column computed by ShowColumn.
                        dr[ColumnConstants.ReportFormatVisibility] = ShowColumn(dr[ColumnConstants.ReportFormat].ToString(), dr[ColumnConstants.Type].ToString());
                        dr["IsActive"] = Visibility.Visible;
                        dr[FormatType.Full.ToString()] = Visibility.Collapsed;
                        dr[FormatType.Virtual.ToString()] = Visibility.Collapsed;
                        dr[FormatType.Brief.ToString()] = Visibility.Collapsed;

                        // When reached from UpdateDataSource case 0, gt is false, so both the
                        // format and background helpers run for each row.
                        if (!gt)
                        {
                            ConfigureReportFormat(dr);
                            ConfigureBackgoround(dr);
                        }
                        // Rows whose ReferenceID equals CHILD are merged into dtReportChild.
                        // ReportType decides the order in which the two rewrite passes run and
                        // whether Status is taken from the parent.
                        if (dr[ColumnConstants.ReferenceID].ToString() == StringConstants.CHILD)
                        {
                            if (dr[ColumnConstants.ReportType].ToString() == StringConstants.CHILD)
                            {
                                // The first pass, for CHILD report types, looks at child rows of
                                // this order that are not BRIEF. Each one receives the fields of
                                // every order row sharing this row's ReferenceID.
                                foreach (DataRow dr2 in dtReportChild.Select($"[{ColumnConstants.OrderID}] ='{dr[ColumnConstants.OrderID]}' AND [{ColumnConstants.ReportFormat}]<> '{StringConstants.BRIEF}'"))
                                {
                                    // The match is on ReferenceID, which here equals CHILD, so the
                                    // current row matches as well. When several rows match, each
                                    // one overwrites the same child fields and the last match's
                                    // values remain.
                                    foreach (DataRow dr1 in ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select($"[{ColumnConstants.ReferenceID}]='{dr[ColumnConstants.ReferenceID]}'"))
                                    {
                                        dr2[ColumnConstants.OrderID] = dr1[ColumnConstants.OrderID];
                                        dr2[ColumnConstants.PickupSymbol] = dr1[ColumnConstants.PickupSymbol];
                                        dr2[ColumnConstants.ReportFormat] = dr1[ColumnConstants.ReportFormat];
                                        dr2[ColumnConstants.PlaceSymbol] = dr1[ColumnConstants.PlaceSymbol];
                                        dr2[ColumnConstants.MarketLot] = dr1[ColumnConstants.MarketLot];
                                        dr2[ColumnConstants.DisclosedQuantity] = dr1[ColumnConstants.DisclosedQuantity];
                                        dr2[ColumnConstants.Quantity] = dr1[ColumnConstants.Quantity];
                                        dr2[ColumnConstants.CallAuctionStatus] = dr1[ColumnConstants.CallAuctionStatus];
                                        dr2[ColumnConstants.MinutePercentage] = dr1[ColumnConstants.MinutePercentage];
                                        dr2[ColumnConstants.UniqueOrderId] = dr1[ColumnConstants.UniqueOrderId];
                                        // Clearing ReferenceID on the child row keeps it from
                                        // being matched by the CHILD reference test again.
                                        dr2[ColumnConstants.ReferenceID] = string.Empty;

                                        // The merged row is detached from the order table.
                                        // AcceptChanges then commits all pending edits in that
                                        // table, including the visibility cells written above,
                                        // before TS_Equity_DataTable is updated with the removed
                                        // row.
                                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(dr1);
                                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                        TS_Equity_DataTable.UpdateDataTableRowsAt(dr1);

                                    }
                                }
                                // This Select runs after the first pass has rewritten OrderID and
                                // ReportFormat. It therefore sees the updated values, and swapping
                                // the two passes would change which child rows are picked.
                                foreach (DataRow dr2 in dtReportChild.Select($"[{ColumnConstants.OrderID}] ='{dr[ColumnConstants.OrderID]}' AND [{ColumnConstants.ReportFormat}] <> '{StringConstants.FULL}'"))
                                {
                                    dr2[ColumnConstants.OrderID] = StringConstants.CHILD;
                                    dr2[ColumnConstants.ReportFormat] = StringConstants.BRIEF;
                                    // In this branch, collapsed child rows take the parent's
                                    // OrderStatus as their Status.
                                    dr2[ColumnConstants.Status] = dr[ColumnConstants.OrderStatus];
                                    dr2[ColumnConstants.ReferenceID] = string.Empty;
                                }
                            }
                            else
                            {
                                // For other report types the passes are reversed: non-FULL child
                                // rows are filled first, then non-BRIEF rows are collapsed to
                                // BRIEF.
                                foreach (DataRow dr2 in dtReportChild.Select($"[{ColumnConstants.OrderID}] ='{dr[ColumnConstants.OrderID]}' AND [{ColumnConstants.ReportFormat}] <> '{StringConstants.FULL}'"))
                                {
                                    foreach (DataRow dr1 in ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select($"[{ColumnConstants.ReferenceID}]='{dr[ColumnConstants.ReferenceID]}'"))
                                    {
                                        dr2[ColumnConstants.OrderID] = dr1[ColumnConstants.OrderID];
                                        dr2[ColumnConstants.PickupSymbol] = dr1[ColumnConstants.PickupSymbol];
                                        dr2[ColumnConstants.ReportFormat] = dr1[ColumnConstants.ReportFormat];
                                        dr2[ColumnConstants.PlaceSymbol] = dr1[ColumnConstants.PlaceSymbol];
                                        dr2[ColumnConstants.MarketLot] = dr1[ColumnConstants.MarketLot];
                                        // Here Status is set to CHILD instead of being copied from
                                        // the order row.
                                        dr2[ColumnConstants.Status] = StringConstants.CHILD;
                                        dr2[ColumnConstants.CallAuctionStatus] = dr1[ColumnConstants.CallAuctionStatus];
                                        dr2[ColumnConstants.MinutePercentage] = dr1[ColumnConstants.MinutePercentage];
                                        dr2[ColumnConstants.DisclosedQuantity] = dr1[ColumnConstants.DisclosedQuantity];
                                        dr2[ColumnConstants.Quantity] = dr1[ColumnConstants.Quantity];
                                        dr2[ColumnConstants.UniqueOrderId] = dr1[ColumnConstants.UniqueOrderId];
                                        dr2[ColumnConstants.ReferenceID] = string.Empty;

                                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Remove(dr1);
                                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.AcceptChanges();
                                        TS_Equity_DataTable.UpdateDataTableRowsAt(dr1);

                                    }
                                }
                                // This collapse step leaves Status unchanged, unlike the CHILD
                                // report-type branch.
                                foreach (DataRow dr2 in dtReportChild.Select($"[{ColumnConstants.OrderID}] ='{dr[ColumnConstants.OrderID]}' AND [{ColumnConstants.ReportFormat}]<> '{StringConstants.BRIEF}'"))
                                {
                                    dr2[ColumnConstants.OrderID] = StringConstants.CHILD;
                                    dr2[ColumnConstants.ReportFormat] = StringConstants.BRIEF;
                                    dr2[ColumnConstants.ReferenceID] = string.Empty;
                                }
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        // The error text includes the stack trace, and processing continues with
                        // the next row.
                        GeneralEvents.Reference.OnException(this, StringConstants.INITIALISEDATAGRID_CONCAT_LINE + Ex.Message + Ex.StackTrace);
                    }
                }
                // gm receives detached copies, because a DataTable can belong to only one DataSet.
                // The Contains test is by table name, so the copies taken on the first call stay,
                // and later changes to the source tables do not reach gm.
                if (!gm.Tables.Contains(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.TableName))
                {
                    gm.Tables.Add(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Copy());
                }
                if (!gm.Tables.Contains(dtReportChild.TableName))
                {
                    gm.Tables.Add(dtReportChild.Copy());
                }


            }
            catch (Exception generalException)
            {
                // Failures outside the row loop, such as in ConfigureGridcontrolFormat or the gm
                // copies, end the method here.
                GeneralEvents.Reference.OnException(this, StringConstants.INITIALISEDATAGRID_CONCAT_LINE + generalException.Message);
            }
        }
        #endregion

        /// <summary>
        /// Updates the footer summaries as per the selected report.
        /// </summary>
        public void FooterValue(string reportName)
        {
            // With no visible rows the method returns before clearing, so the previous report's
            // totals stay in place.
            if (gridControl.VisibleRowCount == 0)
            {
                return;
            }

            try
            {
                // The totals are cleared first. An unknown report name therefore leaves the footer
                // empty, as does an early return inside a case.
                gridControl.TotalSummary.Clear();
                switch (reportName)
                {
                    case FormFieldConstants.ORDERREPORT:
                        // Each of the first four reports checks the row count of its own source
                        // table. When that table is empty, the footer stays cleared and no sums
                        // are added.
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport.Rows.Count == 0)
                        { return; }

                        // Money totals use the equity decimal format, while quantity totals
                        // further down use the integer format.
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEBUY).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUESELL).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUENET).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUENETTOT).DisplayFormat = CustomFormat.EquityDecimal;

                        break;
                    case FormFieldConstants.NCTRADEREPORT:
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count == 0)
                        { return; }

                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEBUYTRADEDPRICE).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUESELLTRADEDPRICE).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUENETTRADEDPRICE).DisplayFormat = CustomFormat.EquityDecimal;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUENETTOTTRADEDPRICE).DisplayFormat = CustomFormat.EquityDecimal;
                        break;
                    case FormFieldConstants.NCINTRADAYLIMITSREPORT:
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit.dtIntradayLimitDetails.Rows.Count == 0)
                        { return; }

                        // Only the combined buy/sell quantity limit is summed for the intraday
                        // limits report.
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEQTYBUYSELLLIMIT).DisplayFormat = CustomFormat.IntegerNumber;
                        break;
                    case FormFieldConstants.OPENPOSITIONREPORT:
                        if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos.dtUnSettledPos.Rows.Count == 0)
                        { return; }

                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEOPENPOSITIONSALES).DisplayFormat = CustomFormat.IntegerNumber;
                        break;
                    // Both obligation reports share the same two quantity sums and skip the
                    // empty-table check, so sums are added whenever rows are visible.
                    case FormFieldConstants.OBLIGATIONREPORT:
                    case FormFieldConstants.SHAREOBLIGATIONREPORT:
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEQUANTITYPAYTAKE).DisplayFormat = CustomFormat.IntegerNumber;
                        gridControl.TotalSummary.Add(SummaryItemType.Sum, FormFieldConstants.FOOTERVALUEQUANTITYPAY).DisplayFormat = CustomFormat.IntegerNumber;
                        break;
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.OnException(this, StringConstants.OBLIGATION_FOOTERVALUE + ": " + generalException.Message);
            }
        }

        /// <summary>
        /// This method configures the cell format for the selected report type.
        /// </summary>
        /// <param name="formatType"></param>
        private void ConfigureReport(int formatType)
        {
            try
            {
                // Applies per-report cell templates and styles to named columns. Most columns are
                // null-checked, so a report without a column just skips it. UpdateDataSource
                // reaches this overload with formatType 2, and values other than 0 to 3 change
                // nothing.
                switch (formatType)
                {
                    case 0:
                        if (gridControl.Columns[FormFieldConstants.PICKUP] != null)
                        {
                            // TryFindResource with as yields null when the resource is missing or
                            // is not a DataTemplate. In that case the column's template is cleared
                            // rather than left unchanged.
                            gridControl.Columns[FormFieldConstants.PICKUP].CellTemplate = TryFindResource(ReportTemplateConstants.INTEGER_TEMPLATE) as DataTemplate;
                        }
                        if (gridControl.Columns[FormFieldConstants.QUANTITY] != null)
                        {
                            gridControl.Columns[FormFieldConstants.QUANTITY].CellTemplate = TryFindResource(ReportTemplateConstants.INTEGER_TEMPLATE) as DataTemplate;
                        }
                        // Styles are looked up from gridControl rather than from this control, so
                        // resource lookup starts at a different element. A missing style skips the
                        // assignment.
                        var trigger = gridControl.TryFindResource(ReportTemplateConstants.IS_VALUE_ZERO_STYLE) as Style;
                        if ((trigger != null))
                        {
                            if (gridControl.Columns[FormFieldConstants.NETQUANTITY] != null)
                            {
                                gridControl.Columns[FormFieldConstants.NETQUANTITY].CellStyle = trigger;
                            }
                        }
                        var no = gridControl.TryFindResource(ReportTemplateConstants.IS_NO_STATUS_STYLE) as Style;
                        if ((no != null))
                        {
                            if (gridControl.Columns[FormFieldConstants.IMPLIEDVOLATILITY] != null)
                            {
                                gridControl.Columns[FormFieldConstants.IMPLIEDVOLATILITY].CellStyle = no;
                            }
                        }
                        // PICKUP ends up with both the integer template and the yes-status style
                        // in this format.
                        var yes = gridControl.TryFindResource(ReportTemplateConstants.IS_YES_STATUS_STYLE) as Style;
                        if ((yes != null))
                        {
                            if (gridControl.Columns[FormFieldConstants.PICKUP] != null)
                            {
                                gridControl.Columns[FormFieldConstants.PICKUP].CellStyle = yes;
                            }
                        }
                        break;
                    case 1:
                        if (gridControl.Columns[FormFieldConstants.PICKUP] != null)
                        {
                            // Formats 1 and 3 remove the PICKUP template that format 0 may have
                            // set.
                            gridControl.Columns[FormFieldConstants.PICKUP].CellTemplate = null;
                        }
                        if (gridControl.Columns[FormFieldConstants.NUMBEROFFILLS] != null)
                        {
                            gridControl.Columns[FormFieldConstants.NUMBEROFFILLS].CellTemplate = TryFindResource(ReportTemplateConstants.INTEGER_TEMPLATE) as DataTemplate;
                        }
                        break;

                    case 3:
                        if (gridControl.Columns[FormFieldConstants.PICKUP] != null)
                        {
                            gridControl.Columns[FormFieldConstants.PICKUP].CellTemplate = null;
                        }
                        if (gridControl.Columns[FormFieldConstants.QUANTITY] != null)
                        {
                            gridControl.Columns[FormFieldConstants.QUANTITY].CellTemplate = TryFindResource(ReportTemplateConstants.INTEGER_TEMPLATE) as DataTemplate;
                        }
                        if (gridControl.Columns[FormFieldConstants.RMSSTATUS] != null)
                        {
                            gridControl.Columns[FormFieldConstants.RMSSTATUS].CellTemplate = TryFindResource(ReportTemplateConstants.RMS_STATUS_TEMPLATE) as DataTemplate;
                        }
                        break;
                    case 2:
                        // Format 2 first filters by the selected client, which throws into the
                        // catch below if no client is selected.
                        ConfigureReport(this, StringConstants.CLIENT_FILTER_PREFIX + hk.SelectedValue.ToString() + StringConstants.CLIENT_FILTER_SUFFIX);
                        if (gridControl.VisibleRowCount != 0)
                        {

                            // The processed template is applied only when rows are visible and the
                            // column allows auto filtering. This column is not null-checked, so a
                            // missing column ends up in the catch.
                            if (gridControl.Columns[FormFieldConstants.ISPROCESSED].AllowAutoFilter)
                            {
                                gridControl.Columns[FormFieldConstants.ISPROCESSED].DisplayTemplate = TryFindResource(ReportTemplateConstants.PROCESSED_TEMPLATE) as ControlTemplate;
                            }
                        }
                        break;
                }
            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.OnException(this, StringConstants.TS_CONFIGURE_REPORT + ": " + generalException.Message + generalException.StackTrace);
            }
        }

        #endregion

        #region DataGrid ClientId Event Function

        /// <summary>
        /// Loads the client list into the client selector.
        /// </summary>
        /// <param name="clietList"></param>
        public void LoadUserList(List<AdminUserInfo> clietList)
        {
            try
            {
                // Assignments to it have to run on the thread that owns it. When this is called
                // from another thread, the same four assignments are sent through its Dispatcher.
                if (it.Dispatcher.CheckAccess() == false)
                {
                    // Invoke is synchronous, so the method returns only after the list has been
                    // bound on the owning thread.
                    it.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
                    {
                        it.ItemsSource = clietList;
                        it.DisplayMemberPath = "ClientName";
                        it.ValueMemberPath = "ClientId";
                        // ClientName is used as the display path and ClientId as the value path on
                        // each AdminUserInfo. Index 0 preselects the first client in the list.
                        it.SelectedIndex = 0;
                    }));
                }
                else
                {
                    it.ItemsSource = clietList;
                    it.DisplayMemberPath = "ClientName";
                    it.ValueMemberPath = "ClientId";
                    it.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.OnException(this, exception.ToString());
            }
        }

        #endregion

        #region Grid Options and other Visibility Events

        public void SetAdvanceControls(bool status)
        {
            try
            {
                // Turns interaction with it on or off. Any exception is reported with the
                // advance-controls prefix.
                it.IsEnabled = status;

            }
            catch (Exception generalException)
            {
                GeneralEvents.Reference.OnException(this, StringConstants.SET_ADVANCE_CONTROLS + ": " + generalException.Message);
            }
        }
        #endregion
        #endregion
    }
}
