using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public class IgniteCallPerformsVM : Notifier, IIgniteCallPerformsVM
    {
        public Constants.eAccessModule ModuleID;
        private ObservableCollection<IgPerCallSmmry> _perfSummary = new ObservableCollection<IgPerCallSmmry>();
        private CQueue<Tick> queueTicks = new CQueue<Tick>("CQueue[IgniteCallPerformsVM.Location2-New]");
        private Thread threadProcessTicks;
        private ICollectionView _igniteCallPerfsView;
        private ObservableCollection<IgniteCallPerformanceVM> _igniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>();
        private RelayCommand _show, _placeOrder, _saveReport;
        public delegate void OnInvokeGraphHandler(string exchangeName, string scripCode);
        private IgniteCallPerformanceVM _selectedIgniteCallPers;
        private CultureInfo _cultureInfo;
        private bool _isShow;
        private bool _isInitByVisibility;
        private bool _isCallLogVis;
        private DateTime _currentDate, _todaysDate, _fromDate, _toDate;
        private IgniteAssetType _selectedAsset;
        private IgniteCallTradeType _selectedTradeType;
        private string _filterstring;
        private List<IgniteAssetType> _igniteAssets;
        private List<IgniteCallTradeType> _igniteTrades;
        private OrderInfo _objIgOrder = null;
        private Tick _objLiveTickData;
        #region Constructor
        public IgniteCallPerformsVM(Constants.eAccessModule module)
        {
            try
            {
                // This view is taken from the collection created here. When IgniteCallPers is
                // later replaced, the Refresh in SelectedAsset still acts on this original
                // instance.
                _igniteCallPerfsView = CollectionViewSource.GetDefaultView(_igniteCallPers);
                IgniteAsset = new List<IgniteAssetType>();
                IgniteTrade = new List<IgniteCallTradeType>();
                ShowCommand = new RelayCommand(ShowData);
                SaveReport = new RelayCommand(IgniteSaveReport, SaveChecker);
                IgniteTrade.AddRange(IgniteManager.Instance.GetTradeTypes());
                // The "All" entries are inserted at position 0 with ID 0 after the real types are
                // loaded. The filters treat ID 0 as "match everything", and lines 63–64 select
                // them by default.
                IgniteTrade.Insert(0, new IgniteCallTradeType { TradeTypeID = 0, TradeType = "All" });
                IgniteAsset.AddRange(IgniteManager.Instance.GetAssetTypes(module));
                IgniteAsset.Insert(0, new IgniteAssetType { AssetTypeID = 0, AssetType = "All" });
                SelectedAsset = IgniteAsset[0];
                SelectedTradeType = IgniteTrade[0];
                // Convert.ToDateTime parses this text with the current culture.
                this.FromDate = Convert.ToDateTime("01-Jan-2000");
                this.ToDate = Constants.ExchangeTime;
                _perfSummary = IgniteManager.Instance.PerfSummaryList;
                // A culture built from the name is writable, so its short date pattern can be
                // changed without touching CultureInfo.CurrentCulture.
                _cultureInfo = new CultureInfo(CultureInfo.CurrentCulture.Name);
                _cultureInfo.DateTimeFormat.ShortDatePattern = "dd-MMM-yyyy";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region Public Properties
        public ObservableCollection<IgPerCallSmmry> PerfSummary
        {
            get
            {
                // Each read round-trips the summary list through DataContractSerializer and
                // replaces the field with the copy. After the first read, the field no longer
                // holds the instances from IgniteManager.Instance.PerfSummaryList, and later
                // writes in EqtyIntradaySeg go to the copy.
                using (var stream = new MemoryStream())
                {
                    var serializer = new DataContractSerializer(typeof(ObservableCollection<IgPerCallSmmry>));
                    serializer.WriteObject(stream, _perfSummary);
                    stream.Seek(0, SeekOrigin.Begin);
                    _perfSummary = (ObservableCollection<IgPerCallSmmry>)serializer.ReadObject(stream);
                }
                return _perfSummary;
            }
            set { NotifyPropertyChanged("PerfSummary", ref _perfSummary, value); }
        }

        public bool IsShow
        {
            get { return _isShow; }
            set
            {
                NotifyPropertyChanged("IsShow", ref _isShow, value);
            }
        }

        public bool IsInitByVis
        {
            get { return _isInitByVisibility; }
            set
            {
                NotifyPropertyChanged("IsInitByVis", ref _isInitByVisibility, value);
            }
        }

        public bool IsCallLogVis
        {
            get { return _isCallLogVis; }
            set
            {
                NotifyPropertyChanged("IsCallLogVis", ref _isCallLogVis, value);
            }
        }

        public ObservableCollection<IgniteCallPerformanceVM> IgniteCallPers
        {
            get { return _igniteCallPers; }
            set
            {
                _igniteCallPers = value;
                OnPropertyChanged("IgniteCallPers");
            }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public IgniteAssetType SelectedAsset
        {
            get { return _selectedAsset; }
            set
            {
                _selectedAsset = value;
                NotifyPropertyChanged("SelectedAsset", ref _selectedAsset, value);
                // Refreshing reapplies any filter on the view, since the asset changed.
                if (_igniteCallPerfsView != null)
                    _igniteCallPerfsView.Refresh();
            }
        }

        public IgniteCallTradeType SelectedTradeType
        {
            get { return _selectedTradeType; }
            set
            {
                _selectedTradeType = value;
                NotifyPropertyChanged("SelectedTradeType", ref _selectedTradeType, value);
            }
        }

        public string Filterstring
        {
            get { return _filterstring; }
            set
            {
                _filterstring = value;
                OnPropertyChanged("Filterstring");
            }
        }

        public CultureInfo SetCultureInfo
        {
            get { return _cultureInfo; }
        }

        public List<IgniteAssetType> IgniteAsset
        {
            get { return _igniteAssets; }
            set { _igniteAssets = value; }
        }

        public List<IgniteCallTradeType> IgniteTrade
        {
            get { return _igniteTrades; }
            set
            {
                _igniteTrades = value;
            }


        }

        #endregion

        #region TickData

        public void EnqueueTick(Tick mwvo)
        {
            try
            {
                if (_igniteCallPers != null)
                {
                    // Ticks are queued only while threadProcessTicks is set. Otherwise they are
                    // dropped.
                    if (threadProcessTicks != null)
                        queueTicks.Enqueue(mwvo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        public void ProcessData(Tick currentTick)
        {
            try
            {
                if (currentTick == null)
                    return;
                if (_igniteCallPers == null)
                    return;
                // Invoke is synchronous, so the caller waits until the UI thread has applied the
                // prices. The LTP and LTQ setters run on the UI thread because the collection is
                // bound to the view.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                {
                    // A tick matches a call when the call's token text equals the tick token and
                    // the upper-cased exchange equals the tick's segment. Several calls can share
                    // one scrip, so all of them are updated.
                    IList<IgniteCallPerformanceVM> items = _igniteCallPers.Where(ins => ins.Token.ToString() == currentTick.Token && ins.exchange.ToUpper() == currentTick.ExchangeSegment).ToList();
                    if (items == null || items.Count == 0)
                        return;
                    foreach (IgniteCallPerformanceVM item in items)
                    {
                        try
                        {
                            item.LTP = currentTick.LastTradedPrice;
                            item.LTQ = currentTick.LastTradedQunatity;
                        }
                        catch (Exception tex)
                        {
                            GeneralEvents.Reference.OnApplicationError(this, tex.ToString());
                        }
                    }
                });

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
        }

        #endregion

        #region Show Call Data
        private bool IsCustomFilter(object item)
        {
            bool isValid = false;
            IgniteCallPerformanceVM igCallPerf = item as IgniteCallPerformanceVM;
            if (igCallPerf == null)
                return true;

            try
            {
                // An ID of 0 is the "All" entry inserted in the constructor and matches every
                // call. A null selection hides every call, and items that are not calls always
                // pass.
                isValid = (this.SelectedTradeType != null && (this.SelectedTradeType.TradeTypeID == igCallPerf.tradeType || this.SelectedTradeType.TradeTypeID == 0))
                    && (this.SelectedAsset != null && (this.SelectedAsset.AssetTypeID == igCallPerf.assetType || this.SelectedAsset.AssetTypeID == 0));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
            return isValid;
        }

        private bool IsMatchingCall(IgniteCallPerformanceVM call)
        {
            // This applies the same rule as IsCustomFilter with no null checks. Both selections
            // must be set before EqtyIntradaySeg runs.
            if (call.assetType == _selectedAsset.AssetTypeID || _selectedAsset.AssetTypeID == 0)
                return call.tradeType == _selectedTradeType.TradeTypeID || _selectedTradeType.TradeTypeID == 0;
            return false;
        }

        /// <summary>
        /// A return of true means the range is invalid; the user has already been told and the
        /// caller must stop. An exception also counts as invalid.
        /// </summary>
        private bool CheckForDate()
        {
            try
            {
                if (this.FromDate.Date > this.ToDate.Date)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("From date should be less than To date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
                if (this.FromDate.Date > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select from date smaller than current trading date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
                if (this.ToDate.Date > Constants.ExchangeTime)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please select to date smaller than current trading date.", "IgniteEngineer Eye", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, "Error: " + ex);
                return true;
            }
            return false;
        }

        private void ShowData(object obj)
        {
            try
            {
                if (this.CheckForDate())
                    return;
                this.IgniteCallPers.Clear();
                this.SetPerfSummary();
                string extData = string.Empty;
                if (OnIgniteCallPerformance != null)
                {
                    // Dates go out as yyyyMMdd with the module number. The request is sent only
                    // when a handler is attached; without one, the list is just cleared and the
                    // summary reset.
                    extData = "Token=" + Utility.AccessToken + "&FromDate=" + this.FromDate.ToString("yyyyMMdd") + "&ToDate=" + this.ToDate.ToString("yyyyMMdd") + "&ModuleId=" + ((int)ModuleID).ToString();
                    // Only the intraday equity module uses the EQ transaction code. Every other
                    // module uses the OTHER code.
                    if (ModuleID == Constants.eAccessModule.IGNITE_CL_EQTY_INTRADAY)
                        OnIgniteCallPerformance(extData, Constants.TradeRequestTranCode.PositionMISEQAPI);
                    else
                        OnIgniteCallPerformance(extData, Constants.TradeRequestTranCode.PositionMISOTHERAPI);
                    this.IsShow = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        #endregion

        #region Place Order
        public void PlaceOrderMethod(object obj)
        {
            try
            {
                if (OnIgniteOrderPlace != null)
                {
                    OnIgniteOrderPlace(PreparedObj());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        public event IgniteOrderPlaceAgrsNew OnIgniteOrderPlaceNew;
        public void PlaceOrderMethod(bool isShortCut, Constants.IgOrderType orderType = Constants.IgOrderType.None, bool isSam = false)
        {
            try
            {
                // The results of any earlier attempt are cleared first, so a failed preparation
                // leaves no stale order to send.
                _objIgOrder = null;
                _objLiveTickData = null;

                if (Constants.IsNewOrderControl)
                {
                    // Orders are only allowed on calls with status 1 or 2. Anything else,
                    // including having no selection, shows the control error box.
                    if (OnIgniteOrderPlaceNew != null && SelectedIgniteCallPerf != null &&
                        (SelectedIgniteCallPerf.callStatus == 1 ||
                        SelectedIgniteCallPerf.callStatus == 2))
                    {
                        // _objLiveTickData was just set to null, so CreateIgOrder always receives
                        // a null tick here.
                        Tuple<IOrder, Tick> orderTickTuple = IgniteOrderLogic.CreateIgOrder(IgniteManager.Instance.GetAssetType(SelectedIgniteCallPerf.exchangeCode), _objLiveTickData, orderType, isShortCut, isSam);
                        if (orderTickTuple != null && orderTickTuple.Item1 != null)
                            OnIgniteOrderPlaceNew(orderTickTuple.Item1, orderTickTuple.Item2);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Trade order control error!!!\n[Please report this to TradeTigerSupport!]", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    }
                }
                else
                {
                    if (OnIgniteOrderPlace != null)
                    {
                        if (SelectedIgniteCallPerf != null &&
                            (SelectedIgniteCallPerf.callStatus == 1 ||
                            SelectedIgniteCallPerf.callStatus == 2))
                        {
                            // The enum is boxed, so PreparedObj always receives a non-null type
                            // here and takes the CheckOrder path for trade types 1–4.
                            if (PreparedObj((object)orderType))
                            {
                                OnIgniteOrderPlace(_objIgOrder);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        private void IgniteSaveReport(object obj)
        {
            try
            {
                if (OnIgniteSaveReport != null)
                {
                    OnIgniteSaveReport(obj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Saving is enabled only while at least one call is loaded.
        /// </summary>
        private bool SaveChecker(object obj)
        {
            return _igniteCallPers.Count > 0;
        }

        /// <summary>
        /// This fills _objIgOrder from the selected call and returns false when the order must not
        /// be sent. A false result comes from an existing order, a rejected type, or the user
        /// declining a cancel.
        /// </summary>
        private bool PreparedObj(object ordType)
        {
            _objIgOrder = new OrderInfo();
            #region try block
            try
            {
                _objIgOrder.Exchange = SelectedIgniteCallPerf.exchange;
                _objIgOrder.ScripCode = SelectedIgniteCallPerf.Token.ToString();
                _objIgOrder.InstrType = SelectedIgniteCallPerf.instrument;
                _objIgOrder.OrderState = LastTraded.GetOrderState(_objIgOrder.OrderType);
                _objIgOrder.SharedInfoType = Constants.OrderType.Limit;
                // This blocks a second order on a call when LastTraded reports one is already
                // placed for this type and state.
                if (LastTraded.IsOrderPlaced(_objIgOrder.OrderType.ToUpper(), _objIgOrder.OrderState))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("You cannot place another order in \nthe same call which is placed already !!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return false;
                }
                _objIgOrder.BuySell = LastTraded.GetOrderTradeType(SelectedIgniteCallPerf.buySell);
                _objIgOrder.Quantity = 1;
                _objIgOrder.SubBroker = Constants.LoginID;
                _objIgOrder.Token = SelectedIgniteCallPerf.instrument;
                _objIgOrder.ExchangeName = SelectedIgniteCallPerf.exchange;
                _objIgOrder.FolioNo = "MISCALLS";
                // Only the part before the first hyphen is kept, so "NSE-FO" becomes "NSE".
                // RemoveEmptyEntries makes "-FO" yield "FO".
                _objIgOrder.ExchangeSegment = SelectedIgniteCallPerf.segment.Contains('-') ? SelectedIgniteCallPerf.segment.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0] : SelectedIgniteCallPerf.segment;
                // ScripToken carries the call's entry price as text, not a token.
                _objIgOrder.ScripToken = SelectedIgniteCallPerf.Entryprice.ToString();
                Constants.IgOrderType resultOrderType = Constants.IgOrderType.None;
                if (ordType != null)
                {
                    // This parses the enum back from its name. A value that is not a defined name
                    // throws, and the catch logs it.
                    resultOrderType = (Constants.IgOrderType)Enum.Parse(typeof(Constants.IgOrderType), ordType.ToString());
                }

                byte tradeType = SelectedIgniteCallPerf.tradeType;
                // Trade types 1 to 4 decide place-or-modify from the current order status. Other
                // types place a new order when no type is given.
                if (tradeType >= 1 && tradeType <= 4)
                {
                    if (ordType == null)
                    {
                        string orderType = _objIgOrder.OrderType;
                        // An Open or Partial order is modified instead of placing a duplicate.
                        if (orderType != null && (orderType == Constants.eGeneralOrderStatus.Open.ToString() || orderType == Constants.eGeneralOrderStatus.Partial.ToString()))
                            _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Modify;
                        else
                            _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;

                        // On modify, the side is switched to the closing side: Buy becomes Cover
                        // and Short becomes Sell. The target is sent as the price along with the
                        // call's stop loss.
                        if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                        {
                            _objIgOrder.Trigger = SelectedIgniteCallPerf.ScripStop;

                            switch (_objIgOrder.BuySell)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                                    break;
                            }
                        }
                        return true;
                    }

                    return CheckOrder(resultOrderType);
                }

                if (ordType == null)
                    _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;
                else
                    return CheckOrder(resultOrderType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// This checks the requested order type against the order's side and status, and sets the
        /// status and transaction type to send. It returns false when the type is not allowed now
        /// or the user declines a cancel.
        /// </summary>
        private bool CheckOrder(Constants.IgOrderType objIgOrderRes)
        {
            string result = string.Empty;
            switch (objIgOrderRes)
            {
                case Constants.IgOrderType.CRBO:
                case Constants.IgOrderType.SBO:
                case Constants.IgOrderType.EGSO:
                case Constants.IgOrderType.EGBO:
                case Constants.IgOrderType.CLBO:
                case Constants.IgOrderType.CLSO:
                    result = _objIgOrder.OrderType;
                    // CRBO, SBO, CLBO and CLSO need an Open or Partial order and are silently
                    // refused otherwise. EGBO and EGSO go on without that check.
                    if (result == null || (result != Constants.eGeneralOrderStatus.Open.ToString() && result != Constants.eGeneralOrderStatus.Partial.ToString()))
                    {
                        if ((objIgOrderRes == Constants.IgOrderType.CRBO || (objIgOrderRes == Constants.IgOrderType.SBO)
                        || (objIgOrderRes == Constants.IgOrderType.CLSO) || (objIgOrderRes == Constants.IgOrderType.CLBO)))
                        {
                            return false;
                        }
                    }
                    // Each of these pairs asks for the side opposite to the order's, so the user
                    // must confirm a cancel and the side gets flipped. Matching pairs instead get
                    // target and stop loss prices below.
                    if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CRBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.EGBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.EGSO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.CLSO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CLBO)
                    {
                        if (!CancelOrderAlert())
                            return false;
                    }
                    else if (objIgOrderRes == Constants.IgOrderType.CRBO || objIgOrderRes == Constants.IgOrderType.SBO || objIgOrderRes == Constants.IgOrderType.CLBO || objIgOrderRes == Constants.IgOrderType.CLSO)
                    {
                        switch (_objIgOrder.BuySell)
                        {
                            case Constants.OrderTradeType.Buy:
                                _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                break;
                            case Constants.OrderTradeType.Short:
                                _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                break;
                        }
                    }
                    // Both groups send a Square transaction. CRBO and SBO are sent as Pending,
                    // while CLBO and CLSO are sent as ClosingPending. EGBO and EGSO keep the
                    // status set earlier.
                    if (objIgOrderRes == Constants.IgOrderType.CRBO || objIgOrderRes == Constants.IgOrderType.SBO)
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Pending;
                        _objIgOrder.TransType = Constants.OrderTradeType.Square;
                    }
                    else if (objIgOrderRes == Constants.IgOrderType.CLBO || objIgOrderRes == Constants.IgOrderType.CLSO)
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.ClosingPending;
                        _objIgOrder.TransType = Constants.OrderTradeType.Square;
                    }
                    break;
                case Constants.IgOrderType.SLBO:
                case Constants.IgOrderType.SLSO:
                    result = _objIgOrder.OrderType;
                    // Stop-loss changes only apply to an Open or Partial order and are always sent
                    // as Modify.
                    if (result == null || (result != Constants.eGeneralOrderStatus.Open.ToString() && result != Constants.eGeneralOrderStatus.Partial.ToString()))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show("Order Should be in Pending status to modify!!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return false;
                    }
                    else
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Modify;
                        _objIgOrder.Trigger = SelectedIgniteCallPerf.ScripStop;
                        if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SLSO ||
                        (_objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.SLBO))
                        {
                            if (!CancelOrderAlert())
                                return false;
                        }
                        else
                        {
                            switch (_objIgOrder.BuySell)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case Constants.IgOrderType.LB:
                case Constants.IgOrderType.LS:
                    _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;
                    // Only the cross pairs, Buy with LS and Short with LB, need the cancel
                    // confirmation. Same-side limit orders are placed directly.
                    if ((_objIgOrder.BuySell != Constants.OrderTradeType.Buy || objIgOrderRes != Constants.IgOrderType.LS) &&
                    (_objIgOrder.BuySell != Constants.OrderTradeType.Short || objIgOrderRes != Constants.IgOrderType.LB))
                        break;

                    if (!CancelOrderAlert())
                    {
                        return false;
                    }
                    break;
                case Constants.IgOrderType.None:
                    break;
                // Unknown types are logged but still return true, so the order goes ahead.
                default:
                    GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), objIgOrderRes.ToString());
                    break;
            }
            return true;
        }

        /// <summary>
        /// This asks the user to confirm cancelling and, on OK, flips the side. On Modify, Buy
        /// becomes Sell and Short becomes Cover; otherwise Buy becomes Short and Short becomes Buy.
        /// Any other side shows no dialog and returns false.
        /// </summary>
        private bool CancelOrderAlert()
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Long..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else if (_objIgOrder.BuySell == Constants.OrderTradeType.Short)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Short..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                if (dialogResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    switch (_objIgOrder.BuySell)
                    {
                        case Constants.OrderTradeType.Buy:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                            }
                            else
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Short;
                            }

                            break;
                        case Constants.OrderTradeType.Short:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                            }
                            else
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Buy;
                            }

                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This builds a market-price order for quantity 1 under the MISCALLS folio, with no scrip
        /// set. The caller's handler must fill in the instrument.
        /// </summary>
        private OrderInfo PreparedObj()
        {
            OrderInfo objClientOrder = new OrderInfo();
            try
            {
                objClientOrder.SharedInfoType = Constants.OrderType.Limit;
                objClientOrder.PriceType = Constants.OrderPriceType.Market;
                objClientOrder.Quantity = 1;
                objClientOrder.SubBroker = Constants.LoginID;
                objClientOrder.FolioNo = "MISCALLS";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
            return objClientOrder;
        }
        #endregion

        #region Calculate Summary
        public void EqtyIntradaySeg()
        {
            try
            {
                List<IgniteCallPerformanceVM> callss = _igniteCallPers.Where(this.IsMatchingCall).ToList();

                var obj = (from clCallPerformanceVM in callss
                           group clCallPerformanceVM by clCallPerformanceVM.callStatus
                               into g
                               select new
                               {
                                   callStatus = g.Key,
                                   TradeCount = g.Count(),
                                   AvgAdherence = Math.Round(g.Average(p => p.ScripFormat * 100), 2),
                                   AvgHandled = Math.Round(g.Average(p => p.CostToCost), 2),
                               });
                int callsTotal = 0;
                // Row 19 holds the count of all matching calls. If no row carries index 19,
                // IndexOf returns -1 and the indexer throws, which the catch below logs, so
                // nothing after this line runs.
                IgPerCallSmmry callsTot = _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.index == 19))];
                decimal stratesy = 0;
                int nopCount = 0;
                int fopCount = 0;

                callsTot.TradeCount = callss.Count.ToString();
                foreach (var item in obj)
                {
                    var cSummary = _perfSummary.Where(ins => ins.index == item.callStatus).FirstOrDefault();
                    if (cSummary != null)
                    {
                        cSummary.TradeCount = item.TradeCount.ToString();
                        // Statuses 1 and 5 are left out of the total used for the percentage row.
                        // Every other status present in a summary row is added.
                        if (item.callStatus != 1 && item.callStatus != 5)
                            callsTotal = callsTotal + item.TradeCount;

                        // Only status 3 supplies the average CostToCost written to row 18. If no
                        // status-3 calls match, that row shows 0.
                        if (item.callStatus == 3)
                        {
                            nopCount = item.TradeCount;
                            stratesy = item.AvgHandled;
                        }
                        else if (item.callStatus == 4)
                        {
                            fopCount = item.TradeCount;
                        }
                    }
                }

                // This writes by list position 1, not by the index field, so it depends on the
                // order of PerfSummaryList.
                _perfSummary[1].TradeCount = callsTotal.ToString();
                // This is the share of matching calls counted in callsTotal. For example, 6 of 8
                // calls gives 75.00. With no matching calls it shows "N/A" rather than dividing by
                // zero.
                _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.index == 21))].TradeCount = callss.Count != 0 ? Math.Round(Math.Abs((decimal)(callsTotal * 100) / (decimal)callss.Count), 2).ToString() : "N/A";
                _perfSummary[_perfSummary.IndexOf(_perfSummary.FirstOrDefault(ins => ins.index == 18))].TradeCount = stratesy.ToString();
                // Row 15 is written as "nop/fop", for example "3/2". It is written only when a row
                // with index 3 exists.
                if (_perfSummary.Where(ins => ins.index == 3).FirstOrDefault() != null)
                    _perfSummary.Where(ins => ins.index == 15).FirstOrDefault().TradeCount = nopCount.ToString() + "/" + fopCount.ToString();
                // The first two parts are written straight to the field. Only the last append goes
                // through the property, so the view gets a single change notification. An example
                // result is "TradeType:X   And  Exchange:Y ".
                _filterstring = SelectedTradeType.TradeType == "All" ? "" : "TradeType:" + SelectedTradeType.TradeType + " ";
                _filterstring += (SelectedTradeType.TradeType != "All" && SelectedAsset.AssetType != "All") ? "  And  " : "";
                this.Filterstring += SelectedAsset.AssetType == "All" ? "" : "Exchange:" + SelectedAsset.AssetType + " ";
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion

        #region SetPerfSummary
        /// <summary>
        /// This is Euclid's algorithm, for example (12, 8) gives 4. When the second value is 0 or
        /// negative, the first is returned unchanged.
        /// </summary>
        private static int FindGcdOfTwoNumbers(int firstMiss, int secondMiss)
        {
            while (secondMiss > 0)
            {
                int diffValue = firstMiss % secondMiss;
                if (diffValue == 0)
                {
                    return secondMiss;
                }
                firstMiss = secondMiss;
                secondMiss = diffValue;
            }
            return firstMiss;
        }

        /// <summary>
        /// Every row is reset to "N/A" so rows with no matching status do not keep old counts.
        /// </summary>
        private void SetPerfSummary()
        {
            try
            {
                foreach (IgPerCallSmmry igCallSummry in _perfSummary)
                {
                    igCallSummry.TradeCount = "N/A";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region SelectedCall
        public void ShowData()
        {
            this.IsShow = true;
        }

        #endregion
        #region LoadCalls
        public void LoadCalls()
        {
            try
            {
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(this.ShowCallPerformData));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        public void LoadXltCalls()
        {
            try
            {
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(this.ShowXltCallPerformData));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }

        /// <summary>
        /// The collection is rebuilt from the manager, its scrips are subscribed for live ticks,
        /// and then the summary is recomputed. The summary must come after the new list is in
        /// place.
        /// </summary>
        private void ShowCallPerformData()
        {
            _igniteCallPers.Clear();
            // The property setter replaces the collection and notifies, so bindings move to the
            // new instance.
            this.IgniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>(IgniteManager.Instance.IgniteCallPerformances);
            this.SetPerfSummary();
            if (_igniteCallPers != null && _igniteCallPers.Count > 0)
            {
                List<MarketWatchItem> watchItems = IgniteManager.Instance.GetMarketWatchItems(_igniteCallPers);
                IgniteManager.Instance.SubscribeScrips(watchItems, Constants.eAccessModule.IGNITE_CALL_PERFORMANCE, eIgnitetabs.IgniteCallPerformance, true);
            }
            this.EqtyIntradaySeg();
            this.IsShow = true;
            if (_currentDate == this.FromDate && _todaysDate == this.ToDate)
                this.IsShow = true;
            // InitiatedBy is trimmed, so a null value throws here. The column is shown only when
            // at least one call has a non-blank initiator.
            if (_igniteCallPers.Count > 0 && _igniteCallPers.FirstOrDefault(call => call.InitiatedBy.Trim() != "") != null)
            {
                this.IsInitByVis = true;
                return;
            }
            this.IsInitByVis = false;
        }

        /// <summary>
        /// This works like ShowCallPerformData, but it uses the XLT list and subscribes under the
        /// intraday equity module. The initiator column is always shown.
        /// </summary>
        private void ShowXltCallPerformData()
        {
            _igniteCallPers.Clear();
            this.IgniteCallPers = new ObservableCollection<IgniteCallPerformanceVM>(IgniteManager.Instance.XltCallPerformances);
            this.SetPerfSummary();
            if (_igniteCallPers != null && _igniteCallPers.Count > 0)
            {
                List<MarketWatchItem> watchItems = IgniteManager.Instance.GetMarketWatchItems(_igniteCallPers);
                IgniteManager.Instance.SubscribeScrips(watchItems, Constants.eAccessModule.IGNITE_CL_EQTY_INTRADAY, eIgnitetabs.XltCallPerformance, true);
            }
            this.EqtyIntradaySeg();
            this.IsShow = true;
            if (_currentDate == this.FromDate && _todaysDate == this.ToDate)
                this.IsShow = true;
            this.IsInitByVis = true;
        }
        #endregion
        #region SelectedIgniteCallPerf
        public IgniteCallPerformanceVM SelectedIgniteCallPerf
        {
            get { return _selectedIgniteCallPers; }
            set { NotifyPropertyChanged("SelectedIgniteCallPerf", ref _selectedIgniteCallPers, value); }
        }
        #endregion
        #region ShowChart
        private void ShowExchangeProductChart(string exchangeName, string scripCode)
        {
            try
            {
                // A null exchange name throws here and is logged by the catch. The chart opens
                // only with a non-empty scrip code and an attached handler.
                if (exchangeName.Length > 0)
                {
                    if (scripCode != null && scripCode.Length > 0 && OnInvokeGraph != null)
                    {
                        OnInvokeGraph(exchangeName, scripCode);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
        }
        public void ShowChart(object obj)
        {
            try
            {
                // This needs a selected call. With none, the access throws and the catch logs it.
                string strexch = this._selectedIgniteCallPers.exchange.ToUpper();
                string exchange = strexch;
                string strScripCode = this._selectedIgniteCallPers.Token.ToString();
                this.ShowExchangeProductChart(exchange, strScripCode);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(this, ex.ToString());
            }
        }
        #endregion
        #region EventHandler
        public event OnInvokeGraphHandler OnInvokeGraph;

        public event IgniteOrderPlaceAgrs OnIgniteOrderPlace;

        public event IgniteCallPerformAgrs OnIgniteCallPerformance;

        public event OnIgniteSaveReportAgrs OnIgniteSaveReport;
        #endregion

        #region Commands
        public RelayCommand ShowCommand
        {
            get
            {
                return this._show;
            }
            set
            {
                this._show = value;
            }
        }

        public RelayCommand PlaceOrder
        {
            get
            {
                return this._placeOrder;
            }
            set
            {
                this._placeOrder = value;
            }
        }

        public RelayCommand SaveReport
        {
            get
            {
                return this._saveReport;
            }
            set
            {
                this._saveReport = value;
            }
        }
        #endregion
    }
}
