/*
 * Holds the state of one ordinary order while it is entered and tracked: the instrument, side,
 * quantity, prices, customer, plan, status and margin. Most setters store a value only when it
 * differs from the current one and then raise PropertyChanged with the property name, so bound
 * views refresh. A few simple values are plain storage with no notification. Exchange and
 * ProductType are linked: changing either recomputes EDISPlacedQty through
 * GetEDISApprovalAppliedStatus, and changing the exchange also zeroes the buy margin and span on
 * RiskMargin. The scrip name is kept in three slots, one for NSEFO, one for BSEFO and one for
 * every other exchange, and GetScripName, SetScripName and GetScripCode pick the slot from the
 * current exchange, so the exchange should be set before the name is read or written.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class NormalOrder : ICustomer, IOrderDetail, IOrder, ITracking, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// These three order-book values are plain text with no change notification. They start at
        /// globelstring rather than null, while orderRMSCode below starts as null.
        /// </summary>
        private string shareOrdID = globelstring;
        private string executedPrice = globelstring;
        private string executedQty = globelstring;
        private string orderRMSCode;

        /// <summary>
        /// Builds an order for one exchange and product with an optional plan. The property setters
        /// run here before any handler can be attached, so their change events reach no one. A null
        /// plan leaves IsPlanExists at false.
        /// </summary>
        public NormalOrder(Pelralix.TradeTiger.Global.Exchange exchange, ProductType productType, IPlan plan)
        {
            this.IgPlan = plan;
            this.Exchange = exchange;
            this.ProductType = productType;
            // AdvOrderType is fixed to Normal here, and its setter is private, so only this class
            // can change it.
            this.AdvOrderType = AdvOrderType.Normal;
            this.ProductID = ProductCode.None;
            if (plan != null)
            {
                this.IsPlanExists = true;
            }
            // EDISPlacedQty is recomputed once more after both values are in place. The Exchange
            // and ProductType setters recompute only when the new value differs from the field's
            // default, so this line makes EDISPlacedQty reflect the pair even when one or both
            // setters skipped their work.
            this.EDISPlacedQty = GetEDISApprovalAppliedStatus(exchange, productType);
        }

        #region IOrder Members

        private bool isPlanExists;
        /// <summary>
        /// This flag usually follows IgPlan, whose setter sets it to true for a non-null plan and
        /// false for null, but it can also be set directly.
        /// </summary>
        public bool IsPlanExists
        {
            get { return isPlanExists; }
            set
            {
                if (isPlanExists != value)
                {
                    isPlanExists = value;
                    this.RaisePropertyChangedEvent("IsPlanExists");
                }
            }
        }

        private IgnitePlan _ignitePlan;
        /// <summary>
        /// Plan is kept apart from IgPlan, and setting it does not touch IsPlanExists.
        /// </summary>
        public IgnitePlan Plan
        {
            get { return _ignitePlan; }
            set
            {
                if (_ignitePlan != value)
                {
                    _ignitePlan = value;
                    this.RaisePropertyChangedEvent("Plan");
                }
            }
        }

        private IPlan _plan;
        /// <summary>
        /// Changing the plan also refreshes IsPlanExists, so bindings that watch either property
        /// update. Setting the same instance again does nothing.
        /// </summary>
        public IPlan IgPlan
        {
            get { return _plan; }
            set
            {
                if (_plan != value)
                {
                    _plan = value;
                    this.RaisePropertyChangedEvent("IgPlan");
                    if (_plan != null)
                    {
                        this.IsPlanExists = true;
                    }
                    else
                    {
                        this.IsPlanExists = false;
                    }
                    this.RaisePropertyChangedEvent("IsPlanExists");
                }
            }
        }

       private string scripName;
       /// <summary>
       /// This is the name slot for every exchange other than NSEFO and BSEFO. MessengerOrderInfo
       /// always writes this slot, whatever the exchange.
       /// </summary>
       public string ScripName
        {
            get { return scripName; }
            set
            {
                if (scripName != value)
                {
                    scripName = value;
                    this.RaisePropertyChangedEvent("ScripName");
                }
            }
        }

        private string scripNameNF;
        /// <summary>
        /// This is the name slot used when Exchange is NSEFO, and GetScripName and GetScripCode
        /// read it. Unlike most setters here, it raises PropertyChanged on every assignment, even
        /// when the value is the same.
        /// </summary>
        public string ScripNameNF
        {
            get { return scripNameNF; }
            set
            {
                scripNameNF = value;
                this.RaisePropertyChangedEvent("ScripNameNF");
            }
        }

        private string scripNameBF;
        /// <summary>
        /// This is the name slot used when Exchange is BSEFO. Like ScripNameNF, it raises
        /// PropertyChanged on every assignment.
        /// </summary>
        public string ScripNameBF
        {
            get { return scripNameBF; }
            set
            {
                scripNameBF = value;
                this.RaisePropertyChangedEvent("ScripNameBF");
            }
        }

        private Exchange exchange;
        /// <summary>
        /// Changing the exchange also changes which scrip-name slot the name methods use, so a name
        /// stored under the old exchange is not returned under the new one. For example, with
        /// Exchange NSE and ScripName set, switching to NSEFO makes GetScripName return ScripNameNF
        /// instead.
        /// </summary>
        public Exchange Exchange
        {
            get { return exchange; }
            set
            {
                if (value != exchange)
                {
                    exchange = value;
                    this.RaisePropertyChangedEvent("Exchange");
                    // The EDISPlacedQty setter raises no event itself, so the event for it is
                    // raised by hand below, after the margin reset.
                    this.EDISPlacedQty = GetEDISApprovalAppliedStatus(exchange, productType);
                    // A new exchange makes the margin worked out so far stale. The margin required
                    // and the span are zeroed so that old figures are not shown before the next
                    // calculation. The zeroing happens only when margin applies to the current
                    // ScripInfo and a RiskMargin instance is present.
                    if (OrderHelper.IsMarginApplicable(this.ScripInfo))
                    {
                        if (RiskMargin != null)
                        {
                            // The displayed buy margin and the internal buy margin are cleared
                            // together in one chained assignment.
                            RiskMargin.DisplayBuyMarginReq = RiskMargin.BuyMarginReq = 0;
                            // Only margin objects that also implement IDerivativeMarginCalc carry
                            // a span. For any other margin the cast gives null, and only the buy
                            // margin is reset.
                            IDerivativeMarginCalc marginCalc = RiskMargin as IDerivativeMarginCalc;
                            if (marginCalc != null)
                            {
                                marginCalc.SpanValue = 0;
                            }
                        }
                    }
                    this.RaisePropertyChangedEvent("EDISPlacedQty");
                }
            }
        }

        private string segmentName;
        public string SegmentName
        {
            get { return segmentName; }
            set
            {
                if (segmentName != value)
                {
                    segmentName = value;
                    this.RaisePropertyChangedEvent("SegmentName");
                }
            }
        }

        private string displaySegmentName;
        public string DisplaySegmentName
        {
            get { return displaySegmentName; }
            set
            {
                if (displaySegmentName != value)
                {
                    displaySegmentName = value;
                    this.RaisePropertyChangedEvent("DisplaySegmentName");
                }
            }
        }

       private BuySellType buySell;
       public BuySellType BuySell
        {
            get { return buySell; }
            set
            {
                if (buySell != value)
                {
                    buySell = value;
                    this.RaisePropertyChangedEvent("BuySell");
                }
            }
        }

        private OrderType orderType;
        public OrderType OrderType
        {
            get { return orderType; }
            set
            {
                if (orderType != value)
                {
                    orderType = value;
                    this.RaisePropertyChangedEvent("OrderType");
                }
            }
        }

        private string customerID;
        public string CustomerID
        {
            get { return customerID; }
            set
            {
                if (customerID != value)
                {
                    customerID = value;
                    this.RaisePropertyChangedEvent("CustomerID");
                }
            }
        }

        private int quantity;
        public int Quantity
        {
            get { return quantity; }
            set
            {
                if (quantity != value)
                {
                    quantity = value;
                    this.RaisePropertyChangedEvent("Quantity");
                }
            }
        }

        private int disclosedQty;
        public int DisclosedQty
        {
            get { return disclosedQty; }
            set
            {
                if (disclosedQty != value)
                {
                    disclosedQty = value;
                    this.RaisePropertyChangedEvent("DisclosedQty");
                }
            }
        }

        private decimal orderPrice;
        /// <summary>
        /// OrderPriceType is derived from this value, but no OrderPriceType event is raised when
        /// the price changes, so bindings on the price type must listen for OrderPrice.
        /// </summary>
        public decimal OrderPrice
        {
            get { return orderPrice; }
            set
            {
                if (orderPrice != value)
                {
                    orderPrice = value;
                    this.RaisePropertyChangedEvent("OrderPrice");
                }
            }
        }

        private decimal triggerPrice;
        public decimal TriggerPrice
        {
            get { return triggerPrice; }
            set
            {
                if (triggerPrice != value)
                {
                    triggerPrice = value;
                    this.RaisePropertyChangedEvent("TriggerPrice");
                }
            }
        }

        private string dpClientID;
        public string DPClientID
        {
            get { return dpClientID; }
            set
            {
                if (dpClientID != value)
                {
                    dpClientID = value;
                    this.RaisePropertyChangedEvent("DPClientID");
                }
            }
        }

        private ProductType productType;
        public ProductType ProductType
        {
            get { return productType; }
            set
            {
                if (productType != value)
                {
                    productType = value;
                    this.RaisePropertyChangedEvent("ProductType");
                    // This is the same EDISPlacedQty recompute as in the Exchange setter, but a
                    // product change leaves RiskMargin untouched.
                    this.EDISPlacedQty = GetEDISApprovalAppliedStatus(exchange, productType);
                    this.RaisePropertyChangedEvent("EDISPlacedQty");
                }
            }
        }

        /// <summary>
        /// This field stores the value behind IsSAM and keeps it even while the order is a buy.
        /// GetOrderTradeType also reads it directly.
        /// </summary>
        private bool isSAM;
        /// <summary>
        /// Signifies whether the order is a Spread Order.
        /// </summary>
        public bool ValidatePriceFlage { get; set; }
        public decimal ProfitOrder { get; set; }
        public bool IsProfitOrder { get; set; }
        public string ERMode { get; set; }
        public string PortfolioName { get; set; }
        
        /// <summary>
        /// The getter reads as false for any side other than Sell, whatever is stored. The setter
        /// stores and notifies regardless of side. For example, set IsSAM to true while BuySell is
        /// Buy and it reads false; set BuySell to Sell and it then reads true. No IsSAM event is
        /// raised when BuySell changes.
        /// </summary>
        public bool IsSAM
        {
            get 
            {
                switch (buySell)
                {
                    case BuySellType.Sell:
                        {
                            return isSAM;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            set
            {
                if (isSAM != value)
                {
                    isSAM = value;
                    this.RaisePropertyChangedEvent("IsSAM");
                }
            }
        }

        private OrderValidity validity;
        public OrderValidity Validity
        {
            get { return validity; }
            set
            {
                if (value != validity)
                {
                    validity = value;
                    this.RaisePropertyChangedEvent("Validity");
                }
            }
        }

        private string gTDDate;
        /// <summary>
        /// The date is kept as text exactly as given. Nothing here parses it or checks it against
        /// Validity.
        /// </summary>
        public string GTDDate
        {
            get { return gTDDate; }
            set
            {
                if (gTDDate != value)
                {
                    gTDDate = value;
                    this.RaisePropertyChangedEvent("GTDDate");
                }
            }
        }

        private string channelCode;
        public string ChannelCode
        {
            get { return channelCode; }
            set
            {
                if (channelCode != value)
                {
                    channelCode = value;
                    this.RaisePropertyChangedEvent("ChannelCode");
                }
            }
        }

        private AdvOrderType advOrderType;
        public AdvOrderType AdvOrderType
        {
            get { return advOrderType; }
            private set { advOrderType = value; }
        }

        /// <summary>
        /// The Recommended values are plain storage with no change event. RecommendedOrderType and
        /// RecommendedSource feed MessengerOrderInfo.
        /// </summary>
        private string recommendedLoginID;
        public string RecommendedLoginID
        {
            get { return recommendedLoginID; }
            set { recommendedLoginID = value; }
        }

        private string recommendedExchangeName;
        public string RecommendedExchangeName
        {
            get { return recommendedExchangeName; }
            set { recommendedExchangeName = value; }
        }

        private string recommendedScripName;
        public string RecommendedScripName
        {
            get { return recommendedScripName; }
            set { recommendedScripName = value; }
        }

        private string recommendedRequestID;
        public string RecommendedRequestID
        {
            get { return recommendedRequestID; }
            set { recommendedRequestID = value; }
        }

        private string recommendedOrderType;
        public string RecommendedOrderType
        {
            get { return recommendedOrderType; }
            set { recommendedOrderType = value; }
        }

        private string recommendedOrderTradeType;
        public string RecommendedOrderTradeType
        {
            get { return recommendedOrderTradeType; }
            set { recommendedOrderTradeType = value; }
        }

        private RecommendedSource recommendedSource;
        public RecommendedSource RecommendedSource
        {
            get { return recommendedSource; }
            set { recommendedSource = value; }
        }

        private string surveillanceIndicator;
        public string SurveillanceIndicator
        {
            get
            {
                return surveillanceIndicator;
            }
            set
            {
                surveillanceIndicator = value;
            }
        }

        #endregion

        #region IOrderDetail Members

        //Do Not Add Volatile to PropertyChanged
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// These are the backing fields for the ICustomer properties further down.
        /// </summary>
        private string customerName;
        private string s2kId;
        private string dpId;

        /// <summary>
        /// Raises PropertyChanged for one property name and does nothing when there are no
        /// subscribers. The name strings passed in must match the property names exactly for
        /// bindings to react.
        /// </summary>
        private void RaisePropertyChangedEvent(string name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone makes a shallow copy. Value fields are duplicated, but the copy shares the same
        /// ScripInfo, RiskMargin and plan objects, and it also shares the same PropertyChanged
        /// subscribers because the event's delegate field is copied too. A margin reset made
        /// through one order's RiskMargin is therefore seen by the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region ICustomer Members

        public string CustomerName
        {
            get { return customerName; }
            set
            {
                if (customerName != value)
                {
                    customerName = value;
                    this.RaisePropertyChangedEvent("CustomerName");
                }
            }
        }
        public string S2kID
        {
            get { return s2kId; }
            set
            {
                if (s2kId != value)
                {
                    s2kId = value;
                    this.RaisePropertyChangedEvent("S2kID");
                }
            }
        }
        public string DPID
        {
            get { return dpId; }
            set
            {
                if (dpId != value)
                {
                    dpId = value;
                    this.RaisePropertyChangedEvent("DPID");
                }
            }
        }

        #endregion

        /// <summary>
        /// Order Trade Type calculations.
        /// </summary>
        /// <returns></returns>
        public OrderTradeType GetOrderTradeType()
        {
            // The result starts as NEW, which is returned for any BuySell value other than Buy or
            // Sell.
            OrderTradeType result = OrderTradeType.NEW;

            switch (this.buySell)
            {
                case BuySellType.Buy:
                    {
                        // For a buy on NSE or BSE, NormalIntraday gives W, Compulsory_Delivery
                        // gives P and any other product gives NEW.
                        if (this.exchange == Exchange.NSE || this.exchange == Exchange.BSE)
                        {
                            if (this.productType == ProductType.NormalIntraday)
                            {
                                return OrderTradeType.W;
                            }
                            else if (this.productType == ProductType.Compulsory_Delivery)
                            {
                                return OrderTradeType.P;
                            }
                            else
                            {
                                return OrderTradeType.NEW;
                            }
                        }
                        // For a buy on any other exchange, such as NSEFO, both NormalIntraday and
                        // Compulsory_Delivery give W, so P is returned only for NSE and BSE.
                        if (this.productType == ProductType.NormalIntraday || this.productType == ProductType.Compulsory_Delivery)
                        {
                            return OrderTradeType.W;
                        }
                        return OrderTradeType.NEW;
                    }

                case BuySellType.Sell:
                    {
                        // IsSAM is checked first, so a SAM sell returns M whatever the exchange or
                        // product.
                        if (this.IsSAM)
                        {
                            return OrderTradeType.M;
                        }
                        // For a sell on NSE or BSE, NormalIntraday gives X and Compulsory_Delivery
                        // gives Z, while other exchanges give X for both. A sell that matches none
                        // of these leaves the switch and ends with R, because isSAM was already
                        // found false above. For example, a non-SAM sell on NSE with a product
                        // other than those two returns R.
                        if (this.exchange == Exchange.NSE || this.exchange == Exchange.BSE)
                        {
                            if (this.productType == ProductType.NormalIntraday)
                            {
                                return OrderTradeType.X;
                            }
                            if (this.productType == ProductType.Compulsory_Delivery)
                            {
                                return OrderTradeType.Z;
                            }
                        }
                        else if (this.productType == ProductType.NormalIntraday || this.productType == ProductType.Compulsory_Delivery)
                        {
                            return OrderTradeType.X;
                        }
                    }
                    break;

                default:
                    return result;
            }

            if (this.isSAM)
            {
                return OrderTradeType.M;
            }
            else
            {
                return OrderTradeType.R;
            }
        }

        /// <summary>
        /// Picks the scrip-name slot that matches the current exchange and asks Utility for its
        /// code. Any exception is reported through GeneralEvents and turned into an empty string,
        /// so callers get "" instead of an exception.
        /// </summary>
        public string GetScripCode()
        {
            try
            {
                switch (exchange)
                {
                    case Exchange.NSEFO:
                        {
                            return Utility.GetScripCode(exchange, this.scripNameNF);
                        }
                    case Exchange.BSEFO:
                        {
                            return Utility.GetScripCode(exchange, this.scripNameBF);
                        }
                    default:
                        {
                            return Utility.GetScripCode(exchange, this.scripName);
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return "";
            }
        }
        /// <summary>
        /// Uses the same slot choice as GetScripCode and returns the stored name, which is null if
        /// that slot was never set.
        /// </summary>
        public string GetScripName()
        {
            try
            {
                switch (exchange)
                {
                    case Exchange.NSEFO:
                        {
                            return this.scripNameNF;
                        }
                    case Exchange.BSEFO:
                        {
                            return this.scripNameBF;
                        }
                    default: 
                        {
                            return this.scripName;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return "";
            }
        }
        /// <summary>
        /// Writes through the matching property so that slot's change event fires. Call it after
        /// Exchange is set, because a later exchange change leaves the name in the old slot.
        /// </summary>
        public void SetScripName(string scrpName)
        {
            switch (exchange)
            {
                case Exchange.NSEFO:
                    {
                        this.ScripNameNF = scrpName; 
                        break;
                    }
                case Exchange.BSEFO:
                    {
                        this.ScripNameBF = scrpName;
                        break;
                    }
                default: 
                    {
                        this.ScripName = scrpName;
                        break;
                    }
            }
        }

        public OrderPriceType OrderPriceType
        {
            get
            {
                // The price type comes only from OrderPrice: zero means Market and any other
                // value means Limit. TriggerPrice plays no part.
                if (OrderPrice == 0)
                    return OrderPriceType.Market;
                else
                    return OrderPriceType.Limit;
            }
        }

        public string ShareOrdID
        {
            get
            {
                return shareOrdID;
            }
            set
            {
                shareOrdID = value;
            }
        }


        public string ExecutedPrice
        {
            get
            {
                return executedPrice;
            }
            set
            {
                executedPrice = value;
            }
        }


        public string ExecutedQty
        {
            get
            {
                return executedQty;
            }
            set
            {
                executedQty = value;
            }
        }

        public string OrderRMSCode
        {
            get
            {
                return orderRMSCode;
            }
            set
            {
                orderRMSCode = value;
            }
        }

        /// <summary>
        /// Builds a four-field comma-separated line: the ScripName slot, a user identifier, a side
        /// code, and the numeric value of RecommendedSource with no trailing comma. Any exception
        /// is logged and yields an empty string.
        /// </summary>
        public string MessengerOrderInfo()
        {
            StringBuilder sbOrderInfo;
            string strMsgOrderInfo;

            try
            {
                sbOrderInfo = new StringBuilder();

                // For orders sourced from alerts, when the current exchange's name slot differs
                // from ScripName, the display segment name is cleared while the text is built. For
                // example, with Exchange NSEFO and ScripNameNF different from ScripName,
                // DisplaySegmentName becomes empty.
                if (this.RecommendedSource == RecommendedSource.Alerts)
                {
                    if (this.scripName != this.GetScripName())
                    {
                        this.DisplaySegmentName = string.Empty;
                    }
                }

                // The first field always comes from ScripName, even on NSEFO or BSEFO, and never
                // from the exchange's own slot.
                sbOrderInfo.Append(this.ScripName).Append(",");

                // The two Smart Trader user IDs send the dealer ID in the second field, and every
                // other user sends the login ID.
                if (UserInfo.UserId == Constants.User.Smart_Trader || UserInfo.UserId == Constants.User.Smart_Trader_NRI)
                {
                    sbOrderInfo.Append(UserInfo.DealerId).Append(",");
                }
                else
                    sbOrderInfo.Append(UserInfo.LoginID).Append(",");

                string recommendedType = this.RecommendedOrderType;
                // A RecommendedOrderType that matches neither constant, null included, leaves the
                // third field empty, so two commas appear in a row. For example, scrip X, login L,
                // an unknown type and a source value of 1 give "X,L,,1".
                if (recommendedType == UTConstantsTT1.BuyOrderType)
                {
                    sbOrderInfo.Append(UTConstantsTT1.BuyS).Append(",");
                }
                else if (recommendedType == UTConstantsTT1.SellOrderType)
                {
                    sbOrderInfo.Append(UTConstantsTT1.SellS).Append(",");
                }
                else
                {
                    sbOrderInfo.Append("").Append(",");
                }

                // The source goes out as its integer value, not its name.
                sbOrderInfo.Append((int)this.RecommendedSource);

                strMsgOrderInfo = sbOrderInfo.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, "Reference - " + ex.Message + "\r\n" + ex.StackTrace);
                strMsgOrderInfo = string.Empty;
            }
            return strMsgOrderInfo;
        }


        private OrderCurrentStatus status;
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
        /// The change event is raised under the name CurrentStatus only. SKOrderStatus reads this
        /// value but gets no event of its own.
        /// </summary>
        public OrderCurrentStatus CurrentStatus
        {
            get
            {
                return status;
            }
            set
            {
                if (status != value)
                {
                    status = value;
                    this.RaisePropertyChangedEvent("CurrentStatus");
                }
            }
        }


        /// <summary>
        /// BracketQty, ExpiryDate and StrikePrice are plain storage with no change event, unlike
        /// most order fields above, so bindings will not see updates to them.
        /// </summary>
        private int bracketQty;
        public int BracketQty
        {
            get
            {
                return bracketQty;
            }
            set
            {
                bracketQty = value;
            }
        }


        private string expiryDate;
        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
            }
        }


        private bool isValidOrder;
        /// <summary>
        /// Return whether the Order can go to the Order book is it is successfully Placed in the backend
        /// </summary>
        public bool IsValidOrder
        {
            get
            {
                return isValidOrder;
            }
            set
            {
                if (isValidOrder != value)
                {
                    isValidOrder = value;
                    this.RaisePropertyChangedEvent("IsValidOrder");
                }
            }
        }

        private string instrType;
        public string InstrType
        {
            get { return instrType; }
            set
            {
                if (instrType != value)
                {
                    instrType = value;
                    this.RaisePropertyChangedEvent("InstrType");
                }
            }
        }

        private string optionType;
        public string OptionType
        {
            get { return optionType; }
            set
            {
                if (optionType != value)
                {
                    optionType = value;
                    this.RaisePropertyChangedEvent("OptionType");
                }
            }
        }

        private string futOption;
        public string FutOption
        {
            get { return futOption; }
            set
            {
                if (futOption != value)
                {
                    futOption = value;
                    this.RaisePropertyChangedEvent("FutOption");
                }
            }
        }

        private float strikePrice;
        public float StrikePrice
        {
            get
            {
                return strikePrice;
            }
            set
            {
                strikePrice = value;
            }
        }

        private IScripInfo scripInfo = null;
        /// <summary>
        /// This setter raises its event on every set, even for the same instance. The Exchange
        /// setter passes this value to OrderHelper.IsMarginApplicable, so it has to be set before
        /// the exchange changes for that margin reset to happen.
        /// </summary>
        public IScripInfo ScripInfo
        {
            get { return scripInfo; }
            set
            {
                scripInfo = value;
                this.RaisePropertyChangedEvent("ScripInfo");
            }
        }

        /// <summary>
        /// ProductID starts at None, and the constructor sets it to None again.
        /// </summary>
        private ProductCode productCode = ProductCode.None;
        public ProductCode ProductID
        {
            get { return productCode; }
            set
            {
                if (productCode != value)
                {
                    productCode = value;
                    this.RaisePropertyChangedEvent("ProductID");
                }
            }
        }


        private string productSubCode;
        public string ProductSubCode
        {
            get { return productSubCode; }
            set
            {
                if (productSubCode != value)
                {
                    productSubCode = value;
                    this.RaisePropertyChangedEvent("ProductSubCode");
                }
            }
        }

        private bool isPriceFromOtherModule = false;
        public bool IsPriceFromOtherModule
        {
            get { return isPriceFromOtherModule; }
            set { isPriceFromOtherModule = value; }
        }

        #region IOrder Members

        private IMargin _riskMargin = null;
        /// <summary>
        /// Set margin it is newly created instance. 
        /// </summary>
        public IMargin RiskMargin
        {
            get { return _riskMargin; }
            set
            {
                if (_riskMargin == null || (_riskMargin != null && !_riskMargin.Equals(value)))
                {
                    _riskMargin = value;
                }
            }
        }

        #endregion

        private bool isParentCompleted = false;
        public bool IsParentCompleted
        {
            get
            {
                return isParentCompleted;
            }
            set
            {
                isParentCompleted = value;
            }
        }

        private string ediSRefNo = null;
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        public string EDISRefNo
        {
            get
            {
                return ediSRefNo;
            }
            set
            {
                ediSRefNo = value;
            }
        }

        private int ediSPlacedQty = 0;

        /// <summary>
        /// The constructor and the Exchange and ProductType setters assign this from
        /// GetEDISApprovalAppliedStatus. The setter raises nothing itself, which is why those
        /// setters raise the event by hand.
        /// </summary>
        public int EDISPlacedQty
        {
            get { return ediSPlacedQty; }
            set
            {
                ediSPlacedQty = value;
            }
        }
    }
}
