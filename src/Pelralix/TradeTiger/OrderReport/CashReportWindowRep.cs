/*
 * Manages a DevExpress grid report view: it clears and rebinds report data, fills the scrip and
 * sector drop-downs from a DataTable, turns combo selections into grid filter criteria, pins
 * leading columns, restores saved layouts and exports the grid to Excel. A report name string
 * selects which branch runs, so the same name must reach UpdateScripList, Filter and
 * ColuumnsDocking for one report. Filter reads the combos iu, iv, ix, iy and iz; UpdateScripList
 * builds the hf list and sector entries in ix, and keeps the selectedTurnOverScrip field that
 * DisplayATCReport resets to [ALL]. ClearAllReports re-posts itself to the dispatcher when called
 * off the UI thread; the other methods run on the caller's thread. Every method catches its
 * exceptions and reports them through the shared GeneralEvents message-box event.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Printing;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TS.Equity;

    #endregion

    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml.
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Clears the all reports.
        /// </summary>
        public void ClearAllReports()
        {
            try
            {
                // CheckAccess is false on a thread other than the control's own; the method then
                // queues itself at ContextIdle priority and returns at once, so a worker-thread
                // caller does not wait for the clearing to finish.
                if (!this.Dispatcher.CheckAccess())
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new ThreadStart(this.ClearAllReports));
                }
                else
                {
                    // Locks on the grid control instance, so the clearing does not interleave with
                    // any other code that takes a lock on the same object.
                    lock (this.gridControl)
                    {
                        try
                        {
                            // Each collection is cleared only when it exists, so one that was
                            // never created does not raise an exception here.
                            if (this.gw != null)
                            {
                                this.gw.Clear();
                            }

                            if (this.gx != null)
                            {
                                this.gx.Clear();
                            }

                            if (this.gy != null)
                            {
                                this.gy.Clear();
                            }

                            if (this.gz != null)
                            {
                                this.gz.Clear();
                            }

                            if (this.ha != null)
                            {
                                this.ha.Clear();
                            }

                            if (this.hb != null)
                            {
                                this.hb.Clear();
                            }

                            // hf is the scrip list that UpdateScripList empties and refills.
                            if (this.hf != null)
                            {
                                this.hf.Clear();
                            }

                            // GridViewLoadLayout is a static flag on GridBase, so setting it here
                            // is seen by every reader of that flag, not only this control.
                            GridBase.GridViewLoadLayout = true;
                            // Unbinding the main grid and jv empties both displays;
                            // DisplayATCReport later finds the null ItemsSource and rebuilds the
                            // tree data.
                            this.gridControl.ItemsSource = null;
                            this.jv.ItemsSource = null;
                        }
                        catch (Exception ex)
                        {
                            // Errors from the clearing itself get the generic error prefix; the
                            // outer handler covers failures in the dispatcher check or queuing.
                            GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.MSG_ERROR + ex.ToString());
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInClearvhdgManagerData + exe.ToString());
            }
        }

        /// <summary>
        /// Displays the ATC report.
        /// </summary>
        /// <param name="orderId">order id.</param>
        public void DisplayATCReport(string[] orderId)
        {
            try
            {
                // Resetting the remembered scrip to [ALL] makes a later UpdateScripList select
                // [ALL] in iu rather than the previous scrip.
                this.selectedTurnOverScrip = Constants.TextAll;
                // The four filter combos go back to their first entry, so earlier scrip, exchange,
                // series and remark choices do not narrow the ATC rows shown for the order ids.
                this.iu.SelectedIndex = 0;
                this.iy.SelectedIndex = 0;
                this.ix.SelectedIndex = 0;
                this.iz.SelectedIndex = 0;
                // SetReportColumns below is passed hk.Text, so the ATC trades entry is selected in
                // hk before the columns are set.
                this.hk.SelectedItem = Constants.textATCTrades;
                this.hk.Focus();

                // Tree data is rebuilt only when the grid is unbound, as after ClearAllReports, or
                // when the dataset gm has no table named like dtReportChild; otherwise the bound
                // rows are reused and only the filter changes.
                if (this.gridControl.ItemsSource == null ||
                    !this.gm.Tables.Contains(dtReportChild.TableName))
                {
                    this.fn = true;
                    this.TreeViewGroupByIndex = 0;
                    // UndoLastSortedColumns and RedoLastSortedColumns bracket the load and the
                    // column setup; keep them paired if steps are added between them.
                    this.UndoLastSortedColumns(this.gridControl);
                    this.LoadTreeData(Constants.textATCTrades);
                    this.SetReportColumns(this.hk.Text);
                    this.RedoLastSortedColumns(this.gridControl);
                }

                // Display ATC report for the given order id
                this.gridControl.FilterString = null;
                // One clause is appended per id, each followed by the OR separator; ids 101 and
                // 102 give the order id column equal to 101, OR, the same column equal to 102, OR,
                // before trimming.
                StringBuilder orderIdsStringBuilder = new StringBuilder();
                foreach (string id in orderId)
                {
                    orderIdsStringBuilder.Append(Constants.TextOrderId + "=" + id + " OR ");
                }

                // TrimEnd treats the characters of " OR " as a set and strips trailing spaces, 'O'
                // and 'R' characters, which removes the final separator; an empty orderId array
                // yields an empty criteria string.
                this.gridControl.FilterCriteria = CriteriaOperator.Parse(orderIdsStringBuilder.ToString().TrimEnd(" OR ".ToCharArray()));
                // Rows are sorted descending on the TextTradeSecondorderFlag column, the same sort
                // Filter applies for the ATC report.
                this.gridControl.Columns[Constants.TextTradeSecondorderFlag].SortOrder = ColumnSortOrder.Descending;
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInvhdgManagerDisplayATCReportrvhdgManager + exe.ToString());
            }
        }

        /// <summary>
        /// Clears the data source for the grid.
        /// </summary>        
        public void ClearDataSource()
        {
            try
            {
                // Only the grid is unbound; the collections and jv are left as they are, and there
                // is no dispatcher switch, so this must be called on the UI thread.
                this.gridControl.ItemsSource = null;
                TreeListViewHandlingException(this.gridControl);
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInClearDataSourcevhdgManager + exc.ToString());
            }
        }

        /// <summary>
        /// Updates the scrip list.
        /// </summary>
        /// <param name="scrpListData">The scrp list data.</param>
        /// <param name="reportName">Report name.</param>
        public void UpdateScripList(DataTable scrpListData, string reportName)
        {
            try
            {
                //// Clear scrip list
                this.hf.Clear();
                string tempReportName;
                if ((tempReportName = reportName) != null)
                {
                    if (tempReportName == Constants.textOblReport)
                    {
                        // For the obligation report each distinct SCRIP_ID is added once, in the
                        // order rows first show it; the Contains check keeps duplicates out.
                        foreach (DataRow row in scrpListData.Rows)
                        {
                            if (!this.hf.Contains(row[Constants.TextSCRIP_ID].ToString()))
                            {
                                this.hf.Add(row[Constants.TextSCRIP_ID].ToString());
                            }
                        }
                    }
                    else if (tempReportName == Constants.textATCTrades)
                    {
                        // The ATC branch fills hf the same way and also adds each distinct sector
                        // name to ix, skipping the TextNotDefined value.
                        foreach (DataRow row in scrpListData.Rows)
                        {
                            if (!this.hf.Contains(row[Constants.TextSCRIP_ID].ToString()))
                            {
                                this.hf.Add(row[Constants.TextSCRIP_ID].ToString());
                            }

                            if (!this.ix.Items.Contains(row[Constants.TextSector_Name].ToString()))
                            {
                                if (row[Constants.TextSector_Name].ToString() != Constants.TextNotDefined)
                                {
                                    this.ix.Items.Add(row[Constants.TextSector_Name].ToString());
                                }
                            }
                        }
                    }
                    else if (tempReportName == Constants.textOblSummaryReport)
                    {
                        // The summary report keys its list on Scrip_Name instead of SCRIP_ID, so
                        // its drop-down lists names.
                        foreach (DataRow row in scrpListData.Rows)
                        {
                            if (!this.hf.Contains(row[Constants.TextScrip_Name].ToString()))
                            {
                                this.hf.Add(row[Constants.TextScrip_Name].ToString());
                            }
                        }
                    }
                }

                //// Retain the turnover scrip in the scriplist dropdown
                if (!string.IsNullOrEmpty(this.selectedTurnOverScrip))
                {
                    //// Get all scrip list
                    this.hd = new ArrayList(this.hf);
                    
                    this.hd.Clear();

                    ////If the selectedScrip is not [ALL] then we need to update it in the list
                    if (this.selectedTurnOverScrip != Constants.TextAll)
                    {
                        //// Add the selected scrip to the list
                        if (!this.hf.Contains(this.selectedTurnOverScrip))
                        {
                            // A remembered scrip is kept in the list even when the new data lacks
                            // it; with hf holding A and B and C remembered, hf becomes A, B, C and
                            // then, after the insert below, [ALL], A, B, C.
                            this.hf.Add(this.selectedTurnOverScrip);
                        }
                    }

                    //// Adding [ALL] text to the 0 th position
                    this.hf.Insert(0, Constants.TextAll);

                    //// If combo box holds the selected scrip, select it
                    if (this.iu.Items.Contains(this.selectedTurnOverScrip))
                    {
                        // The check is made against iu.Items, not hf; if iu does not list the
                        // remembered scrip, [ALL] is selected instead.
                        this.iu.SelectedItem = this.selectedTurnOverScrip;
                    }
                    else
                    {
                        this.iu.SelectedItem = Constants.TextAll;
                    }
                }
                else
                {
                    // When no scrip is remembered, [ALL] is not inserted into hf, and iu is still
                    // set to [ALL].
                    this.iu.SelectedItem = Constants.TextAll;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown here, not the full exception text.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInvhdgManagerUpdateScriptList + ex.Message);
            }
        }

        /// <summary>
        /// Filters the data based on scrip, instrument, exchange, segment, etc.
        /// </summary>
        /// <param name="reportName">Report name</param>
        [Modifications("2014-01-10", "Caption change for Buy/Sell Max to Buy/Sell big trade", "2.4.0.7")]
        public void Filter(string reportName)
        {
            try
            {
                // Clearing FilterString first makes each call build the filter from the current
                // combo values alone; each CriteriaOperator.And below then adds one clause to what
                // has been built so far.
                this.gridControl.FilterString = null;
                string tempReportName;
                if ((tempReportName = reportName) != null)
                {
                    if (tempReportName == Constants.textATCTrades)
                    {
                        //// Clear all grid filter criteria
                        ClearAllGridFilterCriteria(this.gridControl);

                        if (this.iu.Text != Constants.TextAll)
                        {
                            // Each clause has the form "column" = 'value', the column name in
                            // double quotes and the combo text in single quotes; choosing scrip X
                            // and exchange Y gives the scrip clause And the exchange clause.
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.textScripName + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iu.Text + Constants.SingleQuote));
                        }

                        if (this.iv.Text != Constants.TextAll)
                        {
                            string temp = string.Empty;
                            string tempCmbInstrument;
                            // The instrument text is upper-cased before it is compared with the
                            // Text constants; text that matches none of them leaves temp empty,
                            // and the clause then asks for an empty INSTRUMENT value.
                            if ((tempCmbInstrument = this.iv.Text.ToUpper()) != null)
                            {
                                // Each readable instrument entry is mapped to the NSE code held in
                                // the grid, for example TextCash to textNSEAFS.
                                if (tempCmbInstrument == Constants.TextCash)
                                {
                                    temp = Constants.textNSEAFS;
                                }
                                else if (tempCmbInstrument == Constants.TextEqUnit)
                                {
                                    temp = Constants.textNSEEUT;
                                }
                                else if (tempCmbInstrument == Constants.TextEQUITY)
                                {
                                    temp = Constants.textNSEEQ;
                                }
                                else if (tempCmbInstrument == Constants.TextDebit)
                                {
                                    temp = Constants.textNSEDBT;
                                }
                                else if (tempCmbInstrument == Constants.TextSettlement)
                                {
                                    temp = Constants.textNSESGBY;
                                }
                            }

                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.TextINSTRUMENT + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + temp + Constants.SingleQuote));
                        }

                        if (this.ix.Text != Constants.TextAll)
                        {
                            string temp;
                            string tempCmbSeries = this.ix.Text;
                            // Series entries pass through unchanged except TextAuction, which
                            // becomes textAuctionSeries; any other text, such as a sector name
                            // added by UpdateScripList, is used as it stands.
                            if (tempCmbSeries == Constants.TextMarket)
                            {
                                temp = Constants.TextMarket;
                            }
                            else if (tempCmbSeries == Constants.TextRolling)
                            {
                                temp = Constants.TextRolling;
                            }
                            else if (tempCmbSeries == Constants.TextTradeForTrade)
                            {
                                temp = Constants.TextTradeForTrade;
                            }
                            else if (tempCmbSeries == Constants.TextAuction)
                            {
                                temp = Constants.textAuctionSeries;
                            }
                            else if (tempCmbSeries == Constants.TextOddLot)
                            {
                                temp = Constants.TextOddLot;
                            }
                            else
                            {
                                temp = this.ix.Text;
                            }

                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.TextSERIES + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + temp + Constants.SingleQuote));
                        }

                        if (this.iy.Text != Constants.TextAll)
                        {
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.textEXCHANGE + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iy.Text + Constants.SingleQuote));
                        }

                        if (this.iz.Text != Constants.TextAll)
                        {
                            string instrument = string.Empty;
                            // The remark combo may hold a code or, for entries 1, 4 and 5, a text
                            // label; both map to the code, and an entry with no case leaves
                            // instrument empty.
                            switch (this.iz.Text)
                            {
                                case Constants.StrOrderRemarksCODE1:
                                case Constants.StrOrderRemarksTEXT1:
                                    instrument = Constants.StrOrderRemarksCODE1;
                                    break;
                                case Constants.StrOrderRemarksCODE2:
                                    instrument = Constants.StrOrderRemarksCODE2;
                                    break;
                                case Constants.StrOrderRemarksCODE3:
                                    instrument = Constants.StrOrderRemarksCODE3;
                                    break;
                                case Constants.StrOrderRemarksCODE4:
                                case Constants.StrOrderRemarksTEXT4:
                                    instrument = Constants.StrOrderRemarksCODE4;
                                    break;
                                case Constants.StrOrderRemarksCODE5:
                                case Constants.StrOrderRemarksTEXT5:
                                    instrument = Constants.StrOrderRemarksCODE5;
                                    break;
                                case Constants.StrOrderRemarksCODE8:
                                    instrument = Constants.StrOrderRemarksCODE8;
                                    break;
                                case Constants.StrOrderRemarksCODE9:
                                    instrument = Constants.StrOrderRemarksCODE9;
                                    break;
                                case Constants.StrOrderRemarksCODE10:
                                    instrument = Constants.StrOrderRemarksCODE10;
                                    break;
                                case Constants.StrOrderRemarksCODE11:
                                    instrument = Constants.StrOrderRemarksCODE11;
                                    break;
                                case Constants.StrOderOrderRemarksCODE12:
                                    instrument = Constants.StrOderOrderRemarksCODE12;
                                    break;
                            }

                            // This clause is applied through SetGridViewFilterString rather than
                            // CriteriaOperator.And like the others.
                            SetGridViewFilterString(this.gridControl, Constants.textOrderRemarks + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + instrument + Constants.SingleQuote);
                        }

                        // The sort is set only when that column exists in the current layout.
                        if (this.gridControl.Columns[Constants.TextTradeSecondorderFlag] != null)
                        {
                            this.gridControl.Columns[Constants.TextTradeSecondorderFlag].SortOrder = ColumnSortOrder.Descending;
                        }

                        // With at least one visible row, focus and scrolling move to the first row
                        // so the filtered list is shown from its top; an empty result leaves focus
                        // unchanged.
                        if (this.gridControl.VisibleRowCount > 0)
                        {
                            this.gvCash.FocusedRowHandle = 0;
                            this.gvCash.TopRowIndex = 0;
                        }
                    }
                    else if (tempReportName == Constants.textOblSummaryReport)
                    {
                        // The summary report matches scrip on TextSCRIP rather than textScripName,
                        // and has no instrument or remark filter.
                        if (this.iu.Text != Constants.TextAll)
                        {
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.TextSCRIP + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iu.Text + Constants.SingleQuote));
                        }

                        if (this.iy.Text != Constants.TextAll)
                        {
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.textEXCHANGE + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iy.Text + Constants.SingleQuote));
                        }

                        if (this.ix.Text != Constants.TextAll)
                        {
                            string temp = string.Empty;
                            string tempCmbSettlement;
                            // Only the two settlement values are recognised; any other text leaves
                            // temp empty and the clause matches an empty SETTLEMENT value.
                            if ((tempCmbSettlement = this.ix.Text) != null)
                            {
                                if (tempCmbSettlement == Constants.TextSettlementNormal)
                                {
                                    temp = Constants.TextSettlementNormal;
                                }
                                else if (tempCmbSettlement == Constants.TextSettlementAuction)
                                {
                                    temp = Constants.TextSettlementAuction;
                                }
                            }

                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.TextSETTLEMENT + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + temp + Constants.SingleQuote));
                        }

                        // Summary rows are sorted by Scrip_Name ascending when that column is
                        // present.
                        if (this.gridControl.Columns[Constants.TextScrip_Name] != null)
                        {
                            this.gridControl.Columns[Constants.TextScrip_Name].SortOrder = ColumnSortOrder.Ascending;
                        }
                    }
                    else if (tempReportName == Constants.textOblReport)
                    {
                        // The obligation report takes only the scrip and exchange filters; the
                        // other combos are not read for it.
                        if (this.iu.Text != Constants.TextAll)
                        {
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.textScripName + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iu.Text + Constants.SingleQuote));
                        }

                        if (this.iy.Text != Constants.TextAll)
                        {
                            this.gridControl.FilterCriteria = CriteriaOperator.And(this.gridControl.FilterCriteria, CriteriaOperator.Parse(Constants.TextDoubleQuotes + Constants.textEXCHANGE + Constants.TextDoubleQuotes + Constants.TextEqual + Constants.SingleQuote + this.iy.Text + Constants.SingleQuote));
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInvhdgManagerFilterData + exe.Message);
            }
        }

        /// <summary>
        /// Restores the grid layout.
        /// </summary>
        /// <param name="ReportLayout">The layout of the active grid.</param>
        public void RestoreLayout(string ReportLayout)
        {
            try
            {
                // The path is AppPath, then GridLayoutPath, then the given name, joined with no
                // separator added, so the constants must supply any path separators.
                StringBuilder mainGridLayoutPathstbl = new StringBuilder().Append(DSSettings.AppPath).Append(Constants.GridLayoutPath).Append(ReportLayout);

                // A missing layout file is not an error; the grid keeps its current layout.
                if (File.Exists(mainGridLayoutPathstbl.ToString()))
                {
                    this.gridControl.RestoreLayoutFromXml(mainGridLayoutPathstbl.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInvhdgManagerRestoreLayout + ex.Message);
            }
        }

        /// <summary>
        /// Saves the grid data to xl sheet.
        /// </summary>
        /// <param name="fileNameAppender">File name appender.</param>
        private void SaveGridDataToXlSheet(string fileNameAppender)
        {
            try
            {
                // The log folder is created under AppPath if absent; the dialog below starts from
                // the same relative folder under the application's startup path.
                DirectoryInfo di = new DirectoryInfo(DSSettings.AppPath + Constants.LogFilePath);
                if (!di.Exists)
                {
                    di.Create();
                }

                System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Filter = Constants.XlsFileFilter;
                dlg.InitialDirectory = System.Windows.Forms.Application.StartupPath + Constants.LogFilePath;
                // The suggested name is AppPath, the report prefix, the appender, a hyphen and the
                // exchange time formatted as date and time patterns joined by a hyphen; DefaultExt
                // adds the xls extension when the user types none.
                dlg.FileName = DSSettings.AppPath + Constants.ReportFilePrefix + fileNameAppender + Constants.Hyphen + Constants.ExchangeTime.ToString(Constants.DDMMYYYY + Constants.Hyphen + Constants.HHMMSS);
                dlg.DefaultExt = Constants.Extensionxls;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PrintableControlLink printableControl = new PrintableControlLink((TableView)this.gridControl.View);

                    // IndexOf greater than 0 means the xlsx extension text appears after the first
                    // character; such files are exported directly through PrintableControlLink
                    // with no layout change.
                    if (dlg.FileName.IndexOf(Constants.TextXlsxExtension) > 0)
                    {
                        printableControl.ExportToXlsx(dlg.FileName);
                    }
                    else
                    {
                        // The xls path changes the live grid for the export and puts it back
                        // afterwards, so the steps below must keep this order.
                        using (MemoryStream msste = new MemoryStream())
                        {
                            // Header templates of the Exchange, SCRIP_ID and Scrip_Name columns
                            // are removed before the export; SetReportColumns at the end sets the
                            // report columns up again.
                            if (this.gridControl.Columns[Constants.TextExchange] != null)
                            {
                                this.gridControl.Columns[Constants.TextExchange].HeaderTemplate = null;
                            }

                            if (this.gridControl.Columns[Constants.TextSCRIP_ID] != null)
                            {
                                this.gridControl.Columns[Constants.TextSCRIP_ID].HeaderTemplate = null;
                            }

                            if (this.gridControl.Columns[Constants.TextScrip_Name] != null)
                            {
                                this.gridControl.Columns[Constants.TextScrip_Name].HeaderTemplate = null;
                            }

                            // The layout is saved after the templates are removed and before best
                            // fit changes widths; seeking back to 0 lets RestoreLayoutFromStream
                            // read from the start instead of the end.
                            this.gridControl.SaveLayoutToStream(msste);
                            msste.Seek(0, SeekOrigin.Begin);

                            // AutoWidth is turned off so BestFitColumns can give each column its
                            // own width in the sheet; it is turned back on right after the export.
                            this.gvCash.AutoWidth = false;
                            this.gvCash.BestFitColumns();

                            XlsExportOptions exportOptions = new XlsExportOptions();
                            exportOptions.ShowGridLines = true;
                            this.gvCash.ExportToXls(dlg.FileName, exportOptions);
                            this.gvCash.AutoWidth = true;
                            this.gridControl.RestoreLayoutFromStream(msste);
                            this.SetReportColumns(this.hk.Text);
                            this.RedoLastSortedColumns(this.gridControl);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // This handler shows both the message and the stack trace, separated by
                // Constants.Separator.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInSaveGridDataToXlSheetvhdgManager + exc.Message + Constants.Separator + exc.StackTrace);
            }
        }

        /// <summary>
        /// Updates the scrip in DPSR window.
        /// </summary>
        /// <param name="scripName">Name of the scrip.</param>
        /// <param name="scripCode">Scrip code.</param>
        public void UpdateScripInDPSRWindow(string scripName, string scripCode)
        {
            try
            {
                // scripCode goes to txtScripname.Text and scripName to txtScripCode.Tag, exactly
                // as passed, so callers must supply the arguments in that order.
                this.hc.txtScripname.Text = scripCode;
                this.hc.txtScripCode.Tag = scripName;
                // Focus moves to hc's report list once the scrip fields are filled.
                this.hc.cmbReportsList.Focus();
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInUpdateScripInDPSRWindowvhdgManager + exc.ToString());
            }
        }

        /// <summary>
        /// Docks the leading columns of the given report.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        public void ColuumnsDocking(string reportName)
        {
            try
            {
                Style style;
                // Report names not in the switch leave all columns unchanged, and each column is
                // changed only when it exists.
                switch (reportName)
                {
                    // The ATC report pins Exchange, SCRIP_ID and Trade_Obligation on the left;
                    // only Exchange gets a fixed width, 97, and is made non-editable.
                    case Constants.textATCTrades:
                        if (this.gridControl.Columns[Constants.TextExchange] != null)
                        {
                            this.gridControl.Columns[Constants.TextExchange].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextExchange].Width = 97;
                            this.gridControl.Columns[Constants.TextExchange].AllowResizing = DefaultBoolean.False;
                            this.gridControl.Columns[Constants.TextExchange].AllowEditing = DefaultBoolean.False;
                        }

                        if (this.gridControl.Columns[Constants.TextSCRIP_ID] != null)
                        {
                            this.gridControl.Columns[Constants.TextSCRIP_ID].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextSCRIP_ID].AllowResizing = DefaultBoolean.False;
                        }

                        if (this.gridControl.Columns[Constants.TextTrade_Obligation] != null)
                        {
                            this.gridControl.Columns[Constants.TextTrade_Obligation].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextTrade_Obligation].AllowResizing = DefaultBoolean.False;
                            // The obligations header style is looked up in the grid's resources
                            // and applied only when the result is a Style.
                            style = this.gridControl.FindResource(Constants.TextObligationsHeaderStyle) as Style;

                            if (style != null)
                            {
                                this.gridControl.Columns[Constants.TextTrade_Obligation].HeaderStyle = style;
                            }
                        }

                        break;
                    // The summary report pins Exchange and Scrip_Name but sets no widths, so their
                    // widths come from the current layout.
                    case Constants.textOblSummaryReport:
                        if (this.gridControl.Columns[Constants.TextExchange] != null)
                        {
                            this.gridControl.Columns[Constants.TextExchange].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextExchange].AllowResizing = DefaultBoolean.False;
                        }

                        if (this.gridControl.Columns[Constants.TextScrip_Name] != null)
                        {
                            this.gridControl.Columns[Constants.TextScrip_Name].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextScrip_Name].AllowResizing = DefaultBoolean.False;
                        }

                        break;
                    // The DP, SR, status detail and share obligation reports pin Status at width
                    // 40 and textScripName at width 120.
                    case Constants.textDPDetailsReport:
                    case Constants.textSRDetailsReport:
                    case Constants.textStatusDetailsReport:
                    case Constants.textShareObligationReport:
                        if (this.gridControl.Columns[Constants.TextStatus] != null)
                        {
                            this.gridControl.Columns[Constants.TextStatus].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextStatus].Width = 40;
                            this.gridControl.Columns[Constants.TextStatus].AllowResizing = DefaultBoolean.False;
                        }

                        if (this.gridControl.Columns[Constants.textScripName] != null)
                        {
                            this.gridControl.Columns[Constants.textScripName].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.textScripName].Width = 120;
                            this.gridControl.Columns[Constants.textScripName].AllowResizing = DefaultBoolean.False;
                        }

                        break;
                    // The obligation, market watch and scrip pair reports pin Exchange at width 40
                    // and SCRIP_ID at width 120.
                    case Constants.textOblReport:
                    case Constants.textMarketWatchReport:
                    case Constants.textScripPairReport:
                        if (this.gridControl.Columns[Constants.TextExchange] != null)
                        {
                            this.gridControl.Columns[Constants.TextExchange].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextExchange].Width = 40;
                            this.gridControl.Columns[Constants.TextExchange].AllowResizing = DefaultBoolean.False;
                        }

                        if (this.gridControl.Columns[Constants.TextSCRIP_ID] != null)
                        {
                            this.gridControl.Columns[Constants.TextSCRIP_ID].FixedStyle = FixedStyle.Left;
                            this.gridControl.Columns[Constants.TextSCRIP_ID].Width = 120;
                            this.gridControl.Columns[Constants.TextSCRIP_ID].AllowResizing = DefaultBoolean.False;
                        }

                        break;
                }
            }
            catch (Exception exc)
            {
                // Only the exception message is reported here.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Constants.StrAnErrorOccurredInColuumnsEditingvhdgManager + exc.Message);
            }
        }
    }
}
