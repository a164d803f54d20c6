/*
 * Implements a WPF option-chain panel that turns a chosen underlying, expiry, strike range percent
 * and ATM/ITM/OTM and call/put boxes into lists of MarketWatchItem, and hands them to a hosting
 * market watch through events. LoadScrip fills the scrip and expiry combos from the derivative
 * scrip master, then LoadOptionChain raises OnAddScrip with the first list and records the applied
 * filter in _filterstate. The control change handlers compare the controls with _filterstate to
 * enable or disable the Filter button. btnFilter_Click snapshots the controls, points
 * selectedScripCode at the underlying's futures contract and raises OnMarketPriceRequest. A
 * matching tick passed to EnqueueTick is dequeued by a per-instance background thread, marshalled
 * to the dispatcher, and drives pickAndRefreshMarketWatch, which raises OnFilterMarketWatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Interaction logic for OptionChainControl.xaml
    /// </summary>
    public partial class OptionChainControl : UserControl
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Builds the XAML and starts the tick-consumer thread, but does not subscribe to the
        /// static OnTickUpdateOptionChain delegate; only the bool overload and btnFilter_Click do
        /// that.
        /// </summary>
        public OptionChainControl()
        {
            InitializeComponent();
            TaskInit();
        }

        #endregion

        #region ATTRIBUTES

        /// <summary>
        /// Raised by LoadOptionChain with the initial chain; this control always passes "Option
        /// Chain" as sender.
        /// </summary>
        public delegate void OnAddScripHandler(string sender, List<MarketWatchItem> e, bool isNormalSort);

        public event OnAddScripHandler OnAddScrip;

        /// <summary>
        /// Raised by pickAndRefreshMarketWatch after a filter is applied; isNew carries
        /// _isExpiryChanged, and the list is empty when no scrip matched.
        /// </summary>
        public delegate void onFilterHandler(string sender, List<MarketWatchItem> e, bool isNew, bool isNormalSort);

        public event onFilterHandler OnFilterMarketWatch;

        /// <summary>
        /// Raised through the private LoadDerivativeScrip(exchange, token) overload with Key as
        /// sender, asking the host for a price on the selected futures contract.
        /// </summary>
        public delegate void OnMarketPriceRequestHandler(object sender, string exchange, string scripCode);

        public event OnMarketPriceRequestHandler OnMarketPriceRequest;

        /// <summary>
        /// Raised as soon as the sort combo changes, without waiting for Filter; true means index 0
        /// is selected.
        /// </summary>
        public delegate void OnSortMarketwatchHandler(bool isNormalSort);

        public event OnSortMarketwatchHandler OnSortMarketwatch;

        /// <summary>
        /// Raised by the span-calculator button with Key, a string, as the sender.
        /// </summary>
        public delegate void OnInitSpanCalculatorHandler(object sender);

        public event OnInitSpanCalculatorHandler OnInitSpanCalculator;

        /// <summary>
        /// Raised by btnFilter_Click only when the chosen scrip name differs from the previously
        /// applied selectedScrip.
        /// </summary>
        public delegate void OnChangeScripHandler(string key, string scripName);

        public event OnChangeScripHandler OnChangeScrip;

        public delegate void OnTickUpdateOptionChainHandler(Tick tick);

        /// <summary>
        /// Static, so every instance shares one invocation list. OnTickUpdate removes itself after
        /// it handles a tick, which makes each subscription one-shot.
        /// </summary>
        public static OnTickUpdateOptionChainHandler OnTickUpdateOptionChain;

        /// <summary>
        /// Set from MarketData.NFScripmaster in LoadScrip and read by every lookup. It is null
        /// until then, so LoadExpiry or a filter that runs earlier throws, and the exception is
        /// logged.
        /// </summary>
        private Dictionary<string, DerScripMaster> _chaindict;

        /// <summary>
        /// Code of the only instrument whose ticks are accepted. btnFilter_Click sets it to the
        /// futures InstrumentIdentifier, and pickAndRefreshMarketWatch sets it to null, so only the
        /// first matching tick after a filter refreshes the chain.
        /// </summary>
        public string selectedScripCode = string.Empty;
        public string selectedScrip = string.Empty;
        public string selectedExpiry = string.Empty;
        /// <summary>
        /// Strike band half-width in percent of the last traded price. For example, 5 with a price
        /// of 200 gives a band of 190 to 210.
        /// </summary>
        public int selectedRange;
        /// <summary>
        /// Decides whether OnTickUpdate builds the whole chain (true) or only stores the price
        /// (false). LoadScrip(info, name) and btnFilter_Click clear it; the single-argument
        /// LoadScrip leaves it unchanged.
        /// </summary>
        private bool _isFirstTick = true;
        /// <summary>
        /// The three moneyness flags are captured only on a Filter click. LoadOptionChain unticks
        /// the boxes but leaves these fields unchanged.
        /// </summary>
        private bool _isATMChk;
        private bool _isOTMChk;
        private bool _isITMChk;
        private bool _isCallChk;
        private bool _isPutChk;
        private bool _isNormalSort;
        /// <summary>
        /// Snapshot of the last applied filter that the change handlers compare against. The
        /// property names do not match the controls they hold: CallChecked holds chkATM, PutChecked
        /// holds chkITM, ActiveChecked holds chkOTM, ShowSelectedRangeChecked holds chkCall, and
        /// ShowAllScrips holds chkPut.
        /// </summary>
        private readonly Filterstate _filterstate = new Filterstate();
        private float _lastTradedPrice;
        /// <summary>
        /// Identifier this instance passes to the host in OnInitSpanCalculator, OnChangeScrip and
        /// OnMarketPriceRequest; LoadScrip(info, name) sets it.
        /// </summary>
        public string Key = string.Empty;
        /// <summary>
        /// True when a Filter click changed the scrip or the expiry; forwarded to the host as the
        /// isNew argument of OnFilterMarketWatch.
        /// </summary>
        private bool _isExpiryChanged;
        private Thread _thread;
        /// <summary>
        /// Hand-off between EnqueueTick, which any feed thread may call, and the background thread
        /// that drains it in pickAndRefreshTick.
        /// </summary>
        private readonly CQueue<Tick> _mwQueue = new CQueue<Tick>("Option Chain");
        #endregion

        #region OPTIONCHAINCONTROL

        /// <summary>
        /// Starts one background thread per instance that runs pickAndRefreshTick for the life of
        /// the process. IsBackground lets the process exit while the loop is still running. A
        /// failure to start is logged, and the control then receives no queued ticks.
        /// </summary>
        private void TaskInit()
        {
            try
            {
                _thread = new Thread(pickAndRefreshTick);
                _thread.Name = "OptionChain";
                _thread.IsBackground = true;
                _thread.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(null, "OptionChainControl => Exception=> " + ex.Message + " StackTrace=> " + ex.StackTrace);
            }
        }

        #endregion

        #region OPTIONCHAINRECIEVER
        /// <summary>
        /// Same setup as the default constructor, optionally joined to the shared static tick
        /// delegate. Ticks are ignored until selectedScripCode is set, either directly through the
        /// public field or by a Filter click.
        /// </summary>
        public OptionChainControl(bool IsDelegateCall) 
        {
            InitializeComponent();
            TaskInit();
            if (IsDelegateCall)
            {
                OnTickUpdateOptionChain += OnTickUpdate;
            }
        }
        /// <summary>
        /// Only queues the tick and touches no UI, so the feed thread can call it; the filtering
        /// and the dispatcher hop happen on the consumer thread.
        /// </summary>
        public void EnqueueTick(Tick mwvo)
        {
            _mwQueue.Enqueue(mwvo);
        }
        /// <summary>
        /// Handles a tick delivered through the static delegate rather than the queue. When
        /// _isFirstTick is true it builds an OptionChainInfo from the tick and loads the full
        /// chain; otherwise it only stores the price. In both cases it then unsubscribes.
        /// </summary>
        public void OnTickUpdate(Tick tick)
        {
            // A zero or negative price returns before the unsubscribe below, so the handler stays
            // attached and waits for the next tick.
            if (Convert.ToDecimal(tick.LTPrice) <= 0)
            {
                return;
            }
            if (tick.ScripCode != this.selectedScripCode)
            {
                return;
            }
            // Example: with the bool constructor and selectedScripCode set externally, the first
            // positive tick for that code builds info with exchange NFO, the scrip master name
            // (left unset if the code is missing from the master) and the tick's price, then calls
            // LoadScrip.
            if (_isFirstTick)
            {
                OptionChainInfo optChainInfo = new OptionChainInfo();
                optChainInfo.ExchangeName = Constants.EXCHANGE_NFO;
                var script = MarketData.FetchScrip(Constants.EXCHANGE_NFO, tick.ScripCode) as DerScripMaster;
                if (script != null)
                {
                    optChainInfo.ScripName = script.Name;
                }
                optChainInfo.ScripCode = tick.ScripCode;
                optChainInfo.LTP = tick.LTPrice;
                LoadScrip(optChainInfo);
                // Removing a handler that is not in the delegate's list does nothing in C#, so
                // repeated removals cannot throw.
                OnTickUpdateOptionChain -= OnTickUpdate;
            }
            else
            {
                UpdateMarketPrice(tick);
                OnTickUpdateOptionChain -= OnTickUpdate;
            }
        }
        /// <summary>
        /// Only the NFO or cash exchange names go on to load; any other exchange returns silently.
        /// A null ExchangeName throws at Trim and is logged. If it is called off the UI thread,
        /// both calls below post to the dispatcher at Normal priority, so they still run in this
        /// order.
        /// </summary>
        public void LoadScrip(OptionChainInfo OptChainInfo)
        {
            try
            {
                string exchange = OptChainInfo.ExchangeName.Trim();
                if (exchange != null && (exchange == Constants.EXCHANGE_NFO || exchange == Constants.CASH_EXCHANGE_NAME))
                {
                    this._chaindict = MarketData.NFScripmaster;
                    this.LoadDerivativeScrip(OptChainInfo);
                    this.InitializeScripObjectForWatcher(OptChainInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.LoadScriponExchange " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Same as the overload above, but it also records Key and clears _isFirstTick, so later
        /// delegate ticks only update the price.
        /// </summary>
        public void LoadScrip(OptionChainInfo OptChainInfo, string name)
        {
            try
            {
                Key = name;
                string exchange = OptChainInfo.ExchangeName.Trim();
                if (exchange != null && (exchange == Constants.EXCHANGE_NFO || exchange == Constants.CASH_EXCHANGE_NAME))
                {
                    this._chaindict = MarketData.NFScripmaster;
                    this.LoadDerivativeScrip(OptChainInfo);
                    this.InitializeScripObjectForWatcher(OptChainInfo);
                    _isFirstTick = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.LoadScriponExchange " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Must touch the combos on the UI thread. From any other thread it re-posts itself and
        /// returns before the work is done. It fills the distinct, sorted scrip names, selects the
        /// requested scrip, resets sorting, loads expiries and the default range, and ticks Call
        /// and Put.
        /// </summary>
        public void LoadDerivativeScrip(OptionChainInfo OptChainInfo)
        {
            try
            {
                if (this.Dispatcher.CheckAccess())
                {
                    // Clearing ItemsSource first drops the old selection before the new list is
                    // bound.
                    this.cmbScripName.ItemsSource = null;
                    List<string> scripnamelist = this._chaindict.Values
                        .Select(e => e.Name).Distinct().ToList();
                    scripnamelist.Sort();

                    this.cmbScripName.ItemsSource = scripnamelist;
                    string exchange = OptChainInfo.ExchangeName.Trim();
                    if (exchange != null && exchange == Constants.CASH_EXCHANGE_NAME)
                    {
                        if (!scripnamelist.Any(e => e == OptChainInfo.ScripName))
                        {//// for empty scrip when we use plus (+) sign and then search
                            // For a cash-exchange request whose name is not in the derivative
                            // list, spaces are stripped so that, for example, "A B" becomes "AB"
                            // and can match a derivative name.
                            if ((OptChainInfo.ScripName).Contains(' '))
                            {
                                OptChainInfo.ScripName = OptChainInfo.ScripName.Replace(" ", "");
                            }
                        }
                    }
                    selectedScrip = OptChainInfo.ScripName;
                    // Setting SelectedItem raises cmbScripName_SelectionChanged, which also calls
                    // LoadExpiry; the explicit LoadExpiry below makes sure selectedExpiry is set
                    // either way.
                    this.cmbScripName.SelectedItem = selectedScrip;
                    this.cmbSorting.SelectedIndex = 0; /*y Default sort*/
                    _isNormalSort = true;
                    // LoadExpiry selects the earliest expiry and stores it in selectedExpiry,
                    // which LoadOptionChain reads next.
                    LoadExpiry(selectedScrip);
                    selectedRange = Convert.ToInt32(GeneralSettings.Instance.optionChainRange);
                    this.numrange.Value = GeneralSettings.Instance.optionChainRange;
                    this.chkCall.IsChecked = this._isCallChk = true;
                    this.chkPut.IsChecked = this._isPutChk = true;
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => LoadDerivativeScrip(OptChainInfo)));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.LoadDerivativeScrip=> " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Enables Filter when any control differs from _filterstate and disables it when all
        /// match. It returns early before the first LoadOptionChain, while Script or Expiry is
        /// still null. The same comparison chain appears in the other three change handlers.
        /// </summary>
        private void cmbExpiry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbExpiry.SelectedItem is null)
            {
                return;
            }

            try
            {
                if (this._filterstate.Script == null || this._filterstate.Expiry == null)
                {
                    return;
                }
                // Example: after LoadOptionChain, all three moneyness boxes are unticked and Call
                // and Put are ticked. Ticking ATM makes this first comparison differ and enables
                // Filter; unticking it again lets every comparison match, so the final else
                // disables Filter.
                if (Convert.ToBoolean(chkATM.IsChecked) != this._filterstate.CallChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkITM.IsChecked) != this._filterstate.PutChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkOTM.IsChecked) != this._filterstate.ActiveChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbExpiry.SelectedItem) != this._filterstate.Expiry.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbScripName.SelectedItem) != this._filterstate.Script.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToInt32(this.numrange.Value) != this._filterstate.Range)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkCall.IsChecked) != this._filterstate.ShowSelectedRangeChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkPut.IsChecked) != this._filterstate.ShowAllScrips)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else
                {
                    this.btnFilter.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.cmbExpiry_SelectionChanged: " + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reloads the expiry list for the newly chosen name before comparing, so cmbExpiry already
        /// shows that name's earliest expiry. LoadExpiry's SelectedIndex change also raises
        /// cmbExpiry_SelectionChanged.
        /// </summary>
        private void cmbScripName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbScripName.SelectedItem is null)
            {
                return;
            }
            LoadExpiry(this.cmbScripName.SelectedItem.ToString());
            try
            {
                if (this._filterstate.Script == null || this._filterstate.Expiry == null)
                {
                    return;
                }
                if (Convert.ToBoolean(chkATM.IsChecked) != this._filterstate.CallChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkITM.IsChecked) != this._filterstate.PutChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkOTM.IsChecked) != this._filterstate.ActiveChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbExpiry.SelectedItem) != this._filterstate.Expiry.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbScripName.SelectedItem) != this._filterstate.Script.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToInt32(this.numrange.Value) != this._filterstate.Range)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkCall.IsChecked) != this._filterstate.ShowSelectedRangeChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkPut.IsChecked) != this._filterstate.ShowAllScrips)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else
                {
                    this.btnFilter.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.cmbScripName_SelectionChanged: " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Unlike the other handlers, it has no early return for an unset _filterstate. If a box
        /// already differs, Filter is enabled before Expiry is read; otherwise a null Expiry throws
        /// at Trim and the exception is logged.
        /// </summary>
        private void Chk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Convert.ToBoolean(chkATM.IsChecked) != this._filterstate.CallChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkITM.IsChecked) != this._filterstate.PutChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkOTM.IsChecked) != this._filterstate.ActiveChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbExpiry.SelectedItem) != this._filterstate.Expiry.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbScripName.SelectedItem) != this._filterstate.Script.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToInt32(this.numrange.Value) != this._filterstate.Range)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkCall.IsChecked) != this._filterstate.ShowSelectedRangeChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkPut.IsChecked) != this._filterstate.ShowAllScrips)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else
                {
                    this.btnFilter.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.Chk_Click: " + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the same comparison when the range value changes, including when
        /// LoadDerivativeScrip sets the default range.
        /// </summary>
        private void NumericUpDown_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (this._filterstate.Script == null || this._filterstate.Expiry == null)
                {
                    return;
                }
                if (Convert.ToBoolean(chkATM.IsChecked) != this._filterstate.CallChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkITM.IsChecked) != this._filterstate.PutChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkOTM.IsChecked) != this._filterstate.ActiveChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbExpiry.SelectedItem) != this._filterstate.Expiry.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToString(this.cmbScripName.SelectedItem) != this._filterstate.Script.Trim())
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToInt32(this.numrange.Value) != this._filterstate.Range)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkCall.IsChecked) != this._filterstate.ShowSelectedRangeChecked)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else if (Convert.ToBoolean(chkPut.IsChecked) != this._filterstate.ShowAllScrips)
                {
                    this.btnFilter.IsEnabled = true;
                }
                else
                {
                    this.btnFilter.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.NumericUpDown_EditValueChanged: " + ex.Message + ":" + ex.StackTrace);
            }
        }
        private void cmbSorting_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cmbSorting.SelectedItem is null)
            {
                return;
            }

            try
            {
                // Index 0 means normal sort; every other index means the alternate order.
                _isNormalSort = this.cmbSorting.SelectedIndex == 0 ? true : false;
                OnSortMarketwatch?.Invoke(_isNormalSort);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.cmbSorting_SelectionChanged=> " + ex.Message + ":" + ex.StackTrace);
            }
        }

        private void btnSpanCalc_Click(object sender, RoutedEventArgs e)
        {
            OnInitSpanCalculator?.Invoke(Key);
        }
        /// <summary>
        /// Collects the trimmed, distinct expiry texts for name e, parses them with
        /// Convert.ToDateTime, sorts them earliest first and rewrites them in
        /// Constants.EXPIRY_FORMAT. For example, two parsed dates come back ordered earliest first,
        /// and the first is selected. Text that does not parse throws, the exception is logged, and
        /// the combo is left empty.
        /// </summary>
        private void LoadExpiry(string e)
        {
            try
            {
                // Cleared first so the combo is empty if the lookup below throws.
                this.cmbExpiry.ItemsSource = null;

                var expirylist = this._chaindict.Values.Where(tk => tk.Name == e).Select(tk => tk.Expiry.Trim()).Distinct().ToList();  
                List<DateTime> updatedlist = new List<DateTime>();
                foreach (string expiryText in expirylist)
                {
                    updatedlist.Add(Convert.ToDateTime(expiryText));
                }
                updatedlist = updatedlist.OrderBy(tk => tk).ToList();//Here we sorted ACSENDING
                // The same list instance is refilled with the sorted, reformatted values and then
                // bound.
                expirylist.Clear();
                foreach (var expiry in updatedlist)
                {
                    expirylist.Add(expiry.ToString(Constants.EXPIRY_FORMAT).Trim());
                }
                this.cmbExpiry.ItemsSource = expirylist;
                this.cmbExpiry.SelectedIndex = 0;
                // With no items, nothing is selected, and Convert.ToString(null) stores an empty
                // string.
                this.selectedExpiry = Convert.ToString(this.cmbExpiry.SelectedItem);
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.LoadExpiry: " + ex.Message + ":" + ex.StackTrace);
            }
        }
        #endregion

        #region OPTIONCHAINCONTROL METHODS

        /// <summary>
        /// Endless consumer loop. Null ticks and ticks for other codes are skipped. A matching tick
        /// is posted to the dispatcher, because this worker thread has no UI access. Any exception
        /// is logged, and the loop keeps running.
        /// </summary>
        private void pickAndRefreshTick()
        {
            while (true)
            {
                try
                {
                    Tick mw = this._mwQueue.Dequeue();
                    if (mw == null) { continue; }

                    if (mw.ScripCode != this.selectedScripCode)
                    {
                        continue;
                    }

                    if (this.Dispatcher.CheckAccess())
                    {
                        pickAndRefreshMarketWatch(mw);
                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => pickAndRefreshMarketWatch(mw)));
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl => Exception => " + ex.Message + ":" + ex.StackTrace);
                }
            }
        }
        /// <summary>
        /// Rebuilds the filtered chain from one tick on the UI thread. It finds the strikes either
        /// side of the price, picks the nearest one or two as at-the-money, builds a band of
        /// ±selectedRange percent, and selects calls and puts according to the ATM/ITM/OTM boxes.
        /// </summary>
        private void pickAndRefreshMarketWatch(Tick mw)
        {
            try
            {
                this._lastTradedPrice = mw.LTPrice;
                // Cleared before the price check, so even a rejected tick stops further refreshes
                // until the next Filter click sets the code again.
                this.selectedScripCode = null;
                if (this._lastTradedPrice <= 0)
                {
                    GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl => Last traded price not available for " + selectedScrip + ", option chain not refreshed");
                    return;
                }
                List<MarketWatchItem> objscriplist = null;
                List<float> below_tp_strikeprizeslist = new List<float>();
                // Stays 0 when no matching entry lies at or below the price, and the same holds
                // for above_tp_min below; both then feed the midpoint as 0.
                float below_tp_max = 0;
                // below 
                foreach (DerScripMaster item in _chaindict.Values)
                {
                    // Only entries of type INSTRUMENT_FUTURES for the selected name and expiry
                    // feed the neighbouring-strike search.
                    if (item.InstrumentType.Trim() == Constants.INSTRUMENT_FUTURES)
                    {
                        if (item.Name == selectedScrip)
                        {
                            if (item.StrikePrice <= this._lastTradedPrice)
                            {
                                if (item.Expiry.Trim() == this.selectedExpiry)
                                {
                                    below_tp_strikeprizeslist.Add(item.StrikePrice);
                                }
                            }
                        }
                    }
                }
                if (below_tp_strikeprizeslist.Count() > 0)
                {
                    below_tp_max = below_tp_strikeprizeslist.Max();
                }

                List<float> above_tp_strikeprizeslist = new List<float>();
                float above_tp_min = 0;
                // above 
                foreach (DerScripMaster item in _chaindict.Values)
                {
                    if (item.InstrumentType.Trim() == Constants.INSTRUMENT_FUTURES)
                    {
                        if (item.Name == selectedScrip)
                        {
                            if (item.StrikePrice > this._lastTradedPrice)
                            {
                                if (item.Expiry.Trim() == this.selectedExpiry)
                                {
                                    above_tp_strikeprizeslist.Add(item.StrikePrice);
                                }
                            }
                        }
                    }
                }
                if (above_tp_strikeprizeslist.Count() > 0)
                {
                    above_tp_min = above_tp_strikeprizeslist.Min();
                }
                // Half the gap between the neighbouring strikes. Example: below 100 and above 110
                // give 5, so a price of 103 (< 105) picks {100}, 108 picks {110}, and exactly 105
                // keeps both.
                float defaultmindiff = Convert.ToSingle(Convert.ToDecimal(above_tp_min) - Convert.ToDecimal(below_tp_max)) * 50 / 100;
                float[] ptm = null;
                if (this._lastTradedPrice < below_tp_max + defaultmindiff)
                {
                    ptm = new float[1];
                    ptm[0] = below_tp_max;
                }
                else if (this._lastTradedPrice > below_tp_max + defaultmindiff)
                {
                    ptm = new float[1];
                    ptm[0] = above_tp_min;
                }
                else
                {
                    ptm = new float[2];
                    ptm[0] = below_tp_max;
                    ptm[1] = above_tp_min;
                }
                var plusrangevalue = this._lastTradedPrice + ((this._lastTradedPrice * selectedRange) / 100);
                var minusrangevalue = this._lastTradedPrice - ((this._lastTradedPrice * selectedRange) / 100);
                // All three boxes ticked, or none ticked, shows every call and put whose strike
                // lies inside the band.
                if ((_isATMChk && _isOTMChk && _isITMChk) || (!_isATMChk && !_isOTMChk && !_isITMChk))
                {
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= plusrangevalue,
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= plusrangevalue))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (_isITMChk && _isOTMChk && !_isATMChk)
                {
                    // ITM and OTM without ATM: the full band minus the at-the-money strikes.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= plusrangevalue && !ptm.Contains(e.StrikePrice),
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= plusrangevalue && !ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (_isATMChk && _isOTMChk && !_isITMChk)
                {
                    // ATM and OTM: calls from the price up to the band top, puts from the band
                    // bottom up to the price, plus the at-the-money strikes for both.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        (e.StrikePrice >= this._lastTradedPrice && e.StrikePrice <= plusrangevalue) || ptm.Contains(e.StrikePrice),
                        (e.StrikePrice >= minusrangevalue && e.StrikePrice <= this._lastTradedPrice) || ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (_isATMChk && _isITMChk && !_isOTMChk)
                {
                    // ATM and ITM: calls from the band bottom up to the price, puts from the price
                    // up to the band top, plus the at-the-money strikes.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        (e.StrikePrice >= minusrangevalue && e.StrikePrice <= this._lastTradedPrice) || ptm.Contains(e.StrikePrice),
                        (e.StrikePrice >= this._lastTradedPrice && e.StrikePrice <= plusrangevalue) || ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (_isITMChk && !_isOTMChk && !_isATMChk)
                {
                    // ITM only: the same sides as the branch above, minus the at-the-money
                    // strikes.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= this._lastTradedPrice && !ptm.Contains(e.StrikePrice),
                        e.StrikePrice >= this._lastTradedPrice && e.StrikePrice <= plusrangevalue && !ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (!_isITMChk && _isOTMChk && !_isATMChk)
                {
                    // OTM only: calls above the price and puts below it, minus the at-the-money
                    // strikes.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        e.StrikePrice >= this._lastTradedPrice && e.StrikePrice <= plusrangevalue && !ptm.Contains(e.StrikePrice),
                        e.StrikePrice >= minusrangevalue && e.StrikePrice <= this._lastTradedPrice && !ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                else if (!_isITMChk && !_isOTMChk && _isATMChk)
                {
                    // ATM only: just the one or two strikes held in ptm.
                    objscriplist = _chaindict.Values.Where(e => IsOptionChainScrip(e,
                        ptm.Contains(e.StrikePrice),
                        ptm.Contains(e.StrikePrice)))
                        .Select(e => ToDerivativeItem(e)).ToList();
                }
                // The eight branches above cover every combination of the three flags, so the list
                // is never null here. IsOptionChainScrip always passes the matching future, so the
                // list is non-empty whenever that future exists.
                if (objscriplist != null && objscriplist.Count() > 0)
                {
                    // The underlying cash scrip is appended only while NSEEQTradeStatus is OBRITIA
                    // or EQ. Nifty and BankNifty also match an alternate cash name, and a lookup
                    // that finds nothing adds no item.
                    if (Constants.NSEEQTradeStatus == Constants.TradeStatus.OBRITIA || Constants.NSEEQTradeStatus == Constants.TradeStatus.EQ)
                    {
                        MarketWatchItem obj = null;
                        if (selectedScrip == Constants.CASH_NSE_NIFTY_NAME)
                        {
                            obj = MarketData.NCScripmaster.Values.Where(c => IsNiftyCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault();
                        }
                        else if (selectedScrip == Constants.CASH_NSE_BANKNIFTY_NAME)
                        {
                            obj = MarketData.NCScripmaster.Values.Where(c => IsBankNiftyCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault();
                        }
                        else
                        {
                            obj = MarketData.NCScripmaster.Values.Where(c => IsSelectedCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault();
                        }
                        if (obj != null)
                        {
                            objscriplist.Add(obj);
                        }
                    }
                    if (OnFilterMarketWatch != null)
                    {
                        OnFilterMarketWatch("Option Chain", objscriplist, this._isExpiryChanged, this._isNormalSort);
                    }
                }
                else
                {
                    // The host is still notified with the empty list before the message box is
                    // shown; this runs on the UI thread because the refresh is dispatched there.
                    if (OnFilterMarketWatch != null)
                    {
                        OnFilterMarketWatch("Option Chain", objscriplist, this._isExpiryChanged, this._isNormalSort);
                    }
                    CustomMessageBox.CustomMessageBox.Show("No scrips found for the selected filter", "Option Chain",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl => Exception => " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// A call passes when callStrikeMatches and _isCallChk are both true; a put passes when
        /// putStrikeMatches and _isPutChk are both true. Both must also match the selected name and
        /// expiry. A future for that name and expiry passes regardless of strike or flags. Example:
        /// any put fails when _isPutChk is false.
        /// </summary>
        private bool IsOptionChainScrip(DerScripMaster e, bool callStrikeMatches, bool putStrikeMatches)
        {
            string instrumentType = e.InstrumentType.Trim();
            if ((((instrumentType == Constants.INSTRUMENT_OPTION_CALLS || instrumentType == Constants.INSTRUMENT_CE) && callStrikeMatches && _isCallChk)
                || ((instrumentType == Constants.INSTRUMENT_OPTION_PUTS || instrumentType == Constants.INSTRUMENT_PE) && putStrikeMatches && _isPutChk))
                && e.Name == selectedScrip && e.Expiry.Trim() == selectedExpiry)
            {
                return true;
            }
            return instrumentType == Constants.INSTRUMENT_FUTURES && e.Expiry.Trim() == selectedExpiry && e.Name == selectedScrip;
        }
        /// <summary>
        /// Maps a derivative entry to an NFO watch item, taking ScripCode from
        /// InstrumentIdentifier.
        /// </summary>
        private MarketWatchItem ToDerivativeItem(DerScripMaster e)
        {
            return new MarketWatchItem
            {
                Exchange = Utility.GetExchangeNameForOrder(Constants.EXCHANGE_NFO),
                Segment = Constants.EXCHANGE_NFO,
                ScripCode = e.InstrumentIdentifier,
                Symbol = e.Tradingsymbol,
            };
        }
        /// <summary>
        /// Maps a cash entry to a watch item on the cash exchange.
        /// </summary>
        private MarketWatchItem ToCashItem(CashScripMaster e)
        {
            return new MarketWatchItem
            {
                Exchange = Utility.GetExchangeNameForOrder(Constants.CASH_EXCHANGE_NAME),
                Segment = Constants.CASH_EXCHANGE_NAME,
                ScripCode = e.ScripCode,
                Symbol = e.ScripName,
            };
        }
        /// <summary>
        /// Matches either the selected name or the alternate Nifty cash name; FirstOrDefault
        /// returns whichever match the dictionary enumerates first.
        /// </summary>
        private bool IsNiftyCashScrip(CashScripMaster e)
        {
            return e.ScripName == selectedScrip || e.ScripName == Constants.CASH_NSE_NIFTY_NAME2;
        }
        private bool IsBankNiftyCashScrip(CashScripMaster e)
        {
            return e.ScripName == selectedScrip || e.ScripName == Constants.CASH_NSE_BANKNIFTY_NAME2;
        }
        private bool IsSelectedCashScrip(CashScripMaster e)
        {
            return e.ScripName == selectedScrip;
        }
        /// <summary>
        /// Used by btnFilter_Click to find the futures code whose ticks drive the refresh; it also
        /// requires ExchangeName to equal EXCHANGE_NSE.
        /// </summary>
        private bool IsSelectedScripFuture(DerScripMaster e)
        {
            return e.InstrumentType.Trim() == Constants.INSTRUMENT_FUTURES && e.Name == selectedScrip && e.ExchangeName == Constants.EXCHANGE_NSE;
        }
        /// <summary>
        /// Builds the initial chain from the price carried in OptionChainInfo rather than from a
        /// tick. It includes every non-futures entry in the strike band for the name and selected
        /// expiry, plus the futures for the combo's expiry. It ignores the call/put and moneyness
        /// flags, then resets the filter controls and _filterstate to the defaults it has just
        /// shown.
        /// </summary>
        private void LoadOptionChain(OptionChainInfo e)
        {
            try
            {
                // Example: a price of 200 with a range of 5 gives a band of 190 to 210.
                float plusrangevalue = (float)((e.LTP) + ((e.LTP) * selectedRange) / 100);
                float minusrangevalue = (float)((e.LTP) - ((e.LTP) * selectedRange) / 100);
                string expiry = Convert.ToString(this.cmbExpiry.SelectedItem);
                List<MarketWatchItem> objscriplist = null;

                objscriplist = this._chaindict.Values.Where(tk => (tk.InstrumentType.Trim() != Constants.INSTRUMENT_FUTURES && tk.Name == e.ScripName && tk.StrikePrice >= minusrangevalue && tk.StrikePrice <= plusrangevalue && tk.Expiry.Trim() == this.selectedExpiry)
                    || (tk.InstrumentType.Trim() == Constants.INSTRUMENT_FUTURES && tk.Expiry.Trim() == expiry && tk.Name == this.selectedScrip))
                    .Select(tk => ToDerivativeItem(tk)).ToList();

                if (objscriplist != null)
                {
                    if (objscriplist.Count() > 0)
                    {
                        if (Constants.NSEEQTradeStatus == Constants.TradeStatus.OBRITIA || Constants.NSEEQTradeStatus == Constants.TradeStatus.EQ)
                        {
                            // For Nifty and BankNifty, the alias lookup is added and the
                            // exact-name lookup below is added as well. A lookup that finds
                            // nothing adds null, because FirstOrDefault results are not filtered
                            // here.
                            if (selectedScrip == Constants.CASH_NSE_NIFTY_NAME)
                            {
                                objscriplist.Add(MarketData.NCScripmaster.Values.Where(c => IsNiftyCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault());
                            }
                            else if (selectedScrip == Constants.CASH_NSE_BANKNIFTY_NAME)
                            {
                                objscriplist.Add(MarketData.NCScripmaster.Values.Where(c => IsBankNiftyCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault());
                            }
                            objscriplist.Add(MarketData.NCScripmaster.Values.Where(c => IsSelectedCashScrip(c)).Select(c => ToCashItem(c)).FirstOrDefault());
                        }
                        if (OnAddScrip != null)
                        {
                            OnAddScrip("Option Chain", objscriplist, this._isNormalSort);
                        }
                    }
                }

                // Recording the applied state here is what lets the change handlers start
                // comparing, because they return early while Script or Expiry is null.
                this._filterstate.Script = this.selectedScrip;
                this._filterstate.Expiry = this.selectedExpiry;
                this.chkATM.IsChecked = this._filterstate.CallChecked = false;
                this.chkOTM.IsChecked = this._filterstate.ActiveChecked = false;
                this.chkITM.IsChecked = this._filterstate.PutChecked = false;
                this.chkCall.IsChecked = this._filterstate.ShowSelectedRangeChecked = true;
                this.chkPut.IsChecked = this._filterstate.ShowAllScrips = true;
                this._filterstate.Range = Convert.ToInt32(this.numrange.Value);
                // Disabled because the controls now match _filterstate exactly.
                this.btnFilter.IsEnabled = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.LoadOptionChain=> " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Marshals LoadOptionChain onto the UI thread, posting it when called from elsewhere.
        /// </summary>
        private void InitializeScripObjectForWatcher(OptionChainInfo e)
        {
            try
            {
                if (this.Dispatcher.CheckAccess())
                {
                    LoadOptionChain(e);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => LoadOptionChain(e)));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.InitializeScripObjectForWatcher=> " + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Snapshots every control, resolves the underlying's futures code, records _filterstate,
        /// subscribes to the tick delegate and requests a price. The chain itself is refreshed
        /// later, when a tick for that code arrives through EnqueueTick.
        /// </summary>
        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.GridFOMarketWatchContainer.Content is MarketWatchControl mwControl)
                {
                    mwControl.IsSaveNew = false;
                }
                // Convert.ToString(null) returns an empty string, so an empty selection shows the
                // prompt. Execution continues after each prompt.
                if (Convert.ToString(cmbScripName.SelectedItem).Length <= 0)
                {
                    var blnResult = CustomMessageBox.CustomMessageBox.Show("Please select scrip", "Option Chain",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                if (Convert.ToString(cmbExpiry.SelectedItem).Length <= 0)
                {
                    var blnResult = CustomMessageBox.CustomMessageBox.Show("Please select expiry", "Option Chain",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                if (Convert.ToString(cmbSorting.SelectedItem).Length <= 0)
                {
                    var blnResult = CustomMessageBox.CustomMessageBox.Show("Please select sorting", "Option Chain",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                this._isATMChk = Convert.ToBoolean(this.chkATM.IsChecked);
                this._isOTMChk = Convert.ToBoolean(this.chkOTM.IsChecked);
                this._isITMChk = Convert.ToBoolean(this.chkITM.IsChecked);
                this._isCallChk = Convert.ToBoolean(this.chkCall.IsChecked);
                this._isPutChk = Convert.ToBoolean(this.chkPut.IsChecked);
                string selctedScrip = Convert.ToString(cmbScripName.SelectedItem);
                if (cmbSorting.SelectedIndex == 0)
                {
                    _isNormalSort = true;
                }
                else
                {
                    _isNormalSort = false;
                }
                // The expiry is read from the combo's Text, while the change handlers compare
                // against SelectedItem.
                string selectedExpry = cmbExpiry.Text;
                this.selectedRange = Convert.ToInt32(this.numrange.Value);
                // Compared before selectedScrip and selectedExpiry are overwritten at the lines
                // below, so the previous values are still available; moving those assignments
                // earlier would always give false.
                if (selctedScrip != this.selectedScrip || selectedExpry != this.selectedExpiry)
                {
                    _isExpiryChanged = true;
                }
                else
                {
                    _isExpiryChanged = false;
                }
                if (OnChangeScrip != null)
                {
                    if (selctedScrip != this.selectedScrip)
                    {
                        OnChangeScrip(Key, selctedScrip);
                    }
                }
                this.selectedExpiry = selectedExpry;
                this.selectedScrip = selctedScrip;
                // First throws when no NSE future exists for the name. The exception is logged
                // with selectedScrip and selectedExpiry already updated, _filterstate unchanged,
                // and no subscription or price request made.
                this.selectedScripCode = this._chaindict.Values.Where(tk => IsSelectedScripFuture(tk)).Select(tk => tk.InstrumentIdentifier).First();
                this._filterstate.Script = selctedScrip;
                this._filterstate.Expiry = selectedExpry;
                this._filterstate.Range = Convert.ToInt32(numrange.Value);
                this._filterstate.CallChecked = Convert.ToBoolean(this.chkATM.IsChecked);
                this._filterstate.PutChecked = Convert.ToBoolean(this.chkITM.IsChecked);
                this._filterstate.ActiveChecked = Convert.ToBoolean(this.chkOTM.IsChecked);
                this._filterstate.ShowSelectedRangeChecked = Convert.ToBoolean(this.chkCall.IsChecked);
                this._filterstate.ShowAllScrips = Convert.ToBoolean(this.chkPut.IsChecked);
                // The stored price is reset to 0 so that a stale value is not reused before the
                // requested price arrives.
                this._lastTradedPrice = 0.0f;
                this._isFirstTick = false;
                // Each click adds one subscription and each handled tick removes one. With
                // _isFirstTick cleared, the handler only stores the price.
                OnTickUpdateOptionChain += OnTickUpdate;
                LoadDerivativeScrip(Constants.EXCHANGE_NFO, selectedScripCode);
                this.btnFilter.IsEnabled = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.btnFilter_Click=> " + ex.Message + ":" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Forwards the price request to the host, if it is listening.
        /// </summary>
        private void LoadDerivativeScrip(string exchange, string instrumenttoken)
        {
            if (OnMarketPriceRequest != null)
                OnMarketPriceRequest(Key, exchange, instrumenttoken);
        }

        /// <summary>
        /// Stores the tick's price without rebuilding any list; a tick with a null ScripCode is
        /// ignored.
        /// </summary>
        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
                if (tick.ScripCode == null)
                {
                    return;
                }
                this._lastTradedPrice = tick.LTPrice;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNodeFound(this, "OptionChainControl.UpdateMarketPrice=> " + ex.Message + " StackTrace=> " + ex.StackTrace);
            }
        }
        #endregion
    }
}
