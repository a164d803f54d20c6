/*
 * Shows a customer's trade performance report. The user picks a trade type, asset class and date
 * range, the control sends a request through SendTradeReq, and ProcessData later receives the
 * reply rows. Reply rows go into the shared IgnitePerfData store. Once every outstanding entry in
 * tradePerfHeaderIDs has been answered, BindTradePerformanceData filters the store by the current
 * filter fields and binds the detail grid and a nine-row summary grid. btnShow_Click or
 * LoadDataFromMentorReport set those fields before each request, and grid updates are moved to the
 * UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Data;
using System.Windows.Input;
using System.Globalization;
using System.Threading;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.CustomMessageBox;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace Pelralix.TradeTiger.Ignite
{

    /// <summary>
    /// Interaction logic for TradePerformanceRpt.xaml
    /// </summary>
    public partial class TradePerformanceRpt : System.Windows.Controls.UserControl
    {
        #region Private Members

        /// <summary>
        /// Receives the text built by SendTradeReportRequest; the attached handler does the
        /// sending, and with none attached the request is built but goes nowhere.
        /// </summary>
        public delegate void SendTradeRequestHandler(string req);
        public SendTradeRequestHandler SendTradeReq;

        /// <summary>
        /// Invoked by btnProfitLoss_Click with the same filter the report uses, dates as yyyymmdd
        /// integers.
        /// </summary>
        public delegate void SendDatatoPlotforIgniteHandler(string tradeType, string assetType, int frm, int to, string customerId);
        public SendDatatoPlotforIgniteHandler SendDatatoPlotforIgnite;

        List<IgnitePerformance> ordDataList = new List<IgnitePerformance>();
        /// <summary>
        /// Holds one entry per request sent and not yet answered; ProcessData removes one per reply
        /// and binds once it is empty. The list object is also the lock guarding it, since replies
        /// may be handled off the UI thread.
        /// </summary>
        List<string> tradePerfHeaderIDs = new List<string>();

        /// <summary>
        /// The current filter, read by BindTradePerformanceData when a reply is bound; set from the
        /// combos by the two button handlers or from arguments by LoadDataFromMentorReport.
        /// </summary>
        string _tradeType = string.Empty;
        string _assetClass = string.Empty;

        /// <summary>
        /// Dates held as integers in yyyymmdd form; zero until a handler or
        /// LoadDataFromMentorReport sets them.
        /// </summary>
        int _frmDate = 0;
        int _toDate = 0;

        /// <summary>
        /// Customer the report is for; starts as Constants.CustomerID and is replaced by
        /// LoadDataFromMentorReport for all later requests.
        /// </summary>
        string _custId = string.Empty;

        /// <summary>
        /// Summary rows rebuilt on every non-empty CalculateTradeSummaryForChart call; null until
        /// the first one.
        /// </summary>
        ObservableCollection<PerfSummary> lstPerfSummary;

        #endregion

        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public TradePerformanceRpt()
        {
            // InitializeComponent must run first, because LoadComboBoxes touches the combos and
            // date editors it creates.
            InitializeComponent();
            LoadComboBoxes();

            this.KeyDown += new System.Windows.Input.KeyEventHandler(HandleEsc);

            // Lets the XAML bindings resolve against this control's own members.
            this.DataContext = this;
            // Assigned after the combo setup; LoadDataFromMentorReport may overwrite it later.
            _custId = Constants.CustomerID;
        }

        #region Private Methods

        /// <summary>
        /// Handles the event when Escape is hit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleEsc(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Other keys are ignored here; Escape asks the host, through GeneralEvents, to
                // close the window registered under the name TradePerformanceRpt.
                if (e.Key == Key.Escape)
                {
                    GeneralEvents.Reference.RaiseCloseWindowHandler(this, "TradePerformanceRpt", false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("HandleEsc", ex);
            }
        }

        private void LoadComboBoxes()
        {
            try
            {
                // cbTradeType is filled first so that selecting index 0 just below has an item to
                // select; cbAssetType gets only the single entry All.
                LoadAssetClassComboBox();

                cbTradeType.SelectedIndex = 0;
                int count = cbAssetType.Items.Add("All");
                cbAssetType.SelectedIndex = 0;

                // Cloned so that changing the short date pattern to dd/MM/yyyy affects only the
                // two editors' input masks, not the thread's own culture.
                CultureInfo keyPadNumberFormat = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();	    //Local Setting
                keyPadNumberFormat.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
                dtFromDate.MaskCulture = keyPadNumberFormat;
                dtToDate.MaskCulture = keyPadNumberFormat;

                // Both editors start at the current moment, which is a single-day range that
                // passes validate unchanged.
                dtFromDate.DateTime = DateTime.Now;
                dtToDate.DateTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, so the constructor still finishes with
                // whatever items were added.
                GeneralEvents.Reference.PublishExceptionformat(this, "Exception : Unable to load Combo Box From Method - LoadComboBoxes : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        private void LoadAssetClassComboBox()
        {
            try
            {
                // The returned entries fill cbTradeType. When the call returns null or no items,
                // the single entry EQ is added instead so the combo always has something to
                // select.
                String[] getAssetClass = IgniteCall.GetTradePlanType();

                if ((getAssetClass != null) && (getAssetClass.Length > 0))
                {
                    for (int i = 0; i < getAssetClass.Length; i++)
                    {
                        int intRes = cbTradeType.Items.Add(getAssetClass[i]);
                    }
                }
                else
                {
                    int intRes = cbTradeType.Items.Add("EQ");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "Exception : Unable to load Combo Box From Method - LoadAssetClassComboBox : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when a check fails and false when all pass, so callers abort on true.
        /// Checks run in order and stop at the first failure, so the user sees one message per
        /// click.
        /// </summary>
        private bool validate()
        {
            if (dtFromDate.EditValue == null)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please select From Date", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            if (dtToDate.EditValue == null)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please select To Date", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            // Equal dates pass; only a From date later than the To date fails.
            if ((Convert.ToDateTime(dtFromDate.EditValue)) > (Convert.ToDateTime(dtToDate.EditValue)))
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("To Date should be greater than or equal to From Date", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            // The comparison is with DateTime.Now, time of day included.
            if ((Convert.ToDateTime(dtFromDate.EditValue)) > DateTime.Now)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("From Date should be smaller than or equal to Current Date", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            if ((Convert.ToDateTime(dtToDate.EditValue)) > DateTime.Now)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("To Date should be smaller than or equal to Current Date", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            // The combo checks come after all the date checks; with the defaults selected in
            // LoadComboBoxes they pass.
            if ((cbAssetType.SelectedItem == null) || (cbAssetType.SelectedIndex < 0))
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please select Asset Class", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            if ((cbTradeType.SelectedItem == null) || (cbTradeType.SelectedIndex < 0))
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult proceedToCancel = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please select Input Mode", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Receives one reply's rows. Non-empty rows go into the shared IgnitePerfData store, while
        /// a null or empty reply still counts as an answer. The report is bound from the store, not
        /// from lstNewData, so rows from all replies plus the current filter fields decide what
        /// appears. When nothing is pending, every call binds again.
        /// </summary>
        public void ProcessData(List<IgnitePerformance> lstNewData)
        {
            try
            {
                // The whole sequence runs under the lock, so a new request's Add or Clear cannot
                // slip in between removing an entry and testing for empty.
                lock (tradePerfHeaderIDs)
                {
                    if (lstNewData != null && lstNewData.Count > 0)
                    {
                        IgnitePerfData.RefIgnitePerformance.AddPerformanceData(lstNewData);
                    }

                    if (tradePerfHeaderIDs.Count > 0)
                    {
                        // All entries hold the same text, so removing index 0 only lowers the
                        // count; which entry goes does not matter.
                        tradePerfHeaderIDs.RemoveAt(0);
                    }
                    if (tradePerfHeaderIDs.Count == 0)
                    {
                        // The filter fields are read at this point, not when the request went out,
                        // so changing them in between changes what is shown.
                        BindTradePerformanceData();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "Exception : Unable to order-data : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        private void BindTradePerformanceData()
        {
            try
            {
                // The request carried only dates and customer, so the trade type and asset class
                // filtering happens in this query. Grid work always runs on the UI thread; when
                // called off it, the work is queued with BeginInvoke and this method returns
                // before the grid changes.
                List<IgnitePerformance> lstData = IgnitePerfData.RefIgnitePerformance.GetSpecificCustomerPerfData(_custId, _tradeType, _assetClass, _frmDate, _toDate);
                if (lstData != null && lstData.Count > 0)
                {
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                // Setting null first forces the grid to rebind in case the same
                                // list instance comes back from the store.
                                dtgOpenClosePairs.ItemsSource = null;
                                dtgOpenClosePairs.ItemsSource = lstData;
                                CalculateTradeSummaryForChart(lstData);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => BindTradePerformanceData => " + ex.Message + " : " + ex.StackTrace);
                            }

                        }));
                    }
                    else
                    {
                        dtgOpenClosePairs.ItemsSource = null;
                        dtgOpenClosePairs.ItemsSource = lstData;
                        CalculateTradeSummaryForChart(lstData);
                    }
                }
                else
                {
                    // No matching rows: both grids are emptied and the user is told, through
                    // BindGridData when off the UI thread, so results from an earlier run are not
                    // left showing.
                    if (this.Dispatcher.CheckAccess() == false)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(BindGridData));
                    }
                    else
                    {
                        dtgTradeSummaryChart.ItemsSource = null;
                        dtgOpenClosePairs.ItemsSource = null;
                        CustomMessageBox.CustomMessageBox.Show("No Data Set Found", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => BindTradePerformanceData => " + ex);
            }
        }

        /// <summary>
        /// To calculate trade summary for this report.
        /// </summary>
        /// <param name="lstData">list of trade performance records</param>
        private void CalculateTradeSummaryForChart(List<IgnitePerformance> lstData)
        {
            // Builds the nine summary rows in a fixed order, each value as text under All. With
            // P/L values 100, 50, -30 and 0: 4 trades, 2 wins, 1 loss, 50 % wins, 25 % losses, net
            // 120, avg win 75, avg loss -30, and Expected N/1 = |75 / -30| = 2.5. A null or empty
            // list leaves the previous summary and its binding untouched.
            try
            {
                if (lstData != null)
                {
                    if (lstData.Count > 0)
                    {
                        lstPerfSummary = new ObservableCollection<PerfSummary>();

                        decimal totTrades = 0;
                        decimal wins = 0;
                        decimal losses = 0;
                        decimal winP = 0;
                        decimal lossP = 0;
                        decimal netPL = 0;
                        decimal avgWin = 0;
                        decimal avgLoss = 0;
                        decimal expectedN1 = 0;

                        // The counts are decimals, so wins / totTrades divides exactly rather than
                        // truncating as integer division would; totTrades is at least 1 here, so
                        // there is no division by zero.
                        totTrades = lstData.Count();
                        wins = lstData.Count(x => x.ProfitLoss > 0);
                        // Trades with ProfitLoss of exactly zero count as neither wins nor losses, so
                        // % Wins plus % Losses can come to less than 100.
                        losses = lstData.Count(x => x.ProfitLoss < 0);
                        winP = (wins / totTrades) * 100;
                        lossP = (losses / totTrades) * 100;
                        netPL = lstData.Sum(x => x.ProfitLoss);
                        var getWins = lstData.Where(x => x.ProfitLoss > 0).Select(p => p.ProfitLoss);
                        if (getWins.Count() > 0)
                        {
                            // The average keeps its fractional part; the later Round(avgWin, 2)
                            // shows it to two decimals.
                            avgWin = getWins.Average();
                        }
                        // Losses average to a negative value, so Avg Loss is shown with a minus
                        // sign.
                        var getLosses = lstData.Where(x => x.ProfitLoss < 0).Select(p => p.ProfitLoss);
                        if (getLosses.Count() > 0)
                        {
                            avgLoss = getLosses.Average();
                        }

                        // Expected N/1 stays 0 unless there is at least one win and one loss;
                        // Math.Abs makes the negative ratio of average win to average loss
                        // positive.
                        if (avgWin != 0)
                        {
                            if (avgLoss != 0)
                            {
                                expectedN1 = Math.Abs(avgWin / avgLoss);
                            }
                        }

                        // Values are rounded only for display. decimal.Round uses banker's
                        // rounding by default, so 2.345 shows as 2.34, and ToString follows the
                        // current culture's decimal separator.
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Total Trades", All = totTrades.ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Wins", All = wins.ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Losses", All = losses.ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "% Wins", All = decimal.Round(winP, 2).ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "% Losses", All = decimal.Round(lossP, 2).ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Net P/L", All = decimal.Round(netPL, 2).ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Avg Win", All = decimal.Round(avgWin, 2).ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Avg Loss", All = decimal.Round(avgLoss, 2).ToString() });
                        lstPerfSummary.Add(new PerfSummary() { Caption = "Expected N/1", All = decimal.Round(expectedN1, 2).ToString() });

                        // Both calls in BindTradePerformanceData already run on the UI thread and
                        // take the direct assignment; off it, BindPerformanceSummary binds the
                        // field later.
                        if (this.Dispatcher.CheckAccess() == false)
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(BindPerformanceSummary));
                        }
                        else
                        {
                            dtgTradeSummaryChart.ItemsSource = lstPerfSummary;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => CalculateTradeSummaryForChart => " + ex);
            }
        }

        /// <summary>
        /// Writes the given rows to the dialog's file as comma-separated text. Every column is
        /// typed string, so the DataTable turns each value into text as rows are added. Headers are
        /// quoted with any comma swapped for a semicolon, while cell values are written unquoted
        /// and DBNull cells as empty fields.
        /// </summary>
        private void ExportToExcel(Microsoft.Win32.SaveFileDialog saveFileDialog1, List<Pelralix.TradeTiger.Global.IgnitePerformance> lstData)
        {
            System.Data.DataTable csvPosition = new System.Data.DataTable();

            csvPosition.Columns.Add("Symbol", typeof(string));
            csvPosition.Columns.Add("Trade Date", typeof(string));
            csvPosition.Columns.Add("Buy Date", typeof(string));
            csvPosition.Columns.Add("Sell Data", typeof(string));
            csvPosition.Columns.Add("Contract Type", typeof(string));
            csvPosition.Columns.Add("Strategy", typeof(string));
            csvPosition.Columns.Add("Open Pos", typeof(string));
            csvPosition.Columns.Add("N/1 R:R", typeof(string));
            csvPosition.Columns.Add("Gross P/L", typeof(string));
            csvPosition.Columns.Add("Profit/Loss %", typeof(string));
            csvPosition.Columns.Add("Total Bought Qty", typeof(string));
            csvPosition.Columns.Add("Total Sold Qty", typeof(string));
            csvPosition.Columns.Add("Trade Type", typeof(string));
            csvPosition.Columns.Add("Charting Link", typeof(string));

            foreach (var item in lstData)
            {
                // Values are placed by position, so this array must list the fields in the same
                // order as the fourteen columns above; a new column needs its field added at the
                // same index.
                var v = new object[] { 
                    item.IgomScripName, item.IgomSKOrderDate, item.DisplayOrderDate, item.DisplaySqOffDate, item.AssetType, item.IgtTradeType, item.openPosition, 
                    item.pnlThroughRR, item.ProfitLoss, item.Returns, item.TotalBuyQty, item.TotalSellQty, item.IgomBuySell, item.chartlink };
                DataRow rw1 = csvPosition.Rows.Add(v);
            }

            // Opened with append set to false, so an existing file is replaced. The finally block
            // closes it even when writing fails, and the catch reports the error rather than
            // rethrowing it.
            StreamWriter csvExport = new StreamWriter(@saveFileDialog1.FileName, false);
            try
            {
                int iCoulmnCount = csvPosition.Columns.Count;

                // Write the header
                for (int i = 0; i < iCoulmnCount; i++)
                {
                    string sHeader = csvPosition.Columns[i].ColumnName.ToString();
                    if (sHeader.Contains(","))
                    {
                        sHeader = sHeader.Replace(',', ';');
                    }
                    csvExport.Write("\"" + sHeader + "\"");
                    if (i < iCoulmnCount - 1) csvExport.Write(",");
                }
                csvExport.Write(csvExport.NewLine);

                //write all the  rows
                foreach (DataRow dr in csvPosition.Rows)
                {
                    for (int i = 0; i < iCoulmnCount; i++)
                    {
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            csvExport.Write(dr[i].ToString());
                        }
                        if (i < iCoulmnCount - 1) csvExport.Write(",");

                    }
                    csvExport.Write(csvExport.NewLine);
                }
                csvExport.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("Error occured while exporting Trade Performance Report to Excel", ex);
            }
            finally
            {
                if (csvExport != null)
                    csvExport.Close();
            }
        }
        #endregion

        #region --------------Events--------------------
        /// <summary>
        /// Asks for a target file and exports the detail grid. The format comes from the extension
        /// in the chosen file name, not from exporttype, which only sets the default name prefix
        /// and default extension. Any error is reported and swallowed.
        /// </summary>
        private void SaveFile(string exporttype)
        {
            try
            {
                // Creates the export folder first so the dialog can open inside it.
                DirectoryInfo directoryExists = new DirectoryInfo(FoldersPath.Reference.ExportPath);

                if (!Directory.Exists(directoryExists.FullName))
                {
                    Directory.CreateDirectory(directoryExists.FullName);
                }

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.Title = "Export SRM Page to Excel";
                saveFileDialog1.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The default name is ExportPath followed by exporttype, ClientID and the exchange
                // date as ddMMyyyy, joined by underscores. The parts are concatenated directly, so
                // ExportPath has to end with a separator for the file to land inside that folder.
                saveFileDialog1.FileName = FoldersPath.Reference.ExportPath + exporttype + "_" + Pelralix.TradeTiger.Global.Constants.ClientID + "_" + Pelralix.TradeTiger.Global.Constants.ExchangeTime.ToString("ddMMyyyy");
                saveFileDialog1.DefaultExt = exporttype == "CSV" ? "csv" : "xls";

                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // PDF export prints the detail grid's TableView, while the CSV and XLS
                    // branches go through viewByDay.
                    PrintableControlLink printLink = new PrintableControlLink((TableView)dtgOpenClosePairs.View);

                    // IndexOf > 0 finds the extension anywhere after the first character and is
                    // case-sensitive. So report.csv.xls takes the CSV branch, and a name ending in
                    // .CSV falls through to XLS.
                    if (saveFileDialog1.FileName.IndexOf(".pdf") > 0)
                    {
                        printLink.ExportToPdf(saveFileDialog1.FileName);
                    }
                    else if (saveFileDialog1.FileName.IndexOf(".csv") > 0)
                    {
                        viewByDay.ExportToCsv(saveFileDialog1.FileName, new CsvExportOptions(","));
                    }
                    else
                    {
                        // The grid layout is saved before AutoWidth is turned off and the columns
                        // best-fitted for the sheet, then restored afterwards. Seek rewinds the
                        // stream so the restore reads the saved layout from its start, and only
                        // this branch shows a success message.
                        using (MemoryStream excelSheet = new MemoryStream())
                        {
                            dtgOpenClosePairs.SaveLayoutToStream(excelSheet);
                            excelSheet.Seek(0, SeekOrigin.Begin);

                            viewByDay.AutoWidth = false;
                            viewByDay.BestFitColumns();

                            viewByDay.ExportToXls(saveFileDialog1.FileName, new XlsExportOptions() { ShowGridLines = true });
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Trade Performance Report downloaded successfully.", "Download", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);

                            viewByDay.AutoWidth = true;
                            dtgOpenClosePairs.RestoreLayoutFromStream(excelSheet);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("Error occured while exporting Trade Performance Report to Excel", ex);
            }
        }

        #endregion

        #region SendTradeReportRequest

        /// <summary>
        /// Sends the trade performance request for the date range provided
        /// </summary>
        public void SendTradeReportRequest(int frmDate, int toDate, string custId)
        {
            // Builds one report request for the given yyyymmdd range and customer, records it as
            // pending, and passes its ToString text to SendTradeReq. Trade type and asset class
            // are not part of the request; they are applied when the reply is bound.
            try
            {
                var header = new OrderReportHeader();
                header.MsgSeqNo = Constants.SessionID.ToString();
                header.MsgCode = 16013.ToString();
                header.MsgVersion = 16013.ToString() + " | 2";
                // The pending entry is added before sending, so a fast reply always finds it. With
                // no handler attached, nothing goes out and the entry stays until the next
                // SendOrderRequest clears it.
                lock (tradePerfHeaderIDs)
                {
                    tradePerfHeaderIDs.Add(header.MsgVersion);
                }
                header.ScripCode = "NA";
                header.UserId = "0";
                header.PartnerId = "0";
                header.UID = string.Empty;
                header.StrategyTag = " | 2";

                var messageHeader = new MessengerHeader();
                messageHeader.Header = header;
                messageHeader.TransCode = "1";
                messageHeader.Date = 16013.ToString();
                messageHeader.Time = Pelralix.TradeTiger.Global.Constants.ClientID;
                messageHeader.AdapterID = "NA";
                messageHeader.RouterID = "0";
                messageHeader.BranchID = "0";
                messageHeader.RemoteID = string.Empty;
                messageHeader.FileNumber = "N";
                messageHeader.Reserved1 = "N";
                messageHeader.Reserved2 = "N";
                messageHeader.Reserved3 = "F";
                messageHeader.Reserved4 = "F";
                messageHeader.Reserved5 = string.Empty;
                messageHeader.Reserved6 = string.Empty;

                IgniteTradePerformance orderRpt = new IgniteTradePerformance();
                orderRpt.Header = messageHeader;
                orderRpt.FromDate = frmDate.ToString();
                orderRpt.ToDate = toDate.ToString();
                orderRpt.CustomerId = custId.ToString();
                orderRpt.LoginId = Pelralix.TradeTiger.Global.Constants.ClientID;

                if (SendTradeReq != null)
                {
                    SendTradeReq(orderRpt.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("TradePerformanceRpt=>SendTradeReportRequest => ", ex);
            }
        }

        #endregion

        #region SendOrderRequest
        private void SendOrderRequest()
        {
            try
            {
                // Empties the list of outstanding replies before a new load begins, so that
                // leftovers from an earlier request cannot hold back binding for this one. The
                // Clear here takes the same lock that ProcessData and
                // SendTradeReportRequest use.
                lock (tradePerfHeaderIDs)
                {
                    tradePerfHeaderIDs.Clear();
                }
                SendTradeReportRequest(_frmDate, _toDate, _custId);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("SendOrderRequest", ex);
            }
        }
        #endregion

        /// <summary>
        /// The Show button validates the input, copies the combo choices and dates into the filter
        /// fields, then starts a fresh request.
        /// </summary>
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ordDataList.Clear();

                if (validate())
                {
                    return;
                }
                _tradeType = cbTradeType.SelectedItem.ToString();
                _assetClass = cbAssetType.SelectedItem.ToString();

                // Joins the year with a two-digit month and day, so month 3, day 5 of year Y gives
                // the number Y0305; numeric order of these values matches date order.
                _frmDate = Convert.ToInt32(dtFromDate.DateTime.Year.ToString() + dtFromDate.DateTime.Month.ToString("00") + dtFromDate.DateTime.Day.ToString("00"));
                _toDate = Convert.ToInt32(dtToDate.DateTime.Year.ToString() + dtToDate.DateTime.Month.ToString("00") + dtToDate.DateTime.Day.ToString("00"));

                SendOrderRequest();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => btnShow_Click " + ex);
            }
        }
        /// <summary>
        /// Does the same validation and filter capture as btnShow_Click, but hands the values to
        /// SendDatatoPlotforIgnite instead of sending a report request.
        /// </summary>
        private void btnProfitLoss_Click(object sender, RoutedEventArgs e)
        {
            if (validate())
            {
                return;
            }

            _tradeType = cbTradeType.SelectedItem.ToString();
            _assetClass = cbAssetType.SelectedItem.ToString();
            _frmDate = Convert.ToInt32(dtFromDate.DateTime.Year.ToString() + dtFromDate.DateTime.Month.ToString("00") + dtFromDate.DateTime.Day.ToString("00"));
            _toDate = Convert.ToInt32(dtToDate.DateTime.Year.ToString() + dtToDate.DateTime.Month.ToString("00") + dtToDate.DateTime.Day.ToString("00"));

            SendDatatoPlotforIgnite(_tradeType, _assetClass, _frmDate, _toDate, _custId);
        }

        private void mnuExportToCsv_Click(object sender, RoutedEventArgs e)
        {
            // Export runs only when the detail grid shows at least one row; CSV sets the default
            // name and extension, though the extension chosen in the dialog decides the format.
            if (dtgOpenClosePairs.VisibleRowCount > 0)
                SaveFile("CSV");
        }
        #region PUBLIC METHODS
        /// <summary>
        /// To load the trade performance report from Mentorsre-port module
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="tradeType"></param>
        /// <param name="assetType"></param>
        /// <param name="frmMentorDate"></param>
        /// <param name="toMentorDate"></param>
        public void LoadDataFromMentorReport(string custId, string tradeType, string assetType, int frmMentorDate, int toMentorDate)
        {
            // Loads the report for a given customer and filter without going through validate. A
            // trade type or asset class not found in its combo leaves that combo and its field as
            // they were, which is an empty string if nothing was set before.
            _custId = custId;

            if (cbAssetType.Items.Contains(assetType))
            {
                cbAssetType.SelectedIndex = cbAssetType.Items.IndexOf(assetType);
                _assetClass = cbAssetType.SelectedItem.ToString();
            }
            if (cbTradeType.Items.Contains(tradeType))
            {
                cbTradeType.SelectedIndex = cbTradeType.Items.IndexOf(tradeType);
                _tradeType = cbTradeType.SelectedItem.ToString();
            }

            string tmpDate = string.Empty;

            DateTime date = new DateTime();
            // Dates are expected as eight-digit yyyymmdd values: four digits of year, then month
            // and day, and fewer digits make Substring throw. A value of zero or less leaves the
            // editor unchanged.
            if (frmMentorDate > 0)
            {
                tmpDate = frmMentorDate.ToString();
                date = new DateTime(Convert.ToInt32(tmpDate.Substring(0, 4)), Convert.ToInt32(tmpDate.Substring(4, 2)), Convert.ToInt32(tmpDate.Substring(6, 2)));
                dtFromDate.EditValue = date;
            }

            DateTime date1 = new DateTime();
            if (toMentorDate > 0)
            {
                tmpDate = toMentorDate.ToString();
                date1 = new DateTime(Convert.ToInt32(tmpDate.Substring(0, 4)), Convert.ToInt32(tmpDate.Substring(4, 2)), Convert.ToInt32(tmpDate.Substring(6, 2)));
                dtToDate.EditValue = date1;
            }

            // The fields take the arguments as given, even zero, and these are what the request
            // and the later filtering use.
            _frmDate = frmMentorDate;
            _toDate = toMentorDate;

            SendOrderRequest();
        }
        #endregion

        private void BindGridData()
        {
            try
            {
                // This is the empty-result work that BindTradePerformanceData queues to the UI
                // thread; it matches that method's on-thread empty branch.
                dtgTradeSummaryChart.ItemsSource = null;
                dtgOpenClosePairs.ItemsSource = null;
                CustomMessageBox.CustomMessageBox.Show("No Data Set Found", "Trade Peformance Report", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => BindTradePerformanceData => " + ex.Message + " : " + ex.StackTrace);
            }
        }

        private void BindPerformanceSummary()
        {
            try
            {
                // Binds whatever summary CalculateTradeSummaryForChart built most recently, read
                // when this runs rather than when it was queued.
                dtgTradeSummaryChart.ItemsSource = lstPerfSummary;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishExceptionformat(this, "TradePerformanceRpt => BindTradePerformanceData => " + ex.Message + " : " + ex.StackTrace);
            }
        }
    }
}
