using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Interaction logic for AlertWindow.xaml
    /// </summary>
    public partial class AlertWindow : Window
    {
        public delegate void CheckforGraphOpenHandler(string graphKey, string toolkey);
        public delegate void OnMarketPriceRequestHandler(object sender, string exchange, string scripCode);
        public delegate void OrderClickHandler(OrderInfo order, AlertOrderInfo aoi);
        public delegate void OrderClickHandlerNew(Tuple<IOrder, Tick> order, AlertOrderInfo aoi);
        public delegate void OrderReportClickHandler(string exchangeName);
        public delegate void ViewDetailHandler(Constants.ViewDetail type, string exchangeName, string scripCode, string interval);

        public event ViewDetailHandler OnViewClick;
        public event OrderClickHandler OnOrderClick;
        public event OrderClickHandlerNew OnOrderClickNew;
        public event OrderReportClickHandler OnOrderReportClick;
        public event CheckforGraphOpenHandler CheckforGraphOpen;
        public event OnMarketPriceRequestHandler OnMarketPriceRequest;
        OrderInfo orderData = new OrderInfo();
        IOrder orderNew = null;
        string _graphKey = null;
        string _exchange = null;
        string _scripCode = null;
        string _actionType = null;
        string _tradingSymbol = null;
        string _toolDescription = null;
        string _coll_Back = null;
        string _priceCondition = null;
        string _toolCondition = null;
        bool _chartEnability = false;
        string _orderSetting = null;
        AlertOrderInfo _aoi = null;
        public AlertWindow()
        {
            InitializeComponent();
            btnCancel.Focus();
        }
        public string UniqueId { get; set; }
        public string GraphKey
        {
            set { _graphKey = value; }
        }
        public string ScripCode
        {
            set { _scripCode = value; }
        }
        public string ToolKey
        {
            set { _coll_Back = value; }
        }
        public string PriceCondition
        {
            set { _priceCondition = value; }
        }
        public string ToolCondition
        {
            set { _toolCondition = value; }
        }
        public bool ChartEnability
        {
            set { _chartEnability = value; }
        }
        public string OrderSetting
        {
            set { _orderSetting = value; }
        }
        public string TriggeredDateTime { get; set; }

        public OrderInfo UpdateMarketPrice(Tick tick)
        {
            try
            {
                Dictionary<string, DerScripMaster> scripMaster = MarketData.NFScripmaster;
                MarketWatchItem item = null;
                Constants.FutureOptions futureOption = (Constants.FutureOptions)Enum.Parse(typeof(Constants.FutureOptions), this._orderSetting);
                if (futureOption == Constants.FutureOptions.PutOption || futureOption == Constants.FutureOptions.CallOption)
                {
                    float strikePrice = 0f;
                    float ltp = tick.LTP;
                    // Only strikes at or below the last traded price count here, and the
                    // instrument must match the enum name of the option setting. Max() throws on
                    // an empty sequence, so a symbol with no qualifying strike ends in the catch
                    // and the order goes back unchanged.
                    float lowerStrike = scripMaster.Values.Where(x => x.Instrument.ToUpper() == futureOption.ToString() && x.Name == this._tradingSymbol && x.StrikePrice <= ltp && x.ExpiryType == Constants.NEAR_EXPIRY).Select(x => x.StrikePrice).Max();
                    // Only strikes strictly above the last traded price count here, so a price
                    // exactly on a strike counts as the lower strike. Min() throws when there is
                    // no higher strike.
                    float upperStrike = scripMaster.Values.Where(x => x.Instrument.ToUpper() != Constants.INST_TYPE_OPTSTK && x.Name == this._tradingSymbol && x.StrikePrice > ltp && x.ExpiryType == Constants.NEAR_EXPIRY).Select(x => x.StrikePrice).Min();
                    // The midpoint offset between the two strikes. For strikes 100 and 110 this
                    // gives 5, so the split point is 105.
                    float halfRange = Convert.ToSingle(Convert.ToDouble(upperStrike) - Convert.ToDouble(lowerStrike)) * 50f / 100f;
                    // A price below the midpoint picks the lower strike and a price above it picks
                    // the upper strike. Example: 103 gives 100 and 107 gives 110.
                    if (ltp < lowerStrike + halfRange)
                    {
                        strikePrice = lowerStrike;
                    }
                    else if (ltp > lowerStrike + halfRange)
                    {
                        strikePrice = upperStrike;
                    }
                    else if (futureOption == Constants.FutureOptions.PutOption)
                    {
                        strikePrice = lowerStrike;
                    }
                    else
                    {
                        strikePrice = upperStrike;
                    }
                    switch (futureOption)
                    {
                        case Constants.FutureOptions.CallOption:
                            // Both instrument codes count as a call, and the strike must equal the
                            // chosen value exactly. When nothing matches, FirstOrDefault gives
                            // null and the order fields stay as they were.
                            item = scripMaster.Values.Where(x => (x.Instrument.ToUpper() == Constants.INST_TYPE_CE || x.Instrument.ToUpper() == Constants.INST_TYPE_CA) && x.StrikePrice == strikePrice && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                                .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                            break;
                        case Constants.FutureOptions.PutOption:
                            item = scripMaster.Values.Where(x => (x.Instrument.ToUpper() == Constants.INST_TYPE_PE || x.Instrument.ToUpper() == Constants.INST_TYPE_PA) && x.StrikePrice == strikePrice && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                                .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                            break;
                    }
                }
                else if (futureOption == Constants.FutureOptions.Future)
                {
                    item = scripMaster.Values.Where(x => x.Instrument.ToUpper() == Constants.INST_TYPE_OPTSTK && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                        .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                }
                // The order is only re-pointed when a contract was found. Otherwise it keeps its
                // earlier exchange and scrip.
                if (orderData != null && item != null)
                {
                    if (_aoi != null)
                    {
                        // The alert order info is kept in step with the order, so both name the
                        // same contract.
                        _aoi.Exchange = orderData.Exchange = item.Exchange;
                        _aoi.Segment = orderData.Segment = item.ScripCode;
                    }
                    else
                    {
                        orderData.Exchange = item.Exchange;
                        orderData.Segment = item.ScripCode;
                    }
                    // The trading symbol of the chosen contract is held in Symbol.
                    orderData.Symbol = item.Symbol;
                }
            }
            catch (Exception Exc)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Alert Window UpdateMarketPrice : " + Exc.Message + " StackTrace : " + Exc.StackTrace);
            }
            // The shared order is returned even after a logged failure, so callers always get a
            // non-null order, possibly one that was never updated.
            return orderData;
        }

        /// <summary>
        /// This mirrors UpdateMarketPrice but works with IOrder. When alert order info exists it
        /// only re-targets that info and leaves orderNew untouched.
        /// </summary>
        public IOrder UpdateMarketPriceNew(Tick tick)
        {
            try
            {
                Dictionary<string, DerScripMaster> scripMaster = MarketData.NFScripmaster;
                MarketWatchItem item = null;
                Constants.FutureOptions futureOption = (Constants.FutureOptions)Enum.Parse(typeof(Constants.FutureOptions), this._orderSetting);
                if (futureOption == Constants.FutureOptions.PutOption || futureOption == Constants.FutureOptions.CallOption)
                {
                    float strikePrice = 0f;
                    float ltp = tick.LTP;
                    // As in UpdateMarketPrice, Max() and Min() throw when a side has no strike,
                    // and the catch below then returns orderNew as it was.
                    float lowerStrike = scripMaster.Values.Where(x => x.Instrument.ToUpper() == futureOption.ToString() && x.Name == this._tradingSymbol && x.StrikePrice <= ltp && x.ExpiryType == Constants.NEAR_EXPIRY).Select(x => x.StrikePrice).Max();
                    float upperStrike = scripMaster.Values.Where(x => x.Instrument.ToUpper() != Constants.INST_TYPE_OPTSTK && x.Name == this._tradingSymbol && x.StrikePrice > ltp && x.ExpiryType == Constants.NEAR_EXPIRY).Select(x => x.StrikePrice).Min();
                    // Example: strikes 100 and 110 with a last traded price of 105 hit the tie
                    // branch, which gives 100 for a put and 110 for a call.
                    float halfRange = Convert.ToSingle(Convert.ToDouble(upperStrike) - Convert.ToDouble(lowerStrike)) * 50f / 100f;
                    if (ltp < lowerStrike + halfRange)
                    {
                        strikePrice = lowerStrike;
                    }
                    else if (ltp > lowerStrike + halfRange)
                    {
                        strikePrice = upperStrike;
                    }
                    else if (futureOption == Constants.FutureOptions.PutOption)
                    {
                        strikePrice = lowerStrike;
                    }
                    else
                    {
                        strikePrice = upperStrike;
                    }
                    switch (futureOption)
                    {
                        case Constants.FutureOptions.CallOption:
                            item = scripMaster.Values.Where(x => (x.Instrument.ToUpper() == Constants.INST_TYPE_CE || x.Instrument.ToUpper() == Constants.INST_TYPE_CA) && x.StrikePrice == strikePrice && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                                .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                            break;
                        case Constants.FutureOptions.PutOption:
                            item = scripMaster.Values.Where(x => (x.Instrument.ToUpper() == Constants.INST_TYPE_PE || x.Instrument.ToUpper() == Constants.INST_TYPE_PA) && x.StrikePrice == strikePrice && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                                .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                            break;
                    }
                }
                else if (futureOption == Constants.FutureOptions.Future)
                {
                    item = scripMaster.Values.Where(x => x.Instrument.ToUpper() == Constants.INST_TYPE_OPTSTK && x.Name == this._tradingSymbol && x.ExpiryType.ToUpper() == Constants.NEAR_EXPIRY)
                        .Select(x => new MarketWatchItem { ExchangeIndex = AppManager.GetIgniteExchangeName(Constants.EXCH_NSEFO), Exchange = Constants.EXCH_NSEFO, ScripCode = x.ScripCode, Symbol = x.TradingSymbol }).FirstOrDefault();
                }
                if (item != null)
                {
                    if (_aoi != null)
                    {
                        // The exchange is stored here as an exchange code, not as the name used by
                        // UpdateMarketPrice.
                        _aoi.Exchange = AppManager.GetExchangeCode(item.Exchange);
                        _aoi.Segment = item.ScripCode;
                    }
                    else
                    {
                        // A fresh market delivery order for the resolved contract replaces any
                        // earlier orderNew.
                        orderNew = AppManager.CreateOrder(AppManager.GetExchange(AppManager.GetExchangeCode(item.Exchange)), AdvOrderType.None, null, ProductType.Delivery);
                        orderNew.ScripName = item.Symbol;
                        orderNew.OrderType = OrderType.Market;
                    }
                }
            }
            catch (Exception Exc)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Alert Window UpdateMarketPrice : " + Exc.Message + " StackTrace : " + Exc.StackTrace);
            }
            // This can be null when no contract resolved and no order was built before.
            return orderNew;
        }

        private void btnViewChart_Click(object sender, RoutedEventArgs e)
        {
            if (CheckforGraphOpen != null)
            {
                // ToolKey is passed along so the handler can locate the drawing that raised the
                // alert.
                CheckforGraphOpen(_graphKey, _coll_Back);
            }
        }
        private void btnViewConfirmation_Click(object sender, RoutedEventArgs e)
        {
            if (OnViewClick != null)
            {
                OnViewClick(Constants.ViewDetail.OpenChart, _exchange, _scripCode, _actionType);
            }
        }
        private void RequestMarketPrice(string exchange, string scripCode)
        {
            if (OnMarketPriceRequest != null)
            {
                // The window's Tag goes out as the sender, so the subscriber can tell which alert
                // window is asking.
                OnMarketPriceRequest(this.Tag, exchange, scripCode);
            }
        }
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // A plain buy. Short selling is only requested from the Short Sell button.
            SetOrder(BuySellType.Purchase, false);
        }
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            SetOrder(BuySellType.Sell, false);
        }
        /// <summary>
        /// This OrderInfo-based path is not wired to any button shown here. The buttons use the
        /// BuySellType overload.
        /// </summary>
        private void SetOrder(Constants.OrderTradeType orderCarrierType)
        {
            try
            {
                OrderInfo data = AppManager.CreateOrder();
                if (_aoi != null)
                {
                    // IsBuy is set before the order is dispatched so that handlers see the chosen
                    // side.
                    _aoi.IsBuy = true;
                    if (orderCarrierType == Constants.OrderTradeType.Sell)
                    {
                        _aoi.IsBuy = false;
                    }
                }
                orderData.Exchange = AppManager.GetExchangeName(_exchange);
                orderData.Segment = _scripCode;
                orderData.Symbol = _tradingSymbol;
                orderData.OrderType = Constants.OrderType.Market;
                orderData.OrderTradeType = orderCarrierType;
                if (_orderSetting == ((int)OrderInformation.FuturesAtCMP).ToString() || _orderSetting == ((int)OrderInformation.OptionsAtCMP).ToString())
                {
                    RequestMarketPrice(_exchange, _scripCode);
                }
                else if (_orderSetting == ((int)OrderInformation.EquityAtCMP).ToString())
                {
                    if (_exchange != Constants.EXCH_NSECM)
                    {
                        AppManager.GetOverridedNCOrder(this, null);
                    }
                }
                if (_aoi != null)
                {
                    // A positive id means an order already exists in the order book, and that
                    // existing order is reused when its trade type matches.
                    if (Convert.ToInt32(_aoi.OrderId) > 0)
                    {
                        data = AppManager.OrderBook.GetOrder(Convert.ToInt32(_aoi.OrderId), null);
                        if (data != null && data.OrderTradeType == orderCarrierType)
                        {
                            data.Symbol = orderData.Symbol;
                            data.Segment = orderData.Segment;
                            data.Exchange = orderData.Exchange;
                            // This status test reads the exchange field, so the INIT reset depends
                            // on that string and not on an order status.
                            string _status = orderData.Exchange;
                            // A null value or any value other than pending-confirmation or failed
                            // resets the order to INIT, so it can be resubmitted.
                            if (_status == null || !_status.Equals(Constants.ORD_PENDING_CONFIRMATION) && !_status.Equals(Constants.ORD_FAILED))
                            {
                                data.OrderStatus = Constants.NewOrderStatus.INIT;
                            }
                            if (data != null && OnOrderClick != null)
                            {
                                OnOrderClick(data, null);
                            }
                            return;
                        }
                        if (OnOrderClick != null && data != null)
                        {
                            // The existing order's unique id is carried onto the new order data.
                            orderData.OrderID = data.OrderID;
                            OnOrderClick(orderData, _aoi);
                            return;
                        }
                        if (OnOrderClick == null)
                        {
                            return;
                        }
                        OnOrderClick(orderData, _aoi);
                        return;
                    }
                }

                if (OnOrderClick != null)
                {
                    OnOrderClick(orderData, _aoi);
                }
            }
            catch (Exception Exc)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert window SetOrder  :", Exc);
            }
        }

        /// <summary>
        /// When alert order info exists, this builds a bracket call from the alert's entry, target
        /// and stop values. Otherwise it sends a plain market order.
        /// </summary>
        private void SetOrder(BuySellType buySellType, bool isShortSell)
        {
            try
            {
                Tuple<IOrder, Tick> orderTicktuple = null;
                if (this._aoi != null)
                {
                    // IsBuy is set first because QuickOrderPlace and the handlers read the side
                    // from the alert order info.
                    this._aoi.IsBuy = true;
                    if (buySellType == BuySellType.Sell)
                    {
                        this._aoi.IsBuy = false;
                    }
                }

                // For CMP settings, a market price request goes out first. A subscriber may answer
                // through UpdateMarketPriceNew before the order is built.
                if (this._orderSetting == ((int)OrderInformation.FuturesAtCMP).ToString() || _orderSetting == ((int)OrderInformation.OptionsAtCMP).ToString())
                {
                    this.RequestMarketPrice(this._exchange, this._scripCode);
                }
                else if (this._orderSetting == ((int)OrderInformation.EquityAtCMP).ToString())
                {
                    if (this._exchange != Constants.EXCH_NSECM)
                    {
                        AppManager.GetOverridedNCOrderNew(this, null);
                    }
                }

                if (this._aoi != null)
                {
                    Tuple<IgniteCall, Tick> callObjTuple = QuickOrderCreateNew(this._aoi.InitiateTradingValue, this._aoi.TargetValue, this._aoi.StoplossValue, this._aoi.Exchange, this._aoi.Segment, buySellType);

                    // A null call means QuickOrderCreateNew failed and logged the failure, and
                    // then no order is placed.
                    if (callObjTuple.Item1 != null)
                    {
                        Constants.IgOrderType igOrderType = AppManager.GetApplicableIgName(AdvOrderType.RegularOrder, buySellType, ProductType.Delivery, true);

                        orderTicktuple = AppManager.QuickOrderPlace(callObjTuple.Item1, callObjTuple.Item2, igOrderType, false, isShortSell);

                        if (this.OnOrderClickNew != null)
                        {
                            // The handler fires only when placement produced an order.
                            if (orderTicktuple.Item1 != null)
                            {
                                this.OnOrderClickNew(Tuple.Create<IOrder, Tick>(orderTicktuple.Item1, orderTicktuple.Item2), this._aoi);
                            }
                        }
                    }
                }
                else
                {
                    // orderNew may already exist from Window_Loaded or UpdateMarketPriceNew, and
                    // in that case it is reused, with only the side and the short flag
                    // overwritten.
                    if (this.orderNew == null)
                    {
                        orderNew = AppManager.CreateOrder(AppManager.GetExchange(this._exchange), AdvOrderType.None, null, ProductType.Delivery);
                        orderNew.ScripName = _tradingSymbol;
                        orderNew.OrderType = OrderType.Market;
                    }
                    orderNew.BuySell = buySellType;
                    orderNew.IsSAM = isShortSell;
                    if (this.OnOrderClickNew != null)
                    {
                        this.OnOrderClickNew(Tuple.Create<IOrder, Tick>(orderNew, null), this._aoi);
                    }
                }
            }
            catch (Exception Exc)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert window SetOrder  :", Exc);
            }
        }

        private void btnShortSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SetOrder(BuySellType.Sell, true);
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert window btnShortSell_Click :", exp);
            }
        }

        /// <summary>
        /// This builds an intraday market order for the current setting and raises OnOrderClick
        /// right away. No caller appears in this class.
        /// </summary>
        private void SetDefaultOrder()
        {
            if (this._orderSetting == ((int)OrderInformation.FuturesAtCMP).ToString() ||
                this._orderSetting == ((int)OrderInformation.OptionsAtCMP).ToString())
            {
                this.orderData = AppManager.CreateOrder();
                this.orderData.OrderTradeType = Constants.OrderTradeType.Intraday;
                this.orderData.OrderType = Constants.OrderType.Market;
                this.RequestMarketPrice(this._exchange, this._scripCode);
            }
            else if (this._orderSetting == ((int)OrderInformation.EquityAtCMP).ToString())
            {
                // Non-NSECM equity orders take their exchange and scrip from the override call
                // rather than from the graph key.
                if (this._exchange == Constants.EXCH_NSECM)
                {
                    this.orderData = AppManager.CreateOrder();
                    this.orderData.Exchange = AppManager.GetExchangeName(_exchange);
                    this.orderData.Segment = _scripCode;
                    this.orderData.Symbol = _tradingSymbol;
                    this.orderData.OrderType = Constants.OrderType.Market;
                    this.orderData.OrderTradeType = Constants.OrderTradeType.Intraday;
                }
                else
                {
                    this.orderData = AppManager.CreateOrder();
                    this.orderData.OrderType = Constants.OrderType.Market;
                    this.orderData.OrderTradeType = Constants.OrderTradeType.Intraday;
                    AppManager.GetOverridedNCOrder(this, null);
                }
            }
            else
            {
                this.orderData = AppManager.CreateOrder();
                this.orderData.Exchange = AppManager.GetExchangeName(_exchange);
                this.orderData.Segment = _scripCode;
                this.orderData.Symbol = _tradingSymbol;
                this.orderData.OrderType = Constants.OrderType.Market;
                this.orderData.OrderTradeType = Constants.OrderTradeType.Intraday;
            }
            if (OnOrderClick != null)
            {
                OnOrderClick(orderData, _aoi);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert window btnCancel_Click :", exp);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // ToolKey is '$'-separated. Field 0 holds the tool type as an integer, 15 the
                // default caption, 16 the order description and 17 the linked target tool type.
                // Missing fields throw, and the catch then leaves the window partly set up.
                string[] toolDatakey = _coll_Back.Split(new char[] { '$' });
                btnCancel.Focus();
                alertWindow.Title = "Alert - " + Enum.Parse(typeof(Constants.ToolType), toolDatakey[0]).ToString();
                if (!_chartEnability)
                {
                    this.btnViewChart.IsEnabled = false;
                }
                else if (_chartEnability)
                {
                    this.btnViewChart.IsEnabled = true;
                }
                // The graph key is '_'-separated. Field 0 is the exchange and 1 the scrip code.
                // Fields 2, 3 and 7 feed the price lookup, and field 3 is also the action type.
                this._exchange = _graphKey.Split('_')[0];
                this._scripCode = _graphKey.Split('_')[1];
                this._tradingSymbol = AppManager.GetScripMaster(this._exchange, this._scripCode) != null ? ((ScripMaster)AppManager.GetScripMaster(this._exchange, this._scripCode)).ScripName : string.Empty;
                string _segment = string.Empty;
                if (this._exchange == Constants.EXCH_NSEFO || this._exchange == Constants.EXCH_MCXFO)
                {
                    // This cast assumes the FO scrip master entry is a DerScripMaster and is not
                    // null.
                    _segment = ((DerScripMaster)AppManager.GetScripMaster(this._exchange, this._scripCode)).Instrument.ToString();
                }
                // Short sell is hidden for cash segments and for OPTSTK instruments.
                if (this._exchange == Constants.EXCH_NSECM || this._exchange == Constants.EXCH_MCXCM || _segment == Constants.INST_TYPE_OPTSTK)
                {
                    btnShortSell.Visibility = Visibility.Collapsed;
                }
                else
                {
                    btnShortSell.Visibility = Visibility.Visible;
                }
                bool isAlertActivated = false;
                this._actionType = _graphKey.Split('_')[3];
                string prcValue = AppManager.ConfigUtility.GetLtpBasedOnExchange(_graphKey.Split('_')[2], _graphKey.Split('_')[3], _graphKey.Split('_')[7]);
                // The description is read from the '_'-split of ToolKey, not the '$'-split used
                // elsewhere.
                this._toolDescription = _coll_Back.Split('_')[1];
                string _toolType = string.Empty;
                // Order Report is hidden by default and shown further down only for the second and
                // third target tools.
                btnOrderReport.Visibility = Visibility.Collapsed;
                if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryStop).ToString() || toolDatakey[0] == ((int)Constants.ToolType.DeliveryTarget).ToString())
                {
                    btnShortSell.Visibility = Visibility.Collapsed;
                    string _tmp = string.Empty;
                    if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryStop).ToString())
                    {
                        _tmp = Constants.ToolType.DeliveryStop.ToString();
                    }
                    else if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryTarget).ToString())
                    {
                        _tmp = Constants.ToolType.DeliveryTarget.ToString();
                    }

                    if (toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume1).ToString())
                    {
                        _toolType = Constants.ToolType.TargetPriceandVolume1.ToString();
                    }
                    else if (toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume3).ToString())
                    {
                        _toolType = Constants.ToolType.TargetPriceandVolume3.ToString();
                    }
                    else if (toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume2).ToString())
                    {
                        _toolType = Constants.ToolType.TargetPriceandVolume2.ToString();
                    }
                    if (_toolType == Constants.ToolType.TargetPriceandVolume1.ToString())
                    {
                        alertMessage.ToolTip = AppManager.ResourceFactory.Target1Alert.ToString();
                    }
                    else if (_toolType == Constants.ToolType.TargetPriceandVolume2.ToString())
                    {
                        alertMessage.ToolTip = AppManager.ResourceFactory.Target2Alert.ToString();
                    }
                    else if (_toolType == Constants.ToolType.TargetPriceandVolume3.ToString())
                    {
                        alertMessage.ToolTip = AppManager.ResourceFactory.Target3Alert.ToString();
                    }
                    string strCaption = string.Empty;
                    // The last non-empty caption for this alert id wins, and without one the
                    // caption from the tool key is used.
                    foreach (var item in AlertList.SerializedAlerts)
                    {
                        if (item.AlertID == UniqueId)
                        {
                            if (!string.IsNullOrEmpty(item.Caption))
                            {
                                strCaption = item.Caption;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(strCaption))
                    {
                        alertMessage.Text = toolDatakey[15] + " - " + this._tradingSymbol.ToUpper() + " triggered at " + this.TriggeredDateTime + " (" + this._exchange + ")";
                    }
                    else
                    {
                        alertMessage.Text = strCaption + " - " + this._tradingSymbol.ToUpper() + " triggered at " + this.TriggeredDateTime + " (" + this._exchange + ")";
                    }

                    if (toolDatakey[17] == ((int)Constants.ToolType.Rectangle).ToString()
                        && (this._toolCondition == ((int)AlertConditionType.InsideRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.OutsideRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.EnteringRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.ExitingRange).ToString()))
                    {
                        // Rectangle range alerts only describe themselves. Buy and sell are
                        // hidden, and the later visibility block is skipped.
                        alertMessage.Text += _tmp + " : " + this._toolCondition + " range";
                        this.btnBuy.Visibility = Visibility.Collapsed;
                        this.btnSell.Visibility = Visibility.Collapsed;
                        isAlertActivated = true;
                    }
                    else if (toolDatakey[17] == ((int)Constants.ToolType.HorizontalLine).ToString() || toolDatakey[17] == ((int)Constants.ToolType.AlertArrow).ToString())
                    {
                        alertMessage.Text += _tmp + " - " + this._toolCondition + " alert";
                    }
                    else if ((this._toolCondition == ((int)AlertConditionType.Touches).ToString()
                        || this._toolCondition == ((int)AlertConditionType.IsGreaterThen).ToString())
                        && (toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume1).ToString()
                        || toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume3).ToString()
                        || toolDatakey[17] == ((int)Constants.ToolType.TargetPriceandVolume2).ToString()))
                    {
                        alertMessage.Text += _toolType + " of " + this._priceCondition + " for " + _tmp + ".";
                        alertMessage.Text = alertMessage.Text + " (" + this._toolCondition + ")";
                    }
                    else if (this._toolCondition == ((int)AlertConditionType.InsideRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.OutsideRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.EnteringRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.ExitingRange).ToString()
                        || this._toolCondition == ((int)AlertConditionType.Intersection).ToString())
                    {
                        alertMessage.Text += _toolType + " of " + this._priceCondition + " for " + _tmp + ".";
                        alertMessage.Text = alertMessage.Text + " (" + this._toolCondition + ")";
                    }

                    if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryStop).ToString())
                    {
                        if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryStop).ToString())
                        {
                            // Stop alerts reuse the target wording, so "Target" is rewritten as
                            // "Stop Loss".
                            if (alertMessage.Text.Contains("Target"))
                            {
                                alertMessage.Text = alertMessage.Text.Replace("Target", "Stop Loss");
                            }
                        }
                    }
                    alertWindow.Title = this._tradingSymbol.ToUpper() + " " + prcValue + " : " + _tmp + " " + this._priceCondition + " alert";
                }
                else
                {
                    alertMessage.Text = this._toolDescription.ToLower() + " alert on " + this._tradingSymbol.ToUpper() + " " + prcValue + " when " + this._priceCondition + " " + this._toolCondition;
                }

                // Stop alerts offer only Buy, to close a short, and target alerts offer only Sell,
                // to close a long.
                if (!isAlertActivated)
                {
                    if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryStop).ToString())
                    {
                        btnSell.Visibility = Visibility.Collapsed;
                        btnBuy.Visibility = Visibility.Visible;
                    }
                    else if (toolDatakey[0] == ((int)Constants.ToolType.DeliveryTarget).ToString())
                    {
                        btnSell.Visibility = Visibility.Visible;
                        btnBuy.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        btnSell.Visibility = Visibility.Visible;
                        btnBuy.Visibility = Visibility.Visible;
                    }
                }

                // Alerts for the second and third targets offer only the order report, with no new
                // trade.
                if (_toolType == Constants.ToolType.TargetPriceandVolume2.ToString() || _toolType == Constants.ToolType.TargetPriceandVolume3.ToString())
                {
                    this.btnOrderReport.Visibility = Visibility.Visible;
                    this.btnBuy.Visibility = Visibility.Collapsed;
                    this.btnSell.Visibility = Visibility.Collapsed;
                }
                string[] toolKeyParts = _coll_Back.Split(new char[] { '$' });
                if (toolKeyParts[0] == ((int)Constants.ToolType.DeliveryStop).ToString() || toolKeyParts[0] == ((int)Constants.ToolType.DeliveryTarget).ToString())
                {
                    // Every target line on the chart is collected. Missing targets stay 0, and a
                    // later duplicate of the same target type overwrites the earlier one.
                    List<ITool> toolList = AppManager.GetDrawingObjects(this._graphKey).ToList();
                    float target1Val = 0;
                    float target2Val = 0;
                    float target3Val = 0;
                    foreach (Target1New itm in toolList.OfType<Target1New>())
                    {
                        if (itm.ToolType == Constants.ToolType.TargetPriceandVolume1)
                        {
                            target1Val = itm.Val;
                        }
                        if (itm.ToolType == Constants.ToolType.TargetPriceandVolume3)
                        {
                            target3Val = itm.Val;
                        }
                        if (itm.ToolType == Constants.ToolType.TargetPriceandVolume2)
                        {
                            target2Val = itm.Val;
                        }
                    }
                    _aoi = new AlertOrderInfo();
                    _aoi.Target1Value = target1Val;
                    _aoi.Target2Value = target2Val;
                    _aoi.Target3Value = target3Val;
                    // An empty description falls back to intraday.
                    _aoi.OrderDescription = toolKeyParts[16].Trim() == string.Empty ? Constants.INTRADAY : toolKeyParts[16].Trim();
                    _aoi.Exchange = this._exchange;
                    _aoi.Segment = this._scripCode;
                }

                if (this._exchange == Constants.EXCH_NSEFO)
                {
                    // Only the first word of the symbol is kept. For NSEFO it also replaces
                    // _tradingSymbol, which the strike lookups then match by Name.
                    this._tradingSymbol = this._tradingSymbol.Split(new char[] { ' ' })[0];

                    if (_aoi == null)
                    {
                        orderNew = AppManager.CreateOrder(Exchange.NSEFO, AdvOrderType.None, null, ProductType.Delivery);
                        orderNew.ScripName = this._tradingSymbol;
                    }
                    else
                    {
                        // With alert order info present, an FO alert is moved to the underlying
                        // NSE scrip found by symbol. The exchange is set before the scrip lookup
                        // because that lookup uses it.
                        _aoi.Exchange = this._exchange = Constants.EXCH_NSE;
                        _aoi.Segment = this._scripCode = AppManager.GetScripCode(this._exchange, this._tradingSymbol);
                    }
                }
                else if (this._exchange == Constants.EXCH_MCXFO)
                {
                    string symbol = this._tradingSymbol.Split(new char[] { ' ' })[0];
                    if (_aoi == null)
                    {
                        orderNew = AppManager.CreateOrder(Exchange.MCXFO, AdvOrderType.None, null, ProductType.Delivery);
                        orderNew.ScripName = symbol;
                    }
                    else
                    {
                        // As for NSEFO, the MCX scrip is looked up by the first word of the symbol
                        // after the exchange is switched.
                        _aoi.Exchange = this._exchange = Constants.EXCH_MCX;
                        _aoi.Segment = this._scripCode = AppManager.GetScripCode(this._exchange, symbol);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert Window Window_Loaded : ", exp);
            }
        }
        private void btnOrderReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.OnOrderReportClick != null)
                {
                    this.OnOrderReportClick(this._exchange);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Alert Window Button OrderReport Click : ", exp);
            }
        }
        /// <summary>
        /// This builds a bracket call from entry, target and stop. TriggerDir is 2 for "not set", 1
        /// or 0 for the direction, and a stop overrides any target direction. Example: entry 100
        /// with stop 95 gives 1.
        /// </summary>
        private Tuple<IgniteCall, Tick> QuickOrderCreateNew(float index, float target, float stopLoss, string _exch, string _scrip, BuySellType transactionType)
        {
            try
            {
                IgniteCall callObj = AppManager.CreateIgniteCall();
                callObj.Symbol = AppManager.GetIgniteScripName(_exch, _scrip);
                // Convert.ToInt32 throws on a non-numeric scrip, and the catch then returns a null
                // call.
                callObj.ScripCode = Convert.ToInt32(_scrip);
                callObj.TriggerPrice = 0.0f;
                callObj.Exchange = AppManager.GetIgniteExchangeName(_exch);
                callObj.TriggerDir = 2;

                if (target > 0)
                {
                    if (index < target)
                    {
                        callObj.TriggerDir = 1;
                    }
                    else
                    {
                        callObj.TriggerDir = 0;
                    }
                    callObj.TargetOne = target;
                }
                if (stopLoss > 0)
                {
                    if (index > stopLoss)
                    {
                        callObj.TriggerDir = 1;
                    }
                    else
                    {
                        callObj.TriggerDir = 0;
                    }
                    callObj.StopLoss = stopLoss;
                }
                else
                {
                    callObj.StopLoss = 0f;
                }

                // A non-positive entry makes the limit price the trigger price, which is 0.
                if (index > 0)
                {
                    callObj.LimitPrice = index.ToString();
                }
                else
                {
                    callObj.LimitPrice = callObj.TriggerPrice.ToString();
                }
                // With neither target nor stop, the direction comes from the side: 0 for a buy and
                // 1 for a sell.
                if (callObj.TriggerDir == 2)
                {
                    if (transactionType == BuySellType.Purchase)
                    {
                        callObj.TriggerDir = 0;
                    }
                    else
                    {
                        callObj.TriggerDir = 1;
                    }
                }
                callObj.OrderId = 0;

                return Tuple.Create<IgniteCall, Tick>(callObj, null);
            }
            catch (Exception Exc)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Alert Window QuickOrderCreateNew() :" + Exc.Message);
                return Tuple.Create((IgniteCall)null, (Tick)null);
            }
        }

        /// <summary>
        /// This returns an empty tick of the exchange-specific type (the data model's tick of the segment's feed: the
        /// currency segment reads the derivative layout, the commodity segments the MCX one), or null for an exchange
        /// with no mapping.
        /// </summary>
        public static Tick GetTickObj(Exchange exchange)
        {
            switch (exchange)
            {
                case Exchange.MCXFO:
                    return new MXTick();
                case Exchange.BSECM:
                    return new BCTick();
                case Exchange.MCXCM:
                    return new MXTick();
                case Exchange.NCDEX:
                    return new MXTick();
                case Exchange.NSECD:
                    return new NFTick();
                case Exchange.NSEFO:
                    return new NFTick();
                case Exchange.BSEFO:
                    return new BFTick();
                case Exchange.NSECM:
                    return new NCTick();
                default:
                    return null;
            }
        }

        private void wndAlert_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "Alert window wndAlert_PreviewKeyDown  :" + exp.Message);
            }
        }

        private void wndAlert_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse click anywhere puts keyboard focus back on Cancel, so Enter does not fire a
            // trade button.
            IInputElement inputEm = Keyboard.Focus(btnCancel);
        }
    }
}
