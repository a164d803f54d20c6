using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Members that the summary's constructor, its layout and the handlers these wire read.
    /// </summary>
    public partial class AdvanceMarketSummary : UserControl
    {
        #region Fields read by the constructor and the handlers

        /// <summary>The last market summary request of this panel (the constructor starts it empty).</summary>
        private Constants.MktRequest lstMKTRequest;

        /// <summary>The time frames of the variable interval (the constructor starts it empty).</summary>
        private BindingList<TimeFrame> VariableTimeFrame;

        /// <summary>The placeholder at the head of both index lists (index 0: no index chosen).</summary>
        private CashIndexMaster ItemStock;

        /// <summary>The NSE and BSE indices the index combo offers (cash segments: NSE for NSE, BSE for BSE).</summary>
        private List<CashIndexMaster> NseStocks = new List<CashIndexMaster>();
        private List<CashIndexMaster> BseStocks = new List<CashIndexMaster>();

        /// <summary>The grid column picked for sorting; -1 while none is.</summary>
        private int SelectedColumnIndex;

        /// <summary>
        /// The conditions of the cash segments (primary: re-added on NSE/BSE cash, taken out on F&amp;O) and of the
        /// derivative segments (secondary: added on F&amp;O, taken out on cash); the constructor sorts them by RowValue.
        /// </summary>
        private List<ConditionItem> lstPrimaryConditions = new List<ConditionItem>();
        private List<ConditionItem> lstSecondaryConditions = new List<ConditionItem>();

        /// <summary>The conditions the constructor keeps out of the picker.</summary>
        private List<ConditionItem> lstRemovedConditions = new List<ConditionItem>();

        /// <summary>The conditions of the picker as the constructor left it (a separate list).</summary>
        private List<ConditionItem> Filtercondition = new List<ConditionItem>();

        /// <summary>The basic condition Apply chose (-1 SMA, -2 stock price, -3 EMA, -4 Bollinger); 0 for none.</summary>
        private int BasicConditionIndex;

        /// <summary>The conditions the options segment takes out after its request: none.</summary>
        private List<ConditionItem> ae = new List<ConditionItem>();

        // The backing fields of the summary's properties and events.
        private string k, l, m, n, o, p;
        private int q;
        private List<string> r;
        private BindingList<TimeFrame> am = new BindingList<TimeFrame>();
        private bool ap;
        private OnAddScripHandler aq;
        private OnAddScripAdvMktSummaryHandler ar;
        private OnConvertToScanHandler at;
        private OnMktSummaryMouseUpHanlder au;
        private OnMktSummaryMouseDoubleClickHanlder av;
        private OnRequestHandler ax;
        private OnAdvanceRequestHandler ay;
        private OnOptionChainHandler az;
        private OnAddScripHandlerForHeatMap ba;

        #endregion

        #region Conditions

        /// <summary>
        /// Completes a condition before it joins the list: its id is its RowValue (the code the request sends and the
        /// reply is matched by), its filter list is never null, and its grid columns are built (B).
        /// </summary>
        private void SetConditionDefaults(ConditionItem item)
        {
            item.Id = item.RowValue;
            item.ConditionID = item.RowValue;
            if (item.LTPFilter == null)
                item.LTPFilter = new List<string>();
            if (item.ColumnList.Count == 0)
                B(item);
        }

        /// <summary>The item the options segment adds for NSE cash only.</summary>
        private static bool IsPriceShockerItem(ConditionItem item)
        {
            return item.Name == "Price Shockers / Buy-Sell Pressure";
        }

        /// <summary>The index selected by default: the placeholder (no index).</summary>
        private bool IsDefaultIndex(CashIndexMaster index)
        {
            return index == ItemStock;
        }

        /// <summary>The basic condition chosen (-1 SMA, -2 stock price, -3 EMA, -4 Bollinger; Apply sets it).</summary>
        private int GetSelectedPerIndex()
        {
            return BasicConditionIndex;
        }

        /// <summary>The basic conditions by their index, as Apply names them.</summary>
        private static readonly string[] BasicConditionNames = { "Simple Moving Average", "Stock Price", "Exponential Moving Average", "Bollinger Bands" };

        private static bool IsBasicCondition(ConditionItem item, int index)
        {
            return item.Name == BasicConditionNames[index - 1];
        }

        private static bool IsMcxCondition1(ConditionItem item) { return IsBasicCondition(item, 1); }
        private static bool IsMcxCondition2(ConditionItem item) { return IsBasicCondition(item, 2); }
        private static bool IsMcxCondition3(ConditionItem item) { return IsBasicCondition(item, 3); }
        private static bool IsMcxCondition4(ConditionItem item) { return IsBasicCondition(item, 4); }
        private static bool IsNcdexCondition1(ConditionItem item) { return IsBasicCondition(item, 1); }
        private static bool IsNcdexCondition2(ConditionItem item) { return IsBasicCondition(item, 2); }
        private static bool IsNcdexCondition3(ConditionItem item) { return IsBasicCondition(item, 3); }
        private static bool IsNcdexCondition4(ConditionItem item) { return IsBasicCondition(item, 4); }

        #endregion

        #region Exchange

        /// <summary>
        /// Puts the exchange items in the exchange combo and selects NSE cash (the constructor runs it before the
        /// items' handlers are attached, so no request goes out).
        /// </summary>
        private void SetComboBoxValueFromBroadCast()
        {
            foreach (ComboBoxItem item in new[] { rbNseCash, rbBseCash, rbNseFut, rbNseOpt, rbMcx, rbNCdex })
                cmbExchange.Items.Add(item);
            cmbExchange.SelectedItem = rbNseCash;
            BuildRequest();
        }

        /// <summary>
        /// The exchange of the selected exchange item, as the client's market summary request names it (NSECH,
        /// BSECH, NSEFO, MCXFO, NCDEXFO); the handlers raise the advance request with it.
        /// </summary>
        private string BuildRequest()
        {
            object item = cmbExchange.SelectedItem;
            string exchange = item == rbBseCash ? "BSECH" : item == rbNseFut || item == rbNseOpt ? "NSEFO" : item == rbMcx ? "MCXFO" : item == rbNCdex ? "NCDEXFO" : "NSECH";
            selectedExchange = Globals.GetExchange(exchange);
            return exchange;
        }

        /// <summary>The option chain items of the grids' menus show for the options segment only.</summary>
        private void SetOptionControlsVisibility(Visibility visibility)
        {
            mnuAddOptionChain.IsVisible = visibility == Visibility.Visible;
            mnuBasicAddOptionChain.IsVisible = visibility == Visibility.Visible;
        }

        /// <summary>The segment chosen, in the exchange label.</summary>
        private void CQMessageSend(string segment)
        {
            lblExchange.Content = segment;
        }

        /// <summary>The query shown: the selected condition and index.</summary>
        private string GetCQDetails()
        {
            ConditionItem condition = cmbRunCondition.SelectedItem as ConditionItem;
            CashIndexMaster index = cmbIndexWise.SelectedItem as CashIndexMaster;
            return (condition != null ? condition.Name : string.Empty) + (index != null && index != ItemStock ? " " + index.IndexName : string.Empty);
        }

        /// <summary>The segment's query, in the summary panel's header.</summary>
        private void SendCQRequest(string request, string details)
        {
            txtHeaderInfo.Text = request + " " + details;
        }

        /// <summary>A message of the segment handlers, in the status line.</summary>
        private void SendPECQMSG(string message)
        {
            SetStatusText(message);
        }

        private void SetStatusText(string text)
        {
            lblStatus.Content = text;
        }

        /// <summary>A count item picked: the grid shows that many rows a page.</summary>
        private void ChangeIndexView(string index)
        {
            double rows;
            if (double.TryParse(index, NumberStyles.Float, CultureInfo.InvariantCulture, out rows) && rows > 0)
            {
                bd = rows;
                CalculatePagerInfo();
            }
        }

        #endregion

        #region Grids

        /// <summary>The sort order radio buttons, the sort field and data-for choices and the absolute-value panel of the advanced grid.</summary>
        private RadioButton rbAscending = new RadioButton(), rbDescending = new RadioButton(), rbHigh = new RadioButton(), rbLow = new RadioButton();
        private ComboBox cmbSortBy = new ComboBox(), cmbAdvanceDataFor = new ComboBox();
        private StackPanel spTakeAbsoulte = new StackPanel();

        /// <summary>The host of the basic grid (row 3 of the layout); Apply puts the basic grid of its layout in it.</summary>
        private ContentControl basicGridHost;

        /// <summary>Whether the condition sent shows a sub-sector column.</summary>
        private bool IsSector;

        /// <summary>The key under which the last advanced request was registered.</summary>
        private string RequestKey;

        /// <summary>The choices of the circuit breaker and performance conditions.</summary>
        private ConditionCheck chkUpper = new ConditionCheck(), chkLower = new ConditionCheck(), chkApproach = new ConditionCheck(), chkNear = new ConditionCheck(),
            chkHit = new ConditionCheck(), chkPrevious = new ConditionCheck(), chk6MPerformance = new ConditionCheck();

        private class ConditionCheck
        {
            public bool IsChecked { get; set; }
        }

        /// <summary>The layouts of the basic grid: prices, volume and turnover, or the Bollinger bands' prices.</summary>
        private enum BasicGridLayout { Standard, Bollinger }

        /// <summary>The basic grid with the columns of the layout.</summary>
        private GridControl CreateBasicGrid(BasicGridLayout layout)
        {
            lvBasicMktSummaryData.Columns.Clear();
            string[] fields = layout == BasicGridLayout.Bollinger ? new[] { "ScripName", "LTPrice", "PercentChange" } : new[] { "ScripName", "LTPrice", "PercentChange", "Volume", "TurnOver" };
            foreach (string field in fields)
                lvBasicMktSummaryData.Columns.Add(new GridColumn { FieldName = field, Header = field });
            colSymbol = lvBasicMktSummaryData.Columns[0];
            return lvBasicMktSummaryData;
        }

        /// <summary>The advanced grid sorted descending on the sort column picked.</summary>
        private void rbDescending_Checked(object sender, RoutedEventArgs e)
        {
            if (SelectedColumnIndex >= 0 && SelectedColumnIndex < grdAdvance.Columns.Count)
                grdAdvance.SortBy(grdAdvance.Columns[SelectedColumnIndex], DevExpress.Data.ColumnSortOrder.Descending);
        }

        /// <summary>The advanced grid with a count of its rows under the first column.</summary>
        private void ApplyTotalSummary(object sender)
        {
            grdAdvance.TotalSummary.Clear();
            if (grdAdvance.Columns.Count > 0)
                grdAdvance.TotalSummary.Add(new GridSummaryItem { FieldName = grdAdvance.Columns[0].FieldName, SummaryType = DevExpress.Data.SummaryItemType.Count });
        }

        /// <summary>The rows held shown again in the grid's new columns, from page 1.</summary>
        private void RefreshSummaryData()
        {
            CalculatePagerInfo();
        }

        /// <summary>Selects the condition of that name (nothing when none is named or on a reset).</summary>
        private void CallRunConditionForDoubleClick(string conditionName, bool isReset = false)
        {
            if (isReset || string.IsNullOrEmpty(conditionName))
                return;
            ConditionItem item = lstConditions.FirstOrDefault(c => c.Name == conditionName);
            if (item != null)
                cmbRunCondition.SelectedItem = item;
        }

        /// <summary>Whether the scrip is in the exchange's scrip master (it can then go to a market watch).</summary>
        private static bool IsInValidScripMaster(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode) != null;
        }

        /// <summary>The grid's current row selected; whether it has one.</summary>
        private static bool grdView_MouseUp(GridControl grid)
        {
            grid.SelectedItem = grid.CurrentItem;
            return grid.CurrentItem != null;
        }

        /// <summary>Whether the element is a row of the grid's data.</summary>
        private static bool IsGridDataFilter(FrameworkElement row)
        {
            return row != null;
        }

        #endregion

        #region Apply

        /// <summary>A new attempt: the message of the last refused one goes.</summary>
        private void FailedAttempts()
        {
            cz.Visibility = Visibility.Collapsed;
            SetStatusText(string.Empty);
        }

        /// <summary>The expiry choices of the exchange's basic condition: the month choices the constructor built.</summary>
        private void ExpiryList(string exchange)
        {
            cmbExpiry.ItemsSource = Expiry;
            cmbExpiry.SelectedIndex = 0;
        }

        /// <summary>The conditions can be chosen once an exchange is.</summary>
        private void EnableConditions(string exchange)
        {
            cmbRunCondition.IsEnabled = !string.IsNullOrEmpty(exchange);
        }

        /// <summary>The code of the selected expiry (ExpiryDt); 0 when the choice names none (All).</summary>
        private int GetExpiryDt()
        {
            ExpiryDt expiry;
            return cmbExpiry.SelectedItem != null && Enum.TryParse(cmbExpiry.SelectedItem.ToString(), out expiry) ? (int)expiry : 0;
        }

        /// <summary>An advanced request, raised to the client (OnRequest) for the exchange chosen.</summary>
        private void SendRequest(string message)
        {
            if (ax != null)
                ax(BuildRequest(), message);
        }

        #endregion

        #region Input

        /// <summary>
        /// Whether typed text must be refused in a number box: true when the text would not make a number with at
        /// most that many decimals, a negative number where none is allowed, or a number above the limit (when one
        /// is given).
        /// </summary>
        private static bool ValidationTextBox(object sender, string input, int decimals, bool allowNegative, bool allowDecimal, float limit)
        {
            TextBox box = sender as TextBox;
            string text = box == null ? input : box.Text.Remove(box.SelectionStart, box.SelectionLength).Insert(box.SelectionStart, input);
            if (text == "-" && allowNegative)
                return false;
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return true;
            if (value < 0 && !allowNegative)
                return true;
            int point = text.IndexOf('.');
            if (point >= 0 && (!allowDecimal || text.Length - point - 1 > decimals))
                return true;
            return limit > 0 && Math.Abs(value) > limit;
        }

        /// <summary>Whether a key must be refused in a number box: a space (text input does not see it).</summary>
        private static bool ValidationKeyDown(object sender, KeyEventArgs e, bool isNumeric)
        {
            return isNumeric && e.Key == Key.Space;
        }

        #endregion

        /// <summary>The summary's scrips, handed to the heat map (OnAddScripForHeatMap).</summary>
        private void ShowHeatMap(bool show, string source)
        {
            if (show && ba != null)
                ba(source, v.Select(CreateMarketWatchItem).ToList());
        }

        /// <summary>
        /// Tells a special trading day of the exchange clock: SpecialTimeCheck, a day of today whose session holds
        /// the current time; NormalTimeCheck, a day of today.
        /// </summary>
        private class TimeComparer
        {
            public DateTime CurrentTime;

            public bool NormalTimeCheck(SpecialDaysData day)
            {
                DateTime date;
                return DateTime.TryParse(day.Date, out date) && date.Date == Constants.ExchangeTime.Date;
            }

            public bool SpecialTimeCheck(SpecialDaysData day)
            {
                DateTime start, end;
                return NormalTimeCheck(day) && DateTime.TryParse(day.StartTime, out start) && DateTime.TryParse(day.EndTime, out end)
                    && CurrentTime.TimeOfDay >= start.TimeOfDay && CurrentTime.TimeOfDay <= end.TimeOfDay;
            }
        }
    }

    /// <summary>Exchange clock checks of the hour frames (AdvanceMarketSummary.TimeInterval).</summary>
    internal static class UTCDateTime
    {
        /// <summary>Whether the time of day has reached the "HH:mm" given.</summary>
        internal static bool IsTimeElapsed(string time, DateTime current)
        {
            return current.TimeOfDay >= TimeSpan.Parse(time, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The summary's columns as its conditions' RowValue codes them: the four price columns share 0; Value is the
    /// traded volume column (5), whose comparisons the value condition copies; Svolume (20) stays out of the picker.
    /// </summary>
    public enum eAdvanceMarketColums
    {
        LTP = 0, LTQ = 0, Open = 0, High = 0, Value = 5, Svolume = 20
    }

    /// <summary>The scrips added to the advanced market summary's market watch.</summary>
    internal static class MarketWatchData
    {
        internal static List<MarketWatchItem> GetAdvanceMarketWatch()
        {
            return Constants.TotalMktWatchAddedItems.Where(item => item.MarketWatchName == Constants.MarketWatchAdvMarketSummary).ToList();
        }
    }

    /// <summary>The source of the program's requests, as the advanced request names it.</summary>
    internal static class SourceConstants
    {
        internal const string SourceID = "SourceID";
    }

    /// <summary>An exception as the summary reports it: the method it came from and its text.</summary>
    internal static class Caller
    {
        internal static string Catch(Exception ex, [System.Runtime.CompilerServices.CallerMemberName] string member = "")
        {
            return member + ": " + ex;
        }
    }
}
