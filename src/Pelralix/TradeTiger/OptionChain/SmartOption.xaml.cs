/*
 * Builds a filtered option chain for one underlying and hands it to a market watch grid as a list
 * of contracts. A tick with a positive average traded price triggers the build. It arrives
 * directly through LoadScrip, through the static OnTickUpdateSmartOption delegate this control
 * subscribes to while it waits for a price, or through EnqueueTick, whose queue a background
 * thread drains onto the UI dispatcher. LoadOptionData picks a middle strike, keeps strikes within
 * the configured range and raises OnFilterMarketWatch. Changing the symbol or the settings
 * resolves the futures token and raises OnMarketPriceRequest so that a priced tick can come back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class SmartOption : UserControl
    {
        #region Variables Declaration

        public Action OpenEzyOptionSetting = null;

        /// <summary>
        /// Handlers get the sender text, the contracts to show, a flag marking the list as a new
        /// set, and whether plain sorting applies, which LoadOptionData passes as the inverse of
        /// RowColorEffectOn.
        /// </summary>
        public delegate void onFilterHandler(string sender, List<MarketWatchItem> e, bool isNew, bool isNormalSort);

        public event onFilterHandler OnFilterMarketWatch;

        /// <summary>
        /// Background worker that drains _queue; it is created by both constructors.
        /// </summary>
        private Thread _thTick;

        /// <summary>
        /// Token of the underlying's futures contract (option type XX, strike 0), set by
        /// SetScripToken or LoadScrip; OnTickUpdate ignores ticks for any other token.
        /// </summary>
        private string _scripToken;

        private string _scripName;

        /// <summary>
        /// Settings the chain is built from; it is replaced with a per-symbol setting when the
        /// combo selection changes.
        /// </summary>
        private EzyOptionSettingVM _objEzyOptionSettingVM;

        /// <summary>
        /// Ticks handed over by EnqueueTick and consumed only by ThreadForUpdateOption.
        /// </summary>
        private readonly CQueue<Tick> _queue = new CQueue<Tick>("Tick Option Queue");

        /// <summary>
        /// Converter behind the row foreground binding; it stays null until GetRowHighLight runs,
        /// and LoadOptionData then tells it which strike to highlight.
        /// </summary>
        private RowHighLightConv _rhlc = null;

        /// <summary>
        /// Static, so it is shared by every SmartOption instance: a tick raised through it reaches
        /// each subscribed instance, and each one filters by its own _scripToken. Every += adds
        /// another invocation, and each -= removes only one.
        /// </summary>
        public static OnTickUpdateOptionChainHandler OnTickUpdateSmartOption = null;

        public delegate void OnTickUpdateOptionChainHandler(Tick tick);

        #endregion

        #region Constructor

        /// <summary>
        /// Makes sure the shared settings are initialised, fills the symbol combo and starts the
        /// tick worker thread; any failure is only reported through GeneralEvents.
        /// </summary>
        public SmartOption()
        {
            try
            {
                InitializeComponent();
                if (EzyOptionSettingVM.Instance == null || (EzyOptionSettingVM.Instance != null && !(EzyOptionSettingVM.Instance.EzyOptionSetting != null)))
                {
                    EzyOptionSettingVM.Instance.InitializeEzyOptionSetting(null);
                }

                cmbScripName.ItemsSource = EzyOptionSettingVM.Instance.GetSymbols();
                // This runs while _objEzyOptionSettingVM is still null, so
                // cmbScripName_SelectionChanged ignores the selection change it raises.
                this.cmbScripName.SelectedValue = EzyOptionSettingVM.Instance.GetSymbol;

                StartThreadTickUpdateChain();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, ex.Message);
            }
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not touch the settings or the combo,
        /// and it subscribes at once to the shared tick delegate; the tick argument is not used.
        /// </summary>
        public SmartOption(Tick tk)
        {
            InitializeComponent();
            StartThreadTickUpdateChain();
            OnTickUpdateSmartOption += OnTickUpdate;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised to ask the host for market data for a scrip, so that a priced tick for it can be
        /// fed back through OnTickUpdateSmartOption.
        /// </summary>
        public event OnMarketPriceRequestHandler OnMarketPriceRequest;

        public delegate void OnMarketPriceRequestHandler(object sender, string exchange, string scripCode);

        #endregion

        #region Methods

        /// <summary>
        /// The tick is only queued here; the worker thread rebuilds the chain from it later on the
        /// UI dispatcher.
        /// </summary>
        public void EnqueueTick(Tick mwvo)
        {
            _queue.Enqueue(mwvo);

        }

        /// <summary>
        /// One-shot handler: the first tick for _scripToken that has a positive average traded
        /// price builds the chain, and the handler then unsubscribes itself from the shared
        /// delegate.
        /// </summary>
        public void OnTickUpdate(Tick tick)
        {
            try
            {
                if (tick.AvgTrdPrice > 0 && tick.Token == _scripToken)
                {
                    LoadOptionData(tick);
                    // Without this, every later tick for the same token would rebuild the chain
                    // again.
                    OnTickUpdateSmartOption -= OnTickUpdate;

                    GeneralEvents.Reference.OnEvent(null, string.Format("Unable To Get Tick Data :{0}  {1}  {2}", tick.AvgTrdPrice, tick.Token, _scripToken));
                    return;
                }

                // Ticks for other tokens that carry a price are dropped silently; only ticks
                // without a price are logged.
                if (tick.AvgTrdPrice <= 0)
                {
                    GeneralEvents.Reference.OnEvent(null, string.Format("Unable To Get Tick Data :{0}  {1}  {2}", tick.AvgTrdPrice, tick.Token, _scripToken));

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(null, "OnTickUpdate:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// The thread is a background thread, so its endless loop does not keep the process alive
        /// on shutdown.
        /// </summary>
        private void StartThreadTickUpdateChain()
        {
            try
            {
                _thTick = new Thread(ThreadForUpdateOption);
                _thTick.Name = "Option chain Thread";
                _thTick.IsBackground = true;
                _thTick.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(null, "StartThreadTickUpdateChain:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Entry point for showing a scrip. It installs the row highlight style, records the tick's
        /// token, and then builds the chain at once if the tick already has a price, or subscribes
        /// to wait for one.
        /// </summary>
        public void LoadScrip(Tick tick)
        {
            try
            {
                _objEzyOptionSettingVM = EzyOptionSettingVM.Instance;
                // Each call wraps the grid's current RowStyle in a new style and replaces the
                // converter, so only the latest _rhlc receives the highlighted strike.
                GetRowHighLight();

                if (tick != null)
                {
                    _scripToken = tick.Token;
                    if (tick.AvgTrdPrice > 0)
                    {
                        LoadOptionData(tick);
                        GeneralEvents.Reference.OnEvent(null, string.Format("Scrip got data from Tick Update %:{0}  Token:{1}  SR{2}", tick.AvgTrdPrice, tick.Token, _scripToken));
                    }
                    else
                    {
                        OnTickUpdateSmartOption += OnTickUpdate;
                    }

                    if (tick.AvgTrdPrice <= 0)
                    {
                        GeneralEvents.Reference.OnEvent(null, string.Format("Scrip got data from Tick Update %:{0}  Token:{1}  SR{2}", tick.AvgTrdPrice, tick.Token, _scripToken));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(null, "Exception occurred in LoadScrip = " + ex.Message + "\n" + ex.ToString());
            }
        }

        //this Method run on separete thread
        private void ThreadForUpdateOption()
        {
            while (true)
            {
                try
                {
                    var tk = _queue.Dequeue();
                    // On the worker thread this test is true, so the else branch only matters if
                    // the method is ever called on the dispatcher thread.
                    if (Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            // This block runs later on the UI thread, outside the outer try, so it
                            // needs its own handler to keep an exception from escaping into the
                            // dispatcher.
                            try
                            {
                                LoadOptionData(tk);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.OnError(this, "ThreadForUpdateOption:" + ex.Message + "\n" + ex.ToString());
                            }
                        }));
                    }
                    else
                    {
                        LoadOptionData(tk);
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.OnError(this, "ThreadForUpdateOption:" + ex.Message + "\n" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Opens the settings dialog modally; only after it returns OK does this re-read the
        /// settings, resolve the new futures token, wait for a tick and request a price for it.
        /// </summary>
        private void btnEzySetting_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WndEzyOptionSettings diaWndEzyOptionSettings = new WndEzyOptionSettings();

                diaWndEzyOptionSettings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                diaWndEzyOptionSettings.Owner = Window.GetWindow(this);

                diaWndEzyOptionSettings.ShowDialog();
                if (diaWndEzyOptionSettings.DialogResult == true)
                {

                    _objEzyOptionSettingVM = EzyOptionSettingVM.Instance;
                    SetScripToken();
                    OnTickUpdateSmartOption += OnTickUpdate;
                    GetOptionFromMarketWatch("NF", _scripToken);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "btnEzySetting_Click:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the contract list for the current settings and the given tick, raises
        /// OnFilterMarketWatch with it and moves the row highlight to the middle strike. Nothing is
        /// raised when no contract matches.
        /// </summary>
        void LoadOptionData(Tick tk)
        {
            try
            {
                if (_objEzyOptionSettingVM == null)
                {
                    _objEzyOptionSettingVM = EzyOptionSettingVM.Instance;
                }

                // Setting the combo here raises SelectionChanged, but the value then equals
                // GetSymbol, so the handler does nothing and no second price request is made.
                cmbScripName.SelectedValue = _objEzyOptionSettingVM.GetSymbol;

                // Keeps the symbol's contracts for the chosen expiry plus its futures row (type
                // XX, strike 0) from any expiry, sorted by strike. The futures row sorts first
                // because its strike is 0.
                var derWatchItemsData = MarketData.NFScripmaster.Values.Where(a => a.Name == _objEzyOptionSettingVM.GetSymbol
                && (a.Expiry.Trim() == _objEzyOptionSettingVM.GetExpiry.Trim() || (a.Option.Trim() == OptionTypeCode.XX.ToString() && a.StrikePrice == 0))).OrderBy(x => x.StrikePrice).ToList();

                List<MarketWatchItem> mwiLst = new List<MarketWatchItem>();

                if (derWatchItemsData.Count > 0)
                {
                    // By default the chain is centred on the configured strike; ATM mode replaces
                    // it with the strike nearest the traded price.
                    var middlePrice = Convert.ToSingle(_objEzyOptionSettingVM.GetStrikePrice, CultureInfo.CurrentCulture.NumberFormat);

                    if (_objEzyOptionSettingVM.EzyOptionSetting.IsATM)
                    {
                        double lowValue = 0;
                        double highValue = 0;
                        // Because the list is sorted, lowValue ends as the largest strike below
                        // the price and highValue as the first strike at or above it, where the
                        // loop stops.
                        foreach (var item in derWatchItemsData)
                        {
                            if (item.StrikePrice < tk.AvgTrdPrice)
                            {
                                if (item.StrikePrice > lowValue)
                                {
                                    lowValue = item.StrikePrice;
                                }
                            }

                            if (item.StrikePrice >= tk.AvgTrdPrice)
                            {
                                highValue = item.StrikePrice;
                                break;
                            }
                        }

                        // Half the gap between the two strikes sets the rounding point. With
                        // strikes 17800 and 17850 and a price of 17830, the half gap is 25 and the
                        // threshold is 17825; since 17830 is at or above it, the middle becomes
                        // 17850.
                        var per50Value = (float)(highValue - lowValue) * 50 / 100;

                        if (tk.AvgTrdPrice < (lowValue + per50Value))
                        {
                            middlePrice = (float)lowValue;
                        }
                        else if (tk.AvgTrdPrice >= (lowValue + per50Value))
                        {
                            middlePrice = (float)highValue;
                        }
                    }

                    // Range in whole strike steps. A middle of 17850, a step of 50, 3 strikes
                    // above and 2 below gives a window from 17750 to 18000.
                    var upperBidAskSide = middlePrice + (_objEzyOptionSettingVM.GetAboveRange * _objEzyOptionSettingVM.GetStrikePriceDiff);

                    var lowerBidAskSide = middlePrice - (_objEzyOptionSettingVM.GetBelowRange * _objEzyOptionSettingVM.GetStrikePriceDiff);

                    if (_objEzyOptionSettingVM.IsShowSpot)
                    {
                        // The spot index is added only while the option segment is in a pre-open
                        // state, and it is placed first in the list.
                        if (MarketData.OptionTradeStatus == Constants.TradeStatus.PreOpen || MarketData.OptionTradeStatus == Constants.TradeStatus.PreOpenContinue)
                        {
                            MarketWatchItem spotPrice = null;

                            // BANKNIFTY and NIFTY also match their NC index names; any other
                            // symbol must match the NC scrip name exactly, and only the first
                            // match is used.
                            if (_objEzyOptionSettingVM.GetSymbol == "BANKNIFTY")
                            {
                                spotPrice = MarketData.NCScripmaster.Values.Where(a => a.ScripName == _objEzyOptionSettingVM.GetSymbol || a.ScripName == "NIFTY BANK").Select(a => new MarketWatchItem { Exchange = Constants.kExchangeNC, ExchangeSegment = "NC", Token = a.ScripCode, ScripCode = a.ScripName }).FirstOrDefault();
                            }
                            else if (_objEzyOptionSettingVM.GetSymbol == "NIFTY")
                            {
                                spotPrice = MarketData.NCScripmaster.Values.Where(a => a.ScripName == _objEzyOptionSettingVM.GetSymbol || a.ScripName == "NIFTY 50").Select(a => new MarketWatchItem { Exchange = Constants.kExchangeNC, ExchangeSegment = "NC", Token = a.ScripCode, ScripCode = a.ScripName }).FirstOrDefault();
                            }
                            else
                            {
                                spotPrice = MarketData.NCScripmaster.Values.Where(a => a.ScripName == _objEzyOptionSettingVM.GetSymbol).Select(a => new MarketWatchItem { Exchange = Constants.kExchangeNC, ExchangeSegment = "NC", Token = a.ScripCode, ScripCode = a.ScripName }).FirstOrDefault();
                            }

                            if (spotPrice != null)
                            {
                                mwiLst.Add(spotPrice);
                            }
                        }
                    }

                    if (_objEzyOptionSettingVM.IsShowFuture)
                    {
                        // The futures row is placed after the spot row and before every strike.
                        var futurePrice = derWatchItemsData.Where(a => a.Option.Trim() == OptionTypeCode.XX.ToString() && a.StrikePrice == 0).Select(a => new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = a.Token, ScripCode = a.ScripName }).FirstOrDefault();

                        if (futurePrice != null)
                        {
                            mwiLst.Add(futurePrice);
                        }
                    }

                    for (int i = 0; i < derWatchItemsData.Count(); i++)
                    {
                        DerScripMaster source = derWatchItemsData[i];

                        if (source != null)
                        {
                            // Besides the range check, the modulo keeps only strikes on the step
                            // grid around the middle. With a middle of 17850 and a step of 50,
                            // 17875 is dropped.
                            if (source.StrikePrice >= lowerBidAskSide && source.StrikePrice <= upperBidAskSide && (source.StrikePrice - middlePrice) % _objEzyOptionSettingVM.GetStrikePriceDiff == 0)
                            {
                                // Below the middle, CE rows are controlled by IsShowCallBelow and
                                // PE rows by IsShowPutBelow, and both depend on
                                // IsShowCallPutBelow.
                                if (source.StrikePrice < middlePrice)
                                {
                                    if (_objEzyOptionSettingVM.IsShowCallPutBelow)
                                    {
                                        if (source.Option.ToString() == OptionTypeCode.CE.ToString())
                                        {
                                            if (_objEzyOptionSettingVM.IsShowCallBelow)
                                            {
                                                mwiLst.Add(new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = source.Token, ScripCode = source.ScripName });
                                            }
                                        }

                                        if (source.Option.ToString() == OptionTypeCode.PE.ToString())
                                        {
                                            if (_objEzyOptionSettingVM.IsShowPutBelow)
                                            {
                                                mwiLst.Add(new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = source.Token, ScripCode = source.ScripName });
                                            }
                                        }
                                    }
                                }
                                else if (source.StrikePrice > middlePrice)
                                {
                                    // Above the middle, CE rows are controlled by IsShowPutAbove
                                    // and PE rows by IsShowCallAbove, and both depend on
                                    // IsShowCallPutAbove.
                                    if (_objEzyOptionSettingVM.IsShowCallPutAbove)
                                    {
                                        if (source.Option.ToString() == OptionTypeCode.CE.ToString())
                                        {
                                            if (_objEzyOptionSettingVM.IsShowPutAbove)
                                            {
                                                mwiLst.Add(new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = source.Token, ScripCode = source.ScripName });
                                            }
                                        }

                                        if (source.Option.ToString() == OptionTypeCode.PE.ToString())
                                        {
                                            if (_objEzyOptionSettingVM.IsShowCallAbove)
                                            {
                                                mwiLst.Add(new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = source.Token, ScripCode = source.ScripName });
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The strike equal to the middle is always added, with every
                                    // option type, regardless of the visibility flags.
                                    mwiLst.Add(new MarketWatchItem { Exchange = Constants.kExchangeNF, ExchangeSegment = "NF", Token = source.Token, ScripCode = source.ScripName });
                                }
                            }
                        }
                    }

                    if (mwiLst.Count > 0)
                    {
                        if (OnFilterMarketWatch != null)
                        {
                            // The sender is the text form of GeneralEvents.Reference; the list is
                            // flagged as new, and plain sorting is asked for only when the row
                            // colour effect is off.
                            OnFilterMarketWatch(Convert.ToString(GeneralEvents.Reference), mwiLst, true, !_objEzyOptionSettingVM.RowColorEffectOn);
                        }

                        if (_rhlc != null)
                        {
                            _rhlc.IsRowHighLight = true;
                            // The converter compares rows against this text, so it must have the
                            // same format as the middle strike.
                            _rhlc.StrikePrice = middlePrice.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(null, "Exception from LoadOptionData() = " + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Does nothing when no host has subscribed to OnMarketPriceRequest; no price arrives then,
        /// so the chain is not rebuilt.
        /// </summary>
        private void GetOptionFromMarketWatch(string exchange, string scripToken)
        {
            try
            {
                if (OnMarketPriceRequest != null)
                {
                    OnMarketPriceRequest(GeneralEvents.Reference, exchange, scripToken);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "GetOptionFromMarketWatch:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Acts only once settings are loaded and the picked symbol differs from the current one.
        /// That skips the echo raised when LoadOptionData sets the combo, and avoids a null
        /// settings object early in construction.
        /// </summary>
        private void cmbScripName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (_objEzyOptionSettingVM != null && cmbScripName.SelectedValue.ToString() != _objEzyOptionSettingVM.GetSymbol)
                {
                    _scripName = cmbScripName.SelectedValue.ToString();
                    // From here on the chain is built from this symbol's own setting object, not
                    // from the shared instance.
                    _objEzyOptionSettingVM = EzyOptionSettingVM.Instance.GetSetting(_scripName);

                    SetScripToken();
                    OnTickUpdateSmartOption += OnTickUpdate;
                    GetOptionFromMarketWatch("NF", _scripToken);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "cmbScripName_SelectionChanged:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Resolves the futures token for the current symbol. If no futures row exists, First
        /// throws, the error is logged, and _scripToken keeps its earlier value.
        /// </summary>
        void SetScripToken()
        {
            try
            {
                var itemsSource = MarketData.NFScripmaster.Values.Where(a => a.Option.Trim() == OptionTypeCode.XX.ToString() && a.Name == _objEzyOptionSettingVM.GetSymbol && a.StrikePrice == 0).Select(a => a.Token);
                _scripToken = itemsSource.First().ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "SetScripToken:" + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Replaces the grid's row style with one based on the existing style, whose text colour
        /// comes from _rhlc through a binding on each row's ScripCode. The container's Content must
        /// be a MarketWatchControl; otherwise the cast fails and only an error is logged.
        /// </summary>
        void GetRowHighLight()
        {
            try
            {
                var grdView = ((MarketWatchControl)GridFOMarketWatchContainer.Content).grdView;

                var style = new Style(typeof(RowControl), grdView.RowStyle);

                var setter = new Setter();
                setter.Property = System.Windows.Controls.TextBlock.ForegroundProperty;

                var multiBinding = new MultiBinding();
                _rhlc = new RowHighLightConv();
                // Highlighting stays off until LoadOptionData has produced a chain and set the
                // strike.
                _rhlc.IsRowHighLight = false;
                multiBinding.Converter = _rhlc;

                var bindingPath = new Binding();

                bindingPath.Path = new PropertyPath("ScripCode");
                multiBinding.Bindings.Add(bindingPath);

                setter.Value = multiBinding;
                style.Setters.Add(setter);

                grdView.RowStyle = style;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnError(this, "GetRowHighLight:" + ex.Message + "\n" + ex.ToString());
            }
        }
        #endregion
    }
}
