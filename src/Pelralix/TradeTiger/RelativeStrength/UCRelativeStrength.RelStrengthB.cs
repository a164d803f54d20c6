using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        /// <summary>Rows of the merged (index and symbol) view.</summary>
        private List<RSIDataSelective> cr;

        /// <summary>Rows of a single-source view.</summary>
        private List<RSIDataSelective> bu;

        /// <summary>Rows of the second list of a view (cleared with bu and bw).</summary>
        private List<RSIDataSelective> bv;

        /// <summary>Rows of a single-source all-period view.</summary>
        private List<RSIDataSelective> bw;

        /// <summary>The index entries the comparisons are looked up in: those of both pickers.</summary>
        private List<IndexCodeName> cy
        {
            get { return (cmbOptionIndexCodesList ?? new List<IndexCodeName>()).Concat(cmbCompareIndexCodesList ?? new List<IndexCodeName>()).ToList(); }
        }

        /// <summary>The period key of the all-period view.</summary>
        private string cd;

        /// <summary>The filter the all-period view is derived from: the time period chosen in the selector.</summary>
        private string ci
        {
            get { return cmbTimePeriod.Text; }
        }

        /// <summary>Description of the loaded view (time frame, index and symbol).</summary>
        private string co;

        /// <summary>The data key Back returns to for cache type 3.</summary>
        private string cg;

        /// <summary>The data key a mode switch reloads for cache type 3.</summary>
        private string db;

        /// <summary>False for the relative strength mode, true for the price comparison mode.</summary>
        private bool bz;

        /// <summary>Set when the percent change mode is on; the mode radios clear it.</summary>
        private bool cq;

        /// <summary>The kind of the previous view (PreviousState.Null, Back or AllIndex).</summary>
        private PreviousState bx = PreviousState.Null;

        /// <summary>Which cache the shown data came from (1, 2 or 3).</summary>
        private int CurrentCacheType { get; set; }

        /// <summary>The time period index chosen by Home.</summary>
        private int comTimePeriodSelectedIndex;

        /// <summary>Key of the data the view shows.</summary>
        private string SelectedDataKey { get; set; }

        /// <summary>Name of the index chosen in the second picker.</summary>
        private string IndexTwoName { get; set; }

        /// <summary>Code of the index chosen in the first picker (CStore.SelectedIndex).</summary>
        private string IndexOneCode
        {
            get { return CStore.SelectedIndex; }
            set { CStore.SelectedIndex = value; }
        }

        /// <summary>Code of the index chosen in the second picker (CStore.SelectedSymbol).</summary>
        private string IndexTwoCode
        {
            get { return CStore.SelectedSymbol; }
            set { CStore.SelectedSymbol = value; }
        }

        /// <summary>
        /// Shows the rows on the chart (null clears it).
        /// </summary>
        internal void ShowRSData(List<RSIDataSelective> rows)
        {
            _rsDisplayList = rows;
            DrawRSChart(rows);
        }

        /// <summary>Enables or disables the two index pickers.</summary>
        private void EnableIndexControls(bool isEnabled)
        {
            cmbAll.IsEnabled = isEnabled;
            cmbSelective.IsEnabled = isEnabled;
        }

        /// <summary>Enables or disables the selector: both pickers, the time period and Get Data.</summary>
        private void EnableDisableHideShowSelectorBox(bool isEnabled)
        {
            EnableIndexControls(isEnabled);
            cmbTimePeriod.IsEnabled = isEnabled;
            btnGetData.IsEnabled = isEnabled;
        }

        /// <summary>Shows the data of the cache type for SelectedDataKey.</summary>
        private void LoadDataFromCSV(int cacheType)
        {
            LoadDataFromCacheOrCSV(cacheType);
        }

        /// <summary>
        /// Shows the received data of the index named SelectedDataKey (else of the first index) and
        /// keeps the cache type. The data is held by index code.
        /// </summary>
        private void LoadDataFromCacheOrCSV(int cacheType)
        {
            CurrentCacheType = cacheType;
            string code = cy.Where(item => item.IndexName == SelectedDataKey).Select(item => item.IndexCode).FirstOrDefault() ?? IndexOneCode;
            ShowRSData(RSHelper.CloneList(RSHelper.GetData(code)));
        }

        /// <summary>Logs the user action.</summary>
        private void OnRSUserAction(Constants.eRSUserAction action)
        {
            LogUserAction(action);
        }

        /// <summary>Logs a change of the relative strength type.</summary>
        private void RSTypeAction(Constants.eRSUserAction action)
        {
            LogUserAction(action);
        }

        /// <summary>Draws the bars (columns) of the shown rows again after a mode change.</summary>
        private void SetDefaultColumnsVisiblity()
        {
            DrawRSChart(_rsDisplayList);
        }

        /// <summary>Shows the merged rows (cr).</summary>
        private void SelectiveDataForAllPeriodStocks()
        {
            ShowRSData(cr);
        }

        /// <summary>Shows the stock rows together with the index rows.</summary>
        private void GetStockVsIndex(string index, string symbol)
        {
            RSHelper.LoadComparison(this, symbol, index);
        }

        /// <summary>Shows or hides the chart.</summary>
        private void ShowHideResultView(bool show)
        {
            chartControl1.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Writes the header text of the view.</summary>
        private void SetHeader(string header)
        {
            txtHeader.Text = header;
        }

        /// <summary>The header prefix of the view.</summary>
        private string GetDefaultHeader()
        {
            return SAConstants.Header;
        }

        /// <summary>The names joined for the header.</summary>
        private string GetHeaderText(params string[] names)
        {
            return string.Join(" - ", names.Where(name => !string.IsNullOrEmpty(name)));
        }

        /// <summary>The header of a sector view.</summary>
        private string GetSectorHeader(string sector)
        {
            return GetHeaderText(sector);
        }

        /// <summary>The name followed by the given parts.</summary>
        private string FormatName(string name, params string[] parts)
        {
            return name + string.Concat(parts);
        }

        /// <summary>The period key of a stored filter.</summary>
        private string ConvertToNewFilterSymbol(string filter)
        {
            return filter;
        }

        /// <summary>The time frame of a stored filter (the chosen time period when none is stored).</summary>
        private string ConvertToNewTimeFrame(string filter)
        {
            return string.IsNullOrEmpty(filter) ? cmbTimePeriod.Text : filter;
        }

        /// <summary>
        /// Tests of an index entry against the selection (CStore.SelectedIndex / SelectedSymbol, the
        /// stored pickers of storeObj, or NIFTY as the default index).
        /// </summary>
        private bool IsComparisonIndexMatch(IndexCodeName item) { return item.IndexCode == CStore.SelectedIndex; }
        private bool IsSymbolIndexMatch(IndexCodeName item) { return item.IndexCode == CStore.SelectedSymbol; }
        private bool IsAllPeriodComparisonIndexMatch(IndexCodeName item) { return IsComparisonIndexMatch(item); }
        private bool IsAllPeriodSymbolIndexMatch(IndexCodeName item) { return IsSymbolIndexMatch(item); }
        private bool IsDefaultComparisonIndex(IndexCodeName item) { return item.IndexCode == Constants.NIFTY; }
        private bool IsPreviousComparisonIndex(IndexCodeName item) { return item.IndexCode == storeObj.Index1; }
        private bool IsPreviousSymbolIndex(IndexCodeName item) { return item.IndexCode == storeObj.Index2; }
        private bool IsIndexEntry(IndexCodeName item) { return IsComparisonIndexMatch(item); }
        private bool IsStockVsIndexEntry(IndexCodeName item) { return IsSymbolIndexMatch(item); }
        private bool IsIndexVsScripEntry(IndexCodeName item) { return IsComparisonIndexMatch(item); }
        private bool IsScripVsIndexEntry(IndexCodeName item) { return IsSymbolIndexMatch(item); }
        private bool IsSectorEntry(IndexCodeName item) { return IsSymbolIndexMatch(item); }
        private bool IsSelectedIndexEntry(IndexCodeName item) { return IsComparisonIndexMatch(item); }
        private bool IsStoredSymbolEntry(IndexCodeName item) { return item.IndexCode == storeObj.ComparisonSymbol; }
        private bool IsAllPeriodIndexEntry(IndexCodeName item) { return IsComparisonIndexMatch(item); }
        private bool IsAllPeriodNoDataEntry(IndexCodeName item) { return IsSymbolIndexMatch(item); }

        /// <summary>
        /// Row filters: a scrip row belongs to the selected symbol, an index row to the selected index.
        /// </summary>
        private bool FilterScripRow(RSIDataSelective row) { return row.IndexCode == CStore.SelectedSymbol; }
        private bool FilterIndexRow(RSIDataSelective row) { return row.IndexCode == CStore.SelectedIndex; }
        private bool FilterScripOnlyRow(RSIDataSelective row) { return FilterScripRow(row); }
        private bool FilterIndexOnlyRow(RSIDataSelective row) { return FilterIndexRow(row); }
        private bool FilterScripRowForStock(RSIDataSelective row) { return FilterScripRow(row); }
        private bool FilterIndexRowForStock(RSIDataSelective row) { return FilterIndexRow(row); }
        private bool FilterScripOnlyRowForStock(RSIDataSelective row) { return FilterScripRow(row); }
        private bool FilterIndexOnlyRowForStock(RSIDataSelective row) { return FilterIndexRow(row); }
    }
}
