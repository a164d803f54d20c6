/*
 * Keeps named trade-calculator entries under each exchange. Each entry holds an account size, a
 * risk amount or percentage, and grid rows of scrips with side, buy price, stop loss and target. A
 * tree of TradeCalculator nodes, one per Exchange enum name, each owns a Param list of
 * TradeCalculatorParam entries. Selecting an entry copies its values into the text boxes and the
 * detail grid; saving validates every row, copies the panel back into the entry, and writes the
 * whole collection to disk with BinaryFormatter. The fields accountSize, riskValue, tradecalc and
 * isNewTCAdded carry state between handlers, so a new entry must be named in btnSave_Click before
 * btnSaveAccountRisk_Click fills and stores it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;


namespace Pelralix.TradeTiger.RelativeStrength
{
    using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    /// <summary>
    /// Interaction logic for UCTradeCalculator.xaml
    /// </summary>
    /// <summary>The calculator's exchange names ("NSE", "NFO", ...) as an order names them.</summary>
    internal static class TradeCalcExchangeExtensions
    {
        /// <summary>
        /// GetOrderInfo applies this to a row's exchange name to get the order's Exchange value.
        /// </summary>
        internal static string ToExchangeCode(this string exchangeName) { return Utility.GetExchangeNameForOrderNew(exchangeName); }
        /// <summary>
        /// GetOrderInfo applies this to the already converted exchange code, not to the display
        /// name.
        /// </summary>
        internal static string ToSegment(this string exchange) { return Utility.GetSegmentExchangeWise(exchange); }
    }

    public partial class UCTradeCalculator : UserControl
    {
        #region Delegates

        public delegate void OnMarketDepthHandler(object sender, string exchangeName, string scripCode);
        /// <summary>
        /// gvDetail_MouseDoubleClick raises this with scripCode already joined as "exchange:code",
        /// not with the bare scrip code.
        /// </summary>
        public delegate void OnInvokeGraphHandler(object sender, string exchangeName, string scripCode);
        public delegate void OnOpenAddScripHandler(bool isNormal);
        /// <summary>
        /// PlaceOrder passes the same order twice: as the first argument and as the only item of
        /// the list.
        /// </summary>
        public delegate void OnBulkOrderHandler(OrderInfo tcInfo, List<OrderInfo> orderInfo);
        public delegate void OnOrderHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);
        /// <summary>
        /// The first argument is the watch-list name the user picked from the menu, not the raising
        /// object.
        /// </summary>
        public delegate void OnAddToMWandSaveScripListHandler(Constants.BullBearNames sender, List<MarketWatchItem> e);


        #endregion

        #region Fields

        /// <summary>
        /// Bound to the grid in the constructor and never replaced, only cleared and refilled, so
        /// the binding stays live. It holds the rows of whichever entry is on screen, and these are
        /// the same row objects as the entry's TcDetail items.
        /// </summary>
        private ObservableCollection<TradeCalcDetail> tctDetailCollection = new ObservableCollection<TradeCalcDetail>();
        /// <summary>
        /// A detached placeholder until tvCalculator_Initialized swaps in the TreeView from the
        /// XAML.
        /// </summary>
        private TreeView tvCalculators = new TreeView();
        /// <summary>
        /// Replaced by the real presenter in contentPresenterTest_Initialized. Its Content is
        /// either a bare exchange name or an entry's ToString text. Several handlers split that
        /// text on '-' and read part 0 as the exchange and part 1 as the entry name.
        /// </summary>
        private ContentPresenter contentPresenterTC = new ContentPresenter();
        /// <summary>
        /// One TradeCalculator node per Exchange enum name, filled by LoadExchangeToCombo.
        /// Deserialize swaps in a new instance, and most reads and writes lock it.
        /// </summary>
        private ObservableCollection<TradeCalculator> tcCollection = new ObservableCollection<TradeCalculator>();
        /// <summary>
        /// Reused buffer for OnAddToMWandSaveScripList. It is cleared at the start of each call, so
        /// every listener receives the same list instance.
        /// </summary>
        private List<MarketWatchItem> mwScripCollectionChart = new List<MarketWatchItem>();
        /// <summary>
        /// Set by btnSave_Click to the node that received a freshly named entry, either the
        /// selected exchange node or a new detached TradeCalculator. New, tree click and save reset
        /// it to null.
        /// </summary>
        private TradeCalculator tradecalc;

        string saveTCName = null;
        /// <summary>
        /// Always the account size as a number read from txtAccountSize.
        /// </summary>
        private float accountSize = 0f;
        private string SERIALIZATIONFILE = Constants.TradecalculatorFile;
        /// <summary>
        /// Always a currency amount, even when the risk type is percent. For example, account
        /// 100000 at 2 percent stores 2000, and the display divides it back to 2.
        /// </summary>
        private float riskValue = 0f;
        /// <summary>
        /// True from New or Save-name until a tree click or delete. It makes
        /// btnSaveAccountRisk_Click and RefreshCalculatorUI take the new-entry path instead of
        /// writing to the selected entry.
        /// </summary>
        private bool isNewTCAdded = false;
        /// <summary>
        /// Set while the empty account size message is pending, so RiskValueValidation does not
        /// show a second message as focus moves.
        /// </summary>
        private bool isAccountSizeValidation = false;
        #endregion
        #region Events

        public event OnMarketDepthHandler OnMarketDepth;
        public event OnInvokeGraphHandler OnInvokeGraph;
        public event OnOpenAddScripHandler OnOpenAddScrip;
        public event OnBulkOrderHandler OnBulkOrder;
        public event OnOrderHandler OnOrder;
        public event OnAddToMWandSaveScripListHandler OnAddToMWandSaveScripList;

        #endregion
        public UCTradeCalculator()
        {
            // InitializeComponent raises tvCalculator_Initialized and
            // contentPresenterTest_Initialized, which bind the still empty tcCollection.
            // LoadExchangeToCombo then fills that same instance, and the tree picks up the
            // additions through collection change notifications.
            this.InitializeComponent();
            // Only logs the exception; e.Handled is left false, so the dispatcher still treats it
            // as unhandled.
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
            this.LookAndFeelAdjustment();
            LoadExchangeToCombo();
            grdDetail.ItemsSource = tctDetailCollection;

        }

        void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            GeneralEvents.Reference.OnLogException(this, "Dispatcher_Unhandled_Exception " + e.Exception.Message + " " + e.Exception.StackTrace);
        }

        private void cmbRiskType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // The selection can change while InitializeComponent is still building the
                // controls, before txtRiskPerTrade exists.
                if (txtRiskPerTrade == null)
                {
                    return;
                }

                // A number typed for one risk type means something else under the other (amount
                // versus percent), so switching clears the box and resets riskValue to zero.
                if (!string.IsNullOrEmpty(txtRiskPerTrade.Text))
                {
                    txtRiskPerTrade.Text = string.Empty;
                    riskValue = 0f;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("cmbRiskType_SelectionChanged:", ex);
            }

        }

        private void btnSaveAccountRisk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Row and risk checks come first; any failure shows its own message and nothing is
                // copied or written. With rows present, this call also recomputes riskValue as a
                // currency amount.
                if (!TCSizeChangedUpdateStopLoss())
                {

                    return;
                }

                // New-entry path: tradecalc was set by btnSave_Click, and the presenter shows the
                // new entry's "exchange-name" text.
                if (this.tradecalc != null && isNewTCAdded)
                {
                    var selectedExchnage = contentPresenterTC.Content.ToString().ToUpper().Split('-');

                    // Both sides are upper-cased, so the match ignores case in the name and
                    // exchange. The entry was added to tradecalc.Param in btnSave_Click.
                    var tempTcParamCol = this.tradecalc.Param.FirstOrDefault(X => X.Name.ToUpper() == selectedExchnage[1] && X.exchange.ToUpper() == selectedExchnage[0]);

                    tempTcParamCol.accountSize = accountSize;
                    tempTcParamCol.isUpdated = true;
                    tempTcParamCol.riskValue = riskValue;
                    tempTcParamCol.riskType = cmbRiskType.Text;

                    this.tradecalc.isValueChanged = true;
                    this.tradecalc.IsEditMode = false;

                    // The entry's rows are replaced by the grid rows, which are the same row
                    // objects, not copies.
                    if (tempTcParamCol.TcDetail.Count > 0)
                    {
                        tempTcParamCol.TcDetail.Clear();
                    }

                    foreach (var item in tctDetailCollection)
                    {
                        tempTcParamCol.TcDetail.Add(item);
                    }

                    // If tradecalc is the tree's own exchange node, the entry already sits in that
                    // node's Param and nothing is added. If tradecalc was created detached, the
                    // entry is copied into the collection's node for that exchange, but only when
                    // that node's Param list is empty.
                    lock (tcCollection)
                    {
                        var selectedTCParam = tcCollection.Where(x => x.exchange == this.tradecalc.exchange).Select(x => x.Param);

                        if (selectedTCParam.Count() > 0)
                        {
                            foreach (var item in selectedTCParam)
                            {
                                if (item.Count == 0)
                                {
                                    selectedTCParam.ElementAt(0).Add(tempTcParamCol);
                                }
                            }

                        }
                        else
                        {
                            selectedTCParam.ElementAt(0).Add(tempTcParamCol);
                        }
                    }
                }
                else if (!isNewTCAdded)
                {
                    // Existing-entry path: writes the panel into the entry selected in the tree.
                    RaiseTCSaveEvent("Save");
                }

                // Runs on every path that passed validation, including when nothing was copied,
                // and writes the whole tree.
                Serialize();

                CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("TC Saved Successfully", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "ActOnTradeCalculator.btnSaveAccountRisk_Click\r\n" + ex);
            }
        }

        private void RaiseTCSaveEvent(string saveAction)
        {
            try
            {
                if (saveAction == "Save")
                {
                    // Returns without change when the tree selection is an exchange node or
                    // nothing. The caller still serializes and reports success.
                    var tempActiveTC = tvCalculators.SelectedItem as TradeCalculatorParam;

                    if (tempActiveTC == null)
                    {
                        return;
                    }

                    // The same copy as the new-entry branch of btnSaveAccountRisk_Click: account
                    // size, currency risk, risk type text and grid rows.
                    tempActiveTC.accountSize = accountSize;
                    tempActiveTC.isUpdated = true;
                    tempActiveTC.riskValue = riskValue;
                    tempActiveTC.riskType = cmbRiskType.Text;
                    tempActiveTC.isValueChanged = true;
                    tempActiveTC.isUpdated = true;

                    if (tempActiveTC.TcDetail.Count > 0)
                    {
                        tempActiveTC.TcDetail.Clear();
                    }

                    foreach (var item in tctDetailCollection)
                    {
                        tempActiveTC.TcDetail.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("RaiseTCSaveEvent()", ex);
            }
        }


        private void btnDeleteAccountRisk_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Deleting always leaves the new-entry mode.
                isNewTCAdded = false;
                // When the tree selection is not an entry, for example just after a new entry was
                // named, the entry is found from the presenter's "exchange-name" text.
                TradeCalculatorParam tempTcParamCol = tvCalculators.SelectedItem as TradeCalculatorParam;
                if (tempTcParamCol == null)
                {
                    lock (tcCollection)
                    {
                        var selectedContent = contentPresenterTC.Content.ToString().Split('-');
                        var tempExistTC = tcCollection.Where(x => x.exchange == selectedContent[0]).ToList()[0];
                        tempTcParamCol = tempExistTC.Param.Where(x => x.Name == selectedContent[1]).ToList()[0];
                    }

                }
                if (tempTcParamCol != null)
                {
                    TradeCalculator tempTc = null;

                    lock (tcCollection)
                    {
                        tempTc = tcCollection.Where(x => x.exchange == tempTcParamCol.exchange).ToList()[0];
                        // Removes the first entry with that name from its exchange node only.
                        var isDeleteOver = tempTc.Param.Remove(tempTc.Param.FirstOrDefault(x => x.Name == tempTcParamCol.Name));
                    }
                    contentPresenterTC.Content = tempTc.exchange;
                    // Clearing and reassigning ItemsSource makes the TreeView regenerate its items
                    // from tcCollection, so the removed entry disappears.
                    tvCalculators.ItemsSource = null;
                    tvCalculators.ItemsSource = tcCollection;
                    tctDetailCollection.Clear();
                    DisableTCControls();
                    EnableDisableControls(Visibility.Collapsed);

                }
                // Persists the removal. ClearAllDetailsFromGrid then shows the first remaining
                // entry marked isUpdated, or falls back to the cash market view.
                Serialize();
                ClearAllDetailsFromGrid();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("Delete function error:", ex);
            }
        }


        private void btnAddScrip_Click(object sender, RoutedEventArgs e)
        {
            // Both account size and risk must pass before scrips can be added, so new rows get
            // valid account and risk values.
            if (!IsAccountSizeValid())
            {
                return;
            }

            accountSize = Convert.ToSingle(txtAccountSize.Text);
            // GetRiskValue turns a percent into a currency amount, keeping riskValue in currency.
            riskValue = GetRiskValue();

            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            // The button name picks the argument: btnAdd sends true and btnAddFO sends false.
            // Chosen items are appended as rows by the public ShowAddScripData.
            if (btn.Name.Equals("btnAdd"))
            {


                if (OnOpenAddScrip != null)
                {
                    OnOpenAddScrip(true);
                    return;
                }
            }
            else if (btn.Name.Equals("btnAddFO"))
            {
                if (OnOpenAddScrip != null)
                {
                    OnOpenAddScrip(false);
                }
            }
        }


        private void btnNewTC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Forgets any earlier target node, so btnSave_Click decides afresh where the new
                // entry goes.
                tradecalc = null;
                txtNewTCName.Clear();
                txtNewTCName.Visibility = System.Windows.Visibility.Visible;
                btnSave.Visibility = System.Windows.Visibility.Visible;
                DisableTCControls();
                EnableDisableControls(Visibility.Collapsed);
                bool isTCNameFocused = txtNewTCName.Focus();
                // Set last, after DisableTCControls has cleared the panel for the new entry.
                isNewTCAdded = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("btnNewTC_Click", ex);
            }
        }

        private void tvCalculator_Initialized(object sender, EventArgs e)
        {
            tvCalculators = (TreeView)sender;

            // Binds the same tcCollection instance that LoadExchangeToCombo fills afterwards.
            tvCalculators.ItemsSource = tcCollection;
        }

        private void tvCalculator_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Any tree click leaves new-entry mode and throws away unsaved grid rows through
                // DisableTCControls.
                isNewTCAdded = false;
                tradecalc = null;
                tctDetailCollection.Clear();
                DisableTCControls();
                btnSave.Visibility = System.Windows.Visibility.Collapsed;
                txtNewTCName.Visibility = System.Windows.Visibility.Collapsed;
                // The clicked node is parked on the combo's Tag.
                cbExchange.Tag = tvCalculators.SelectedItem;
                cbExchange.IsDropDownOpen = false;

                var selectedTCParam = tvCalculators.SelectedItem as TradeCalculatorParam;
                var selectedTC = tvCalculators.SelectedItem as TradeCalculator;

                // Resetting to index 0 can raise cmbRiskType_SelectionChanged, which clears the
                // risk box before the stored values are loaded below.
                cmbRiskType.SelectedIndex = 0;

                if (selectedTCParam != null)
                {
                    contentPresenterTC.Content = selectedTCParam.ToString();

                    btnNewTC.Visibility = System.Windows.Visibility.Collapsed;
                    EnableDisableControls(Visibility.Visible);

                    TradeCalculatorParam tempExistTcParam = null;

                    lock (tcCollection)
                    {
                        // Looks the entry up in tcCollection by exchange and name rather than
                        // trusting the tree item directly.
                        tempExistTcParam = tcCollection.Where(x => x.exchange == selectedTCParam.exchange).ToList()[0].Param.FirstOrDefault(x => x.Name == selectedTCParam.Name);
                    }

                    // Sets the combo by its text, so the stored riskType string must match an
                    // item's text for the lines below to pick the right branch.
                    cmbRiskType.Text = tempExistTcParam.riskType.ToString();
                    accountSize = tempExistTcParam.accountSize;

                    // "Rs" shows the stored currency risk as is. Any other type shows it as a
                    // percent of the account, for example 2000 * 100 / 100000 = 2. With an account
                    // size of 0, the float division yields Infinity or NaN text instead of
                    // throwing.
                    if (cmbRiskType.Text == "Rs")
                    {
                        riskValue = tempExistTcParam.riskValue;
                        txtRiskPerTrade.Text = riskValue.ToString();
                    }
                    else
                    {
                        riskValue = tempExistTcParam.riskValue;
                        txtRiskPerTrade.Text = ((riskValue * 100) / accountSize).ToString();
                    }

                    txtAccountSize.Text = accountSize.ToString();
                    // Copies the entry's row objects into the grid collection, so grid edits
                    // change those objects in place before any save.
                    BindTradeCalcDetail(tempExistTcParam.TcDetail);
                }
                else if (selectedTC != null)
                {
                    // An exchange node shows only its name and the New button; the entry controls
                    // stay hidden.
                    contentPresenterTC.Content = selectedTC.exchange;

                    btnNewTC.Visibility = System.Windows.Visibility.Visible;
                    EnableDisableControls(Visibility.Collapsed);
                    DisableTCControls();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "tvCalculator_MouseLeftButtonUp:" + ex);
            }
        }

        private void contentPresenterTest_Initialized(object sender, EventArgs e)
        {
            contentPresenterTC = (ContentPresenter)sender;
            // Decides the first view once the presenter exists. During InitializeComponent
            // tcCollection is still empty, so this ends in the cash market view.
            ClearAllDetailsFromGrid();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tradecalc = null;
                saveTCName = txtNewTCName.Text.Trim();

                if (!string.IsNullOrEmpty(saveTCName))
                {
                    // Uses the selected exchange node when there is one. Otherwise it builds a
                    // detached TradeCalculator whose exchange is the presenter's current text.
                    tradecalc = tvCalculators.SelectedItem as TradeCalculator;
                    if (tradecalc == null)
                    {
                        tradecalc = new TradeCalculator();
                        tradecalc.exchange = contentPresenterTC.Content.ToString();
                    }
                    if (tradecalc != null)
                    {
                        // FirstOrDefault returns null when the name is free, and Contains(null) is
                        // false, so only an existing same-name entry stops the save.
                        if (tradecalc.Param.Contains(tradecalc.Param.FirstOrDefault(X => X.Name == saveTCName)))
                        {
                            CustomMessageBox.MessageBoxResult tcNameMissing = CustomMessageBox.Show(saveTCName + ":Name is already used.", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }

                        var nxt = new TradeCalculatorParam(tradecalc.exchange);
                        nxt.Name = saveTCName;

                        // The entry joins the node at once, with no account or risk values, and it
                        // is marked isUpdated. btnSaveAccountRisk_Click fills it later.
                        tradecalc.Param.Add(nxt);
                        nxt.isUpdated = true;
                        // The presenter now holds the entry's ToString text, which later handlers
                        // split on '-' to find the entry.
                        contentPresenterTC.Content = nxt.ToString();
                        btnNewTC.Visibility = System.Windows.Visibility.Collapsed;
                        EnableDisableControls(Visibility.Visible);
                        btnSave.Visibility = System.Windows.Visibility.Collapsed;
                        txtNewTCName.Visibility = System.Windows.Visibility.Collapsed;
                        bool isTxtAcctFocus = txtAccountSize.Focus();
                        isNewTCAdded = true;
                    }
                }
                else
                {
                    CustomMessageBox.MessageBoxResult tcNameMissing = CustomMessageBox.Show("TC Name cannot be blank", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    bool isTCNameFocused = txtNewTCName.Focus();
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "btnSave_Click" + ex);
            }
        }


        private void gvDetail_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Rows with other negative handles are skipped. All value checks below read the
                // focused row, not e.RowHandle.
                if (e.RowHandle < 0 && e.RowHandle != -999998)
                {
                    return;
                }

                if (e.Row == null)
                {
                    return;
                }

                float stopLossValue = 0f, targetPriceValue, buyPrice;

                // Changing the side zeroes BuyPrice and StopLoss, because their valid ranges
                // depend on the side. The handler is detached meanwhile so these SetCellValue
                // calls do not re-enter it.
                if (e.Column == grdDetail.Columns["OrderType"])
                {
                    gvDetail.CellValueChanged -= gvDetail_CellValueChanged;
                    grdDetail.SetCellValue(gvDetail.FocusedRowHandle, "BuyPrice", 0);
                    grdDetail.SetCellValue(gvDetail.FocusedRowHandle, "StopLoss", 0);
                    gvDetail.CellValueChanged += gvDetail_CellValueChanged;
                }
                else if (e.Column == grdDetail.Columns["BuyPrice"])
                {
                    // The buy price is checked against the ExitPrice cell. The checks only warn:
                    // the typed value stays in the row. Text that does not convert throws and is
                    // logged by the catch.
                    targetPriceValue = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "ExitPrice").ToString());
                    buyPrice = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "BuyPrice").ToString());

                    // Long rows warn when the buy price is above the exit price; short rows warn
                    // when it is at or below it. For example, a short row at buy 100 with exit 100
                    // warns.
                    if ((OrderTypes)Enum.Parse(typeof(OrderTypes), grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "OrderType").ToString()) == OrderTypes.Long)
                    {
                        if (buyPrice <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Buy Price", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        else if (buyPrice > targetPriceValue)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Buy Price cannot be greater than Stop Loss", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                    else if ((OrderTypes)Enum.Parse(typeof(OrderTypes), grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "OrderType").ToString()) == OrderTypes.Short)
                    {
                        if (buyPrice <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Buy Price", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        else if (buyPrice <= targetPriceValue)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Buy Price cannot be less than or equal to Stop Loss", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                }
                else if (e.Column == grdDetail.Columns["StopLoss"])
                {
                    targetPriceValue = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "ExitPrice").ToString());
                    stopLossValue = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "StopLoss").ToString());
                    buyPrice = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "BuyPrice").ToString());

                    // Long: the stop loss must be positive and below the buy price. Short: zero
                    // passes this check, but the stop must still be above the buy price. For
                    // example, a short row with buy 100 and stop 98 warns.
                    if ((OrderTypes)Enum.Parse(typeof(OrderTypes), grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "OrderType").ToString()) == OrderTypes.Long)
                    {
                        if (stopLossValue <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Stop Loss", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        else if (stopLossValue >= buyPrice)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Stop Loss cannot be greater than or equal to Buy Price", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                    else if ((OrderTypes)Enum.Parse(typeof(OrderTypes), grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "OrderType").ToString()) == OrderTypes.Short)
                    {
                        if (stopLossValue < 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid stop loss", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        else if (stopLossValue <= buyPrice)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Stop Loss cannot be less than or equal to Buy Price", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                }
                else if (e.Column == grdDetail.Columns["ExitPrice"])
                {
                    targetPriceValue = Convert.ToSingle(grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "ExitPrice").ToString());
                    // Zero passes here, but TCSizeChangedUpdateStopLoss rejects a target of zero
                    // or less when saving.
                    if (targetPriceValue < 0)
                    {
                        CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter Exit Price", Constants.MsgHeader, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "gvDetail_CellValueChanged:" + ex);
            }

        }

        private void mnuBuy_Click(object sender, RoutedEventArgs e)
        {
            // Buy and Sell act only on a single selected grid row; see ActOnTradeCalculator.
            ActOnTradeCalculator(Constants.OrderTradeType.Buy);
        }

        private void mnuSell_Click(object sender, RoutedEventArgs e)
        {
            ActOnTradeCalculator(Constants.OrderTradeType.Sell);
        }

        private void mnuBullish_Click(object sender, RoutedEventArgs e)
        {
            // Each bull or bear menu item passes its list name; AddToMwandSaveScripList acts only
            // when exactly one row is selected.
            AddToMwandSaveScripList(Constants.BullBearNames.Bullish);
        }

        private void mnuBearish_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Constants.BullBearNames.Bearish);
        }

        private void mnuBullishReversal_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Constants.BullBearNames.BullishReversal);
        }

        private void mnuBearishReversal_Click(object sender, RoutedEventArgs e)
        {
            AddToMwandSaveScripList(Constants.BullBearNames.BearishReversal);

        }

        private void txtAccountSize_LostFocus(object sender, RoutedEventArgs e)
        {

            // An empty box shows a message and queues a refocus to the account box.
            if (!AccountSizeValidation())
            {
                return;
            }

            // An unchanged number skips RefreshCalculatorUI, so leaving the box without editing
            // rewrites nothing.
            if (accountSize == Convert.ToSingle(txtAccountSize.Text))
            {
                return;
            }

            accountSize = Convert.ToSingle(txtAccountSize.Text);
            RefreshCalculatorUI();

        }


        private void txtAccountSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            txtAccountSize.IsNumericKey(e, true);
        }

        private void txtRiskPerTrade_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            txtRiskPerTrade.IsNumericKey(e, true);
        }

        private bool AccountSizeValidation()
        {
            try
            {

                if (string.IsNullOrEmpty(txtAccountSize.Text))
                {
                    CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Account Size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    // Tells RiskValueValidation, which may run next as focus leaves the risk box,
                    // to stay silent.
                    isAccountSizeValidation = true;
                    // The refocus is queued on the dispatcher so it runs after the current
                    // LostFocus handling finishes, rather than inside it.
                    var popUpTimer = Dispatcher.BeginInvoke(new ThreadStart(AccountSizeValidationBlank), new object[0]);
                    return false;
                }

                isAccountSizeValidation = false;

                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("AccountSizeValidation", ex);
                // An exception lets the caller carry on as if the text were present.
                return true;
            }
        }

        private bool RiskValueValidation()
        {
            try
            {
                // An empty risk box fails only when focus is not in the account box and no account
                // message is pending. Otherwise empty passes, so moving between the two boxes does
                // not stack messages.
                if (string.IsNullOrEmpty(txtRiskPerTrade.Text))
                {
                    if (!txtAccountSize.IsKeyboardFocused && !isAccountSizeValidation)
                    {
                        CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Risk value", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        var popUpTimer = Dispatcher.BeginInvoke(new ThreadStart(RiskValueValidationBlank), new object[0]);
                        return false;
                    }

                    return true;
                }

                // While the account box has focus, the risk range checks are postponed.
                if (txtAccountSize.IsKeyboardFocused)
                {
                    return true;
                }

                switch (cmbRiskType.SelectedIndex)
                {
                    // Index 0 is the amount type: the amount may equal the account size but not
                    // exceed it.
                    case 0:
                        if (Single.Parse(txtRiskPerTrade.Text) > accountSize)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter Risk Value less than Account size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            var popUpTimer = Dispatcher.BeginInvoke(new ThreadStart(RiskValueValidationGreater), new object[0]);

                            return false;
                        }
                        return true;
                    // Index 1 is the percent type: valid values are above 0 up to 100. For
                    // example, 0 fails, 100 passes and 100.5 fails.
                    case 1:

                        if (Single.Parse(txtRiskPerTrade.Text) > 100 || Single.Parse(txtRiskPerTrade.Text) <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Risk", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                            var popUpTimer = Dispatcher.BeginInvoke(new ThreadStart(RiskValueRange), new object[0]);
                            return false;
                        }
                        return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("RiskValueValidation", ex);
                // A parse failure lets the caller proceed, just as a valid value would.
                return true;
            }
        }

        /// <summary>
        /// Queued by AccountSizeValidation, so focus returns to the account box after the current
        /// focus change.
        /// </summary>
        private void AccountSizeValidationBlank()
        {
            bool isFocused = txtAccountSize.Focus();
        }

        /// <summary>
        /// This and the next two helpers are queued by RiskValueValidation to put focus back in the
        /// risk box after its message.
        /// </summary>
        private void RiskValueValidationGreater()
        {
            bool isFocused = txtRiskPerTrade.Focus();
        }

        private void RiskValueRange()
        {
            bool isFocused = txtRiskPerTrade.Focus();
        }

        private void RiskValueValidationBlank()
        {
            bool isFocused = txtRiskPerTrade.Focus();
        }

        private void txtRiskPerTrade_LostFocus(object sender, RoutedEventArgs e)
        {

            if (!RiskValueValidation())
            {
                return;
            }

            // riskValue is a currency amount, so in percent mode the text differs from it and the
            // refresh runs on every focus loss. For example, text "2" against riskValue 2000.
            if (txtRiskPerTrade.Text == riskValue.ToString())
            {
                return;
            }
            RefreshCalculatorUI();

        }

        private void grdDetail_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        #region Functions

        private void ClearAllDetailsFromGrid()
        {
            try
            {
                TradeCalculatorParam tempSelectedTcParam = null;

                lock (tcCollection)
                {
                    // A node in IsEditMode wins, and its exchange view is shown. Otherwise the
                    // first entry with isUpdated set, taken in node order, is shown.
                    TradeCalculator tempSelectedDefaultTc = tcCollection.FirstOrDefault(x => x.IsEditMode);

                    if (tempSelectedDefaultTc == null)
                    {
                        foreach (var item in tcCollection)
                        {
                            tempSelectedTcParam = item.Param.FirstOrDefault(x => x.isUpdated);
                            if (tempSelectedTcParam != null)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        contentPresenterTC.Content = tempSelectedDefaultTc.exchange;
                        btnNewTC.Visibility = System.Windows.Visibility.Visible;
                        EnableDisableControls(Visibility.Collapsed);
                    }
                }

                if (tempSelectedTcParam != null)
                {
                    contentPresenterTC.Content = tempSelectedTcParam.ToString();
                    btnNewTC.Visibility = System.Windows.Visibility.Collapsed;
                    EnableDisableControls(Visibility.Visible);

                    TradeCalculatorParam tempExistTcParam = null;

                    lock (tcCollection)
                    {
                        // The entry is looked up again in tcCollection by exchange and name, like
                        // the tree click does.
                        tempExistTcParam = tcCollection.Where(x => x.exchange == tempSelectedTcParam.exchange).ToList()[0].Param.FirstOrDefault(x => x.Name == tempSelectedTcParam.Name);
                    }

                    cmbRiskType.Text = tempExistTcParam.riskType.ToString();
                    accountSize = tempExistTcParam.accountSize;


                    // The same amount versus percent display as a tree click: a percent shows
                    // riskValue * 100 / accountSize.
                    if (cmbRiskType.Text == "Rs")
                    {
                        riskValue = tempExistTcParam.riskValue;
                        txtRiskPerTrade.Text = riskValue.ToString();
                    }
                    else
                    {
                        riskValue = tempExistTcParam.riskValue;

                        txtRiskPerTrade.Text = ((riskValue * 100) / accountSize).ToString();
                    }
                    txtAccountSize.Text = accountSize.ToString();
                    BindTradeCalcDetail(tempExistTcParam.TcDetail);
                }
                else
                {
                    // Enum name text, the same form that LoadExchangeToCombo gives each node's
                    // exchange.
                    contentPresenterTC.Content = Exchange.CashMarket.ToString();
                    EnableDisableControls(Visibility.Collapsed);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "ClearAllDetailsFromGrid" + ex);
            }
        }

        /// <summary>The user's text font on the calculator, as the relative strength converters read it.</summary>
        private void LookAndFeelAdjustment()
        {
            FontFamily = new System.Windows.Media.FontFamily(MKTSettings.Reference.TextFont.Name);
            FontSize = MKTSettings.Reference.TextFont.Size;
        }

        private void LoadExchangeToCombo()
        {
            try
            {
                // Runs only on an empty collection, so it never adds duplicate nodes.
                if (tcCollection.Count == 0)
                {
                    // Enum.GetNames orders the names by the enum's underlying values, which sets
                    // the tree's node order.
                    var allExchanges = Enum.GetNames(typeof(Exchange));

                    foreach (var item in allExchanges)
                    {
                        tcCollection.Add(new TradeCalculator() { exchange = item });
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "LoadExchangeToCombo" + ex);
            }
        }

        public void AddToMwandSaveScripList(Constants.BullBearNames mwName)
        {
            try
            {
                // Cleared first, so an earlier call's item is never sent again.
                mwScripCollectionChart.Clear();
                if (grdDetail.VisibleRowCount == 0)
                {
                    return;
                }

                int[] selectedRowHandles = gvDetail.GetSelectedRowHandles();
                // Only a single selected row is sent; zero or several selected rows raise nothing.
                if (selectedRowHandles.Length == 1)
                {
                    var selectedRow = (TradeCalcDetail)grdDetail.GetRow(selectedRowHandles[0]);
                    MarketWatchItem mwItem = new MarketWatchItem();
                    mwItem.Exchange = selectedRow.ExchangeName;
                    mwItem.ScripCode = selectedRow.ScripCode;
                    mwItem.InstrumentType = selectedRow.InstrumentType;
                    // Symbol is built as exchange name, a colon, then scrip code, as in
                    // GetOrderInfo.
                    mwItem.Symbol = string.Concat(selectedRow.ExchangeName, ":", selectedRow.ScripCode);
                    mwItem.ModuleName = Constants.TTModules.TradeCalculator.ToString();
                    mwScripCollectionChart.Add(mwItem);
                }

                if (mwScripCollectionChart.Count > 0 && OnAddToMWandSaveScripList != null)
                {
                    OnAddToMWandSaveScripList(mwName, mwScripCollectionChart);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "ActOnTradeCalculator.AddToMwandSaveScripList\r\n" + ex);
            }
        }

        private void RefreshCalculatorUI()
        {
            try
            {
                // Re-reads both boxes. Text that does not convert throws and is logged by the
                // catch, leaving the entry untouched.
                accountSize = Convert.ToSingle(txtAccountSize.Text);
                riskValue = GetRiskValue();
                var selectedTC = tvCalculators.SelectedItem as TradeCalculatorParam;

                if (!isNewTCAdded)
                {
                    // When the tree selection is not an entry, the entry is found from the
                    // presenter's "exchange-name" text, provided the exchange node has entries.
                    if (selectedTC == null)
                    {
                        var selectedContent = contentPresenterTC.Content.ToString().Split('-');
                        TradeCalculator tempExistTC = tcCollection.Where(x => x.exchange == selectedContent[0]).ToList()[0];
                        if (tempExistTC.Param.Count() > 0)
                        {
                            selectedTC = tempExistTC.Param.Where(x => x.Name == selectedContent[1]).ToList()[0];
                        }
                    }

                    // An entry with no grid rows is not updated here; its values change only on
                    // Save.
                    if (tctDetailCollection.Count > 0 && selectedTC != null)
                    {
                        TradeCalculatorParam selectedTCParam = null;

                        lock (tcCollection)
                        {
                            selectedTCParam = tcCollection.Where(x => x.exchange == selectedTC.exchange).ToList()[0].Param.FirstOrDefault(x => x.Name == selectedTC.Name);
                        }

                        selectedTCParam.accountSize = accountSize;
                        selectedTCParam.isUpdated = true;
                        selectedTCParam.riskValue = riskValue;

                        // Takes the risk type from the selected ComboBoxItem's content, whereas
                        // the save path uses cmbRiskType.Text.
                        ComboBoxItem riskTypeItem = cmbRiskType.SelectedItem as ComboBoxItem;
                        if (riskTypeItem != null)
                        {
                            selectedTCParam.riskType = riskTypeItem.Content.ToString();
                        }

                        // A copy is passed because BindTradeCalcDetail clears tctDetailCollection
                        // before filling it. Passing the collection itself would empty it before
                        // copying, and the grid would lose every row.
                        BindTradeCalcDetail(new ObservableCollection<TradeCalcDetail>(tctDetailCollection.ToList()));

                        // Each row is stamped with the new account and risk values, since rows
                        // carry their own copies of both.
                        foreach (var item in tctDetailCollection)
                        {
                            item.riskValue = riskValue;
                            item.accountSize = accountSize;
                        }
                    }
                }
                else
                {
                    // New-entry path: only the rows are refreshed, and the entry itself is written
                    // on Save.
                    BindTradeCalcDetail(new ObservableCollection<TradeCalcDetail>(tctDetailCollection.ToList()));

                    foreach (var item in tctDetailCollection)
                    {
                        item.riskValue = riskValue;
                        item.accountSize = accountSize;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "RefreshCalculatorUI:" + ex);
            }

        }

        /// <summary>
        /// Writes the saved calculators to the file Deserialize reads back.
        /// </summary>
        public void Serialize()
        {
            try
            {
                // The file name is the login ID followed by the calculator file suffix, inside the
                // trade manager data folder, so each login has its own file.
                string dataFilePath = System.IO.Path.Combine(Constants.TradeManagerDataPath, Constants.LoginID + SERIALIZATIONFILE);
                lock (tcCollection)
                {
                    // FileMode.Create overwrites any earlier file. The lock keeps the collection
                    // from changing while it is written.
                    using (Stream stream = File.Open(dataFilePath, FileMode.Create, FileAccess.Write))
                    {
                        new BinaryFormatter().Serialize(stream, tcCollection);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "Error Occurred on UCTradeCalulator:" + ex.Message);
            }
        }

        public void Deserialize()
        {
            try
            {
                string dataFilePath = System.IO.Path.Combine(Constants.TradeManagerDataPath, Constants.LoginID + SERIALIZATIONFILE);
                if (!File.Exists(dataFilePath))
                {
                    return;
                }

                // The return value is not used, and the file's existence is checked again on the
                // next line.
                var isDeleteSuccess = Utility.Common.FileOperations.DeleteFile(Path.GetDirectoryName(dataFilePath), Path.GetFileName(dataFilePath), string.Empty, ".xml");

                // Reads the file only if it still exists after the DeleteFile call above.
                if (File.Exists(dataFilePath))
                {
                    using (Stream stream = File.Open(dataFilePath, FileMode.Open, FileAccess.Read))
                    {
                        var backFromdiskObj = (ObservableCollection<TradeCalculator>)new BinaryFormatter().Deserialize(stream);
                        // The tree is rebound to the new collection instance. Later locks and
                        // lookups all use this new instance.
                        this.tcCollection = new ObservableCollection<TradeCalculator>(backFromdiskObj);
                        tvCalculators.ItemsSource = this.tcCollection;
                        // The stream is closed before File.Delete so the file handle is released.
                        // The data then lives only in memory until the next Serialize.
                        stream.Close();
                        File.Delete(dataFilePath);
                    }
                }
            }
            catch (ArgumentNullException ale)
            {
                GeneralEvents.Reference.OnLogException(this, "Error Occurred on UCTradeCalulator:" + ale.Message);
            }
            catch (System.Security.SecurityException se)
            {
                GeneralEvents.Reference.OnLogException(this, "Error Occurred on UCTradeCalulator:" + se.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "Error Occurred on UCTradeCalulator:" + ex.Message);
            }


        }

        private bool TCSizeChangedUpdateStopLoss()
        {
            try
            {
                // An empty grid passes at once, leaving riskValue as it was.
                if (tctDetailCollection.Count > 0)
                {

                    for (int i = 0; i < tctDetailCollection.Count; i++)
                    {
                        var currentItem = tctDetailCollection.ElementAt(i);

                        float stopLoss = currentItem.stopLoss;
                        float targetPrice = currentItem.targetPrice;
                        float buyPrice = currentItem.buyPrice;
                        OrderTypes orderType = currentItem.orderType;


                        // The risk conversion repeats for every row and yields the same result
                        // each time. It is done inside the loop, so it only happens when rows
                        // exist.
                        switch (cmbRiskType.SelectedIndex)
                        {
                            // Amount type: the risk may equal the account size but not exceed it.
                            case 0:
                                riskValue = Convert.ToSingle(txtRiskPerTrade.Text);
                                if (accountSize < riskValue)
                                {
                                    CustomMessageBox.MessageBoxResult accSizeRiskValueMessage = CustomMessageBox.Show("Risk Value cannot be more than Account Size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    bool txtBoxFocused = txtRiskPerTrade.Focus();
                                    txtRiskPerTrade.SelectAll();
                                    return false;
                                }
                                break;
                            case 1:
                                riskValue = Convert.ToSingle(txtRiskPerTrade.Text);

                                // Percent type: the percent is turned into currency from the
                                // account box, for example 100000 * 2 / 100 = 2000. Text that
                                // cannot be parsed counts as an account of 0.
                                if (riskValue > 0 && riskValue <= 100)
                                {
                                    float val;
                                    var isvalProper = float.TryParse(txtAccountSize.Text, out val);

                                    riskValue = (val * riskValue) / 100;
                                }
                                else
                                {
                                    CustomMessageBox.MessageBoxResult accSizeRiskValueMessage = CustomMessageBox.Show("Please enter valid Risk %. Value should be greater than 0 and less than 100", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    bool txtBoxFocused = txtRiskPerTrade.Focus();
                                    txtRiskPerTrade.SelectAll();
                                    return false;
                                }
                                break;
                        }


                        // Every row needs a buy price, target and stop loss above zero. Rows still
                        // at the zero defaults from ShowAddScripData fail here.
                        if (buyPrice <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please check the Buy Price of Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }

                        if (targetPrice <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please check the Target Price of Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }

                        if (stopLoss <= 0)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please check the StopLoss of Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return false;
                        }

                        // Long rows need stop < buy < target, and short rows need target < buy <
                        // stop. For example, a short row with buy 100, stop 105 and target 90
                        // passes. The first failing row stops the whole check.
                        if (orderType == OrderTypes.Long)
                        {
                            if (stopLoss >= buyPrice)
                            {
                                CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("StopLoss should be less than Buy Price for Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                bool isKeyboadFocus = grdDetail.Focus();

                                return false;
                            }

                            if (targetPrice <= buyPrice)
                            {
                                CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Target price should be greater than Buy Price for Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                bool isKeyboadFocus = grdDetail.Focus();

                                return false;
                            }


                        }
                        else if (orderType == OrderTypes.Short)
                        {
                            if (stopLoss <= buyPrice)
                            {
                                CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("StopLoss should be greater than Buy Price for Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                bool isKeyboadFocus = grdDetail.Focus();

                                return false;
                            }


                            if (targetPrice >= buyPrice)
                            {
                                CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Target Price should be less than Buy Price for Scrip " + currentItem.ScripCode, "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                                bool isKeyboadFocus = grdDetail.Focus();

                                return false;
                            }
                        }
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "CalculateQtyandTSDValues" + ex);
                // Any exception blocks the save.
                return false;
            }
        }


        private void EnableDisableControls(Visibility visibility)
        {
            // All the entry-editing controls are shown or hidden together, including both
            // add-scrip buttons.
            txtAccountSize.Visibility = visibility;
            txtRiskPerTrade.Visibility = visibility;
            cmbRiskType.Visibility = visibility;
            btnSaveAccountRisk.Visibility = visibility;
            btnDeleteAccountRisk.Visibility = visibility;
            lblAccountSize.Visibility = visibility;
            lblRiskValue.Visibility = visibility;
            btnAddFO.Visibility = visibility;
            btnAdd.Visibility = visibility;

        }

        private void DisableTCControls()
        {
            // Clears the panel only; stored entries keep their rows. Resetting the combo index can
            // also raise cmbRiskType_SelectionChanged.
            tctDetailCollection.Clear();
            txtAccountSize.Text = string.Empty;
            txtRiskPerTrade.Text = string.Empty;
            cmbRiskType.SelectedIndex = 0;
            txtNewTCName.Clear();
        }

        private bool IsAccountSizeValid()
        {
            try
            {
                // Checks run in order and stop at the first failure: account present, account
                // above zero, risk present, risk above zero, then the type-specific range.
                if (string.IsNullOrEmpty(txtAccountSize.Text))
                {
                    CustomMessageBox.MessageBoxResult accSizeMessage = CustomMessageBox.Show("Please enter valid Account size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    bool txtBoxFocused = txtAccountSize.Focus();
                    return false;
                }

                if (Convert.ToSingle(txtAccountSize.Text) <= 0)
                {
                    CustomMessageBox.MessageBoxResult accSizeMessage = CustomMessageBox.Show("Please enter valid Account size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    txtAccountSize.Clear();
                    bool txtBoxFocused = txtAccountSize.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(txtRiskPerTrade.Text))
                {
                    CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Risk value", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    bool txtBoxFocused = txtRiskPerTrade.Focus();
                    return false;
                }

                if (Convert.ToSingle(txtRiskPerTrade.Text) <= 0)
                {
                    CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Risk value", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    txtRiskPerTrade.Clear();
                    bool txtBoxFocused = txtRiskPerTrade.Focus();
                    return false;
                }

                switch (cmbRiskType.SelectedIndex)
                {
                    case 0:
                        // The amount is compared with the accountSize field, which
                        // btnAddScrip_Click updates from the box only after this method returns.
                        // riskValue is left as raw text here, and the caller then sets it to
                        // GetRiskValue's currency result.
                        riskValue = Convert.ToSingle(txtRiskPerTrade.Text);
                        if (accountSize < riskValue)
                        {
                            CustomMessageBox.MessageBoxResult accSizeRiskValueMessage = CustomMessageBox.Show("Risk Value cannot be more than Account Size", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            bool txtBoxFocused = txtRiskPerTrade.Focus();
                            txtRiskPerTrade.SelectAll();
                            return false;
                        }
                        break;
                    case 1:
                        riskValue = Convert.ToSingle(txtRiskPerTrade.Text);
                        // Percent must be above 0 and at most 100.
                        if (riskValue <= 0 || riskValue > 100)
                        {
                            CustomMessageBox.MessageBoxResult sucessMessage = CustomMessageBox.Show("Please enter valid Risk. Value should be greater than 0 and less than 100", "Information", CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            bool txtBoxFocused = txtRiskPerTrade.Focus();
                            txtRiskPerTrade.SelectAll();
                            return false;
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("IsAccountSizeValid", ex);
                return false;
            }

            return true;
        }

        private float GetRiskValue()
        {
            try
            {
                // An empty box, an unknown risk type or a failed conversion all give 0.
                if (string.IsNullOrEmpty(txtRiskPerTrade.Text))
                {
                    return 0f;
                }

                switch (cmbRiskType.SelectedIndex)
                {
                    case 0:
                        return Convert.ToSingle(txtRiskPerTrade.Text);
                    case 1:
                        // Percent type gives currency from the account box, for example 50000 *
                        // 1.5 / 100 = 750.
                        return (Convert.ToSingle(txtAccountSize.Text) * Convert.ToSingle(txtRiskPerTrade.Text)) / 100;

                }
                return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("GetRiskValue", ex);
                return 0f;
            }

        }

        public void ShowAddScripData(List<MarketWatchItem> list)
        {
            // Calls from another thread are handed to the UI thread with a synchronous Invoke,
            // which then re-enters this method on the UI thread.
            if (this.Dispatcher == System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                try
                {
                    foreach (MarketWatchItem item in list)
                    {
                        TradeCalcDetail detail = new TradeCalcDetail();
                        detail.ExchangeName = item.Exchange;
                        detail.ScripCode = item.ScripCode;
                        // New rows start as Long and Daily, with zero prices, and take the current
                        // account and risk values. Save rejects them until the prices are filled
                        // in.
                        detail.orderType = OrderTypes.Long;
                        detail.period = Periods.Daily;
                        detail.buyPrice = 0f;
                        detail.stopLoss = 0f;
                        detail.targetPrice = 0f;
                        detail.accountSize = accountSize;
                        detail.riskValue = riskValue;
                        // An empty instrument type is stored as "NA".
                        detail.InstrumentType = string.IsNullOrEmpty(item.InstrumentType) ? "NA" : item.InstrumentType;
                        tctDetailCollection.Add(detail);
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnLogException(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                object result = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => ShowAddScripData(list)));
            }
        }

        private void BindTradeCalcDetail(ObservableCollection<TradeCalcDetail> details)
        {
            try
            {
                // The target is cleared first, so callers must not pass tctDetailCollection
                // itself; RefreshCalculatorUI passes a copy for this reason.
                tctDetailCollection.Clear();
                for (int i = 0; i < details.Count; i++)
                {
                    tctDetailCollection.Add(details[i]);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("BindTradeCalcDetail", ex);
            }
        }

        private void PlaceOrder(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                // Guest users place nothing.
                if (UserInfo.UserType == Constants.UserType.Guest)
                {
                    return;
                }

                // Dealers go through the bulk-order event with a one-order list, and mktAction is
                // not passed on. All other users raise OnOrder.
                if (UserInfo.UserType == Constants.UserType.Dealer)
                {
                    List<OrderInfo> orders = new List<OrderInfo>();
                    orders.Add(orderInfo);
                    if (OnBulkOrder != null)
                    {
                        OnBulkOrder(orderInfo, orders);
                    }
                }
                else if (OnOrder != null)
                {
                    OnOrder(orderInfo, mktAction);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private static OrderInfo GetOrderInfo(TradeCalcDetail detail, Constants.OrderTradeType orderTradeType)
        {
            OrderInfo orderInfo = new OrderInfo();
            try
            {
                orderInfo.Exchange = detail.ExchangeName.ToExchangeCode();
                orderInfo.ScripCode = detail.ScripCode;
                orderInfo.Symbol = String.Concat(detail.ExchangeName, ":", orderInfo.ScripCode);
                orderInfo.Segment = orderInfo.Exchange.ToSegment();
                orderInfo.OrderType = Constants.OrderType.Regular;
                orderInfo.OrderTradeType = orderTradeType;
                float buyPrice = detail.buyPrice;
                // The order price is the row's buy price as text, and the price type is set to
                // Limit below.
                orderInfo.OrderPrice = buyPrice.ToString();

                // Cash exchanges send the row's Quantity. NFO, CDS and MCX send Lots times
                // LotSize, for example 2 lots of 50 gives 100. Any other exchange name leaves
                // Quantity at its default.
                switch (detail.ExchangeName)
                {
                    case "NSE":
                    case "BSE":
                        orderInfo.Quantity = detail.Quantity;
                        break;
                    case "NFO":
                    case "CDS":
                    case "MCX":
                        orderInfo.Quantity = Convert.ToInt32(detail.Lots * detail.LotSize);
                        break;
                }

                orderInfo.OrderPriceType = Constants.OrderPriceType.Limit;
            }
            catch (Exception ex)
            {
                // On an exception the partly filled order is still returned, and the caller places
                // it.
                GeneralEvents.Reference.OnLogException(MethodBase.GetCurrentMethod().Name, ex);
            }
            return orderInfo;
        }

        public void ActOnTradeCalculator(Constants.OrderTradeType orderType)
        {
            try
            {
                if (grdDetail.VisibleRowCount == 0)
                {
                    return;
                }

                int[] selectedRowHandles = gvDetail.GetSelectedRowHandles();
                // Only a single selected row is turned into an order.
                if (selectedRowHandles.Length == 1)
                {
                    OrderInfo orderInfo = GetOrderInfo((TradeCalcDetail)grdDetail.GetRow(selectedRowHandles[0]), orderType);
                    switch (orderInfo.OrderTradeType)
                    {
                        case Constants.OrderTradeType.Buy:
                            PlaceOrder(orderInfo, Constants.MarketWatchAction.Buy);
                            break;
                        case Constants.OrderTradeType.Sell:
                            PlaceOrder(orderInfo, Constants.MarketWatchAction.Sell);
                            break;
                        // Cover is placed with the Buy market action; any other trade type places
                        // nothing.
                        case Constants.OrderTradeType.Cover:
                            PlaceOrder(orderInfo, Constants.MarketWatchAction.Buy);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ex.ToString());
            }
        }

        #endregion

        #region Chart related

        private void gvDetail_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {


        }

        #endregion

        private void grdDetail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void mnuItemRemoveScrip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returns only when there is neither a focused handle nor a focused row.
                if (gvDetail.FocusedRowHandle < 0 && gvDetail.FocusedRow == null)
                {
                    return;
                }

                // Removes the row from the grid's collection. The stored entry keeps it until the
                // next save copies the grid rows in.
                gvDetail.DeleteRow(gvDetail.FocusedRowHandle);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.OnLogException(this, ex.ToString());
            }
        }

        private void mnuItemRemoveAllScrips_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (grdDetail.VisibleRowCount <= 0)
                {
                    return;
                }
                // Empties the grid only; the stored entry keeps its rows until saved.
                tctDetailCollection.Clear();
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.OnLogException(this, ex.ToString());
            }
        }


        private void ShowCandlestickChartForSelectedScrip(string exchangeName, string scripCode)
        {
            try
            {
                // The chart event is raised only with a non-empty exchange and scrip code and a
                // listener attached.
                if (exchangeName.Length > 0)
                {
                    if (scripCode != null)
                    {
                        if (scripCode.Length > 0 && OnInvokeGraph != null)
                        {
                            OnInvokeGraph(this, exchangeName, scripCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void gvDetail_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks that start on the listed editor part type names, or with no focused
            // row, are ignored, so a click into a cell editor does not open a chart.
            if (e.OriginalSource.GetType().ToString() == "SAClosedXmlButtonPartButtonAdornerPresenter" || e.OriginalSource.GetType().ToString() == "SATextBox" || e.OriginalSource.GetType().ToString() == "SATextBoxDropDownButtonAdornerPresenter" || e.OriginalSource.GetType().ToString() == "SAComboBoxPartEditor" || e.OriginalSource.GetType().ToString() == "SAComboBox" || e.OriginalSource.GetType().ToString() == "CheckBoxAdornerPresenter" || gvDetail.FocusedRow == null || gvDetail.FocusedRowHandle < 0)
            {
                return;
            }
            try
            {
                if (gvDetail.Grid.SelectedItem != null)
                {
                    string selectedScripCode = grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "ScripCode").ToString();
                    string selectedExchange = grdDetail.GetCellValue(gvDetail.FocusedRowHandle, "ExchangeName").ToString();

                    // The joined "exchange:code" symbol goes on as the scrip code argument of the
                    // chart request.
                    string symbol = String.Concat(selectedExchange, ":", selectedScripCode);

                    ShowCandlestickChartForSelectedScrip(selectedExchange, symbol);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException("Error Occurred on MarketWatchNew:", ex);

            }

        }

    }
}
