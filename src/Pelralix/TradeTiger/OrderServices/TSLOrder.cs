/*
 * Holds one order's details and pushes changes to listeners through INotifyPropertyChanged; its
 * advanced order type is fixed to TSL by the constructor and nothing in the class sets it again.
 * Most setters store a value and raise PropertyChanged only when it differs from the stored one,
 * though several raise on every assignment and some raise nothing. Exchange and ProductType
 * together decide MarginType through Globals.GetMarginType, which is recomputed in the constructor
 * and whenever either of them changes. The scrip name lives in three fields chosen by Exchange,
 * and GetScripName, SetScripName and GetScripCode all make that same choice. GetOrderTradeType
 * derives the trade type from BuySell, IsSAM and ProductType.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.OrderServices
{
    public partial class TSLOrder : ICustomer, IOrderDetail, IOrder, ITracking, ITSLOrder, System.ComponentModel.INotifyPropertyChanged, System.ICloneable
    {
        /// <summary>
        /// Backing field for IgPlan; the IgPlan setter keeps m_IsPlanExists true exactly when this
        /// is non-null.
        /// </summary>
        private IPlan m_Plan;
        private bool m_IsPlanExists;
        /// <summary>
        /// Backing field for Plan, kept apart from m_Plan: setting Plan leaves IgPlan and
        /// IsPlanExists unchanged, and the reverse also holds.
        /// </summary>
        private IgnitePlan m_ignitePlan;
        /// <summary>
        /// Scrip name used when Exchange is anything other than NSEFO or BSEFO; the NF field is
        /// chosen for NSEFO and the BF field for BSEFO.
        /// </summary>
        private string m_ScripName;
        private string m_ScripNameNF;
        private string m_ScripNameBF;
        private Exchange m_Exchange;
        private string m_SegmentName;
        private string m_DisplaySegmentName;
        private BuySellType m_BuySell;
        private OrderType m_OrderType;
        private string m_CustomerID;
        private Int32 m_Quantity;
        private Int32 m_DisclosedQty;
        private decimal m_dblOrderPrice;
        private decimal m_dblTriggerPrice;
        private string m_DPClientID;
        private ProductType m_ProductType;
        /// <summary>
        /// Stored as assigned, but the IsSAM getter reports it only while BuySell is Sell.
        /// </summary>
        private Boolean m_IsSAM = false;
        private OrderValidity m_Validity;
        /// <summary>
        /// Kept as a plain string; it is neither parsed nor checked against Validity here.
        /// </summary>
        private string m_GTDDate;
        private string m_ChannelCode;
        private Global.AdvOrderType m_AdvOrderType;

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached;
        /// the name is passed unchanged, so it must match the property's name for listeners that
        /// filter by name.
        /// </summary>
        protected void OnPropertyChanged(string strName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strName));
            }
        }

        /// <summary>
        /// Plain auto property with no change notification.
        /// </summary>
        public int BracketQty { get; set; }

        /// <summary>
        /// Order matters: IgPlan sets IsPlanExists through its setter; Exchange then runs while
        /// m_ProductType still holds its default, and RiskMargin is still null, so its margin reset
        /// is skipped; the ProductType setter recomputes MarginType only if productType differs
        /// from the default.
        /// </summary>
        public TSLOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            this.IgPlan = plan;
            this.Exchange = exchange;
            this.ProductType = productType;
            // AdvOrderType has a private setter, so every instance carries TSL.
            this.AdvOrderType = Global.AdvOrderType.TSL;
            this.ProductID = ProductCode.NONE;
            if (plan != null)
            {
                this.IsPlanExists = true;
            }
            // Starting strategy; callers may change it afterwards, which raises TSLStatergy.
            this.TSLStatergy = Global.TSLStatergy.PercentageTSL;
            // Computed directly because both setters above skip their work when the value equals
            // the field's default, so without this line MarginType could stay unset or be based on
            // the default product type.
            this.MarginType = Global.Globals.GetMarginType( exchange, productType);
        }

        /// <summary>
        /// Whether We had planined and filled this Order
        /// </summary>
        public Boolean IsPlanExists
        {
            get
            {
                return m_IsPlanExists;
            }
            private set
            {
                m_IsPlanExists = value;
            }
        }

        /// <summary>
        /// Returns the IgnitePlan field, which is independent of IgPlan.
        /// </summary>
        public Global.IgnitePlan Plan
        {
            //get a reference to plan that we have filled
            get
            {
                return this.m_ignitePlan;
            }
            set
            {
                this.m_ignitePlan = value;
            }
        }

        public string ScripName
        {
            get
            {
                return this.m_ScripName;
            }
            set
            {
                // String comparison is by value, so assigning an equal string raises no event.
                if (this.m_ScripName != value)
                {
                    this.m_ScripName = value;
                    this.OnPropertyChanged("ScripName");
                }
            }
        }
        public string ScripNameNF
        {
            get
            {
                return this.m_ScripNameNF;
            }
            set
            {
                // Unlike ScripName, this raises on every assignment, even when the value is
                // unchanged; ScripNameBF behaves the same way.
                m_ScripNameNF = value;
                this.OnPropertyChanged("ScripNameNF");
            }

        }
        public string ScripNameBF
        {
            get
            {
                return this.m_ScripNameBF;
            }
            set
            {
                m_ScripNameBF = value;
                this.OnPropertyChanged("ScripNameBF");
            }
        }
        public Exchange Exchange
        {
            get
            {
                return this.m_Exchange;
            }
            set
            {
                // Setting the same exchange again skips everything below, including the margin
                // reset.
                if (value != this.m_Exchange)
                {
                    this.m_Exchange = value;
                    this.OnPropertyChanged("Exchange");
                    // Uses the current product type, so whichever of Exchange and ProductType is
                    // set last, MarginType ends up matching both.
                    this.MarginType = Global.Globals.GetMarginType( this.m_Exchange, this.m_ProductType);
                    // When the new exchange gives a derivative margin type, any earlier margin
                    // figures belong to the old exchange, so the margin required and its display
                    // value are zeroed and the derivative calculator's span value is reset to 0
                    // before a fresh calculation.
                    if (Globals.IsDerivativeOrder(this.MarginType))
                    {
                        // When no margin object is attached, as during construction, there is
                        // nothing to reset.
                        if (this.RiskMargin != null)
                        {
                            IMargin derivativeMargin = this.RiskMargin;

                            // Both are set to 0 through the same RiskMargin object in one chained
                            // assignment.
                            derivativeMargin.DisplayBuyMarginReq = this.RiskMargin.BuyMarginReq = 0M;
                            // Only margin objects that also implement IDerivativeMarginCalc have a
                            // span value; for others only the two buy-margin figures are zeroed.
                            IDerivativeMarginCalc derivObject = this.RiskMargin as IDerivativeMarginCalc;
                            if (derivObject != null)
                            {
                                derivObject.SpanValue = 0;
                            }
                        }
                    }
                    // After the margin values are reset, listeners are also notified under the
                    // name ProductType; listeners on Exchange were already told above, before the
                    // reset.
                    this.OnPropertyChanged("ProductType");
                }

            }

        }

        /// <summary>
        /// NSECM, BSECM, NSEFO, NFOCD, BSEFO ,BSECUR
        /// </summary>
        public string SegmentName
        {
            //BSECM,NSECM,NSEFO, BSEFO, NFOCD
            get
            {
                return this.m_SegmentName;
            }
            set
            {
                if (this.m_SegmentName != value)
                {
                    this.m_SegmentName = value;
                    this.OnPropertyChanged("SegmentName");
                }
            }
        }

        public string DisplaySegmentName
        {
            get
            {
                return this.m_DisplaySegmentName;
            }
            set
            {
                if (this.m_DisplaySegmentName != value)
                {
                    this.m_DisplaySegmentName = value;
                    this.OnPropertyChanged("DisplaySegmentName");
                }
            }
        }

        /// <summary>
        /// Buy or Sell
        /// </summary>
        public BuySellType BuySell
        {
            get
            {
                return this.m_BuySell;
            }
            set
            {
                if (this.m_BuySell != value)
                {
                    this.m_BuySell = value;
                    this.OnPropertyChanged("BuySell");
                }
            }
        }
        /// <summary>
        /// What is the Order Type
        /// </summary>
        public OrderType OrderType
        {
            get
            {
                return this.m_OrderType;
            }
            set
            {
                if (this.m_OrderType != value)
                {
                    this.m_OrderType = value;
                    this.OnPropertyChanged("OrderType");
                }
            }
        }

        public string CustomerID
        {
            get
            {
                return this.m_CustomerID;
            }
            set
            {
                if (this.m_CustomerID != value)
                {
                    this.m_CustomerID = value;
                    this.OnPropertyChanged("CustomerID");
                }
            }
        }
        /// <summary>
        /// Quantity that we like to fill
        /// </summary>
        public Int32 Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                if (this.m_Quantity != value)
                {
                    this.m_Quantity = value;
                    this.OnPropertyChanged("Quantity");
                }
            }
        }

        public Int32 DisclosedQty
        {
            get
            {
                return this.m_DisclosedQty;
            }
            set
            {
                if (this.m_DisclosedQty != value)
                {
                    this.m_DisclosedQty = value;
                    this.OnPropertyChanged("DisclosedQty");
                }
            }
        }

        /// <summary>
        /// Price at which We like to fill, if we want to sell, then we look for somepne to buy at above price
        /// </summary>
        public decimal OrderPrice
        {
            get
            {
                return this.m_dblOrderPrice;
            }
            set
            {
                // decimal.Equals compares numerically, so assigning 1.00 over 1.0 counts as no
                // change and raises nothing.
                if (m_dblOrderPrice.Equals(value) == false)
                {
                    this.m_dblOrderPrice = value;
                    this.OnPropertyChanged("OrderPrice");
                }
            }
        }
        /// <summary>
        /// Trigger Price, if we submit an order of Market Or Stoploss, this is the price
        /// </summary>
        public decimal TriggerPrice
        {
            get
            {
                return this.m_dblTriggerPrice;
            }
            set
            {
                if (this.m_dblTriggerPrice.Equals(value) == false)
                {
                    this.m_dblTriggerPrice = value;
                    this.OnPropertyChanged("TriggerPrice");
                }
            }
        }
        /// <summary>
        /// Client ID for the DP that was set for this Customer
        /// </summary>
        public string DPClientID
        {
            //get the Client ID that was set for this Customer
            get
            {
                return this.m_DPClientID;
            }
            set
            {
                if (this.m_DPClientID != value)
                {
                    this.m_DPClientID = value;
                    this.OnPropertyChanged("DPClientID");
                }
            }
        }
        /// <summary>
        /// ProductType DELIVERY, INTRADAY, FUTURES, OPTIONS
        /// Which Product Type it is ?
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return this.m_ProductType;
            }
            set
            {
                // Unlike the Exchange setter, this recomputes MarginType without touching
                // RiskMargin; listeners get ProductType once before and once after the recompute.
                if (this.m_ProductType != value)
                {
                    this.m_ProductType = value;
                    this.OnPropertyChanged("ProductType");
                    this.MarginType = Global.Globals.GetMarginType(this.m_Exchange, this.m_ProductType);
                    this.OnPropertyChanged("ProductType");

                }
            }
        }
        /// <summary>
        /// IS it SAM Order ??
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
                // With IsSAM set true, changing BuySell to Buy makes this read false, and changing
                // back to Sell makes it read true again, because m_IsSAM is kept; no IsSAM event
                // is raised when BuySell changes.
                if (this.m_BuySell == BuySellType.Sell)
                {
                    return this.m_IsSAM;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Compares against the stored flag rather than the getter, so setting true on a
                // Buy order still stores the value and raises the event.
                if (this.m_IsSAM != value)
                {
                    this.m_IsSAM = value;
                    this.OnPropertyChanged("IsSAM");
                }
            }

        }
        /// <summary>
        /// How/When does this order has to stay active in the market ?
        /// </summary>
        public OrderValidity Validity
        {
            get
            {
                return this.m_Validity;
            }
            set
            {
                if (value != this.m_Validity)
                {
                    this.m_Validity = value;
                    this.OnPropertyChanged("Validity");
                }
            }
        }
        /// <summary>
        /// Date if order Validity is Good Till Date
        /// </summary>
        public string GTDDate
        {
            //get or set the date, if this order has to stay active till a perticular date
            get
            {
                return this.m_GTDDate;
            }
            set
            {
                if (this.m_GTDDate != value)
                {
                    this.m_GTDDate = value;
                    this.OnPropertyChanged("GTDDate");
                }
            }
        }
        public string ChannelCode
        {
            get
            {
                return this.m_ChannelCode;
            }
            set
            {
                if (this.m_ChannelCode != value)
                {
                    this.m_ChannelCode = value;
                    this.OnPropertyChanged("ChannelCode");
                }
            }
        }

        public Global.AdvOrderType AdvOrderType
        {
            get
            {
                return m_AdvOrderType;
            }
            // Private, so AdvOrderType can only be set inside this class; the constructor is the
            // only place that does so.
            private set
            {
                m_AdvOrderType = value;
            }
        }

        /// <summary>
        /// Same behaviour as OnPropertyChanged; TrailingPrice, TSLStatergy, TargetPrice and
        /// DisplayTrailingStartPrice raise through this one.
        /// </summary>
        private void RaisePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private decimal m_TrailingPrice;
        public decimal TrailingPrice
        {
            get { return m_TrailingPrice; }
            set { if (m_TrailingPrice.Equals(value) == false) { m_TrailingPrice = value; RaisePropertyChangedEvent("TrailingPrice"); } }
        }
        public string RecommendedLoginID { get; set; }
        public string RecommendedExchangeName { get; set; }
        public string RecommendedScripName { get; set; }
        public string RecommendedRequestID { get; set; }
        public string RecommendedOrderType { get; set; }
        public string RecommendedOrderTradeType { get; set; }
        public Global.RecommendedSource RecommendedSource { get; set; }
        public string SurveillanceIndicator { get; set; }

        private TSLStatergy m_TSLStatergy;
        public TSLStatergy TSLStatergy
        {
            get { return m_TSLStatergy; }
            set { if (m_TSLStatergy != value) { m_TSLStatergy = value; RaisePropertyChangedEvent("TSLStatergy"); } }
        }

        /// <summary>
        /// Backing field for TargetPrice.
        /// </summary>
        private decimal m_paramValue;
        /// <summary>
        /// TargetPrice
        /// </summary>
        public decimal TargetPrice
        {
            get { return m_paramValue; }
            set
            {
                if (m_paramValue.Equals(value) == false)
                {
                    m_paramValue = value; RaisePropertyChangedEvent("TargetPrice");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing field for S2kID.
        /// </summary>
        private string m_UserMapKey;
        private string m_CustomerName;
        private string m_DPID;

        public string CustomerName
        {
            get
            {
                return m_CustomerName;
            }
            set
            {
                if (m_CustomerName != value)
                {
                    m_CustomerName = value;
                    this.OnPropertyChanged("CustomerName");
                }
            }
        }

        public string S2kID
        {
            get
            {
                return m_UserMapKey;
            }
            set
            {
                if (m_UserMapKey != value)
                {
                    m_UserMapKey = value;
                    this.OnPropertyChanged("S2kID");
                }

            }
        }

        public string DPID
        {
            get
            {
                return m_DPID;
            }
            set
            {
                if (m_DPID != value)
                {
                    m_DPID = value;
                    this.OnPropertyChanged("DPID");
                }
            }
        }
        /// <summary>
        /// Geting Order price Type as a inter value of MARKET or Limit
        /// </summary>
        public OrderPriceType OrderPriceType
        {
            // Derived on each read and never raised as a change: OrderPrice 0 gives Market, and
            // any other value, e.g. 101.5 or even a negative one, gives Limit.
            get
            {
                //0 Market
                if (this.OrderPrice == 0)
                {
                    return OrderPriceType.Market;
                }
                else
                {
                    return OrderPriceType.Limit;
                }

            }
        }

        /// <summary>
        /// ShareOrdID, ExecutedPrice and ExecutedQty start as empty strings rather than null; their
        /// setters store any value, null included, without notification.
        /// </summary>
        private string m_bstrShareOrdID = "";
        public string ShareOrdID
        {
            get
            {
                return m_bstrShareOrdID;
            }
            set
            {
                m_bstrShareOrdID = value;
            }
        }
        private string m_ExecutedPrice = "";
        public string ExecutedPrice
        {
            get
            {
                return m_ExecutedPrice;
            }
            set
            {
                m_ExecutedPrice = value;
            }
        }
        private string m_ExecutedQty = "";
        public string ExecutedQty
        {
            get
            {
                return m_ExecutedQty;

            }
            set
            {
                m_ExecutedQty = value;
            }
        }
        /// <summary>
        /// Backing field for OrderRMSCode, with no initializer, so it reads null until assigned.
        /// </summary>
        private string m_RMSCode;
        public string OrderRMSCode
        {
            get
            {
                return m_RMSCode;
            }
            set
            {
                m_RMSCode = value;
            }
        }

        public IPlan IgPlan
        {
            get
            {
                return m_Plan;
            }
            // Raises IgPlan both before and after IsPlanExists is updated; IsPlanExists raises no
            // event of its own.
            set
            {
                m_Plan = value;
                this.OnPropertyChanged("IgPlan");
                if (m_Plan != null)
                {
                    this.IsPlanExists = true;
                }
                else
                {
                    this.IsPlanExists = false;
                }
                this.OnPropertyChanged("IgPlan");

            }
        }


        /// <summary>
        /// Picks the scrip name for the current Exchange and passes it, together with the exchange,
        /// to Utility.GetScripCode; any exception is reported through GeneralEvents with a null
        /// sender and turned into an empty string, so callers treat "" as failure.
        /// </summary>
        public string GetScripCode()
        {
            try
            {
                switch (Exchange)
                {
                    case Exchange.NSEFO:
                        return Utility.GetScripCode(Exchange, ScripNameNF);
                    case Exchange.BSEFO:
                        return Utility.GetScripCode(Exchange, ScripNameBF);
                    default:
                        return Utility.GetScripCode(Exchange, ScripName);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseOnException(null, ex);
            return string.Empty;
            }
        }
        /// <summary>
        /// Reads the field that SetScripName writes for the current Exchange, so a name set while
        /// Exchange was NSEFO is not returned after Exchange changes to BSEFO.
        /// </summary>
        public string GetScripName()
        {
            try
            {
                switch (Exchange)
                {
                    case Exchange.NSEFO:
                        return ScripNameNF;
                    case Exchange.BSEFO:
                        return ScripNameBF;
                    default:
                        return ScripName;
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseOnException(null, ex);
            return string.Empty;
            }
        }
        /// <summary>
        /// Writes through the chosen property, so it raises that property's event; it has no
        /// try/catch, unlike the two getters above.
        /// </summary>
        public void SetScripName(string scrpName)
        {
            switch (Exchange)
            {
                case Exchange.NSEFO:
                    ScripNameNF = scrpName;
                    break;
                case Exchange.BSEFO:
                    ScripNameBF = scrpName;
                    break;
                default:
                    ScripName = scrpName;
                    break;
            }
        }


        /// <summary>
        /// Backing field for DisplayTrailingStartPrice.
        /// </summary>
        private decimal m_trailingStartPrice;
        public decimal DisplayTrailingStartPrice
        {
            get { return m_trailingStartPrice; }
            set { if (m_trailingStartPrice.Equals(value) == false) { m_trailingStartPrice = value; RaisePropertyChangedEvent("DisplayTrailingStartPrice"); } }
        }

        private OrderCurrentStatus m_CurrentStatus;
        /// <summary>
        /// The note the placing module writes on the order, read back when its status arrives; the
        /// code, transaction type and status below are this order's own values under the names those
        /// readers use.
        /// </summary>
        public string OrderNote { get; set; }
        /// <summary>
        /// Recomputed through GetScripCode on every read, with no caching and no change event.
        /// </summary>
        public string ScripCode { get { return GetScripCode(); } }
        public OrderType TransactionType { get { return OrderType; } }
        /// <summary>
        /// Mirrors CurrentStatus; changes are announced only under the name CurrentStatus.
        /// </summary>
        public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

        public OrderCurrentStatus CurrentStatus
        {
            get
            {
                return m_CurrentStatus;
            }
            set
            {
                if (this.m_CurrentStatus != value)
                {
                    this.m_CurrentStatus = value;
                    this.OnPropertyChanged("CurrentStatus");
                }
            }
        }

        /// <summary>
        /// Buy gives BO for Options or Futures and BNormal otherwise; Sell gives SCO when IsSAM,
        /// then SS for Options or Futures, else SNormal. IsSAM is checked first, so a SAM sell of
        /// futures yields SCO.
        /// </summary>
        public OrderTradeType GetOrderTradeType()
        {
            OrderTradeType tradeType = OrderTradeType.BNormal;
            switch (this.m_BuySell)
            {
                case BuySellType.Buy:
                    if (m_ProductType == ProductType.Options || m_ProductType == ProductType.Futures)
                    {
                        return OrderTradeType.BO;
                    }
                    else
                        return global::Pelralix.TradeTiger.Global.OrderTradeType.BNormal;
                case BuySellType.Sell:
                    // This branch runs only for Sell, so IsSAM here reflects the stored flag
                    // directly.
                    if (IsSAM)
                    {
                        return global::Pelralix.TradeTiger.Global.OrderTradeType.SCO;
                    }
                    else if (m_ProductType == ProductType.Options || m_ProductType == ProductType.Futures)
                    {
                        return global::Pelralix.TradeTiger.Global.OrderTradeType.SS;
                    }
                    else
                        return global::Pelralix.TradeTiger.Global.OrderTradeType.SNormal;
            }
            // Reached only when BuySell is neither Buy nor Sell, which gives the BNormal default.
            return tradeType;
        }

        //Filtering Variable
        public string ExpiryDate { get; set; }

        private string m_FutOption;
        public string FutOption
        {
            get
            {
                return m_FutOption;
            }
            set
            {
                if (m_FutOption != value)
                {
                    m_FutOption = value;
                    this.OnPropertyChanged("FutOption");
                }
            }
        }
        public float StrikePrice { get; set; }


        /// <summary>
        /// A shallow copy: references are shared with the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone also copies the PropertyChanged delegate, so the clone starts with
            // the same subscribers; Plan, IgPlan, RiskMargin and ScripInfo refer to the same
            // objects as in the original.
            return this.MemberwiseClone();
        }


        private IScripInfo m_ScripInfo = null;
        public IScripInfo ScripInfo
        {
            get
            {
                return this.m_ScripInfo;
            }
            set
            {
                // Raises ScripInfo on every assignment, even when the same object is assigned
                // again.
                this.m_ScripInfo = value;
                this.OnPropertyChanged("ScripInfo");
            }
        }

        /// <summary>
        /// Starts at NONE, the value the constructor also assigns.
        /// </summary>
        private ProductCode m_ProductID = ProductCode.NONE;
        public Global.ProductCode ProductID
        {
            get
            {
                return m_ProductID;
            }
            set
            {
                if (this.m_ProductID != value)
                {
                    this.m_ProductID = value;
                    this.OnPropertyChanged("ProductID");
                }
            }
        }

        private string m_ProductSubCode;
        public string ProductSubCode
        {
            set
            {
                if (m_ProductSubCode != value)
                {
                    m_ProductSubCode = value;
                    this.OnPropertyChanged("ProductSubCode");
                }
            }
            get
            {
                return m_ProductSubCode;
            }
        }

        private bool m_IsValidOrder;
        public bool IsValidOrder
        {
            get
            {
                return m_IsValidOrder;
            }
            set
            {
                if (m_IsValidOrder != value)
                {
                    m_IsValidOrder = value;
                    this.OnPropertyChanged("IsValidOrder");
                }
            }
        }

        private string m_InstrType;
        public string InstrType
        {
            get
            {
                return m_InstrType;
            }
            set
            {
                if (m_InstrType != value)
                {
                    m_InstrType = value;
                    this.OnPropertyChanged("InstrType");
                }
            }
        }

        private string m_OptionType;
        /// <summary>
        /// Option Type
        /// </summary>
        public string OptionType
        {
            get
            {
                return m_OptionType;
            }
            set
            {
                if (m_OptionType != value)
                {
                    m_OptionType = value;
                    this.OnPropertyChanged("OptionType");
                }
            }
        }

        public bool IsPriceFromOtherModule
        {
            get;
            set;
        }

        /// <summary>
        /// When an exchange change yields a derivative margin type, the Exchange setter zeroes this
        /// object's buy-margin figures and span value.
        /// </summary>
        public IMargin RiskMargin { get; set; }

        /// <summary>
        /// The margin kind of the order's exchange, set from Globals.GetMarginType whenever the
        /// exchange or product type changes.
        /// </summary>
        public Constants.SegmentType MarginType { get; set; }

        /// <summary>
        /// Plain flag with no change notification.
        /// </summary>
        public bool IsParentCompleted { get; set; }

        #region Properties Added for EDIS

        /// <summary>
        /// Backing field for EDISRefNo; its setter stores values without notification, as does the
        /// one for EDISPlacedQty.
        /// </summary>
        private string eDISRefNo;
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        public string EDISRefNo
        {
            get
            {
                return eDISRefNo;
            }
            set
            {
                eDISRefNo = value;
            }
        }

        /// <summary>
        /// Backing field for EDISPlacedQty; it reads 0 until assigned.
        /// </summary>
        private int eDISPlacedQty;
        public int EDISPlacedQty
        {
            get
            {
                return eDISPlacedQty;
            }
            set
            {
                eDISPlacedQty = value;
            }
        }

        #endregion End Added for EDIS
    }
}
