/*
 * Keeps an options chain view up to date from live market ticks. The constructor sets up the
 * strategy and trend collections, binds the grid, and starts a background thread that runs
 * UpdateStgyinGrid. It also loads the toolbar button images. UpdateInAdvanceOptionChain handles
 * each tick by its exchange and writes its prices into comobj's token-keyed dictionaries. For
 * option tokens it also computes greeks and runs the active custom strategy calculations. Every
 * tick whose token is in the call or put pair maps can then be queued in Qtoken for the worker.
 * dicStrikeVQueueIn keeps each strike to one waiting entry. comobj, Qtoken and dicStrikeVQueueIn
 * are shared between the tick caller and that background thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl
    {
        public string Caption;
        public string ToolWindowKey;
        public BindingList<Tick> AdvanceOptionChainItems = new BindingList<Tick>();
        public string ScripCode = string.Empty;
        
        /// <summary>
        /// Strike list for the chain. Only its last element is read here, to mark a newly created
        /// option entry as the last strike.
        /// </summary>
        public List<int> lstrike;
        public Dictionary<string, DerScripMaster> nfScripMaster;
        public Dictionary<string, CashScripMaster> nfCashScripMaster;
        public Dictionary<string, CurrencyScripMaster> nfCurrencyScripMaster;
        public Dictionary<Int32, CCOmmon.CallPutPair> kcallvcallputpair = new Dictionary<int, CCOmmon.CallPutPair>();
        public Dictionary<Int32, CCOmmon.CallPutPair> kputvcallputpair = new Dictionary<int, CCOmmon.CallPutPair>();
        /// <summary>
        /// Maps an underlying name to its futures token. This entry decides which futures tick sets
        /// currentprice. The cash branch reads it with the indexer, so a missing undlying key
        /// throws there.
        /// </summary>
        public Dictionary<String, int> KUnderlyingVFutToken = new Dictionary<string, int>();
        public Dictionary<string, GridColumn> kNameVGridColumn = new Dictionary<string, GridColumn>();
        public object DictObj;
        public string currentfutexpiry = "";
        /// <summary>
        /// Plain wrapper over _range. The constructor sets it to 0.
        /// </summary>
        public double range
        {
            get { return this._range; }
            set { _range = value; }
        }
        private double _range;
        /// <summary>
        /// Futures LTP of the current underlying. It is set only when a futures tick's token equals
        /// KUnderlyingVFutToken[undlying].
        /// </summary>
        public double currentprice = 0;
        /// <summary>
        /// Cash LTP of the current underlying. It is set when the cash token reached through the
        /// futures token matches the tick.
        /// </summary>
        public double currentcashprice = 0;
        /// <summary>
        /// Starts true. When false, option ticks skip storing, greeks and strategy work, but they
        /// are still queued for the grid.
        /// </summary>
        private bool bbequity = true;
        public string undlying = string.Empty;
        private double _currentoptionprice = 0;
        private double _previousprice = 0;
        public int ATMstrike = 0;
        public bool flagChange = false;
        private bool flag1 = false;
        public bool flagCurrency = false;
        private TreeView trvStrategy;
        private Popup popupper;
        private ObservableCollection<CTrend> _trend = null;
        private TrendHolder _trendholder = null;
        private CCOmmon comobj = null;
        private CState state = null;
        public ObservableCollection<CStrategy> StrategyCollection;
        private ObservableCollection<CStrategies> allstrategies;
        private CTrend trend1;
        /// <summary>
        /// Worker thread created and started in the constructor. IsBackground lets the process exit
        /// without waiting for it.
        /// </summary>
        Thread _thread = null;
        Boolean _status = false;
        /// <summary>
        /// Changed strikes wait here for the background worker.
        /// </summary>
        public CQueue<MarketWatchVO> Qtoken = new CQueue<MarketWatchVO>();
        /// <summary>
        /// Key is the strike times 100 as an int, so 17550.5 becomes 1755050. A value of 1 means a
        /// tick for that strike is waiting in Qtoken. Only a value of 0 lets that strike be queued
        /// again.
        /// </summary>
        public Dictionary<Int32, Int32> dicStrikeVQueueIn = new Dictionary<Int32, Int32>();
        private Dictionary<string, string> dictArrangeTable = new Dictionary<string, string>();
        private List<MarketWatchItem> lstMarketWatchItems1 = new List<MarketWatchItem>();

        /// <summary>
        /// Setting a tick source replaces the DataContext that the constructor pointed at _trend.
        /// </summary>
        public Pelralix.TradeTiger.DataModel.MarketWatchVO TickSource { set { DataContext = value; } }
        /// <summary>
        /// Builds the collections before binding the grid, because gridOptionChain.ItemsSource must
        /// get the StrategyCollection instance that later code fills.
        /// </summary>
        public AdvanceOptionChainControl()
        {
            InitializeComponent();
            StrategyCollection = new ObservableCollection<CStrategy>();
            allstrategies = new ObservableCollection<CStrategies>();
            _trend = new ObservableCollection<CTrend>();
            _trendholder = new TrendHolder();
            comobj = new CCOmmon();
            gridOptionChain.ItemsSource = StrategyCollection;

            this.DataContext = _trend;
            Dispatcher dispatcher = this.Dispatcher;
            // Exceptions that reach this control's dispatcher are routed to
            // Dispatcher_UnhandledException.
            dispatcher.UnhandledException +=
                new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            state = new CState();
            // Makes sure the option chain folder exists, so later file access under it can assume
            // the path.
            if (!Directory.Exists(FoldersPath.Reference.AdvanceOptionChainFolderPath))
            {
                DirectoryInfo di = Directory.CreateDirectory(FoldersPath.Reference.AdvanceOptionChainFolderPath);
            }
            currentprice = 0;
            range = 0;
            // The worker starts here, before the glyphs below are assigned. From construction
            // onward it runs alongside whatever the UI thread does.
            _thread = new Thread(UpdateStgyinGrid);
            _thread.IsBackground = true;
            _thread.Start();
            // The image URIs are relative to the application, and each one is assigned to one
            // toolbar button. b1 spells out the same Images folder literally instead of using
            // path.
            BitmapImage b1, b2, b3, b4, b5, b6, b7, b8, b9, b10, b11, b12, b13;
            string path = @"Images/";
            b1 = new BitmapImage(new Uri(@"Images/balloon_buy_left.png", UriKind.Relative));
            b2 = new BitmapImage(new Uri(path + "reverse_order.png", UriKind.Relative));
            b3 = new BitmapImage(new Uri(path + "butterfly_spread.png", UriKind.Relative));
            b4 = new BitmapImage(new Uri(path + "custom_strategy.png", UriKind.Relative));
            b5 = new BitmapImage(new Uri(path + "exit_strategy.png", UriKind.Relative));
            b6 = new BitmapImage(new Uri(path + "delete_strategy.png", UriKind.Relative));
            b7 = new BitmapImage(new Uri(path + "ratio_spread.png", UriKind.Relative));
            b8 = new BitmapImage(new Uri(path + "calendar_spread.png", UriKind.Relative));
            b9 = new BitmapImage(new Uri(path + "bull_call_spread.png", UriKind.Relative));
            b10 = new BitmapImage(new Uri(path + "bear_call_spread.png", UriKind.Relative));
            b11 = new BitmapImage(new Uri(path + "bear_put_spread.png", UriKind.Relative));
            b12 = new BitmapImage(new Uri(path + "long_straddle.png", UriKind.Relative));
            b13 = new BitmapImage(new Uri(path + "long_strangle.png", UriKind.Relative));
            btnPlaceOrder.Glyph = b1;
            btn_inversestgy.Glyph = b2;
            btn_butterflystgy.Glyph = b3;
            btn_customstgy.Glyph = b4;
            btn_exitstgy.Glyph = b5;
            btn_deletestgy.Glyph = b6;
            btn_ratiostgy.Glyph = b7;
            btn_callendarstgy.Glyph = b8;
            btn_bullcallstgy.Glyph = b9;
            btn_bearcallstgy.Glyph = b10;
            btn_bearputstgy.Glyph = b11;
            btn_longstraddlestgy.Glyph = b12;
            btn_longstranglestgy.Glyph = b13;

        }
        private Boolean isReverse = false;

        /// <summary>
        /// Routes one incoming tick by its exchange. F&amp;O (kExchangeNF) ticks are futures and cash
        /// (kExchangeNC) ticks are cash. Every other exchange is treated as an option tick: its prices are stored, its
        /// greeks and strategy payoffs are recomputed, and its strike is queued for the grid
        /// refresh.
        /// </summary>
        public void UpdateInAdvanceOptionChain(Pelralix.TradeTiger.DataModel.MarketWatchVO objMarketWatchVO)
        {
            try
            {
                // Futures branch. Only tokens registered in KFutTokenVExpiry are stored; ticks for
                // other futures tokens change nothing here.
                if (objMarketWatchVO.Tick.ExchangeName == Constants.kExchangeNF)
                {
                    #region Get Futures

                    if (comobj.KFutTokenVExpiry.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.Token)))
                    {
                        // Indexer assignment, so the LTP is added for a new token or overwritten
                        // for a known one.
                        comobj.KFuttokenvLTP[Convert.ToInt32(objMarketWatchVO.Tick.Token)] = objMarketWatchVO.Tick.LTP;
                        CCOmmon.pricestruct obpricestruct = new CCOmmon.pricestruct();
                        obpricestruct.token = Convert.ToInt32(objMarketWatchVO.Tick.Token);
                        obpricestruct.strikeprice = objMarketWatchVO.Tick.StrikePrice;
                        obpricestruct.ltp = objMarketWatchVO.Tick.LTP;
                        obpricestruct.buyerprice = objMarketWatchVO.Tick.BidPrice1;
                        obpricestruct.sellerprice = objMarketWatchVO.Tick.OfferPrice1;
                        // Futures entries always carry ratio 0, buysell 0 and type "Fut". prevIV
                        // is 0 because no greeks are kept for them.
                        obpricestruct.ratio = 0;
                        obpricestruct.buysell = 0;
                        obpricestruct.optiontype = "Fut";
                        obpricestruct.buyerqty = (int)objMarketWatchVO.Tick.BidQty1;
                        obpricestruct.sellerqty = (int)objMarketWatchVO.Tick.OfferQty1;
                        obpricestruct.OI = objMarketWatchVO.Tick.OpenInterest;
                        obpricestruct.PriceChange = objMarketWatchVO.Tick.PriceChange;
                        obpricestruct.TurnOver = (double)objMarketWatchVO.Tick.TurnOver;
                        obpricestruct.LastTradedTime = objMarketWatchVO.Tick.LTTime;
                        obpricestruct.prevltp = objMarketWatchVO.Tick.PrevDayClose;
                        obpricestruct.prevoi = objMarketWatchVO.Tick.PrevOI;
                        obpricestruct.prevIV = 0;
                        // Add-or-replace, so the entry always holds the newest tick's values.
                        if (comobj.KtokenVPricestruct.ContainsKey(obpricestruct.token))
                        {
                            comobj.KtokenVPricestruct[obpricestruct.token] = obpricestruct;
                        }
                        else
                        {
                            comobj.KtokenVPricestruct.Add(obpricestruct.token, obpricestruct);
                        }
                        // currentprice follows only the futures contract registered for the
                        // underlying now shown. Other futures of the same or other underlyings
                        // just refresh their price entries.
                        if (KUnderlyingVFutToken.ContainsKey(undlying))
                        {
                            var v = KUnderlyingVFutToken[undlying];
                            if (Convert.ToInt32(objMarketWatchVO.Tick.Token) == v)
                            {
                                this.currentprice = objMarketWatchVO.Tick.LTP;
                            }
                        }
                    }

                    #endregion
                }
                else if (objMarketWatchVO.Tick.ExchangeName == Constants.kExchangeNC)
                {
                    #region Get Future
                    // Cash branch. Any exception inside it is logged under its own code and the
                    // tick is dropped without reaching the general handlers below.
                    try
                    {
                        // The lookup key is the trimmed, upper-cased underlying, so " nifty " is
                        // looked up as "NIFTY".
                        string futundl = undlying.Trim().ToUpper();
                        if (string.IsNullOrEmpty(futundl))
                        {
                            futundl = undlying;
                        }
                        if (comobj.KCashSNameVSCode.ContainsKey(futundl.Trim()))
                        {
                            // The cash LTP is recorded for every cash tick of a known underlying,
                            // before checking whether it is the current underlying's cash token.
                            comobj.KCashtokenvLTP[Convert.ToInt32(objMarketWatchVO.Tick.Token)] = objMarketWatchVO.Tick.LTP;
                            // Follows undlying to its futures token, then to its cash token. If
                            // either key is missing, the indexer throws, the catch below logs it,
                            // and this tick's price entry is not stored.
                            if (comobj.KFuttokenVCashtoken[KUnderlyingVFutToken[undlying]] == Convert.ToInt32(objMarketWatchVO.Tick.Token))
                            {
                                this.currentcashprice = objMarketWatchVO.Tick.LTP;
                            }

                            CCOmmon.pricestruct obpricestruct = new CCOmmon.pricestruct();
                            obpricestruct.token = Convert.ToInt32(objMarketWatchVO.Tick.Token);
                            obpricestruct.strikeprice = objMarketWatchVO.Tick.StrikePrice;
                            obpricestruct.ltp = objMarketWatchVO.Tick.LTP;
                            obpricestruct.buyerprice = objMarketWatchVO.Tick.BidPrice1;
                            obpricestruct.sellerprice = objMarketWatchVO.Tick.OfferPrice1;
                            obpricestruct.ratio = 0;
                            obpricestruct.buysell = 0;
                            // Cash entries are tagged "Fut" with buysell 0, the same as futures
                            // entries.
                            obpricestruct.optiontype = "Fut";
                            obpricestruct.buyerqty = (int)objMarketWatchVO.Tick.BidQty1;
                            obpricestruct.sellerqty = (int)objMarketWatchVO.Tick.OfferQty1;
                            obpricestruct.OI = objMarketWatchVO.Tick.OpenInterest;
                            obpricestruct.PriceChange = objMarketWatchVO.Tick.PriceChange;
                            obpricestruct.TurnOver = (double)objMarketWatchVO.Tick.TurnOver;
                            obpricestruct.LastTradedTime = objMarketWatchVO.Tick.LTTime;
                            obpricestruct.prevltp = objMarketWatchVO.Tick.PrevDayClose;
                            obpricestruct.prevoi = objMarketWatchVO.Tick.PrevOI;
                            obpricestruct.prevIV = 0;
                            if (comobj.KtokenVPricestruct.ContainsKey(obpricestruct.token))
                            {
                                comobj.KtokenVPricestruct[obpricestruct.token] = obpricestruct;
                            }
                            else
                            {
                                comobj.KtokenVPricestruct.Add(obpricestruct.token, obpricestruct);
                            }
                        }
                    }
                    catch (Exception oErr)
                    {
                        TTLogger.GetInstance().Log("AOC-350", oErr);
                    }
                    #endregion

                }
                else
                {
                    #region Calculation

                    // Option branch. Any exchange other than NF and NC lands here.
                    if (bbequity)
                    {
                        var stringot = Convert.ToInt32(objMarketWatchVO.Tick.Token);
                        try
                        {
                            if (comobj.KtokenVPricestruct.ContainsKey(stringot))
                            {

                                // An existing entry is refreshed and written back. Its ratio,
                                // buysell, optiontype and isLastStrike keep the values set when it
                                // was created.
                                var v = comobj.KtokenVPricestruct[stringot];
                                v.strikeprice = objMarketWatchVO.Tick.StrikePrice;
                                v.ltp = objMarketWatchVO.Tick.LTP;
                                v.buyerprice = objMarketWatchVO.Tick.BidPrice1;
                                v.sellerprice = objMarketWatchVO.Tick.OfferPrice1;
                                v.buyerqty = (int)objMarketWatchVO.Tick.BidQty1;
                                v.sellerqty = (int)objMarketWatchVO.Tick.OfferQty1;
                                v.OI = objMarketWatchVO.Tick.OpenInterest;
                                v.PriceChange = objMarketWatchVO.Tick.PriceChange;
                                v.TurnOver = (double)objMarketWatchVO.Tick.TurnOver;
                                v.LastTradedTime = objMarketWatchVO.Tick.LTTime;
                                v.prevltp = objMarketWatchVO.Tick.PrevDayClose;
                                v.prevoi = objMarketWatchVO.Tick.PrevOI;
                                // Greeks for this tick are computed further down, so this
                                // volatility comes from the previous tick's greeks, or 0 if none
                                // exist yet.
                                v.prevIV = comobj.kTokenvGreeks.ContainsKey(v.token) ? comobj.kTokenvGreeks[v.token].volatility : 0;
                                if (comobj.KtokenVPricestruct.ContainsKey(stringot))
                                    comobj.KtokenVPricestruct[stringot] = v;
                            }
                            else
                            {
                                CCOmmon.pricestruct obpricestruct = new CCOmmon.pricestruct();
                                obpricestruct.token = Convert.ToInt32(objMarketWatchVO.Tick.Token);
                                obpricestruct.strikeprice = objMarketWatchVO.Tick.StrikePrice;
                                obpricestruct.ltp = objMarketWatchVO.Tick.LTP;
                                obpricestruct.buyerprice = objMarketWatchVO.Tick.BidPrice1;
                                obpricestruct.sellerprice = objMarketWatchVO.Tick.OfferPrice1;
                                obpricestruct.buyerqty = (int)objMarketWatchVO.Tick.BidQty1;
                                obpricestruct.sellerqty = (int)objMarketWatchVO.Tick.OfferQty1;
                                obpricestruct.ratio = 0;
                                // New option entries start with buysell 1, unlike futures and cash
                                // entries, which use 0.
                                obpricestruct.buysell = 1;
                                obpricestruct.OI = objMarketWatchVO.Tick.OpenInterest;
                                obpricestruct.PriceChange = objMarketWatchVO.Tick.PriceChange;
                                obpricestruct.TurnOver = (double)objMarketWatchVO.Tick.TurnOver;
                                obpricestruct.LastTradedTime = objMarketWatchVO.Tick.LTTime;
                                obpricestruct.prevltp = objMarketWatchVO.Tick.PrevDayClose;
                                obpricestruct.prevoi = objMarketWatchVO.Tick.PrevOI;

                                obpricestruct.prevIV = comobj.kTokenvGreeks.ContainsKey(obpricestruct.token) ? comobj.kTokenvGreeks[obpricestruct.token].volatility : 0;
                                // The type is "Call" only if the token is in the call pair map.
                                // Any other token, including one in neither map, becomes "Put".
                                if (comobj.kcalltokenVcallputpair.ContainsKey(obpricestruct.token))
                                {
                                    obpricestruct.optiontype = "Call";
                                }
                                else
                                {
                                    obpricestruct.optiontype = "Put";
                                }
                                // For example, with lstrike [17000, 17100, 17200] a tick at strike
                                // 17200 marks the entry as the last strike. This flag is set only
                                // when the entry is first created.
                                if (lstrike != null)
                                {
                                    if (lstrike.Count != 0)
                                    {
                                        if (lstrike[lstrike.Count - 1] == objMarketWatchVO.Tick.StrikePrice)
                                        {
                                            obpricestruct.isLastStrike = true;
                                        }
                                    }
                                }
                                if (!comobj.KtokenVPricestruct.ContainsKey(obpricestruct.token))
                                {
                                    comobj.KtokenVPricestruct.Add(obpricestruct.token, obpricestruct);
                                }
                            }
                        }
                        catch (Exception obj)
                        {
                            // A failure while storing prices is logged, and the method still goes
                            // on to greeks and strategies for this tick.
                            TTLogger.GetInstance().Log("AOC-607", obj);
                        }
                        var objgv = new FoGreeksCal();
                        CCOmmon.greeks greek = new CCOmmon.greeks();



                        // Greeks are computed only for tokens in the call or put pair maps.
                        // GetGreeks gets the tick together with comobj's shared state.
                        if (comobj.kcalltokenVcallputpair.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.Token)) || comobj.kputtokenVcallputpair.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.Token)))
                        {
                            greek = objgv.GetGreeks(objMarketWatchVO, this.comobj);
                            // The add-or-replace happens under a lock on the greeks dictionary
                            // itself. Any other code that locks the same object is held off while
                            // the entry changes.
                            lock (comobj.kTokenvGreeks)
                            {
                                if (comobj.kTokenvGreeks.ContainsKey(stringot))
                                {
                                    comobj.kTokenvGreeks[stringot] = greek;
                                }
                                else
                                {
                                    comobj.kTokenvGreeks.Add(stringot, greek);
                                }
                            }

                        }
                        // CustomStgyCalculation takes only the tick, not the strategy key. With
                        // two active custom strategies it runs twice for the same tick, and with
                        // none it does not run.
                        foreach (var pair in comobj.KcustomstgyidVCustomstgyholder)
                        {
                            if (comobj.KcustomstgyidVCustomstgyholder.ContainsKey(pair.Key))
                            {
                                if (comobj.KcustomstgyidVCustomstgyholder[pair.Key].isactive)
                                {
                                    comobj.CustomStgyCalculation(objMarketWatchVO.Tick);
                                }
                            }
                        }
                    }
                    #endregion
                }

                
                // Queuing sits outside all three branches and outside the bbequity check. Any tick
                // whose token is in the call or put pair maps can be queued, whatever its
                // exchange.
                if (comobj.kcalltokenVcallputpair.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.Token)) || comobj.kputtokenVcallputpair.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.Token)))
                {
                        // The strike is scaled by 100 to an int key. For example, 245.5 becomes
                        // 24550, so strikes with one or two decimals stay distinct.
                        if (dicStrikeVQueueIn.ContainsKey(Convert.ToInt32(objMarketWatchVO.Tick.StrikePrice * 100)))
                        {
                            // A flag of 1 means the strike is already waiting, so this tick is not
                            // queued. The queued object stays the first waiting tick, while the
                            // price dictionaries above already hold the latest values.
                            if (dicStrikeVQueueIn[Convert.ToInt32(objMarketWatchVO.Tick.StrikePrice * 100)] == 0)
                            {
                                lock (dicStrikeVQueueIn)
                                {
                                    // The flag is set to 1 before the enqueue, so another tick for
                                    // the same strike that checks the flag afterwards is not
                                    // queued a second time.
                                    dicStrikeVQueueIn[Convert.ToInt32(objMarketWatchVO.Tick.StrikePrice * 100)] = 1;
                                }
                                this.Qtoken.Enqueue(objMarketWatchVO);
                            }
                        }
                        else
                        {
                            // First tick ever seen for this strike. It creates the flag as 1 and
                            // queues the tick.
                            dicStrikeVQueueIn[Convert.ToInt32(objMarketWatchVO.Tick.StrikePrice * 100)] = 1;
                            this.Qtoken.Enqueue(objMarketWatchVO);
                        }
                }
            }
            catch(IndexOutOfRangeException e)
            {
                TTLogger.GetInstance().Log("AOC-607", e);
            }
            catch (Exception oError)
            {
                TTLogger.GetInstance().Log("AOC-607", oError);
            }

            
           
        }

        
    }
}
