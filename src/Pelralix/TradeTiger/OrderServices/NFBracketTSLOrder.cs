using System;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Represents a NF Bracket Order in equity which contains the required properties.
    /// </summary>
    public partial class NFBracketTSLOrder : ICustomer, IOrderDetail, IOrder, ITracking, IBracketOrder, ITSLOrder, IBracketTSLOrder, INotifyPropertyChanged, ICloneable
    {
        #region Fields

        private IPlan _plan;
        private bool _isPlanExists = false;
        private IgnitePlan _igPlan;
        private string _scripName;
        private string _scripNameNF;
        private string _scripNameBF;
        private Exchange _exchange;
        private string _segmentName;
        private string _displaySegmentName;
        private BuySellType _buySell;
        private OrderType _orderType;
        private string _customerId;
        private int _quantity;
        private int _discloseQty;
        private decimal _orderPrice;
        private decimal _triggerPrice;
        private string _DPClientID;
        private ProductType _productType;
        private bool _IsSAM;
        private OrderValidity _OVFlag;
        private string _GTDDate;
        private String _channelUserID;
        private AdvOrderType _advOrderType;
        private decimal? _lowerPrice;
        private decimal? _upperPrice;
        private decimal _childSLPrice;
        private decimal _childExecutedPrice;
        private OrderTrackStatus _trackingOrderStatus;
        private OrderType _childOrderType;
        private BuySellType _childBuySell;
        private string _customerName;
        private string _s2kId;
        private string _dpId;
        private string _shareOrdID = "0";
        private string _executedPrice = "0";
        private string _executedQty = "0";
        private OrderCurrentStatus _currentStatus;
        private int _bracketQty;
        private string _expiryDate;
        private string _futOption;
        private float _strikePrice;
        private IScripInfo _scripInfo;
        private ProductCode _productId;
        private string _productSubCode;
        private bool _isValidOrder;
        private string _instrType;
        private string _optionType;
        private decimal _trailingPrice;
        private TSLStatergy _tslStratergy;
        private decimal _displayTrailingStartPrice;
        private decimal _displayTargetPrice;

        #endregion

        /// <summary>
        /// Instantiates a new instance of Normal Bracket order with exchange, product type and plan.
        /// </summary>
        /// <param name="exchange">Exchange value</param>
        /// <param name="productType">product type value</param>
        /// <param name="plan">The plan associated with this order</param>
        public NFBracketTSLOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            this.IgPlan = plan;
            // AdvOrderType is still its default value when Exchange is assigned here, and
            // RiskMargin is still null. The margin reset inside the Exchange setter therefore has
            // no effect during construction.
            this.Exchange = exchange;
            this.ProductType = productType;
            this.AdvOrderType = AdvOrderType.BracketTSL;
            this.ProductID = ProductCode.CNC;
            // ProductType ends up as PNCA whatever value was passed in. The InstrType assignment
            // below still uses the productType argument, not the stored value.
            this.ProductType = ProductType.PNCA;
            this.Validity = OrderValidity.DAY;
            if (plan != null)
            {
                this.IsPlanExists = true;
                this.OnPropertyChanged("IsPlanExists");
            }

            // LowerPrice starts as null while UpperPrice starts as 0. Because nullable comparison
            // treats null and 0 as different values, setting LowerPrice to 0 later still raises a
            // change event.
            this.LowerPrice= default(decimal?);
            this.UpperPrice= new decimal?(0M);
            this.InstrType = OrderGroupHelper.GetInstrument(exchange, productType);
        }


        public bool IsPlanExists
        {
            get
            {
                return _isPlanExists;
            }
            private set
            {
                _isPlanExists = value;
            }
        }

        /// <summary>
        /// The id plan for which the responses are required.
        /// </summary>
        public IgnitePlan Plan
        {
            // This uses its own IgnitePlan field, which is separate from IgPlan and IsPlanExists.
            // Setting one does not update the other.
            get { return _igPlan; }
            set { _igPlan = value; }
        }

        /// <summary>
        /// Trading Symbol-cash/FnO
        /// </summary>
        public string ScripName
        {
            get
            {
                return _scripName;
            }
            set
            {
                if (_scripName != value)
                {
                    _scripName = value;
                    OnPropertyChanged("ScripName");
                }
            }
        }
        /// <summary>
        /// Gets or sets ScripName for NSE.
        /// </summary>
        public string ScripNameNF
        {
            // Unlike ScripName, this setter raises the event even when the value is unchanged.
            // ScripNameBF behaves the same way.
            get { return _scripNameNF; }
            set 
            { 
                _scripNameNF= value;
                this.OnPropertyChanged("ScripNameNF");
            }
        }

        /// <summary>
        /// Gets or sets ScripName for BSE.
        /// </summary>
        public string ScripNameBF
        {
            get { return _scripNameBF; }
            set 
            { 
                _scripNameBF= value;
                this.OnPropertyChanged("ScripNameBF");
            }
        }

        /// <summary>
        /// Gets or sets the exchange value.
        /// </summary>
        public Exchange Exchange
        {
            get
            {
                return _exchange;
            }
            set
            {
                if (value != _exchange)
                {
                    _exchange = value;
                    this.OnPropertyChanged("Exchange");
                    // InstrType depends on both exchange and product type. The ProductType setter
                    // recomputes it the same way, so the two stay in step whichever one changes.
                    this.InstrType = OrderGroupHelper.GetInstrument(_exchange, _productType);
                    if (OrderGroupHelper.IsGroupOrder(this.AdvOrderType))
                    {
                        if (RiskMargin != null)
                        {
                            // Margin figures are zeroed on an exchange change so values held from
                            // before the change are not kept. This happens only for group orders
                            // and only when a RiskMargin object is set.
                            RiskMargin.DisplayBuyMarginReq = RiskMargin.BuyMarginReq = 0.0M;
                            // Only derivative margin objects carry a span value; any other IMargin
                            // gets just the two totals cleared.
                            IDerivativeMarginCalc _idemc = RiskMargin as IDerivativeMarginCalc;
                            if (_idemc != null)
                            {
                                _idemc.SpanValue = 0.0M;
                            }
                        }
                    }
                    // The change is raised under the name GetMarket so that anything bound to that
                    // name re-reads after the exchange changes. The ProductType setter raises the
                    // same name.
                    this.OnPropertyChanged("GetMarket");
                }
            }
        }

        /// <summary>
        /// Gets and sets the exchange segment name (for example for BSE it can be FS/VI/B1 and for NSE NCASH/NFNO/CURRENCY etc.
        /// </summary>
        public string SegmentName
        {
            get { return _segmentName; }
            set
            {
                if (_segmentName != value)
                {
                    _segmentName = value;
                    this.OnPropertyChanged("SegmentName");
                }
            }
        }
        /// <summary>
        /// Gets or sets the display segment name.
        /// </summary>
        public string DisplaySegmentName
        {
            get { return _displaySegmentName; }
            set
            {
                if (_displaySegmentName != value)
                {
                    _displaySegmentName = value;
                    this.OnPropertyChanged("DisplaySegmentName");
                }
            }
        }
        /// <summary>
        /// Gets or sets buy or sell of the order.
        /// </summary>
        public BuySellType BuySell
        {
            get
            {
                return _buySell;
            }
            set
            {
                if (_buySell != value)
                {
                    _buySell = value;
                    this.OnPropertyChanged("BuySell");
                }
            }
        }
        /// <summary>
        /// Gets or sets the order type of the order.
        /// </summary>
        public OrderType OrderType
        {
            get
            {
                return _orderType;
            }
            set
            {
                if (_orderType != value)
                {
                    _orderType = value;
                    this.OnPropertyChanged("OrderType");
                }
            }
        }
        /// <summary>
        /// Gets or sets the customer ID for which order is to be placed.
        /// </summary>
        public string CustomerID
        {
            get
            {
                return _customerId;
            }
            set
            {
                if (_customerId != value)
                {
                    _customerId = value;
                    this.OnPropertyChanged("CustomerID");
                }
            }
        }
        /// <summary>
        /// Gets or sets quantity for order.
        /// </summary>
        public int Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }
        }
        /// <summary>
        /// Gets or sets Disclosed quantity for order.
        /// </summary>
        public int DisclosedQty
        {
            get
            {
                return _discloseQty;
            }
            set
            {
                if (_discloseQty != value)
                {
                    _discloseQty = value;
                    this.OnPropertyChanged("DisclosedQty");
                }
            }
        }
        /// <summary>
        /// Gets or sets order price for the order.
        /// </summary>
        public decimal OrderPrice
        {
            get
            {
                return _orderPrice;
            }
            set
            {
                if (_orderPrice != value)
                {
                    _orderPrice = value;
                    this.OnPropertyChanged("OrderPrice");
                }
            }
        }
        /// <summary>
        /// Gets or sets trigger price for the order.
        /// </summary>
        public decimal TriggerPrice
        {
            get
            {
                return _triggerPrice;
            }
            set
            {
                if (_triggerPrice != value)
                {
                    _triggerPrice = value;
                    this.OnPropertyChanged("TriggerPrice");
                }
            }
        }

        /// <summary>
        /// Gets the order price type for the order i.e. Market or Limit 
        /// </summary>
        public OrderPriceType OrderPriceType
        {
            get
            {
                // Exactly zero means a market order. Any other value, including a negative one, is
                // reported as a limit order.
                if (this.OrderPrice == 0M)
                {
                    return OrderPriceType.Market;
                }
                return OrderPriceType.Limit;
            }
        }
        /// <summary>
        /// Gets or sets the DPClient Id
        /// </summary>
        public string DPClientID
        {
            get
            {
                return _DPClientID;
            }
            set
            {
                if (_DPClientID != value)
                {
                    _DPClientID = value;
                    this.OnPropertyChanged("DPClientID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product type for the order.
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return _productType;
            }
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    this.OnPropertyChanged("ProductType");
                    this.InstrType = OrderGroupHelper.GetInstrument(_exchange, _productType);
                    this.OnPropertyChanged("GetMarket");
                }
            }
        }
        /// <summary>
        /// Gets or sets the IsSAM value (allowed only for sell order).
        /// </summary>
        public bool ValidatePriceFlage { get; set; }
        public decimal ProfitOrder { get; set; }
        public bool IsProfitOrder { get; set; }
        public string ERMode { get; set; }
        public string PortfolioName { get; set; }
        
        public bool IsSAM
        {
            get
            {
                // The stored flag is returned only for SELL; BUY and any other value give false.
                // The stored flag is not cleared, so it shows up again when the order is switched
                // back to SELL.
                switch (this.BuySell)
                {
                    case BuySellType.BUY:
                        return false;
                    case BuySellType.SELL:
                        return this._IsSAM;
                }
                return false;
            }
            set
            {
                // This compares against the stored flag, not the getter, so setting true on a BUY
                // order still stores the value and raises the event.
                if (_IsSAM != value)
                {
                    this._IsSAM = value;
                    this.OnPropertyChanged("IsSAM");
                }
            }
        }
        /// <summary>
        /// Gets or sets the validity of the order.
        /// </summary>
        public OrderValidity Validity
        {
            get
            {
                return _OVFlag;
            }
            set
            {
                if (value != _OVFlag)
                {
                    _OVFlag = value;
                    this.OnPropertyChanged("Validity");
                }
            }
        }
        /// <summary>
        /// Gets or sets till date value for GTD orders only.
        /// </summary>
        public string GTDDate
        {
            get
            {
                return _GTDDate;
            }
            set
            {
                if (_GTDDate != value)
                {
                    _GTDDate = value;
                    this.OnPropertyChanged("GTDDate");
                }
            }
        }
        /// <summary>
        /// For place order with same channel UserId
        /// </summary>
        public string ChannelCode
        {
            get
            {
                return _channelUserID;
            }
            set
            {
                if (_channelUserID != value)
                {
                    _channelUserID = value;
                    this.OnPropertyChanged("ChannelCode");
                }
            }
        }
        /// <summary>
        /// Gets the type of the advance order.
        /// </summary>
        public AdvOrderType AdvOrderType
        {
            get { return _advOrderType; }
            private set { _advOrderType = value; }
        }
        private void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is initialised with an empty delegate, so it is not null unless
            // every handler is removed. This check covers that case.
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
        /// <summary>
        /// Gets or sets lower price
        /// </summary>
        public decimal? LowerPrice
        {
            get { return _lowerPrice; }
            set 
            {
                // Lifted nullable comparison is used here: null compared with null counts as
                // equal, and null compared with any number counts as different.
                decimal? lpValue = _lowerPrice;
                decimal? currentValue = value;
                if (lpValue != currentValue)
                {
                    _lowerPrice = value;
                    this.OnPropertyChanged("LowerPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets upper price
        /// </summary>
        public decimal? UpperPrice
        {
            get { return _upperPrice; }
            set 
            {
                // The same null rules as LowerPrice apply, so replacing the initial 0 with null
                // raises a change event.
                decimal? upValue = _upperPrice;
                decimal? currentValue = value;
                if (upValue != currentValue)
                {
                    _upperPrice = value;
                    this.OnPropertyChanged("UpperPrice");
                }
            }
        }
        /// <summary>
        /// Gets or sets SL Price for the child order.
        /// </summary>
        public decimal ChildSLPrice
        {
            get { return _childSLPrice; }
            set
            {
                if (_childSLPrice != value)
                {
                    _childSLPrice = value;
                    this.OnPropertyChanged("ChildSLPrice");
                }
            }
        }
        /// <summary>
        /// Gets or sets executed price for the child order.
        /// </summary>
        public decimal ChildExecutedPrice
        {
            get { return _childExecutedPrice; }
            set
            {
                if (_childExecutedPrice != value)
                {
                    _childExecutedPrice = value;
                    this.OnPropertyChanged("ChildExecutedPrice");
                }
            }
        }
        /// <summary>
        /// Gets or sets the Tracking order status.
        /// </summary>
        public OrderTrackStatus OrdTrackStatus
        {
            get { return _trackingOrderStatus; }
            set
            {
                if(_trackingOrderStatus!= value)
                {
                    _trackingOrderStatus= value;
                    this.OnPropertyChanged("OrdTrackStatus");
                }
            }
        }
        /// <summary>
        /// Gets or sets the order type for child order.
        /// </summary>
        public OrderType ChildOrderType
        {
            get { return _childOrderType; }
            set
            {
                if (_childOrderType != value)
                {
                    _childOrderType= value;
                    this.OnPropertyChanged("ChildOrderType");
                }
            }
        }
        /// <summary>
        /// Gets or sets the trade type for child order.
        /// </summary>
        public BuySellType ChildBuySell
        {
            get { return _childBuySell; }
            set
            {
                if (_childBuySell!= value)
                {
                    _childBuySell= value;
                    this.OnPropertyChanged("ChildBuySell");
                }
            }
        }
        /// <summary>
        /// Gets or sets the recommendation by login id
        /// </summary>
        public string RecommendedLoginID { get; set; }

        /// <summary>
        /// Gets or sets the recommendation exchange 
        /// </summary>
        public string RecommendedExchangeName { get; set; }

        /// <summary>
        /// Gets or sets the recommendation scripname
        /// </summary>
        public string RecommendedScripName { get; set; }

        /// <summary>
        /// Gets or sets the RecommendedRequestID for Live only
        /// </summary>
        public string RecommendedRequestID { get; set; }

        /// <summary>
        /// Gets or sets the RecommendedOrderType for simulator
        /// </summary>
        public string RecommendedOrderType { get; set; }

        /// <summary>
        /// Gets or sets the RecommendedOrderTradeType for simulator
        /// </summary>
        public string RecommendedOrderTradeType { get; set; }

        /// <summary>
        /// Gets the RecommendedSource Simulator=0/Live=1/Scoop=2
        /// </summary>
        public RecommendedSource RecommendedSource { get; set; }

        /// <summary>
        /// Gets or sets the surveillanceIndicator
        /// </summary>
        public string SurveillanceIndicator { get; set; }

        /// <summary>
        /// Event when the property value changed. It is used for automatic UI updation for binded element.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Gets or sets the customer name.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                if (_customerName != value)
                {
                    _customerName = value;
                    OnPropertyChanged("CustomerName");
                }
            }
        }
        /// <summary>
        /// Gets or sets the s2k id
        /// </summary>
        public string S2kID
        {
            get
            {
                return _s2kId;
            }
            set
            {
                if (_s2kId != value)
                {
                    _s2kId = value;
                    OnPropertyChanged("S2kID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the dp id.
        /// </summary>
        public string DPID
        {
            get { return _dpId; }
            set
            {
                if (_dpId != value)
                {
                    _dpId = value;
                    OnPropertyChanged("DPID");
                }
            }
        }
              
        /// <summary>
        /// Gets or sets the shareorder id.
        /// </summary>
        public string ShareOrdID
        {
            // ShareOrdID, ExecutedPrice and ExecutedQty start as the string "0" and raise no
            // change events, so bound views do not refresh when they are set.
            get { return _shareOrdID; }
            set { _shareOrdID = value; }
        }
        /// <summary>
        /// Gets or sets the Executed price
        /// </summary>
        public string ExecutedPrice
        {
            get { return _executedPrice; }
            set { _executedPrice = value; }
        }
        /// <summary>
        /// Gets or sets the Executed quantity
        /// </summary>
        public string ExecutedQty
        {
            get { return _executedQty; }
            set { _executedQty = value; }
        }
        /// <summary>
        /// Gets or sets the Order RMS code
        /// </summary>
        public string OrderRMSCode { get; set; }
        /// <summary>
        /// The Gets and Sets IgnitePlan object.
        /// </summary>
        public IPlan IgPlan
        {
            get
            {
                return _plan;
            }
            set
            {
                // The event is raised on every assignment, even when the same plan is assigned
                // again.
                _plan = value;
                this.OnPropertyChanged("IgPlan");
                if (_plan != null)
                {
                    this.IsPlanExists = true;
                }
                else
                {
                    this.IsPlanExists = false;
                }

                // IsPlanExists is notified each time IgPlan is set, whether or not the flag
                // actually changed.
                this.OnPropertyChanged("IsPlanExists");
            }
        }
        /// <summary>
        /// Gets Scrip code based on exchange.
        /// For example if exchange is NSE than it will gets NSE scrip code.
        /// </summary>
        /// <returns>Scrip Code as string</returns>
        public string GetScripCode()
        {
            try
            {
                // The exchange decides which of the three stored names is passed for lookup, with
                // the same mapping as GetScripName and SetScripName. Any exchange other than BSE
                // or MCX uses ScripName.
                switch (_exchange)
                {
                    case Exchange.BSE:
                        return Utility.GetScripCode(_exchange, _scripNameNF);

                    case Exchange.MCX:
                        return Utility.GetScripCode(_exchange, _scripNameBF);
                    default:
                        return Utility.GetScripCode(_exchange, _scripName);
                }
            }
            catch (Exception ex)
            {
                // Any failure during lookup is reported through the general event handler, and
                // callers receive an empty string instead of an exception.
                GeneralEvents.Reference.On(null, ex);

                return string.Empty;
            }
        }
        /// <summary>
        /// Gets Scrip Name based on exchange.
        /// For example if exchange is NSE than it will gets NSE scrip name.
        /// </summary>
        /// <returns>Scrip Name as string</returns>
        public string GetScripName()
        {
            try
            {
                switch (_exchange)
                {
                    case Exchange.BSE:
                        return _scripNameNF;

                    case Exchange.MCX:
                        return _scripNameBF;
                    default:
                        return _scripName;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.On(null, ex);

                return string.Empty;
            }
        }
        /// <summary>
        /// This method will set scrip name.
        /// </summary>
        /// <param name="scrpName"></param>
        public void SetScripName(string scrpName)
        {
            // The backing fields are written directly, so no change events are raised. Screens
            // bound to ScripName, ScripNameNF or ScripNameBF are not told about the new value.
            switch (_exchange)
            {
                case Exchange.BSE:
                    _scripNameNF = scrpName;
                    break;
                case Exchange.MCX:
                    _scripNameBF = scrpName;
                    break;
                default:
                    _scripName = scrpName;
                    break;
            }
        }
        /// <summary>
        /// The note the placing module writes on the order, read back when its status arrives; the
        /// code, transaction type and status below are this order's own values under the names those
        /// readers use.
        /// </summary>
        public string OrderNote { get; set; }
        public string ScripCode { get { return GetScripCode(); } }
        public OrderType TransactionType { get { return OrderType; } }
        public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

        /// <summary>
        /// Gets the current status of the advance order
        /// </summary>
        public OrderCurrentStatus CurrentStatus
        {
            get
            {
                return _currentStatus;
            }
            set
            {
                // Unlike most setters here, this raises the event even when the value is
                // unchanged.
                _currentStatus = value;
                OnPropertyChanged("CurrentStatus");
            }
        }
        /// <summary>
        /// Gets order trade type based on exchange,buysell type and product type.
        /// For example if buysell = 0 & purchage type = CNC than the order trade type =1
        /// for more examples please see function body.
        /// </summary>
        /// <returns>OrderTradeType</returns>
        public OrderTradeType GetOrderTradeType()
        {
            OrderTradeType orderTradeType = default(OrderTradeType);
            // Checks run in a fixed order. On SELL the SAM flag wins over product type. A PNCA
            // order on a currency exchange gets the currency code, while PNCA on any other
            // exchange is treated like CNC. For example, SELL with IsSAM true gives NFBRACSELLSAM
            // whatever the product type is.
            switch (BuySell)
            {
                case BuySellType.BUY:
                    if (_productType == ProductType.PNCA)
                    {
                        if (OrderGroupHelper.IsCurrency(_exchange))
                            return OrderTradeType.NFBRACBUYCURRENCYPNCA;
                    }
                    if (_productType == ProductType.CNC || _productType == ProductType.PNCA)
                        return OrderTradeType.NFBRACBUYCNC;
                    else
                        return OrderTradeType.NFBRACBUYNCNC;

                case BuySellType.SELL:
                    // IsSAM is read through the property, so the flag counts only while BuySell is
                    // SELL.
                    if (IsSAM)
                        return OrderTradeType.NFBRACSELLSAM;

                    if (_productType == ProductType.PNCA)
                    {
                        if (OrderGroupHelper.IsCurrency(_exchange))
                            return OrderTradeType.NFBRACSELLCURRENCYPNCA;
                    }
                    if (_productType == ProductType.CNC || _productType == ProductType.PNCA)
                        return OrderTradeType.NFBRACSELLCNC;
                    else
                        return OrderTradeType.NFBRACSELLNCNC;

            }
            // This is reached only when BuySell is neither BUY nor SELL, and gives the enum's
            // default value.
            return orderTradeType;
        }
        /// <summary>
        /// Gets child order trade type based on exchange,buysell type and product type.
        /// For example if buysell = 0 & purchage type = CNC than the order trade type =1
        /// for more examples please see function body.
        /// </summary>
        /// <returns>OrderTradeType</returns>
        public OrderTradeType GetChildOrderTradeType()
        {
            OrderTradeType orderTradeType = default(OrderTradeType);
            // The child leg uses ChildBuySell, not BuySell. CNC and PNCA map to the CNC codes here,
            // as they do in GetOrderTradeType. SAM and currency are not considered for the child leg.
            switch (ChildBuySell)
            {
                case BuySellType.BUY:
                    if (_productType == ProductType.CNC || _productType == ProductType.PNCA)
                        return OrderTradeType.NFBRACBUYCNC;
                    else
                        return OrderTradeType.NFBRACBUYNCNC;

                case BuySellType.SELL:

                    if (_productType == ProductType.CNC || _productType == ProductType.PNCA)
                        return OrderTradeType.NFBRACSELLCNC;
                    else
                        return OrderTradeType.NFBRACSELLNCNC;

            }
            // This is reached only when ChildBuySell is neither BUY nor SELL.
            return orderTradeType;
        }
        /// <summary>
        /// Gets or Sets the quanity for the bracket order.
        /// </summary>
        public int BracketQty
        {
            // BracketQty, ExpiryDate and StrikePrice raise no change events.
            get { return _bracketQty; }
            set { _bracketQty = value; }

        }
        /// <summary>
        /// Gets or sets the exipry date
        /// </summary>
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }

        /// <summary>
        /// Gets or sets the fut option
        /// </summary>
        public string FutOption
        {
            get
            {
                return _futOption;
            }
            set
            {
                if (_futOption != value)
                {
                    _futOption = value;
                    OnPropertyChanged("FutOption");
                }
            }
        }
        /// <summary>
        /// Gets or Sets the StrikePrice of the futOption
        /// </summary>
        public float StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }

        }
        /// <summary>
        /// Get clone of the current object.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies references, not the objects behind them, so changing a shared
            // member through either order is visible in both.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Get or Set IScripInfo of the current object
        /// </summary>
        public IScripInfo ScripInfo
        {
            get { return _scripInfo; }
            set 
            { 
                // The event is raised on every assignment, including when the same object is
                // assigned again.
                _scripInfo = value;
                this.OnPropertyChanged("ScripInfo");
            }
        }
        /// <summary>
        /// Gets or sets the Product code (CNC,MIS) etc
        /// </summary>
        public ProductCode ProductID
        {
            get { return _productId; }
            set
            {
                if (_productId != value)
                {
                    _productId = value;
                    OnPropertyChanged("ProductID");
                }
            }
        }
        /// <summary>
        /// Gets or sets the product subcode
        /// </summary>
        public string ProductSubCode
        {
            get { return _productSubCode; }
            set
            {
                if (_productSubCode != value)
                {
                    _productSubCode = value;
                    OnPropertyChanged("ProductSubCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the order is valid.
        /// </summary>
        public bool IsValidOrder
        {
            get { return _isValidOrder; }
            set
            {
                if (_isValidOrder != value)
                {
                    _isValidOrder = value;
                    this.OnPropertyChanged("IsValidOrder");
                }
            }
        }
        /// <summary>
        /// Gets or sets the instrument type
        /// </summary>
        public string InstrType
        {
            get { return _instrType ; }
            set
            {
                if (_instrType != value)
                {
                    _instrType = value;
                    this.OnPropertyChanged("InstrType");
                }
            }
        }
        /// <summary>
        /// Gets or sets the option type (CE/PE).
        /// </summary>
        public string OptionType
        {
            get { return _optionType; }
            set
            {
                if (_optionType != value)
                {
                    _optionType = value;
                    OnPropertyChanged("OptionType");
                }
            }
        }

        public bool IsPriceFromOtherModule { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the parent order is completed.
        /// </summary>
        public bool IsParentCompleted { get; set; }

        /// <summary>
        /// Gets or sets the Marginrequired field for the order.
        /// </summary>
        public IMargin RiskMargin { get; set; }

        /// <summary>
        /// Gets or sets the TrailingTrigger value for NFTSLORDER
        /// </summary>
        public decimal TrailingPrice
        {
            get { return _trailingPrice; }
            set
            {
                if (_trailingPrice != value)
                {
                    _trailingPrice = value;
                    this.OnPropertyChanged("TrailingPrice");
                }
            }
        }

        /// <summary>
        /// Gets or Sets the stratergy applied  in Trigger Price for NFTSLORDER
        /// </summary>
        public TSLStatergy TSLStatergy
        {
            // The property name and the event name use this exact spelling, so bindings must match
            // it.
            get { return _tslStratergy; }
            set
            {
                if (_tslStratergy != value)
                {
                    _tslStratergy = value;
                    this.OnPropertyChanged("TSLStatergy");
                }

            }
        }

        /// <summary>
        /// Gets or sets the Displayed TrailingParms value on applying TSL Stratergy Applied for NFTSLORDER
        /// </summary>
        public decimal DisplayTrailingStartPrice
        {
            get { return _displayTrailingStartPrice; }
            set
            {
                if (_displayTrailingStartPrice != value)
                {
                    _displayTrailingStartPrice = value;
                    this.OnPropertyChanged("DisplayTrailingStartPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Displayed Target Price value for NFTSLORDER
        /// </summary>
        public decimal TargetPrice
        {
            // This is backed by the display target field, and the event is raised under the name
            // TargetPrice.
            get { return _displayTargetPrice; }
            set
            {
                if (_displayTargetPrice != value)
                {
                    _displayTargetPrice = value;
                    this.OnPropertyChanged("TargetPrice");
                }
            }
        }
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        /// <summary>
        /// Gets or sets the EDIS reference no
        /// </summary>
        public string EDISRefNo { get; set; }
        /// <summary>
        /// Gets or sets the EDIS Place qty
        /// </summary>
        public int EDISPlacedQty { get; set; }

    }
}
