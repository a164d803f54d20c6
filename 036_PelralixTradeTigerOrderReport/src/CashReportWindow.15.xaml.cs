using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region Private Members
        private const string ExcludedSegment = "EXCLUDED_SEGMENT";
        #endregion

        #region Private Methods
        /// <summary>
        /// Re-applies the expand state of master rows in one grid. Rows expanded earlier are
        /// collapsed, then rows whose scrip code is in the order-report list, and whose segment is
        /// not excluded, are expanded and flagged. Errors on a single row are logged and the loop
        /// carries on with the next row.
        /// </summary>
        private void StartScripDataRequests(GridControl targetGridControl)
        {
            bool? canContain = null;
            try
            {
                // These are the scrip codes of order-report rows whose exchange segment is 7. Only
                // rows whose scrip code appears in this list get expanded below. Field<int> throws
                // if that column holds DBNull, and the outer catch then logs the error and skips
                // the whole grid.
                List<string> boScripNames = (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.AsEnumerable().Where
                    (x => x.Field<int>(Constants.ReportColumns.ExchangeSegment) == 7)).Select(x =>
                     x.Field<string>(Constants.ReportColumns.Scripcode)).ToList();
                // Locks on the grid instance so two passes over the same grid cannot interleave
                // their collapse and expand steps. This only guards against callers that lock on
                // the same grid object.
                lock (targetGridControl)
                {
                    // VisibleRowCount is read again on every iteration, so rows that become
                    // visible or hidden during expand or collapse change how far the loop runs.
                    for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                    {
                        try
                        {
                            // A row flagged as modified was expanded by an earlier pass. It is
                            // collapsed and unflagged first, so each pass starts from a collapsed
                            // state and re-expands only the rows that still qualify.
                            canContain = Convert.ToBoolean(targetGridControl.GetCellValue(i, Constants.ReportColumns.IsModified));
                            if (canContain.HasValue)
                            {
                                if (canContain.Value)
                                {
                                    // The flag is raised before CollapseMasterRow so that code
                                    // reacting to the collapse during this call can see it is part
                                    // of a bulk pass.
                                    IsBulkActualRequestSent = true;
                                    targetGridControl.CollapseMasterRow(i);
                                    targetGridControl.SetCellValue(i, Constants.ReportColumns.IsModified, false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in setting Modified flag for MarketWatchItem-In targetGridControl",
                                ex.Message + "] - [" + ex.StackTrace);
                        }
                        // The flag is cleared after every row, not only after a collapse, so
                        // IsBulkActualRequestSent is true only while that one row is being
                        // collapsed and unmarked.
                        IsBulkActualRequestSent = false;
                        try
                        {
                            // Rows in the excluded segment keep the collapsed, unflagged state set
                            // above and are never expanded. A null segment also skips expansion,
                            // because both checks require a non-null value.
                            if (targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment) != null &&
                                Convert.ToString(targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment)) == ExcludedSegment)
                            {
                                continue;
                            }
                            if (targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment) != null &&
                                Convert.ToString(targetGridControl.GetCellValue(i, Constants.ReportColumns.Segment)) != ExcludedSegment)
                            {
                                // The cell value is compared as an object against strings. Only a
                                // cell that holds a string equal to a listed code will match; a
                                // numeric cell never matches.
                                if (Enumerable.Contains<object>(boScripNames,
                                    targetGridControl.GetCellValue(i, Constants.ReportColumns.Scripcode)))
                                {
                                    IsBulkFundamentalRequestSent = true;
                                    targetGridControl.ExpandMasterRow(i);
                                    // The row is marked modified so the next pass knows to
                                    // collapse it before deciding again.
                                    targetGridControl.SetCellValue(i, Constants.ReportColumns.IsModified, true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in setting Modified flag for MarketWatchItem-In targetGridControl",
                                ex.Message + "] - [" + ex.StackTrace);
                        }
                        // The flag is cleared after every row so IsBulkFundamentalRequestSent is
                        // true only while that one row is being expanded and marked. The finally
                        // block clears both flags again if the loop exits through an exception.
                        IsBulkFundamentalRequestSent = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartScripDataRequests-Error in preparing BOScripNames List",
                    ex.Message + "] - [" + ex.StackTrace);
            }
            finally
            {
                IsBulkActualRequestSent = false;
                IsBulkFundamentalRequestSent = false;
            }

        }
        /// <summary>
        /// Runs the expand pass on the order grid, and also on both child grids when child orders
        /// are shown. Each grid is handled separately, so an error in one grid does not stop the
        /// others.
        /// </summary>
        private void StartRequests()
        {
            try
            {
                StartScripDataRequests(gridOrder);
                if (chkChild.IsChecked == true)
                {
                    StartScripDataRequests(gridoChild);
                    StartScripDataRequests(gridChild);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-StartRequests-Error in StartScripDataRequests",
                  ex.Message + "] - [" + ex.StackTrace);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Refreshes the scrip list of the view model for the current report. A call for any other
        /// report type is ignored. A null or empty scripName rebuilds the whole list; any other
        /// value updates just that scrip. If generalVM is not the view model type for the report,
        /// the call does nothing.
        /// </summary>
        public void UpdateScripList(ReportsName reportType, string scripName = null)
        {
            try
            {
                if (reportType != this.ReportName)
                {
                    return;
                }
                switch (this.ReportName)
                {
                    case ReportsName.OrderBook:
                        NCOrderVM objOrderBook;
                        objOrderBook = generalVM as NCOrderVM;
                        if (objOrderBook == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            // Clearing the list before it is rebuilt means that when no scrip
                            // string can be found, the list stays empty and only the last sort is
                            // re-applied.
                            objOrderBook.Clear();
                            string scripString = BuildScripString(gridOrder, Constants.ReportColumns.Scripcode);
                            if (!string.IsNullOrEmpty(scripString))
                            {
                                objOrderBook.SetScrip(scripString);
                            }
                            else
                            {
                                // SortScrip is a weak reference. The sort is re-applied only while
                                // its target is still alive; otherwise the list is left unsorted.
                                if (objOrderBook.SortScrip.IsAlive)
                                {
                                    objOrderBook.Sort(objOrderBook.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objOrderBook.UpdateScrip(scripName);
                        }
                        break;
                    case ReportsName.NetPosition:
                        NetPositionVM objNetPosition;
                        objNetPosition = generalVM as NetPositionVM;
                        if (objNetPosition == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            objNetPosition.Clear();
                            // Net position does not rebuild from the grid filter. It restarts the
                            // market watch for the previous scrip window once, then drops that
                            // window so later calls go to the sort branch.
                            if (PreviousScripWindow != null && !string.IsNullOrEmpty(PreviousScripWindow.ScripName))
                            {
                                StartMarketWatch(PreviousScripWindow, Constants.MarketWatchAction.EvtStartMarketWatch);
                                PreviousScripWindow = null;
                            }
                            else
                            {
                                if (objNetPosition.SortScrip.IsAlive)
                                {
                                    objNetPosition.Sort(objNetPosition.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objNetPosition.UpdateScrip(scripName);
                        }
                        break;
                    case ReportsName.DPSR:
                        DPSRVM objDPSR;
                        objDPSR = generalVM as DPSRVM;
                        if (objDPSR == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(scripName))
                        {
                            objDPSR.Clear();
                            string scripString = BuildScripString(gridReport, Constants.ReportColumns.Scripcode);
                            if (!string.IsNullOrEmpty(scripString))
                            {
                                objDPSR.SetScrip(scripString);
                            }
                            else
                            {
                                if (objDPSR.SortScrip.IsAlive)
                                {
                                    objDPSR.Sort(objDPSR.SortScrip.Target as SortScrip);
                                }
                            }
                        }
                        else
                        {
                            objDPSR.UpdateScrip(scripName);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateScripList-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }
        #endregion

        #region Private Events

        /// <summary>
        /// LaunchWeb is optional. When nothing is attached to it, the link does nothing.
        /// </summary>
        void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (LaunchWeb != null)
            {
                LaunchWeb(string.Concat(LinkUrl), Constants.BrowserOption.None, LinkUrl, Constants.InvestmentInsight);
            }
        }

        /// <summary>
        /// Pulls the first run of digits from the part of the grid's filter text that mentions
        /// nameColumn. The filter text is first split on the UNIQUEKEY marker. An empty string is
        /// returned when there is no filter, when no part names the column, or when there is an
        /// error, and callers treat an empty result as "nothing to set".
        /// </summary>
        string BuildScripString(GridControl targetGridControl, string nameColumn)
        {
            string scripString = string.Empty;
            try
            {
                if (targetGridControl.FilterCriteria != null)
                {
                    if (targetGridControl.FilterCriteria.ToString().Contains(nameColumn))
                    {
                        List<string> boScrips = new List<string>();
                        // Splitting with StringSplitOptions.None keeps empty pieces. They are
                        // harmless because only the first piece that contains nameColumn is used.
                        foreach (string scrip in targetGridControl.FilterCriteria.ToString().Split(new string[] { Constants.ReportColumns.UNIQUEKEY }, StringSplitOptions.None))
                        {
                            boScrips.Add(scrip);
                        }
                        string relCompleteOrderValue = boScrips.Where(x => x.Contains(nameColumn)).FirstOrDefault();
                        if (relCompleteOrderValue != null)
                        {
                            System.Text.RegularExpressions.Match relOrderValue = System.Text.RegularExpressions.Regex.Match(
                                relCompleteOrderValue, @"\d+");
                            if (relOrderValue.Success)
                            {
                                scripString = relOrderValue.Groups[1].ToString();
                            }
                        }
                    }
                }
                return scripString;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)BuildScripString-Error in finding column on Grid",
                        ex.Message + "] - [" + ex.StackTrace);
                return scripString;
            }
        }

        /// <summary>
        /// Preview handler, so these shortcuts run before the grid sees the key. Escape closes the
        /// report through the common form action. Alt shortcuts act only when the new order control
        /// is enabled, and each is limited to the reports where the action applies.
        /// </summary>
        void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    Common.CallFormActivity(GeneralEvents.Reference, this, this.ReportName, false);
                    return;
                }
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Alt:
                        if (Constants.IsNewOrderControl)
                        {
                            // With Alt held down, WPF reports the letter in SystemKey rather than
                            // Key, so the switch reads SystemKey.
                            switch (e.SystemKey)
                            {
                                case Key.M:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        FormActivity(ReportOptions.ModifyOrder);
                                    }
                                    break;
                                case Key.S:
                                    if (this.ReportName == ReportsName.DPSR)
                                    {
                                        FormActivity(ReportOptions.SquareOffAllOffMarket);
                                    }
                                    else if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        // One selected row squares off that position; two or more
                                        // square off all positions.
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            FormActivity(ReportOptions.SquareOffOne);
                                        }
                                        else
                                        {
                                            FormActivity(ReportOptions.SquareOffAll);
                                        }
                                    }
                                    else
                                    {
                                        FormActivity(ReportOptions.BookProfit);
                                    }
                                    break;
                                case Key.C:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        FormActivity(ReportOptions.CancelOrder);
                                    }
                                    break;
                                case Key.V:
                                    FormActivity(ReportOptions.ViewDetail);
                                    break;
                                case Key.D:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        FormActivity(ReportOptions.DuplicateOrder);
                                    }
                                    break;
                                case Key.T:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        FormActivity(ReportOptions.ModifyToMarketOrder);
                                    }
                                    break;
                                case Key.N:
                                    if (this.ReportName == ReportsName.OrderBook)
                                    {
                                        FormActivity(ReportOptions.NewOrder);
                                    }
                                    break;
                                case Key.W:
                                    FormActivity(ReportOptions.EditWatch);
                                    break;
                                case Key.A:
                                    if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        // Adding to a position needs a single row, so the shortcut
                                        // does nothing when several rows are selected.
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            FormActivity(ReportOptions.AddOrder);
                                        }
                                    }
                                    break;
                                case Key.Q:
                                    if (this.ReportName == ReportsName.NetPosition)
                                    {
                                        FormActivity(ReportOptions.SquareOffOffMarket);
                                    }
                                    break;
                                case Key.E:
                                    if (this.ReportName == ReportsName.Holding)
                                    {
                                        FormActivity(ReportOptions.ExitOffMarket);
                                    }
                                    break;
                                case Key.R:
                                    if (this.ReportName == ReportsName.NetPosition ||
                                        this.ReportName == ReportsName.DPSR)
                                    {
                                        if (gridReport.SelectedItems.Count < 2)
                                        {
                                            FormActivity(ReportOptions.ReverseOrder);
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            // The minus keys are swallowed with no modifier held, so the grid
                            // never receives them.
                            case Key.OemMinus:
                            case Key.Subtract:
                                e.Handled = true;
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UserControl_PreviewKeyDown-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        private void CheckReportsName()
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.NetPosition:
                    case ReportsName.DPSR:
                    case ReportsName.Holding:
                        RequestScripData();
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-CheckReportsName-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards load progress for the order book, net position and DPSR reports. Other reports
        /// ignore progress. Note that the argument order is swapped when it is passed to
        /// UpdateProgressBar.
        /// </summary>
        public void UpdateReports(int currRecords, int totalRecords)
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.OrderBook:
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                    case ReportsName.NetPosition:
                    case ReportsName.DPSR:
                        UpdateProgressBar(totalRecords, currRecords);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateReports-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Integer percentage of loaded records. For example, 37 of 120 gives 3700 / 120 = 30. A
        /// total of zero or less leaves the bar unchanged, so there is no division by zero. The bar
        /// is hidden at 0 and at 100, so it shows only while a load is partway done.
        /// </summary>
        private void UpdateProgressBar(int totalRecords, int currRecords)
        {
            try
            {
                if (totalRecords > 0)
                {
                    // The product currRecords * 100 is computed in int, so it overflows past about
                    // 21 million records.
                    progressBar.Value = (currRecords * 100 / totalRecords);
                    if (progressBar.Value == 0 || progressBar.Value == 100)
                    {
                        progressBar.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        progressBar.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-UpdateProgressBar-Error", ex.Message + "] - [" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Picks the grid to print. When the order book shows child orders, the visible grid is not
        /// printed. Instead, a temporary flat grid is built with parent rows first, then BT rows,
        /// then CO rows, each group sorted by creation date.
        /// </summary>
        void GridPrint()
        {
            GridControl objGridControl;
            switch (this.ReportName)
            {
                case ReportsName.OrderBook:
                    // The cast throws if IsChecked is null, which happens for a three-state
                    // checkbox.
                    if ((bool)chkChild.IsChecked)
                    {
                        DataTable dtOrderBook = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport;

                        DataTable dtUpdatedOrderReport;
                        // Clone copies only the schema, so the merges below fill it in filter
                        // order and the grouping is kept in the printout.
                        dtUpdatedOrderReport = dtOrderBook.Clone();

                        DataView boxColumnViewsetter = null;

                        objGridControl = new GridControl();
                        objGridControl.View = new TableView();
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.PARENTORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.BTORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        boxColumnViewsetter = new DataView(dtOrderBook);
                        boxColumnViewsetter.RowFilter = Constants.COORDER;
                        boxColumnViewsetter.Sort = Constants.ReportColumns.CreatedDate;
                        dtUpdatedOrderReport.Merge(boxColumnViewsetter.ToTable());
                        objGridControl.ItemsSource = dtUpdatedOrderReport;
                        objGridControl.RefreshData();

                        SetChildRow(objGridControl, false);
                        ShowGridLinesinGridControl(objGridControl);
                    }
                    else
                    {
                        objGridControl = gridOrder;
                    }
                    break;
                case ReportsName.EMF:
                case ReportsName.eMFUnitReport:
                    objGridControl = gridEMF;
                    break;
                default:
                    objGridControl = gridReport;
                    break;
            }
            Common.PrintGrid(objGridControl, this.ReportName);
        }
        /// <summary>
        /// Collects the scrips shown in the current report as market-watch items for live quotes.
        /// Each report reads its own grid and column layout. An error anywhere is logged and
        /// returns the items gathered up to that point.
        /// </summary>
        List<MarketWatchItem> GetGridControlItems(ReportsName reportType)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                switch (reportType)
                {
                    case ReportsName.OrderBook:
                        if ((bool)chkChild.IsChecked)
                        {
                            if (gridOrder.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridOrder));
                            }
                            if (gridoChild.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridoChild));
                            }
                            if (gridChild.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridChild));
                            }
                        }
                        else
                        {
                            if (gridOrder.VisibleRowCount > 0)
                            {
                                lstNewItems.AddRange(GetBoxLstMarketWatchItem(gridOrder));
                            }
                        }
                        break;
                    case ReportsName.NetPosition:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetLstMarketWatchItem(gridReport));
                        }
                        break;
                    case ReportsName.DPSR:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(DPSRInfo(gridReport));
                        }
                        break;
                    case ReportsName.BOSOSAck:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetSOSOAckInfo(gridReport));
                        }
                        break;
                    case ReportsName.BOBillSummary:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetBillSummaryInfo(gridReport));
                        }
                        break;
                    case ReportsName.ShareOblig:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            // These reports read from the cached lists rather than the grid rows,
                            // so a grid filter does not narrow the items; the row count only
                            // decides whether to read at all.
                            lstNewItems.AddRange(GetMarketWatchItems<ShareObligationReport>(Constants.Clone.shareOblig.lstShareObligation));
                        }
                        break;
                    case ReportsName.DPDetail:
                        if (gridReport.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<DPDetail>(Constants.Clone.dpDetail.LstDPDetail));
                        }
                        break;
                    case ReportsName.EMF:
                        if (gridEMF.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<EMFDetail>(RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail));
                        }
                        break;
                    case ReportsName.eMFUnitReport:
                        if (gridEMF.VisibleRowCount > 0)
                        {
                            lstNewItems.AddRange(GetMarketWatchItems<EMFToDPDetail>(RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetGridControlItems-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }
        /// <summary>
        /// Order grids carry the segment at position 2 and the scrip at position 4 of the data row.
        /// This positional layout must match the order report table.
        /// </summary>
        List<MarketWatchItem> GetBoxLstMarketWatchItem(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[2]);
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.ScripName = Convert.ToString(dataRow[4]);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }
        /// <summary>
        /// Net position rows hold the scrip at 0 and the segment at 1. A scrip that fails
        /// IsValidScrip is forced into the BSECASH segment before the unique key is built.
        /// </summary>
        List<MarketWatchItem> GetLstMarketWatchItem(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.ScripName = Convert.ToString(dataRow[0]);
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[1]);
                    string segmentName;
                    if (!Common.IsValidScrip(item.ScripName))
                    {
                        segmentName = "BSECASH";
                    }
                    else
                    {
                        segmentName = item.SegmentName;
                    }
                    item.SegmentName = segmentName;
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }
        /// <summary>
        /// Same as the net position mapping, but the DPSR layout puts the scrip at 2 and the
        /// segment at 3.
        /// </summary>
        List<MarketWatchItem> DPSRInfo(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.ScripName = Convert.ToString(dataRow[2]);
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[3]);
                    string segmentName;
                    if (!Common.IsValidScrip(item.ScripName))
                    {
                        segmentName = "BSECASH";
                    }
                    else
                    {
                        segmentName = item.SegmentName;
                    }
                    item.SegmentName = segmentName;
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }
        /// <summary>
        /// Returns the data rows for the selected handles. Handles are resolved through gridReport
        /// whatever grid is passed in. Null is returned on error and an empty list when nothing is
        /// selected, so callers must handle both.
        /// </summary>
        List<DataRow> GetSelectedRows(GridControl targetGridControl)
        {
            List<DataRow> ltsSelectedRows = new List<DataRow>();
            DataRow pr;
            try
            {
                pr = null;
                foreach (int rowHandle in targetGridControl.GetSelectedRowHandles())
                {
                    pr = (gridReport.GetRow(rowHandle) as DataRowView).Row;
                    if (pr != null)
                    {
                        ltsSelectedRows.Add(pr);
                    }
                }
                return ltsSelectedRows;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetSelectedRows-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return null;
        }
        /// <summary>
        /// Bill summary rows hold the scrip at 0 and the segment at 1, and the segment is used as
        /// it is, with no scrip check.
        /// </summary>
        List<MarketWatchItem> GetBillSummaryInfo(GridControl targetGridControl)
        {
            List<MarketWatchItem> lstNewItems = new List<MarketWatchItem>();
            try
            {
                for (int i = 0; i < targetGridControl.VisibleRowCount; i++)
                {
                    DataRow dataRow = (targetGridControl.GetRow(i) as DataRowView).Row;
                    MarketWatchItem item = new MarketWatchItem();
                    item.SegmentName = Convert.ToString(dataRow.ItemArray[1]);
                    item.ExchangeSegement = Common.GetExchangeSegment(item.SegmentName);
                    item.ScripName = Convert.ToString(dataRow[0]);
                    item.UniqueKey = Common.GetUniqueKey(item.SegmentName, item.ScripName);
                    lstNewItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.NotifyMonitor("CashReportWindow-(Private)GetLstMarketWatchItem-Error", ex.Message + "] - [" + ex.StackTrace);
            }
            return lstNewItems;
        }

        #endregion
    }
}
