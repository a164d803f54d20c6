using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    /// <summary>
    /// The state and helpers that the Get Data button, the chart's point drawing and context menu, the time period
    /// combo and the Final RS / Export / View Graph menu items of UCRelativeStrength.xaml read.
    /// </summary>
    public partial class UCRelativeStrength
    {
        /// <summary>
        /// The screen's layouts; Test shows a single scrip's chart without the trend menus.
        /// </summary>
        private enum LayoutModes
        {
            Normal,
            Test
        }

        /// <summary>
        /// The trend whose market watch menu items the chart's context menu shows.
        /// </summary>
        private enum ViewIndex
        {
            None,
            Bullish,
            Bearish,
            Both
        }

        /// <summary>The layout the screen shows.</summary>
        private LayoutModes LayoutMode { get; set; } = LayoutModes.Normal;

        /// <summary>The trend of the chart shown, which picks the context menu's market watch items.</summary>
        private ViewIndex CurrentTrend { get; set; } = ViewIndex.None;

        /// <summary>The scrip of the chart point last right-clicked.</summary>
        private string selectedScrip;

        /// <summary>The period code of the chart point last right-clicked or of the time period combo.</summary>
        private string selectedPeriod;

        /// <summary>The index selected when the chart's context menu opened.</summary>
        private string contextIndexCode;

        /// <summary>The scrip the chart shows.</summary>
        private string CurrentScrip { get; set; }

        /// <summary>The text of the time period chosen.</summary>
        private string SelectedTimePeriodText { get; set; }

        /// <summary>The indices and period of the last request, to tell a new request from a repeat.</summary>
        private CStore lastRequest = new CStore();

        /// <summary>The rows the chart shows.</summary>
        private List<RSIDataSelective> rsChartData = new List<RSIDataSelective>();

        /// <summary>The rows kept by the Final RS menu item.</summary>
        private List<RSIDataSelective> savedFinalGetSS;

        /// <summary>The rows of the Get Data request.</summary>
        private List<RSIDataSelective> RSdata = new List<RSIDataSelective>();

        /// <summary>The ETF indices; the screen loads none.</summary>
        private List<IndexCodeName> _ETFsCodeNamelist = new List<IndexCodeName>();

        /// <summary>The rows above, below and between the compared index, which the chart colours.</summary>
        private List<RSIDataSelective> SC_higherRSRS100 = new List<RSIDataSelective>();
        private List<RSIDataSelective> SC_lowerRSRS100 = new List<RSIDataSelective>();
        private List<RSIDataSelective> SC_HigherRSBetInd = new List<RSIDataSelective>();

        /// <summary>Whether the chart colours the points by the lists above.</summary>
        private bool _blnShowColorDifference;

        /// <summary>The lowest negative change still drawn green.</summary>
        private double _dblHigherThresholdEqualPoint;

        /// <summary>The key of the last live request.</summary>
        private string _strIndexCode;

        /// <summary>The graph type field of the offline request.</summary>
        private string _strGraphType = string.Empty;

        /// <summary>The time periods the time period combo offers.</summary>
        private List<string> source;

        /// <summary>The file dialog's filter and title of the CSV export.</summary>
        private string csvExportName = "CSV (*.csv)|*.csv";

        /// <summary>Set when % Change is checked, cleared by RS.</summary>
        private bool checkedFormatString;

        /// <summary>Set when RS is checked.</summary>
        private bool IsRdbRsChecked;

        /// <summary>The drill level and view level of the chart shown.</summary>
        private int DrillLevel;
        private int ViewLevel;

        /// <summary>The page of the chart shown.</summary>
        private int SelectedPageIndex;

        /// <summary>The ISIN of the scrip the Final RS item shows.</summary>
        private string SelectedIsin;

        /// <summary>The dates the chart's period runs from and to.</summary>
        private DateTime PeriodFromDate = DateTime.Today;
        private DateTime PeriodToDate = DateTime.Today;

        /// <summary>The index code chosen in the first index combo (its item, or the code itself where the item is a code).</summary>
        private string SelectedAllIndex
        {
            get { return (cmbAll.SelectedItem as IndexCodeName)?.IndexCode ?? cmbAll.SelectedItem as string; }
        }

        /// <summary>The index code chosen in the second index combo (its item, or the code itself where the item is a code).</summary>
        private string SelectedSelectiveIndex
        {
            get { return (cmbSelective.SelectedItem as IndexCodeName)?.IndexCode ?? cmbSelective.SelectedItem as string; }
        }

        /// <summary>The index name chosen in the second index combo.</summary>
        private string SelectedSelectiveIndexName
        {
            get { return (cmbSelective.SelectedItem as IndexCodeName)?.IndexName; }
        }

        /// <summary>The period code chosen in the time period combo.</summary>
        private string SelectedTimePeriod
        {
            get { return selectedPeriod; }
        }

        /// <summary>The chart's title text.</summary>
        private string Title
        {
            get { return Convert.ToString(tTitle.Content); }
        }

        /// <summary>The scrip the screen was opened for.</summary>
        private string GetScripCode()
        {
            return currentScripCode;
        }

        /// <summary>A code that is set.</summary>
        private static bool HasValue(string code)
        {
            return !string.IsNullOrEmpty(code);
        }

        /// <summary>Loads the index pickers when they hold nothing yet.</summary>
        private void LoadComboBoxData()
        {
            if (cmbIndexSeleted.ItemsSource == null)
            {
                FillData();
            }
        }

        /// <summary>Draws the rows of the Get Data request.</summary>
        private void FillGrid_r()
        {
            DrawRSChart(RSdata);
        }

        /// <summary>Draws the chart's rows.</summary>
        private void DisplayChart()
        {
            DrawRSChart(rsChartData);
        }

        /// <summary>Marks whether the previous state holds a request.</summary>
        private void SavePreviousState(bool hasRequest)
        {
            prevStateObj.ReqType = hasRequest ? 1 : 0;
        }

        /// <summary>The relative strength rows held for an index, or none.</summary>
        private List<RSIDataSelective> GetRSDataForIndex(string indexCode)
        {
            return Globals.GetSPOutputFormat(indexCode) ?? new List<RSIDataSelective>();
        }

        /// <summary>
        /// Shows the rows of the indices chosen. Without the held rows the request is sent first; the reply comes in
        /// through the analyzer and is drawn by ProRsCode.
        /// </summary>
        private void GetDayData(bool fromHeldRows = false)
        {
            if (!fromHeldRows)
            {
                UseExternalConnection(frmMW_Trade(SelectedAllIndex, SelectedTimePeriod));
            }
            rsChartData = new List<RSIDataSelective>(GetRSDataForIndex(SelectedAllIndex));
            if (HasValue(SelectedSelectiveIndex))
            {
                rsChartData.AddRange(GetRSDataForIndex(SelectedSelectiveIndex));
            }
            DisplayChart();
        }

        /// <summary>The period code of a time period text ("2 Week" gives "2").</summary>
        private static string GetPeriodCode(string periodText)
        {
            return periodText.Split(' ')[0];
        }

        /// <summary>The time period text of a period code ("2" gives "2 Week").</summary>
        private static string GetPeriodText(string periodCode)
        {
            return string.IsNullOrEmpty(periodCode) ? string.Empty : periodCode + " Week";
        }

        /// <summary>The heading of a period.</summary>
        private static string GetPeriodHeader(DateTime fromDate, DateTime toDate)
        {
            return fromDate.ToString("dd-MMM-yyyy") + " - " + toDate.ToString("dd-MMM-yyyy");
        }

        /// <summary>The name an index is shown under.</summary>
        private static string GetIndexDisplayName(string indexName)
        {
            return indexName ?? string.Empty;
        }

        /// <summary>Shows the heading above the chart.</summary>
        private void SetHeaderText(string text)
        {
            txtHeader.Text = text;
        }

        /// <summary>Enables or disables the RS, % Change and RS Change buttons.</summary>
        private void SetRadioButtonsEnabled(bool isEnabled)
        {
            rdbRS.IsEnabled = isEnabled;
            rdbPerChange.IsEnabled = isEnabled;
            rdbRSChange.IsEnabled = isEnabled;
        }

        /// <summary>The SC_RSFIN index is listed but the index master does not hold it.</summary>
        private bool IsFinalIndexUnavailable(IndexCodeName index)
        {
            return index.IndexCode == "SC_RSFIN" && !IsIndexAvailable(index.IndexCode);
        }

        /// <summary>The SC_RSFIN index is listed but the index master does not hold it.</summary>
        private bool IsMwIndexUnavailable(IndexCodeName index)
        {
            return IsFinalIndexUnavailable(index);
        }

        /// <summary>The index the scrips of the relative strength exchange are compared with.</summary>
        private string GetExchangeToken(string exchange)
        {
            return contextIndexCode ?? SelectedAllIndex;
        }

        /// <summary>The name of a scrip, or its code when the screen holds no name for it.</summary>
        private string GetScripSymbol(string exchangeOrToken, string scripCode)
        {
            ScripDetail detail = scripDetails == null ? null : scripDetails.FirstOrDefault(s => s.ScripCode == scripCode);
            return detail == null ? scripCode : detail.ScripName;
        }

        /// <summary>The request container "market type|session": the selected exchange, no session.</summary>
        private string GetMWTradeContainer()
        {
            return SAConstants.SelectedExchange + "|" + string.Empty;
        }

        /// <summary>
        /// The stored-procedure request of a scrip: the scrip code and the procedure names, each closed with the
        /// record separator, then the end delimiter.
        /// </summary>
        private static string BuildScripRequest(string scripCode, string[] spNames)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(scripCode).Append(SAConstants.RecordSeperator);
            foreach (string spName in spNames)
            {
                sb.Append(spName).Append(SAConstants.RecordSeperator);
            }
            return sb.Append(SAConstants.EndDeliMetter).ToString();
        }

        /// <summary>Writes the chart's rows to the file chosen in the dialog.</summary>
        private void Grid_WriteCSV(SaveFileDialog dialog)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Scrip,Period,RS,% Change");
            foreach (RSIDataSelective row in rsChartData)
            {
                sb.Append(row.ScripName).Append(',').Append(row.PeriodName).Append(',').Append(row.RSI).Append(',').Append(row.PerChange).AppendLine();
            }
            File.WriteAllText(dialog.FileName, sb.ToString());
        }

        /// <summary>Shows or hides the Bullish market watch item.</summary>
        private void SetBullishMenuVisibility(Visibility visibility)
        {
            mnuBullishAscriptoMW.Visibility = visibility;
        }

        /// <summary>Shows or hides the Bearish market watch item.</summary>
        private void SetBearishMenuVisibility(Visibility visibility)
        {
            mnuBearishAscriptoMW.Visibility = visibility;
        }

        /// <summary>Shows or hides the Bullish Reversal market watch item.</summary>
        private void SetBullishReversalMenuVisibility(Visibility visibility)
        {
            mnuBuilRevAscriptoMW.Visibility = visibility;
        }

        /// <summary>Shows or hides the Bearish Reversal market watch item.</summary>
        private void SetBearishReversalMenuVisibility(Visibility visibility)
        {
            mnuBearRevAscriptoMW.Visibility = visibility;
        }
    }
}
