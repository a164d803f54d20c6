/*
 * Holds the editable state of a bracket order: instrument, side, prices, quantities, validity,
 * exit-leg fields and the plan and margin references. Most setters raise PropertyChanged so bound
 * views follow edits. The constructor attaches the plan, applies exchange and product, and marks
 * the order as a Bracket order with the bracket product code, TimeTrigger product type and GFD
 * validity. SegmentName is recomputed whenever Exchange or ProductType changes, and an exchange
 * change also clears margin already held on RiskMargin when a plan is attached. GetScripName,
 * GetScripCode and SetScripName choose one of three name fields by exchange, and the two
 * trade-type methods derive a trade type from side, product type and, for the parent leg, the
 * market segment.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class NFBracketOrder : ICustomer, IOrderDetail, IOrder, ITracking, IBracketOrder, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Plan supplied through the constructor or IgPlan; whether it is null is what IsPlanExists
        /// reports.
        /// </summary>
        private IPlan _iPlan;
        /// <summary>
        /// Kept equal to "_iPlan is not null" by the IgPlan setter and the constructor; the
        /// Exchange setter reads it before clearing margin.
        /// </summary>
        private bool _isPlanExists;
        private IgnitePlan _plan;
        /// <summary>
        /// Three separate instrument names: _scripNameNF is used when Exchange is NSEFO,
        /// _scripNameBF when it is BSEFO, and _scripName for every other exchange.
        /// </summary>
        private string _scripName;
        private string _scripNameNF;
        private string _scripNameBF;
        private Exchange _exchange;
        private string _segmentName;
        private string _displaySegmentName;
        private BuySellType _buySell;
        private OrderType _orderType;
        private string _customerID;
        private int _quantity;
        private int _disclosedQty;
        private decimal _orderPrice;
        private decimal _triggerPrice;
        private string _dpClientID;
        private ProductType _productType;
        private bool _isSAM;
        private OrderValidity _validity;
        private string _gtdDate;
        private string _channelCode;
        private AdvOrderType _advOrderType;
        private decimal? _lowerPrice;
        private decimal? _upperPrice;
        private decimal _childSLPrice;
        private decimal _childExecutedPrice;
        private OrderTrackStatus _trackStatus;
        private OrderType _childOrderType;
        private BuySellType _childBuySell;
        private decimal _targetPrice;

        #region Private
        /// <summary>
        /// Recommendation details carried along with the order; their properties only store values
        /// and raise no PropertyChanged.
        /// </summary>
        private string _recommendedLoginID;
        private string _recommendedExchangeName;
        private string _recommendedScripName;
        private string _recommendedRequestID;
        private string _recommendedOrderType;
        private string _recommendedOrderTradeType;
        private RecommendedSource _recommendedSource;
        private string _surveillanceIndicator;
        #endregion

        /// <summary>
        /// The setter is private, so outside code changes this flag only by assigning IgPlan.
        /// </summary>
        public bool IsPlanExists { get { return _isPlanExists; } private set { _isPlanExists = value; } }
        public IgnitePlan Plan { get { return _plan; } set { _plan = value; } }
        /// <summary>
        /// Like most setters below, this one assigns and raises PropertyChanged only when the new
        /// value differs from the stored one, so repeated equal assignments do not retrigger bound
        /// views.
        /// </summary>
        public string ScripName
        {
            get { return _scripName; }
            set
            {
                if (_scripName != value)
                {
                    _scripName = value;
                    NotifyPropertyChanged("ScripName");
                }
            }
        }
        /// <summary>
        /// Unlike ScripName, these two raise PropertyChanged on every assignment, even of an equal
        /// value, while SetScripName writes the same fields with no notification at all.
        /// </summary>
        public string ScripNameNF { get { return _scripNameNF; } set { _scripNameNF = value; NotifyPropertyChanged("ScripNameNF"); } }
        public string ScripNameBF { get { return _scripNameBF; } set { _scripNameBF = value; NotifyPropertyChanged("ScripNameBF"); } }
        public Exchange Exchange
        {
            get { return _exchange; }
            set
            {
                if (value != _exchange)
                {
                    _exchange = value;
                    NotifyPropertyChanged("Exchange");
                    // The segment follows from the new exchange together with the current product
                    // type; assigning through SegmentName raises its own notification only if the
                    // resulting text changes.
                    SegmentName = ExchangeSegments.GetExchangeSegment(_exchange, _productType);
                    // Switching exchange invalidates any margin already worked out, so the margin
                    // required, its display value and the span are reset to zero on the order's
                    // risk margin. The span is only cleared when it implements
                    // IDerivativeMarginCalc.
                    if (this.IsPlanExists)
                    {
                        if (this.RiskMargin != null)
                        {
                            IMargin rm = this.RiskMargin;
                            decimal zero = decimal.Zero;
                            rm.BuyMarginReq = zero;
                            rm.DisplayBuyMarginReq = zero;
                            IDerivativeMarginCalc derivativeMarginCalc = this.RiskMargin as IDerivativeMarginCalc;
                            if (derivativeMarginCalc != null)
                            {
                                derivativeMarginCalc.SpanValue = decimal.Zero;
                            }
                        }
                    }
                    // Raised on every real exchange change, with or without a plan, so anything
                    // bound to Plan re-reads it.
                    NotifyPropertyChanged("Plan");
                }
            }
        }
        public string SegmentName
        {
            get { return _segmentName; }
            set
            {
                if (_segmentName != value)
                {
                    _segmentName = value;
                    NotifyPropertyChanged("SegmentName");
                }
            }
        }
        public string DisplaySegmentName
        {
            get { return _displaySegmentName; }
            set
            {
                if (_displaySegmentName != value)
                {
                    _displaySegmentName = value;
                    NotifyPropertyChanged("DisplaySegmentName");
                }
            }
        }
        public BuySellType BuySell
        {
            get { return _buySell; }
            set
            {
                if (_buySell != value)
                {
                    _buySell = value;
                    NotifyPropertyChanged("BuySell");
                }
            }
        }
        public OrderType OrderType
        {
            get { return _orderType; }
            set
            {
                if (_orderType != value)
                {
                    _orderType = value;
                    NotifyPropertyChanged("OrderType");
                }
            }
        }
        public string CustomerID
        {
            get { return _customerID; }
            set
            {
                if (_customerID != value)
                {
                    _customerID = value;
                    NotifyPropertyChanged("CustomerID");
                }
            }
        }
        public int Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    NotifyPropertyChanged("Quantity");
                }
            }
        }
        public int DisclosedQty
        {
            get { return _disclosedQty; }
            set
            {
                if (_disclosedQty != value)
                {
                    _disclosedQty = value;
                    NotifyPropertyChanged("DisclosedQty");
                }
            }
        }
        public decimal OrderPrice
        {
            get { return _orderPrice; }
            set
            {
                if (_orderPrice != value)
                {
                    _orderPrice = value;
                    NotifyPropertyChanged("OrderPrice");
                }
            }
        }
        public decimal TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                if (_triggerPrice != value)
                {
                    _triggerPrice = value;
                    NotifyPropertyChanged("TriggerPrice");
                }
            }
        }
        public string DPClientID
        {
            get { return _dpClientID; }
            set
            {
                if (_dpClientID != value)
                {
                    _dpClientID = value;
                    NotifyPropertyChanged("DPClientID");
                }
            }
        }
        /// <summary>
        /// Changing the product type recomputes the segment but, unlike an exchange change, leaves
        /// RiskMargin untouched.
        /// </summary>
        public ProductType ProductType
        {
            get { return _productType; }
            set
            {
                if (_productType != value)
                {
                    _productType = value;
                    NotifyPropertyChanged("ProductType");
                    // Same segment recomputation as in the Exchange setter, here with the new
                    // product type and the current exchange.
                    SegmentName = ExchangeSegments.GetExchangeSegment(_exchange, _productType);
                    NotifyPropertyChanged("Plan");
                }
            }
        }
        /// <summary>
        /// These auto-properties store values only and raise no PropertyChanged.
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
                // A stored true reads as false on a Buy order, so GetOrderTradeType can produce
                // SAMSell only for sells. The setter compares against the stored field, not this
                // getter, so a flag set while the side is Buy is kept and shows once BuySell
                // becomes Sell.
                if (_buySell == BuySellType.Sell)
                    return _isSAM;
                return false;
            }
            set
            {
                if (_isSAM != value)
                {
                    _isSAM = value;
                    NotifyPropertyChanged("IsSAM");
                }
            }
        }
        public OrderValidity Validity
        {
            get { return _validity; }
            set
            {
                if (value != _validity)
                {
                    _validity = value;
                    NotifyPropertyChanged("Validity");
                }
            }
        }
        public string GTDDate
        {
            get { return _gtdDate; }
            set
            {
                if (_gtdDate != value)
                {
                    _gtdDate = value;
                    NotifyPropertyChanged("GTDDate");
                }
            }
        }
        public string ChannelCode
        {
            get { return _channelCode; }
            set
            {
                if (_channelCode != value)
                {
                    _channelCode = value;
                    NotifyPropertyChanged("ChannelCode");
                }
            }
        }
        /// <summary>
        /// Only the constructor assigns this, always to Bracket.
        /// </summary>
        public AdvOrderType AdvOrderType { get { return _advOrderType; } private set { _advOrderType = value; } }
        private void NotifyPropertyChanged(string info)
        {
            // PropertyChanged starts as an empty delegate that outside code cannot remove, so in
            // the shown code this check always passes and the call reaches whatever handlers
            // remain.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        public decimal? LowerPrice
        {
            get { return _lowerPrice; }
            set
            {
                // Counts as a change when the values differ or exactly one side is null. Example:
                // from null to 0 both GetValueOrDefault results are 0, but HasValue differs, so
                // the event is raised; from 5 to 5 nothing happens.
                decimal? nullable = _lowerPrice;
                decimal? nullable1 = value;
                if ((nullable.GetValueOrDefault() != nullable1.GetValueOrDefault() ? true : nullable.HasValue != nullable1.HasValue))
                {
                    _lowerPrice = value;
                    NotifyPropertyChanged("LowerPrice");
                }
            }
        }
        public decimal? UpperPrice
        {
            get { return _upperPrice; }
            set
            {
                // Same null-aware comparison as LowerPrice, so null and zero are treated as
                // different prices.
                decimal? nullable = _upperPrice;
                decimal? nullable1 = value;
                if ((nullable.GetValueOrDefault() != nullable1.GetValueOrDefault() ? true : nullable.HasValue != nullable1.HasValue))
                {
                    _upperPrice = value;
                    NotifyPropertyChanged("UpperPrice");
                }
            }
        }
        public decimal ChildSLPrice
        {
            get { return _childSLPrice; }
            set
            {
                if (_childSLPrice != value)
                {
                    _childSLPrice = value;
                    NotifyPropertyChanged("ChildSLPrice");
                }
            }
        }
        public decimal ChildExecutedPrice
        {
            get { return _childExecutedPrice; }
            set
            {
                if (_childExecutedPrice != value)
                {
                    _childExecutedPrice = value;
                    NotifyPropertyChanged("ChildExecutedPrice");
                }
            }
        }
        public OrderTrackStatus OrdTrackStatus
        {
            get { return _trackStatus; }
            set
            {
                if (_trackStatus != value)
                {
                    _trackStatus = value;
                    NotifyPropertyChanged("OrdTrackStatus");
                }
            }
        }
        public OrderType ChildOrderType
        {
            get { return _childOrderType; }
            set
            {
                if (_childOrderType != value)
                {
                    _childOrderType = value;
                    NotifyPropertyChanged("ChildOrderType");
                }
            }
        }
        public BuySellType ChildBuySell
        {
            get { return _childBuySell; }
            set
            {
                if (_childBuySell != value)
                {
                    _childBuySell = value;
                    NotifyPropertyChanged("ChildBuySell");
                }
            }
        }
        public decimal TargetPrice
        {
            get { return _targetPrice; }
            set
            {
                if (_targetPrice != value)
                {
                    _targetPrice = value;
                    NotifyPropertyChanged("TargetPrice");
                }
            }
        }

        /// <summary>
        /// Plain storage without notification, so bound views do not see later changes to these
        /// recommendation fields.
        /// </summary>
        public string RecommendedLoginID { get { return _recommendedLoginID; } set { _recommendedLoginID = value; } }
        public string RecommendedExchangeName { get { return _recommendedExchangeName; } set { _recommendedExchangeName = value; } }
        public string RecommendedScripName { get { return _recommendedScripName; } set { _recommendedScripName = value; } }
        public string RecommendedRequestID { get { return _recommendedRequestID; } set { _recommendedRequestID = value; } }
        public string RecommendedOrderType { get { return _recommendedOrderType; } set { _recommendedOrderType = value; } }
        public string RecommendedOrderTradeType { get { return _recommendedOrderTradeType; } set { _recommendedOrderTradeType = value; } }
        public RecommendedSource RecommendedSource { get { return _recommendedSource; } set { _recommendedSource = value; } }
        public string SurveillanceIndicator { get { return _surveillanceIndicator; } set { _surveillanceIndicator = value; } }

        /// <summary>
        /// The empty handler means the event is never null when raised from within this class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Order of steps matters: the plan is attached first, so IsPlanExists is already true when
        /// the Exchange setter runs. RiskMargin is still null at that point, so no margin is
        /// cleared during construction.
        /// </summary>
        public NFBracketOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            // These three string fields start empty rather than null.
            this._shareOrderID = "";
            this._executeQty = "";
            this._executedPrice = "";
            IgPlan = plan;
            Exchange = exchange;
            ProductType = productType;
            AdvOrderType = AdvOrderType.Bracket;
            ProductID = ProductCode.BO_BracketOrder;
            ProductType = ProductType.TimeTrigger;
            Validity = OrderValidity.GFD;
            // IgPlan has already set the flag; this sets it again and raises Plan a second time
            // for the non-null case.
            if (plan != null)
            {
                _isPlanExists = true;
                NotifyPropertyChanged("Plan");
            }

            // LowerPrice is already null, so this assignment raises nothing. UpperPrice goes from
            // null to 0, which counts as a change and raises UpperPrice, so a new order has no
            // lower price but a zero upper price.
            LowerPrice = null;
            decimal zero = decimal.Zero;
            UpperPrice = zero;
            SegmentName = ExchangeSegments.GetExchangeSegment(exchange, productType);
        }

        private string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                if (_customerName != value)
                {
                    _customerName = value;
                    NotifyPropertyChanged("CustomerName");
                }
            }
        }

        private string _s2kID;
        public string S2kID
        {
            get { return _s2kID; }
            set
            {
                if (_s2kID != value)
                {
                    _s2kID = value;
                    NotifyPropertyChanged("S2kID");
                }
            }
        }

        private string _dpID;
        public string DPID
        {
            get { return _dpID; }
            set
            {
                if (_dpID != value)
                {
                    _dpID = value;
                    NotifyPropertyChanged("DPID");
                }
            }
        }

        /// <summary>
        /// Derived purely from OrderPrice: 0 gives Market, any other value such as 101.5 gives
        /// Limit.
        /// </summary>
        public OrderPriceType OrderPriceType
        {
            get
            {
                if (OrderPrice == decimal.Zero)
                    return OrderPriceType.Market;
                return OrderPriceType.Limit;
            }
        }

        /// <summary>
        /// Share order ID, executed price and executed quantity are kept as strings and their
        /// setters raise no notification.
        /// </summary>
        private string _shareOrderID;
        public string ShareOrdID { get { return _shareOrderID; } set { _shareOrderID = value; } }

        private string _executedPrice;
        public string ExecutedPrice { get { return _executedPrice; } set { _executedPrice = value; } }

        private string _executeQty;
        public string ExecutedQty { get { return _executeQty; } set { _executeQty = value; } }

        private string _orderRMSCode;
        public string OrderRMSCode { get { return _orderRMSCode; } set { _orderRMSCode = value; } }

        /// <summary>
        /// Raises IgPlan and Plan on every assignment, even of the same plan, and assigning null
        /// clears IsPlanExists, which then stops the Exchange setter from resetting margin.
        /// </summary>
        public IPlan IgPlan
        {
            get { return this._iPlan; }
            set
            {
                this._iPlan = value;
                NotifyPropertyChanged("IgPlan");
                if (this._iPlan != null)
                {
                    _isPlanExists = true;
                }
                else
                {
                    _isPlanExists = false;
                }
                NotifyPropertyChanged("Plan");
            }
        }

        /// <summary>
        /// Looks up the code using the name field that matches the current exchange. Any exception
        /// from the lookup is logged through GeneralEvents and the method returns an empty string
        /// instead of throwing.
        /// </summary>
        public string GetScripCode()
        {
            try
            {
                switch (_exchange)
                {
                    case Exchange.NSEFO:
                        return Utility.GetScripCode(_exchange, _scripNameNF);

                    case Exchange.BSEFO:
                        return Utility.GetScripCode(_exchange, _scripNameBF);
                    default:
                        return Utility.GetScripCode(_exchange, _scripName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.notify_ErrorLog(null, ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the name field matching the current exchange, which may still be null if that
        /// field was never set. Switching Exchange afterwards makes this read a different field.
        /// </summary>
        public string GetScripName()
        {
            try
            {
                switch (_exchange)
                {
                    case Exchange.NSEFO:
                        return this._scripNameNF;

                    case Exchange.BSEFO:
                        return this._scripNameBF;
                    default:
                        return this._scripName;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.notify_ErrorLog(null, ex);
            }
            return string.Empty;
        }


        /// <summary>
        /// Writes only the field for the current exchange and raises no PropertyChanged, so views
        /// bound to ScripNameNF or ScripNameBF are not updated. A later exchange change makes the
        /// getters read another field.
        /// </summary>
        public void SetScripName(string scrpName)
        {
            switch (_exchange)
            {
                case Exchange.NSEFO:
                    this._scripNameNF = scrpName;
                    break;

                case Exchange.BSEFO:
                    this._scripNameBF = scrpName;
                    break;

                default:
                    this._scripName = scrpName;
                    break;
            }
        }

        private OrderCurrentStatus _currentStatus;
        /// <summary>
        /// The note the placing module writes on the order, read back when its status arrives; the
        /// code, transaction type and status below are this order's own values under the names those
        /// readers use.
        /// </summary>
        public string OrderNote { get; set; }
        /// <summary>
        /// Recomputed on every read through GetScripCode, so it follows exchange and name changes
        /// but reads as empty when the lookup fails.
        /// </summary>
        public string ScripCode { get { return GetScripCode(); } }
        public OrderType TransactionType { get { return OrderType; } }
        /// <summary>
        /// Alias of CurrentStatus; its setter raises only "CurrentStatus", not this name.
        /// </summary>
        public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

        /// <summary>
        /// This setter raises PropertyChanged on every assignment, even of an unchanged status.
        /// </summary>
        public OrderCurrentStatus CurrentStatus
        {
            get { return _currentStatus; }
            set { _currentStatus = value; NotifyPropertyChanged("CurrentStatus"); }
        }


        /// <summary>
        /// Example: Buy with TimeTrigger on an exchange whose market segment is CO gives
        /// MISCoverOrderBuy; the same order on any other segment gives MISBuy; Buy with any product
        /// other than MTF or TimeTrigger gives NormalBuy.
        /// </summary>
        public OrderTradeType GetOrderTradeType()
        {
            // Returned only when BuySell is neither Buy nor Sell.
            OrderTradeType orderTradeType = OrderTradeType.NormalBuy;
            switch (_buySell)
            {
                case BuySellType.Buy:
                    if (_productType == ProductType.TimeTrigger)
                    {
                        // The market segment is consulted only for TimeTrigger orders; MTF orders
                        // go straight to the MIS types.
                        if (CommonFuctions.GetMarketSegmentID(_exchange) == MarketSegmentID.CO)
                        {
                            return OrderTradeType.MISCoverOrderBuy;
                        }
                    }
                    if (_productType == ProductType.MTF || _productType == ProductType.TimeTrigger)
                        return OrderTradeType.MISBuy;
                    else
                        return OrderTradeType.NormalBuy;
                case BuySellType.Sell:
                    // SAM is checked before product type, so a SAM sell gives SAMSell whatever the
                    // product or segment; otherwise the same CO, MIS and normal choices as the Buy
                    // branch apply.
                    if (this.IsSAM)
                        return OrderTradeType.SAMSell;
                    else if (_productType == ProductType.TimeTrigger)
                    {
                        if (CommonFuctions.GetMarketSegmentID(_exchange) == MarketSegmentID.CO)
                        {
                            return OrderTradeType.MISCoverOrderSell;
                        }

                    }
                    if (_productType == ProductType.MTF || _productType == ProductType.TimeTrigger)
                        return OrderTradeType.MISSell;
                    else
                        return OrderTradeType.NormalSell;
            }
            return orderTradeType;
        }

        /// <summary>
        /// Exit-leg trade type, driven by ChildBuySell rather than BuySell. MTF and TimeTrigger map
        /// to the MIS types here, as they do in GetOrderTradeType; the CO segment is not considered.
        /// </summary>
        public OrderTradeType GetChildOrderTradeType()
        {
            // As in GetOrderTradeType, a ChildBuySell that is neither Buy nor Sell falls through
            // to NormalBuy.
            OrderTradeType orderTradeType = OrderTradeType.NormalBuy;
            switch (_childBuySell)
            {
                case BuySellType.Buy:
                    if (this._productType == ProductType.MTF || this._productType == ProductType.TimeTrigger)
                        return OrderTradeType.MISBuy;
                    else
                        return OrderTradeType.NormalBuy;
                case BuySellType.Sell:
                    if (this._productType == ProductType.MTF || this._productType == ProductType.TimeTrigger)
                        return OrderTradeType.MISSell;
                    else
                        return OrderTradeType.NormalSell;
            }
            return orderTradeType;
        }


        /// <summary>
        /// BracketQty, ExpiryDate and StrikePrice store values without notification.
        /// </summary>
        private int _bracketQty;
        public int BracketQty
        {
            get { return _bracketQty; }
            set { _bracketQty = value; }
        }

        private string _expiryDate;
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; }
        }



        /// <summary>
        /// Raises FutOption only when the value actually changes.
        /// </summary>
        private string _FutOption;
        public string FutOption
        {
            get { return _FutOption; }
            set { if (_FutOption != value) { _FutOption = value; NotifyPropertyChanged("FutOption"); } }
        }


        private float _strikePrice;
        public float StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the plan, RiskMargin and
        /// ScripInfo objects and copies the event's delegate, so the original's PropertyChanged
        /// subscribers also receive the clone's notifications.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// The setter raises ScripInfo on every assignment, even of the same object.
        /// </summary>
        IScripInfo _iScripInfo;
        public IScripInfo ScripInfo
        {
            get { return this._iScripInfo; }
            set { _iScripInfo = value; NotifyPropertyChanged("ScripInfo"); }
        }

        /// <summary>
        /// The constructor sets this to BO_BracketOrder; the setter raises ProductID only on a real
        /// change.
        /// </summary>
        private ProductCode _productCode;
        public ProductCode ProductID
        {
            get { return this._productCode; }
            set
            {
                if (_productCode != value)
                {
                    this._productCode = value;
                    NotifyPropertyChanged("ProductID");
                }
            }
        }

        private string _productSubCode;
        public string ProductSubCode
        {
            get { return this._productSubCode; }
            set { if (this._productSubCode != value) { this._productSubCode = value; NotifyPropertyChanged("ProductSubCode"); } }
        }

        private bool _isValidOrder;
        public bool IsValidOrder
        {
            get { return this._isValidOrder; }
            set
            {
                if (_isValidOrder != value)
                {
                    _isValidOrder = value; NotifyPropertyChanged("IsValidOrder");
                }
            }
        }

        private string _instrumentType;
        public string InstrType
        {
            get { return this._instrumentType; }
            set { if (this._instrumentType != value) { this._instrumentType = value; NotifyPropertyChanged("InstrType"); } }
        }

        private string _optionType;
        public string OptionType
        {
            get { return _optionType; }
            set { if (_optionType != value) { _optionType = value; NotifyPropertyChanged("OptionType"); } }
        }

        /// <summary>
        /// The property name differs from its field _isFromOtherModule, and the setter raises no
        /// notification.
        /// </summary>
        private bool _isFromOtherModule;
        public bool IsPriceFromOtherModule
        {
            get { return _isFromOtherModule; }
            set { _isFromOtherModule = value; }
        }

        private bool _isParentCompleted = false;
        public bool IsParentCompleted
        {
            get { return _isParentCompleted; }
            set { _isParentCompleted = value; }
        }

        /// <summary>
        /// Plain storage; the Exchange setter changes the margin object held here rather than
        /// replacing it, so any clone holding the same object sees that reset too.
        /// </summary>
        private IMargin _riskMargin;
        public IMargin RiskMargin
        {
            get { return _riskMargin; }
            set { _riskMargin = value; }
        }

        private string _EDISRefNo;
        /// <summary>
        /// CTCLID and OriginalPlatform are plain auto-properties without notification.
        /// </summary>
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        public string EDISRefNo
        {
            get { return _EDISRefNo; }
            set { _EDISRefNo = value; }
        }


        /// <summary>
        /// Starts at zero and, like EDISRefNo, is stored without raising PropertyChanged.
        /// </summary>
        private int _EDISPlacedQty = 0;
        public int EDISPlacedQty
        {
            get { return _EDISPlacedQty; }
            set { _EDISPlacedQty = value; }
        }

    }
}
