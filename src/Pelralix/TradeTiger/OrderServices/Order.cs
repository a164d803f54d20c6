/*
 * Holds the state of one BracketTSL order as a bindable object. Most settable fields raise
 * PropertyChanged through RaisePropertyChanged, and most of them do so only when the value
 * actually changes. Exchange and ProductType together drive SegmentName, which is recomputed
 * whenever either one changes. The exchange also picks which of three scrip-name fields
 * GetScripName, SetScripName and GetScripCode read or write. GetOrderTradeType and
 * GetChildOrderTradeType derive a trade category for the parent and child legs from side, product
 * type and exchange segment. Some members, such as the response-server values and RiskMargin, are
 * plain storage that raises no notification, and Clone returns a shallow copy.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class BracketTSLOrder : IBracketTSLOrder, ICloneable
    {
        #region Constructors
        /// <summary>
        /// IgPlan is assigned first, so IsPlanExists already matches the plan before the other
        /// setters run. Exchange is assigned while productType still holds its default, so the
        /// segment computed in that setter can be provisional. The ProductType setter recomputes it
        /// only when the type differs from the default. The final SegmentName assignment recomputes
        /// from both values, so the segment is right in every case. AdvOrderType can only be set
        /// here, and it is fixed to BracketTSL.
        /// </summary>
        public BracketTSLOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            this.IgPlan = plan;
            this.Exchange = exchange;
            this.ProductType = productType;
            this.AdvOrderType = AdvOrderType.BracketTSL;
            this.ProductID = ProductCode.None;
            if(plan != null)
            {
                this.IsPlanExists = true;
                this.RaisePropertyChanged("PlanCode");
            }
            // Both limits start at zero rather than null. Because the setters compare before
            // notifying, a later assignment of 0 raises nothing, while an assignment of null does,
            // since a null decimal? and 0 are unequal.
            this.LowerPrice = 0;
            this.UpperPrice = 0;
            this.SegmentName = ExchangeSegments.GetExchangeSegment(exchange, productType);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A spread order: changing its exchange clears the margin worked out so far.
        /// </summary>
        public bool IsSpready { get; set; }

        private bool isPlanExists;

        /// <summary>
        /// The setter is private. The IgPlan setter keeps this flag in step with whether an IPlan
        /// is attached.
        /// </summary>
        public bool IsPlanExists
        {
            get { return isPlanExists; }
            private set { isPlanExists = value; }
        }
        
        private IgnitePlan plan;

        /// <summary>
        /// This is a separate IgnitePlan reference from IgPlan. Assigning it raises no notification
        /// and leaves IsPlanExists unchanged.
        /// </summary>
        public IgnitePlan Plan
        {
            get { return plan; }
            set { plan = value; }
        }
        private string scripName;

        public string ScripName
        {
            get { return scripName; }
            set {
                if (scripName != value)
                {
                    scripName = value;
                    RaisePropertyChanged("ScripName");
                }
            }
        }
        private string scripNameNF;

        /// <summary>
        /// Unlike most setters here, this one and ScripNameBF raise their notification on every
        /// assignment, even when the value is the same. GetScripName reads this field for MCX and
        /// ScripNameBF for BSE.
        /// </summary>
        public string ScripNameNF
        {
            get { return scripNameNF; }
            set { scripNameNF = value;
            RaisePropertyChanged("ScripNameNF");
            }
        }
        private string scripNameBF;

        public string ScripNameBF
        {
            get { return scripNameBF; }
            set { scripNameBF = value; 
                  RaisePropertyChanged("ScripNameBF");
            }
        }
        
        private Exchange exchange;

        /// <summary>
        /// The Exchange notification goes out first. SegmentName is then recomputed from the new
        /// exchange and the current product type; its setter notifies only when the text differs.
        /// The closing SegmentName notification is raised unconditionally, so listeners read the
        /// segment again after any margin reset.
        /// </summary>
        public Exchange Exchange
        {
            get { return exchange; }
            set
            {
                if (value != this.exchange)
                {
                    this.exchange = value;
                    RaisePropertyChanged("Exchange");
                    this.SegmentName = ExchangeSegments.GetExchangeSegment(this.exchange, this.productType);
                     // For a spread order, any margin worked out for the previous exchange is
                     // cleared. Otherwise the old margin required and span figures would stay on
                     // the order after the exchange changes.
                     if(IsSpready)
                    {
                        if ( this.RiskMargin != null)
                        {
                           // A single chained assignment zeroes both the displayed and the
                           // underlying buy margin required. The margin reset touches only these
                           // buy-side figures and, for derivative margin objects, the span value.
                           RiskMargin.DisplayBuyMarginReq = RiskMargin.BuyMarginReq = 0;
                           // Only derivative margin objects carry a span value, so other IMargin
                           // types keep just the margin required reset.
                           IDerivativeMarginCalc marginCalc = RiskMargin as IDerivativeMarginCalc;
                           if(marginCalc!=null)
                           {
                               marginCalc.SpanValue = 0;
                           }
                        }
                    }
                    RaisePropertyChanged("SegmentName");
                }
            }
        }

        private string sSegmentName;

        /// <summary>
        /// Callers can assign a segment directly, but the next change to Exchange or ProductType
        /// overwrites it with the value from ExchangeSegments.
        /// </summary>
        public string SegmentName
        {
            get { return sSegmentName; }
            set
            {
                if (sSegmentName != value)
                {
                    sSegmentName = value;
                    RaisePropertyChanged("SegmentName");
                }
            }
        }

        private string sDisplaySegmentName;

        /// <summary>
        /// Nothing in this class assigns or derives this field. It is kept apart from SegmentName
        /// and changes only when a caller sets it.
        /// </summary>
        public string DisplaySegmentName
        {
            get { return sDisplaySegmentName; }
            set
            {
                if (sDisplaySegmentName != value)
                {
                    sDisplaySegmentName = value;
                    RaisePropertyChanged("DisplaySegmentName");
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
                    RaisePropertyChanged("BuySell");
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
                    this.RaisePropertyChanged("OrderType");
                }
            }
        }
        private string customerID;

        public string CustomerID
        {
            get { return customerID; }
            set {
                if (customerID != value)
                {
                    customerID = value;
                    RaisePropertyChanged("CustomerID");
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
                    RaisePropertyChanged("Quantity");
                }
            }
        }
        private int disclosedQty;

        public int DisclosedQty
        {
            get { return disclosedQty; }
            set {
                if (disclosedQty != value)
                {
                    disclosedQty = value;
                    RaisePropertyChanged("DisclosedQty");
                }
            }
        }
        private decimal orderPrice;

        public decimal OrderPrice
        {
            get { return orderPrice; }
            set {
                if (orderPrice != value)
                {
                    orderPrice = value;
                    RaisePropertyChanged("OrderPrice");
                }
            }
        }

        private decimal triggerPrice;

        public decimal TriggerPrice
        {
            get { return triggerPrice; }
            set {
                if (triggerPrice != value)
                {
                    triggerPrice = value;
                    RaisePropertyChanged("TriggerPrice");
                }
            }
        }
        private string sDPClientID;
        public string DPClientID
        {
            get { return sDPClientID; }
            set
            {
                if (sDPClientID != value)
                {
                    sDPClientID = value;
                    RaisePropertyChanged("DPClientID");
                }
            }
        }
        private ProductType productType;

        /// <summary>
        /// The segment is recomputed as in the Exchange setter. A product type change leaves
        /// RiskMargin untouched, even on a spread order.
        /// </summary>
        public ProductType ProductType
        {
            get { return productType; }
            set {
                if (productType != value)
                {
                    productType = value;
                    RaisePropertyChanged("ProductType");
                    this.SegmentName = ExchangeSegments.GetExchangeSegment(this.exchange, this.productType);
                    RaisePropertyChanged("SegmentName");
                }
            }
        }

        private bool isSAM;

        public bool ValidatePriceFlage { get; set; }
        public decimal ProfitOrder { get; set; }
        public bool IsProfitOrder { get; set; }
        public string ERMode { get; set; }
        public string PortfolioName { get; set; }
        
        /// <summary>
        /// The stored flag is reported only while the side is Sell. For example, with isSAM true
        /// and BuySell Buy the getter returns false; switching BuySell back to Sell returns true
        /// again, because the setter's stored value is kept.
        /// </summary>
        public bool IsSAM
        {
            get {
                if (this.buySell == BuySellType.Sell)
                    return this.isSAM;
                else return false;
            }
            set {
                if (isSAM != value)
                {
                    isSAM = value;
                    RaisePropertyChanged("IsSAM");
                }
            }
        }
        private OrderValidity validity;

        public OrderValidity Validity
        {
            get { return validity; }
            set
            {
                if (validity != value)
                {
                    validity = value;
                    this.RaisePropertyChanged("Validity");
                }
            }
        }
        
        private string gTDDate;

        public string GTDDate
        {
            get { return gTDDate; }
            set {
                if (gTDDate != value)
                {
                    gTDDate = value;
                    RaisePropertyChanged("GTDDate");
                }
            }
        }
        private string channelCode;

        public string ChannelCode
        {
            get { return channelCode; }
            set { 
                if (channelCode != value)
                {
                    channelCode = value;
                    RaisePropertyChanged("ChannelCode");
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
        /// PropertyChanged starts with an empty handler, so raising it works before any subscriber
        /// attaches.
        /// </summary>
        private void RaisePropertyChanged(string strProperytyName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strProperytyName));
        }

        private decimal? lowerPrice;
        
        /// <summary>
        /// Nullable comparison is lifted, so moving between null and any number counts as a change
        /// and raises the notification.
        /// </summary>
        public decimal? LowerPrice
        {
            get { return lowerPrice;}
            set 
            {
                if (lowerPrice != value)
                {
                    lowerPrice = value;
                    this.RaisePropertyChanged("LowerPrice");
                }
            }

        }
        private decimal? upperPrice;
        
        public decimal? UpperPrice
        {
            get { return upperPrice; }
            set
            {
                if (upperPrice != value)
                {
                    upperPrice = value;
                    RaisePropertyChanged("UpperPrice");
                }
            }
        }
        private decimal childSLPrice;

        public decimal ChildSLPrice
        {
            get { return childSLPrice; }
            set {
                if (childSLPrice != value)
                {
                    childSLPrice = value;
                    RaisePropertyChanged("ChildSLPrice");
                }
            }
        }

        private OrderTrackStatus orderTrackStatus;

        public OrderTrackStatus OrdTrackStatus
        {
            get { return orderTrackStatus; }
            set {
                if (orderTrackStatus != value)
                {
                    orderTrackStatus = value;
                    RaisePropertyChanged("OrdTrackStatus");
                }
            }
        }
             private decimal displayTrigerPrice;

        /// <summary>
        /// The backing field keeps its own spelling, displayTrigerPrice, but holds the trailing
        /// start price shown to the user.
        /// </summary>
        public decimal DisplayTrailingStartPrice
        {
            get { return displayTrigerPrice; }
            set
            {
                if (displayTrigerPrice != value)
                {
                   displayTrigerPrice = value;
                    RaisePropertyChanged("DisplayTrailingStartPrice");
                }
            }
        }
        #region childOrder Properties
        private OrderType childOrderType;

        /// <summary>
        /// The child leg's type and side are stored separately from the parent's.
        /// GetChildOrderTradeType reads childBuySell together with the parent's ProductType.
        /// </summary>
        public OrderType ChildOrderType
        {
            get { return childOrderType; }
            set
            {
                if (childOrderType != value)
                {
                    childOrderType = value;
                    RaisePropertyChanged("ChildOrderType");
                }
            }
        }
        private BuySellType childBuySell;

        public BuySellType ChildBuySell
        {
            get { return childBuySell; }
            set {
                if (childBuySell != value)
                {
                    childBuySell = value;
                    RaisePropertyChanged("ChildBuySell");
                }
            }
        }
        #endregion
     
        #region Properties Part of Targeter
        private decimal targetPrice;

        public decimal TargetPrice
        {
            get { return targetPrice; }
            set {
                if (targetPrice != value)
                {
                    targetPrice = value;
                    RaisePropertyChanged("TargetPrice");
                }
            }
        }
        #endregion

        #region RecommendedFields
        public string RecommendedLoginID  { get; set; }
        public string RecommendedExchangeName  { get; set; }
        public string RecommendedScripName{ get; set; }
        public string RecommendedRequestID  { get; set; }
        public string RecommendedOrderType  { get; set; }
        public string RecommendedOrderTradeType{ get; set; }
        public RecommendedSource RecommendedSource { get; set; }
        public string SurveillanceIndicator { get; set; }
        #endregion

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field starts as an empty delegate, so listeners are added to an invocation list that
        /// is never empty.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion

        #region Trailing Properties
        private decimal trailingPrice;

        public decimal TrailingPrice
        {
            get { return trailingPrice; }
            set { 
                if (trailingPrice != value)
                {
                    trailingPrice = value;
                    RaisePropertyChanged("TrailingPrice");
                }
            }
        }
        private TSLStatergy tSLType;

        public TSLStatergy TSLStatergy
        {
            get { return tSLType; }
            set {
                if (tSLType != value)
                {
                    tSLType = value;
                    RaisePropertyChanged("TSLStatergy");
                }
            }
        }

        #endregion

        private string customerName;

        public string CustomerName
        {
            get { return customerName; }
            set {
                if (customerName != value)
                {
                    customerName = value;
                    RaisePropertyChanged("CustomerName");
                }
            }
        }
        private string s2kID;

        public string S2kID
        {
            get { return s2kID; }
            set
            {
                if (s2kID != value)
                {
                    s2kID = value;
                    RaisePropertyChanged("S2kID");
                }
            }
        }
        private string dpid;

        public string DPID
        {
            get { return dpid; }
            set {
                if (dpid != value)
                {
                    dpid = value;
                    RaisePropertyChanged("DPID");
                }
            }
        }

        /// <summary>
        /// The value is derived on each read. A TriggerPrice of 0 gives Price; any other value,
        /// such as 101.5, gives TriggerPrice. No notification is raised for it when TriggerPrice
        /// changes.
        /// </summary>
        public OrderPriceType OrderPriceType
        {
            get {
                if (this.TriggerPrice == 0)
                    return OrderPriceType.Price;
                else
                    return OrderPriceType.TriggerPrice;
            }
        }
  
        #region Response Server
        
        /// <summary>
        /// The response-server values are kept as strings and are set without notification, so
        /// bound views do not refresh when they are assigned.
        /// </summary>
        private string sShareOrdID;

        public string ShareOrdID
        {
            get { return sShareOrdID; }
            set { sShareOrdID = value; }
        }

        private string sExecutedPrice;

        public string ExecutedPrice
        {
            get { return sExecutedPrice; }
            set { sExecutedPrice = value; }
        }

        private string sExecutedQty;

        public string ExecutedQty
        {
            get { return sExecutedQty; }
            set { sExecutedQty = value; }
        }       

        private string orderRMSCode;

        public string OrderRMSCode
        {
            get { return orderRMSCode; }
            set { orderRMSCode = value; }
        }

        #endregion

        #region Added for Activation/Deactivation Functionality

        #region Spread Merge
        private IPlan ignitePlan;

        /// <summary>
        /// Every assignment raises IgPlan and PlanCode, even when the same reference or null is
        /// assigned again. In between, IsPlanExists is set to whether a plan is now present.
        /// </summary>
        public IPlan IgPlan
        {
            get { return ignitePlan; }
            set
            {
                ignitePlan = value;
                this.RaisePropertyChanged("IgPlan");
                if(ignitePlan != null)
                {
                    this.IsPlanExists = true;
                }
                else
                {
                    this.IsPlanExists = false;
                }
                this.RaisePropertyChanged("PlanCode");
            }
        }
        #endregion
        
        /// <summary>
        /// The scrip name field is chosen by exchange exactly as in GetScripName, and the lookup
        /// goes to Utility.GetScripCode. If the lookup throws, the exception is reported through
        /// GeneralEvents with a null sender and an empty string is returned, so callers must handle
        /// an empty code.
        /// </summary>
        public string GetScripCode()
        {
            try
            {
                if (exchange == Exchange.BSE)
                {
                    return Utility.GetScripCode(exchange, this.scripNameBF);
                }
                else if (exchange == Exchange.MCX)
                {
                    return Utility.GetScripCode(exchange, this.scripNameNF);
                }
                else
                {
                    return Utility.GetScripCode(exchange, this.scripName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// BSE reads scripNameBF, MCX reads scripNameNF, and every other exchange reads scripName.
        /// Changing Exchange after the names are set makes this return a different field.
        /// </summary>
        public string GetScripName()
        {
            try
            {
                if (exchange == Exchange.BSE)
                {
                    return this.scripNameBF;
                }
                else if (exchange == Exchange.MCX)
                {
                    return this.scripNameNF;
                }
                else
                {
                    return this.scripName;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// The backing fields are written directly, so no notification is raised and ScripName's
        /// equality check is skipped. A name set while the exchange is BSE lands in scripNameBF,
        /// and if the exchange is later switched to one that is neither BSE nor MCX, GetScripName
        /// returns scripName instead.
        /// </summary>
        public void SetScripName(string scrpName)
        {
            if (exchange == Exchange.BSE)
            {
                this.scripNameBF = scrpName;
            }
            else if (exchange == Exchange.MCX)
            {
                this.scripNameNF = scrpName;
            }
            else
            {
                this.scripName = scrpName;
            }
        }

        #endregion

        private OrderCurrentStatus orderCurrentStatus;

        /// <summary>
        /// The note the placing module writes on the order, read back when its status arrives; the
        /// code, transaction type and status below are this order's own values under the names those
        /// readers use.
        /// </summary>
        public string OrderNote { get; set; }
        /// <summary>
        /// The code is computed through GetScripCode on each read, so it follows the current
        /// exchange and is empty when the lookup fails.
        /// </summary>
        public string ScripCode { get { return GetScripCode(); } }
        public OrderType TransactionType { get { return OrderType; } }
        public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

        /// <summary>
        /// SKOrderStatus reads this value, but only the CurrentStatus name is notified when it
        /// changes.
        /// </summary>
        public OrderCurrentStatus CurrentStatus
        {
            get { return orderCurrentStatus; }
            set
            {
                if (this.orderCurrentStatus != value)
                {
                    this.orderCurrentStatus = value;
                    this.RaisePropertyChanged("CurrentStatus");
                }
            }
        }

        /// <summary>
        /// The category is decided by side first. For a Buy of NormalShares on a segment that
        /// IsSegmentCMID accepts, the result is SAMBuy. A Buy of NormalShares elsewhere falls
        /// through to NormalBuy, and future or option buys give NormalBuyForCvrOrder. Any side
        /// other than Buy or Sell returns None.
        /// </summary>
        public OrderTradeType GetOrderTradeType()
        {
            OrderTradeType orderTradeType = OrderTradeType.None;
            switch (this.BuySell)
            {
                case Global.BuySellType.Buy:
                    if (this.ProductType == Global.ProductType.NormalShares)
                    {
                        if (ExchangeSegments.IsSegmentCMID(this.Exchange))
                            return OrderTradeType.SAMBuy;
                    }

                    if (this.ProductType == Global.ProductType.NormalFutureBuy || this.ProductType == Global.ProductType.NormalOptionBuy)
                        return OrderTradeType.NormalBuyForCvrOrder;
                    return OrderTradeType.NormalBuy;

                case Global.BuySellType.Sell:
                    // IsSAM is already false unless the side is Sell, so here it reflects the
                    // stored flag. When it is set, the result is SAMSell whatever the product
                    // type.
                    if (this.IsSAM)
                    {
                        return OrderTradeType.SAMSell;
                    }
                    else
                        if (this.ProductType == Global.ProductType.NormalShares)
                        {
                            if (ExchangeSegments.IsSegmentCMID(this.Exchange))
                                return OrderTradeType.SAMSellCM;
                        }

                    // This check is reached for non-SAM sells that are not NormalShares on a CM
                    // segment. For example, a NormalOptionSell gives NormalSellForCvrOrder, and
                    // any other product gives NormalSell.
                    if (this.ProductType == Global.ProductType.NormalFutureSell || this.ProductType == Global.ProductType.NormalOptionSell)
                        return OrderTradeType.NormalSellForCvrOrder;

                    return OrderTradeType.NormalSell;
            }
            return orderTradeType;
        }

        /// <summary>
        /// The child's side is paired with the parent's product type. A child Buy under
        /// NormalFutureSell gives NormalBuyForCvrOrder, and a child Sell under NormalFutureBuy
        /// gives NormalSellForCvrOrder. Option products and all other cases give plain NormalBuy or
        /// NormalSell, and any other child side gives None.
        /// </summary>
        public OrderTradeType GetChildOrderTradeType()
        {
            OrderTradeType orderTradeType = OrderTradeType.None;
            switch (this.childBuySell)
            {
                case Global.BuySellType.Buy:
                    if (this.ProductType == Global.ProductType.NormalFutureSell)
                        return OrderTradeType.NormalBuyForCvrOrder;
                    return OrderTradeType.NormalBuy;

                case Global.BuySellType.Sell:
                    if (this.ProductType == Global.ProductType.NormalFutureBuy)
                        return OrderTradeType.NormalSellForCvrOrder;
                    return OrderTradeType.NormalSell;
            }
            return orderTradeType;
        }
        private int bracketQty;

        /// <summary>
        /// BracketQty, ExpiryDate and StrikePrice are plain storage. Assigning them raises no
        /// notification.
        /// </summary>
        public int BracketQty
        {
            get { return bracketQty; }
            set { bracketQty = value; }
        }
        private string expiryDate;

        public string ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; }
        }
        private string futOption;

        public string FutOption
        {
            get { return futOption; }
            set {
                if (futOption != value)
                {
                    futOption = value;
                    RaisePropertyChanged("FutOption");
                }
            }
        }

        private float strikePrice;

        public float StrikePrice
        {
            get { return strikePrice; }
            set { strikePrice = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy. References such as RiskMargin, IgPlan, Plan and
        /// ScripInfo are shared with the original, and the copied PropertyChanged delegate means
        /// the original's subscribers also receive the clone's notifications.
        /// </summary>
        public object Clone()
        {
            object Clone = this.MemberwiseClone();
            return Clone;
        }

        #endregion

        private IScripInfo scripInfo;

        /// <summary>
        /// Every assignment raises ScripInfo, even when the same instance is assigned again.
        /// </summary>
        public IScripInfo ScripInfo
        {
            get { return this.scripInfo; }
            set { this.scripInfo = value;
            this.RaisePropertyChanged("ScripInfo");
            }
        }
        private ProductCode productID;

        public ProductCode ProductID
        {
            get { return productID; }
            set
            {
                if (productID != value)
                {
                    productID = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        private string productSubCode;

        public string ProductSubCode
        {
            get { return productSubCode; }
            set {
                if (productSubCode != value)
                {
                    productSubCode = value;
                    RaisePropertyChanged("ProductSubCode");
                }
            }
        }

        private bool isValidOrder;

        public bool IsValidOrder
        {
            get { return isValidOrder; }
            set
            {
                if (isValidOrder != value)
                {
                    isValidOrder = value;
                    RaisePropertyChanged("IsValidOrder");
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
                    RaisePropertyChanged("InstrType");
                }
            }
        }
        private string optionType;

        public string OptionType
        {
            get { return optionType; }
            set {
                if (optionType != value)
                {
                    optionType = value;
                    RaisePropertyChanged("OptionType");
                }
            }
        }
        private bool isPriceFromOtherModule;

        /// <summary>
        /// These flags are plain storage. Nothing in this class reads them, and assigning them
        /// raises no notification.
        /// </summary>
        public bool IsPriceFromOtherModule
        {
            get { return isPriceFromOtherModule; }
            set { isPriceFromOtherModule = value; }
        }
        private bool isParentCompleted;

        public bool IsParentCompleted
        {
            get { return isParentCompleted; }
            set { isParentCompleted = value; }
        }
        private IMargin m_RiskMargin;
        /// <summary>
        /// The Exchange setter reads this margin object to clear its figures on spread orders.
        /// Replacing it raises no notification.
        /// </summary>
        public IMargin RiskMargin
        {
            get { return m_RiskMargin; }
            set { m_RiskMargin = value; }
        }

        #region Childorder
        private decimal childExecutedPrice;

        public decimal ChildExecutedPrice
        {
            get { return childExecutedPrice; }
            set
            {
                if (childExecutedPrice != value)
                {
                    childExecutedPrice = value;
                    this.RaisePropertyChanged("ChildExecutedPrice");
                }
            }
        }
        #endregion
        /// <summary>
        /// These identifiers and the EDIS values are plain auto-properties with no change
        /// notification.
        /// </summary>
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        public string EDISRefNo { get; set; }
        public int EDISPlacedQty { get; set; }
    }
}
