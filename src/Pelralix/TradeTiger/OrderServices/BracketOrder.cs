/*
 * Holds one bracket order: a parent order with its side, quantity and prices, plus a child leg
 * with stop-loss and target prices, along with customer, scrip, plan, margin and recommendation
 * details. Many setters store a value only when it differs and then raise PropertyChanged by name
 * through NotifyChanged, so bound views refresh, while others store silently. Changing Exchange or
 * ProductType recomputes IsValidOrder through EnumHelper, and an Exchange change can also zero the
 * attached margin figures. The scrip name lives in one of three fields chosen by exchange, and
 * GetScripName, SetScripName and GetScripCode all use the same switch, so Exchange should be set
 * before the scrip name is written or read.
 */
namespace Pelralix.TradeTiger.OrderServices
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using Pelralix.TradeTiger.Global;

    public partial class BracketOrder : ICustomer, IOrderDetail, IOrder, ITracking, IBracketOrder, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Backing field for IgPlan; its null-ness decides IsPlanExists.
        /// </summary>
        private IPlan plan;

        /// <summary>
        /// Written only by the constructor and the IgPlan setter, so it always follows whether a
        /// plan object is attached.
        /// </summary>
        private bool isPlanExists;

        /// <summary>
        /// Backing field for Plan, which is stored separately from the IPlan object in plan;
        /// setting one does not touch the other.
        /// </summary>
        private IgnitePlan planType;

        /// <summary>
        /// Scrip name used for every exchange other than NSEFO and BSEFO, which have the two fields
        /// below.
        /// </summary>
        private string scripName;

        private string scripNameNF;

        private string scripNameBF;

        private Exchange exchangeName;

        private string segmentName;

        private string dispSegmentName;

        private BuySellType orderBuySell;

        private OrderType oType;

        private string customerCode;

        private int qty;

        private int discQty;

        private decimal orderPrice;

        private decimal triggerPrice;

        private string dpClientID;

        private ProductType productType;

        private bool isSAM;

        private OrderValidity validity;

        private string gtdDate;

        private string channelCode;

        private AdvOrderType advOrderType;

        /// <summary>
        /// Nullable, but the constructor sets it to zero, so a fresh order reads 0 rather than
        /// null.
        /// </summary>
        private decimal? lowerPrice;

        private decimal? upperPrice;

        private decimal childSLPrice;

        private OrderType childOrderType;

        private BuySellType childBuySell;

        private decimal targetPrice;

        private OrderTrackStatus orderTrackStatus;

        private string recommendLoginID;

        private string recommendedExchangeName;

        private string recommendScripName;

        private string recommendRequestID;

        private string recommendOrderType;

        private string recommendOrderTradeType;

        private RecommendedSource recommendSource;

        private string suveillanceIndicator;

        /// <summary>
        /// Starts as a no-op lambda so the event can be raised before anyone subscribes.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged = (sender, e) => { };

        private string custName;

        private string s2kID;

        private string dpID;

        /// <summary>
        /// These three start as empty strings, so readers get "" rather than null until a value
        /// arrives.
        /// </summary>
        private string tradeOrderID = string.Empty;

        private string execuPrice = string.Empty;

        private string execQty = string.Empty;

        private string orderStatusRMS;

        private OrderCurrentStatus orderStatus;

        private int bracketQuantity;

        private string expDate;

        private string futOption;

        private float strikePrice;

        private IScripInfo scripInfo;

        private ProductCode productID;

        private string productSubCode;

        private bool isValidOrder;

        private string instrumentType;

        private string optionType;

        private bool isPriceFromOtherModule;

        private IMargin riskMargin;

        private decimal childExecPrice;

        private bool isParentCompleted;

        private string edisRefNo;

        private int edisPlacedQty;

        /// <summary>
        /// Builds the order through its own setters so that change notices and validity are
        /// computed on the way.
        /// </summary>
        public BracketOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            // Assigning through IgPlan sets IsPlanExists from plan and raises IgPlan and PlanName.
            this.IgPlan = plan;
            // The Exchange setter runs its body only when the value differs from the current
            // field. At this point productType still holds its default, so any validity it
            // computes is provisional and is recomputed once ProductType is set.
            this.Exchange = exchange;
            // Like Exchange, this setter does nothing when productType equals the field's default.
            // For that reason validity is computed once more at the end of the constructor.
            this.ProductType = productType;
            // The setter is private and only this line assigns it, so every instance reports
            // Bracket, and so does every clone.
            this.AdvOrderType = AdvOrderType.Bracket;
            // Zero equals the field's default, so this assignment raises no change notice.
            this.ProductID = 0;
            if (plan != null)
            {
                this.IsPlanExists = true;
                this.NotifyChanged("PlanName");
            }

            // A null field differs from zero, so these two assignments raise LowerPrice and
            // UpperPrice notices.
            this.LowerPrice = default(decimal);
            this.UpperPrice = default(decimal);
            // This uses the constructor argument, which matches the stored ProductType.
            this.IsValidOrder = EnumHelper.IsOrderValid(exchange, productType);
        }

        /// <summary>
        /// Reflects whether IgPlan holds a plan object; it can only be changed from inside the
        /// class.
        /// </summary>
        public bool IsPlanExists
        {
            get
            {
                return this.isPlanExists;
            }

            private set
            {
                this.isPlanExists = value;
            }
        }

        /// <summary>
        /// Stores the plan type with no change notice.
        /// </summary>
        public IgnitePlan Plan
        {
            get
            {
                return this.planType;
            }

            set
            {
                this.planType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Scrip name
        /// </summary>
        public string ScripName
        {
            get
            {
                return this.scripName;
            }

            set
            {
                // string.Compare treats two nulls as equal and null as less than any string, so
                // re-setting the same value, null included, raises nothing.
                if (string.Compare(this.scripName, value) != 0)
                {
                    this.scripName = value;
                    this.NotifyChanged("ScripName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Scrip Name for NSE
        /// </summary>
        public string ScripNameNF
        {
            get
            {
                return this.scripNameNF;
            }

            // Unlike ScripName, this setter raises its notice on every assignment, even when the
            // value is unchanged. The same is true for ScripNameBF.
            set
            {
                this.scripNameNF = value;
                this.NotifyChanged("ScripNameNF");
            }
        }

        /// <summary>
        /// Gets or sets the scripname of BSE
        /// </summary>
        public string ScripNameBF
        {
            get
            {
                return this.scripNameBF;
            }

            set
            {
                this.scripNameBF = value;
                this.NotifyChanged("ScripNameBF");
            }
        }

        /// <summary>
        /// Gets or sets the Exchange
        /// </summary>
        public Exchange Exchange
        {
            get
            {
                return this.exchangeName;
            }

            // Runs only on an actual change, so re-setting the same exchange neither recomputes
            // validity nor clears margin.
            set
            {
                if (value != this.exchangeName)
                {
                    this.exchangeName = value;
                    this.NotifyChanged("Exchange");

                    // Updating Order Valid Info
                    this.IsValidOrder = EnumHelper.IsOrderValid(this.exchangeName, this.productType);
                    // For exchanges that EnumHelper marks as using notional margin, the attached
                    // margin figures are cleared so that values computed under the previous
                    // exchange do not remain. If RiskMargin is attached after the exchange is set,
                    // this reset is never applied to it.
                    if (EnumHelper.IsNotionalMarginCalculationValid(this.Exchange))
                    {
                        if (this.RiskMargin != null)
                        {
                            // The margin required and its display value are both set to zero in
                            // one chained assignment.
                            this.RiskMargin.DisplayBuyMarginReq = this.RiskMargin.BuyMarginReq = default(decimal);
                            // Only derivative margin calculators carry a span value, so it is
                            // reset only when the margin supports IDerivativeMarginCalc.
                            IDerivativeMarginCalc derivMarginCalc = this.RiskMargin as IDerivativeMarginCalc;
                            if (derivMarginCalc != null)
                            {
                                derivMarginCalc.SpanValue = decimal.Zero;
                            }
                        }
                    }

                    // Raised under the name IsOrderValid on every exchange change. This is in
                    // addition to the IsValidOrder notice that the setter raises only when the
                    // flag actually flips.
                    this.NotifyChanged("IsOrderValid");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Segment name
        /// </summary>
        public string SegmentName
        {
            get
            {
                return this.segmentName;
            }

            set
            {
                if (string.Compare(this.segmentName, value) != 0)
                {
                    this.segmentName = value;
                    this.NotifyChanged("SegmentName");
                }
            }
        }

        public string DisplaySegmentName
        {
            get
            {
                return this.dispSegmentName;
            }

            set
            {
                if (string.Compare(this.dispSegmentName, value) != 0)
                {
                    this.dispSegmentName = value;
                    this.NotifyChanged("DisplaySegmentName");
                }
            }
        }

        /// <summary>
        /// Side of the parent order; it gates IsSAM and selects the branch in GetOrderTradeType.
        /// Changing it raises no IsSAM notice, even though the value IsSAM returns can change.
        /// </summary>
        public BuySellType BuySell
        {
            get
            {
                return this.orderBuySell;
            }

            set
            {
                if (this.orderBuySell != value)
                {
                    this.orderBuySell = value;
                    this.NotifyChanged("BuySell");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Order type
        /// </summary>
        public OrderType OrderType
        {
            get
            {
                return this.oType;
            }

            set
            {
                if (this.oType != value)
                {
                    this.oType = value;
                    this.NotifyChanged("OrderType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Customer id
        /// </summary>
        public string CustomerID
        {
            get
            {
                return this.customerCode;
            }

            set
            {
                if (string.Compare(this.customerCode, value) != 0)
                {
                    this.customerCode = value;
                    this.NotifyChanged("CustomerID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Quantity
        /// </summary>
        public int Quantity
        {
            get
            {
                return this.qty;
            }

            set
            {
                if (this.qty != value)
                {
                    this.qty = value;
                    this.NotifyChanged("Quantity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Disclosed Qty
        /// </summary>
        public int DisclosedQty
        {
            get
            {
                return this.discQty;
            }

            set
            {
                if (this.discQty != value)
                {
                    this.discQty = value;
                    this.NotifyChanged("DisclosedQty");
                }
            }
        }

        /// <summary>
        /// Gets or sets the order price
        /// </summary>
        public decimal OrderPrice
        {
            get
            {
                return this.orderPrice;
            }

            set
            {
                if (this.orderPrice != value)
                {
                    this.orderPrice = value;
                    this.NotifyChanged("OrderPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the trigger price
        /// </summary>
        public decimal TriggerPrice
        {
            // Any nonzero trigger makes OrderPriceType report Trigger.
            get
            {
                return this.triggerPrice;
            }

            set
            {
                if (this.triggerPrice != value)
                {
                    this.triggerPrice = value;
                    this.NotifyChanged("TriggerPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the DPClientID
        /// </summary>
        public string DPClientID
        {
            get
            {
                return this.dpClientID;
            }

            set
            {
                if (string.Compare(this.dpClientID, value) != 0)
                {
                    this.dpClientID = value;
                    this.NotifyChanged("DPClientID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Product type
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return this.productType;
            }

            // Recomputes validity with the current exchange, but unlike Exchange it leaves the
            // margin untouched.
            set
            {
                if (this.productType != value)
                {
                    this.productType = value;
                    this.NotifyChanged("ProductType");

                    // Updating Order Valid Info
                    this.IsValidOrder = EnumHelper.IsOrderValid(this.exchangeName, this.productType);
                    this.NotifyChanged("IsOrderValid");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to indicate SAM order.
        /// </summary>
        public bool ValidatePriceFlage { get; set; }
        /// <summary>
        /// These auto-properties store values without raising PropertyChanged.
        /// </summary>
        public decimal ProfitOrder { get; set; }
        public bool IsProfitOrder { get; set; }
        public string ERMode { get; set; }
        public string PortfolioName { get; set; }
        
        /// <summary>
        /// The getter combines the stored flag with the side. For example, with the flag set to
        /// true and BuySell set to Buy, it returns false.
        /// </summary>
        public bool IsSAM
        {
            get
            {
                return this.orderBuySell == BuySellType.Sell && this.isSAM;
            }

            set
            {
                // Compares against the stored flag, not the getter's combined value, so setting
                // true on a buy order still raises IsSAM.
                if (this.isSAM != value)
                {
                    this.isSAM = value;
                    this.NotifyChanged("IsSAM");
                }
            }
        }

        public OrderValidity Validity
        {
            get
            {
                return this.validity;
            }

            set
            {
                if (value != this.validity)
                {
                    this.validity = value;
                    this.NotifyChanged("Validity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the GTD Date
        /// </summary>
        public string GTDDate
        {
            get
            {
                return this.gtdDate;
            }

            set
            {
                if (string.Compare(this.gtdDate, value) != 0)
                {
                    this.gtdDate = value;
                    this.NotifyChanged("GTDDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Channel code
        /// </summary>
        public string ChannelCode
        {
            get
            {
                return this.channelCode;
            }

            set
            {
                if (string.Compare(this.channelCode, value) != 0)
                {
                    this.channelCode = value;
                    this.NotifyChanged("ChannelCode");
                }
            }
        }

        /// <summary>
        /// Gets the Advanced orderType.
        /// </summary>
        public AdvOrderType AdvOrderType
        {
            // Only the constructor assigns this value.
            get { return this.advOrderType; }
            private set { this.advOrderType = value; }
        }

        /// <summary>
        /// Notifying to subscriber of this event,stating that property got chages.
        /// </summary>
        /// <param name="strProperty">Interesting property</param>
        private void NotifyChanged(string strProperty)
        {
            // Raises PropertyChanged with this order as sender. Property names are passed as
            // literal strings, so renaming a property also means updating its string here and at
            // every call site.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(strProperty));
            }
        }

        /// <summary>
        /// Gets or sets the Lower price.
        /// </summary>
        public decimal? LowerPrice
        {
            get
            {
                return this.lowerPrice;
            }

            set
            {
                // The lifted != treats null and any number as different and two nulls as equal, so
                // setting null to clear the field raises a notice exactly once.
                if (this.lowerPrice != value)
                {
                    this.lowerPrice = value;
                    this.NotifyChanged("LowerPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Upper price.
        /// </summary>
        public decimal? UpperPrice
        {
            get
            {
                return this.upperPrice;
            }

            set
            {
                if (this.upperPrice != value)
                {
                    this.upperPrice = value;
                    this.NotifyChanged("UpperPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SL price of child order.
        /// </summary>
        public decimal ChildSLPrice
        {
            // Stop-loss price for the child leg, held alongside the parent's OrderPrice and
            // TriggerPrice.
            get
            {
                return this.childSLPrice;
            }

            set
            {
                if (this.childSLPrice != value)
                {
                    this.childSLPrice = value;
                    this.NotifyChanged("ChildSLPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the child OrderType.
        /// </summary>
        public OrderType ChildOrderType
        {
            get
            {
                return this.childOrderType;
            }

            set
            {
                if (this.childOrderType != value)
                {
                    this.childOrderType = value;
                    this.NotifyChanged("ChildOrderType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the child BuySell Info.
        /// </summary>
        public BuySellType ChildBuySell
        {
            // Side of the child leg; GetChildOrderTradeType switches on this value instead of
            // BuySell.
            get
            {
                return this.childBuySell;
            }

            set
            {
                if (this.childBuySell != value)
                {
                    this.childBuySell = value;
                    this.NotifyChanged("ChildBuySell");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Target Price.
        /// </summary>
        public decimal TargetPrice
        {
            // Target price for the bracket, stored beside ChildSLPrice.
            get
            {
                return this.targetPrice;
            }

            set
            {
                if (this.targetPrice != value)
                {
                    this.targetPrice = value;
                    this.NotifyChanged("TargetPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the OrderTrackStatus Info.
        /// </summary>
        public OrderTrackStatus OrdTrackStatus
        {
            // Tracking state, raised only on change.
            get
            {
                return this.orderTrackStatus;
            }

            set
            {
                if (this.orderTrackStatus != value)
                {
                    this.orderTrackStatus = value;
                    this.NotifyChanged("OrdTrackStatus");
                }
            }
        }

        /// <summary>
        /// The recommendation fields and SurveillanceIndicator store values without raising
        /// PropertyChanged, so bound views do not refresh when they change.
        /// </summary>
        public string RecommendedLoginID
        {
            get
            {
                return this.recommendLoginID;
            }

            set
            {
                this.recommendLoginID = value;
            }
        }

        public string RecommendedExchangeName
        {
            get
            {
                return this.recommendedExchangeName;
            }

            set
            {
                this.recommendedExchangeName = value;
            }
        }

        public string RecommendedScripName
        {
            get
            {
                return this.recommendScripName;
            }

            set
            {
                this.recommendScripName = value;
            }
        }

        public string RecommendedRequestID
        {
            get
            {
                return this.recommendRequestID;
            }

            set
            {
                this.recommendRequestID = value;
            }
        }

        public string RecommendedOrderType
        {
            get
            {
                return this.recommendOrderType;
            }

            set
            {
                this.recommendOrderType = value;
            }
        }

        public string RecommendedOrderTradeType
        {
            get
            {
                return this.recommendOrderTradeType;
            }

            set
            {
                this.recommendOrderTradeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the recomendation source.
        /// </summary>
        public RecommendedSource RecommendedSource
        {
            get
            {
                return this.recommendSource;
            }

            set
            {
                this.recommendSource = value;
            }
        }

        public string SurveillanceIndicator
        {
            get
            {
                return this.suveillanceIndicator;
            }

            set
            {
                this.suveillanceIndicator = value;
            }
        }

        /// <summary>
        /// Events fired on Property Changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // This is a lock-free subscribe. It reads the current list, builds a combined list,
            // and publishes it only if the field still holds what was read; otherwise it retries
            // with the value CompareExchange returned. If two threads subscribe at once, the loser
            // of the exchange retries with the winner's list, so neither handler is lost.
            add
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler currHandler = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                    handler = Interlocked.CompareExchange(ref this.propertyChanged, currHandler, newHandler);
                }

                while (handler != newHandler);
            }

            // Uses the same retry loop with Delegate.Remove. Removing a handler that was never
            // added returns the list unchanged, so the loop exits after one pass.
            remove
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler currHandler = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                    handler = Interlocked.CompareExchange(ref this.propertyChanged, currHandler, newHandler);
                }

                while (handler != newHandler);
            }
        }

        /// <summary>
        /// Gets or sets the Customer Name
        /// </summary>
        public string CustomerName
        {
            get
            {
                return this.custName;
            }

            set
            {
                if (string.Compare(this.custName, value) != 0)
                {
                    this.custName = value;
                    this.NotifyChanged("CustomerName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the S2K client ID
        /// </summary>
        public string S2kID
        {
            get
            {
                return this.s2kID;
            }

            set
            {
                if (string.Compare(this.s2kID, value) != 0)
                {
                    this.s2kID = value;
                    this.NotifyChanged("S2kID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the DP ID
        /// </summary>
        public string DPID
        {
            get
            {
                return this.dpID;
            }

            set
            {
                if (string.Compare(this.dpID, value) != 0)
                {
                    this.dpID = value;
                    this.NotifyChanged("DPID");
                }
            }
        }

        /// <summary>
        /// Gets price type of the order.
        /// </summary>
        public OrderPriceType OrderPriceType
        {
            get 
            {
                // Only a trigger of exactly zero yields Normal; any other value, including a
                // negative one, yields Trigger.
                if (this.TriggerPrice == 0)
                {
                    return OrderPriceType.Normal;
                }

                return OrderPriceType.Trigger;
            }
        }

        /// <summary>
        /// Gets or sets traded order id.
        /// </summary>
        public string ShareOrdID
        {
            // ShareOrdID, ExecutedPrice, ExecutedQty and OrderRMSCode store values without change
            // notices.
            get
            {
                return this.tradeOrderID;
            }

            set
            {
                this.tradeOrderID = value;
            }
        }

        /// <summary>
        /// Gets or sets executed price for order.
        /// </summary>
        public string ExecutedPrice
        {
            get
            {
                return this.execuPrice;
            }

            set
            {
                this.execuPrice = value;
            }
        }

        /// <summary>
        /// Gets or sets executed qty for order.
        /// </summary>
        public string ExecutedQty
        {
            get
            {
                return this.execQty;
            }

            set
            {
                this.execQty = value;
            }
        }

        /// <summary>
        /// Gets or sets RMS order id of particular order.
        /// </summary>
        public string OrderRMSCode
        {
            get
            {
                return this.orderStatusRMS;
            }

            set
            {
                this.orderStatusRMS = value;
            }
        }

        public IPlan IgPlan
        {
            get
            {
                return this.plan;
            }

            // Raises IgPlan and PlanName on every assignment, even when the same plan is set
            // again, and keeps IsPlanExists equal to plan != null.
            set
            {
                this.plan = value;
                this.NotifyChanged("IgPlan");

                if (this.plan != null)
                {
                    this.IsPlanExists = true;
                }
                else
                {
                    this.IsPlanExists = false;
                }

                this.NotifyChanged("PlanName");
            }
        }

        /// <summary>
        /// Gets the Scrip Code
        /// </summary>
        /// <returns>Returns the ScripCode</returns>
        public string GetScripCode()
        {
            // Picks the scrip name field that matches the exchange and passes it, with the
            // exchange, to Utility.GetScripCode. For example, with Exchange set to NSEFO,
            // ScripNameNF is used even if ScripName is also set.
            try
            {
                switch (this.exchangeName)
                {
                    case Exchange.NSEFO:
                        return Utility.GetScripCode(this.exchangeName, this.scripNameNF);
                    case Exchange.BSEFO:
                        return Utility.GetScripCode(this.exchangeName, this.scripNameBF);
                    default:
                        return Utility.GetScripCode(this.exchangeName, this.scripName);
                }
            }

            catch (Exception ex)
            {
                // Any failure is reported with a null sender through the shared exception event,
                // and the caller gets an empty string instead of an exception.
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the scrip name
        /// </summary>
        /// <returns>Returns the scrip name</returns>
        public string GetScripName()
        {
            // Returns the field for the current exchange, so on NSEFO or BSEFO it can return null
            // even when ScripName holds a value.
            try
            {
                switch (this.exchangeName)
                {
                    case Exchange.NSEFO:
                        return this.scripNameNF;
                    case Exchange.BSEFO:
                        return this.scripNameBF;
                    default:
                        return this.scripName;
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnException(null, ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the Scrip name
        /// </summary>
        /// <param name="scrpName">scrip name to be assigned</param>
        public void SetScripName(string scrpName)
        {
            // Writes the backing field directly, bypassing the setters, so no PropertyChanged is
            // raised. Changing Exchange afterwards does not move the name to the new exchange's
            // field.
            switch (this.exchangeName)
            {
                case Exchange.NSEFO:
                    this.scripNameNF = scrpName;
                    break;
                case Exchange.BSEFO:
                    this.scripNameBF = scrpName;
                    break;
                default:
                    this.scripName = scrpName;
                    break;
            }
        }

        /// <summary>
        /// The note the placing module writes on the order, read back when its status arrives; the
        /// code, transaction type and status below are this order's own values under the names those
        /// readers use.
        /// </summary>
        public string OrderNote { get; set; }
        /// <summary>
        /// Recomputed on every read, so a failing lookup raises the exception event again each time
        /// and yields an empty string.
        /// </summary>
        public string ScripCode { get { return GetScripCode(); } }
        public OrderType TransactionType { get { return OrderType; } }
        public OrderCurrentStatus SKOrderStatus { get { return CurrentStatus; } }

        public OrderCurrentStatus CurrentStatus
        {
            get
            {
                return this.orderStatus;
            }

            // Raises CurrentStatus on every assignment, including repeats of the same status.
            set
            {
                this.orderStatus = value;
                this.NotifyChanged("CurrentStatus");
            }
        }

        /// <summary>
        /// Returns Order trade type
        /// </summary>
        /// <returns>OrderTradeType</returns>
        public OrderTradeType GetOrderTradeType()
        {
            // For a buy, PlanWithBO maps to PlanBuy, DematDelivery to DeliveryBuy, and anything
            // else to CashBuy. A side value other than Buy or Sell falls through to the CashBuy
            // default.
            OrderTradeType orderTradeType = OrderTradeType.CashBuy;
            switch (this.orderBuySell)
            {
                case BuySellType.Buy:
                    if (this.productType == ProductType.PlanWithBO)
                    {
                        return OrderTradeType.PlanBuy;
                    }
                    else if (this.productType == ProductType.DematDelivery)
                    {
                        return OrderTradeType.DeliveryBuy;
                    }
                    
                    return OrderTradeType.CashBuy;
                case BuySellType.Sell:
                    // The SAM check comes before the product checks. For example, a sell with the
                    // SAM flag set under DematDelivery returns SAMSale, not DeliverySale.
                    if (this.IsSAM)
                    {
                        return OrderTradeType.SAMSale;
                    }
                    else if (this.productType == ProductType.PlanWithBO)
                    {
                        return OrderTradeType.PlanSale;
                    }
                    else if (this.productType == ProductType.DematDelivery)
                    {
                        return OrderTradeType.DeliverySale;
                    }

                    return OrderTradeType.CashSale;
            }

            return orderTradeType;
        }

        /// <summary>
        /// Returns Child order trade type
        /// </summary>
        /// <returns>OrderTradeType</returns>
        public OrderTradeType GetChildOrderTradeType()
        {
            // Uses the child's side with the parent's product type and has no SAM branch. For
            // example, ChildBuySell Sell under DematDelivery returns DeliverySale.
            OrderTradeType orderTradeType = OrderTradeType.CashBuy;
            switch (this.childBuySell)
            {
                case BuySellType.Buy:
                    if (this.productType == ProductType.PlanWithBO)
                    {
                        return OrderTradeType.PlanBuy;
                    }
                    else if (this.productType == ProductType.DematDelivery)
                    {
                        return OrderTradeType.DeliveryBuy;
                    }

                    return OrderTradeType.CashBuy;
                case BuySellType.Sell:
                    if (this.productType == ProductType.PlanWithBO)
                    {
                        return OrderTradeType.PlanSale;
                    }
                    else if (this.productType == ProductType.DematDelivery)
                    {
                        return OrderTradeType.DeliverySale;
                    }

                    return OrderTradeType.CashSale;
            }

            return orderTradeType;
        }

        /// <summary>
        /// Gets or sets order quantity.
        /// </summary>
        public int BracketQty
        {
            // Kept separately from Quantity and set without a change notice.
            get
            {
                return this.bracketQuantity;
            }

            set
            {
                this.bracketQuantity = value;
            }
        }

        /// <summary>
        /// Gets or sets the Expiry date
        /// </summary>
        public string ExpiryDate
        {
            get
            {
                return this.expDate;
            }

            // ExpiryDate and StrikePrice store values without change notices, unlike FutOption
            // below.
            set
            {
               this.expDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the Option type
        /// </summary>
        public string FutOption
        {
            get
            {
                return this.futOption;
            }

            set
            {
                if (string.Compare(this.futOption, value) != 0)
                {
                    this.futOption = value;
                    this.NotifyChanged("FutOption");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Strike price
        /// </summary>
        public float StrikePrice
        {
            get
            {
                return this.strikePrice;
            }

            set
            {
                this.strikePrice = value;
            }
        }

        /// <summary>
        /// Clones the order
        /// </summary>
        /// <returns>Retruns the cloned order</returns>
        public object Clone()
        {
            // MemberwiseClone is shallow. Reference fields such as plan, scripInfo and riskMargin
            // are shared with the copy. The propertyChanged delegate is copied too, so the clone
            // raises events to the original's subscribers.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Gets or sets sripInfo.
        /// </summary>
        public IScripInfo ScripInfo
        {
            get
            {
                return this.scripInfo;
            }

            // Raises ScripInfo on every assignment, even when the same object is set again.
            set
            {
                this.scripInfo = value;
                this.NotifyChanged("ScripInfo");
            }
        }

        /// <summary>
        /// Gets or sets product Code.
        /// </summary>
        public ProductCode ProductID
        {
            get
            {
                return this.productID;
            }

            set
            {
                if (this.productID != value)
                {
                    this.productID = value;
                    this.NotifyChanged("ProductID");
                }
            }
        }

        /// <summary>
        /// Gets or sets product sub program.
        /// </summary>
        public string ProductSubCode
        {
            get
            {
                return this.productSubCode;
            }

            set
            {
                if (string.Compare(this.productSubCode, value) != 0)
                {
                    this.productSubCode = value;
                    this.NotifyChanged("ProductSubCode");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is valid order.
        /// </summary>
        public bool IsValidOrder
        {
            get
            {
                return this.isValidOrder;
            }

            // Public, so outside code can set this flag. The next change of Exchange or
            // ProductType overwrites it with EnumHelper's result.
            set
            {
                if (this.isValidOrder != value)
                {
                    this.isValidOrder = value;
                    this.NotifyChanged("IsValidOrder");
                }
            }
        }

        /// <summary>
        /// Gets or sets the instrument type.
        /// </summary>
        public string InstrType
        {
            get
            {
                return this.instrumentType;
            }

            set
            {
                if (string.Compare(this.instrumentType, value) != 0)
                {
                    this.instrumentType = value;
                    this.NotifyChanged("InstrType");
                }
            }
        }

        /// <summary>
        /// Gets or sets the option Type.
        /// </summary>
        public string OptionType
        {
            get
            {
                return this.optionType;
            }

            set
            {
                if (string.Compare(this.optionType, value) != 0)
                {
                    this.optionType = value;
                    this.NotifyChanged("OptionType");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is price from other module.
        /// </summary>
        public bool IsPriceFromOtherModule
        {
            get
            {
                return this.isPriceFromOtherModule;
            }

            set
            {
                this.isPriceFromOtherModule = value;
            }
        }

        /// <summary>
        /// Gets or sets the riskMargin.
        /// </summary>
        public IMargin RiskMargin
        {
            get
            {
                return this.riskMargin;
            }

            // Stored without a notice. The Exchange setter reads it to clear margin figures, and
            // for derivative margin it also clears the span value.
            set
            {
                this.riskMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the child exec price.
        /// </summary>
        public decimal ChildExecutedPrice
        {
            get
            {
                return this.childExecPrice;
            }

            // Executed price of the child leg, raised only on change.
            set
            {
                if (this.childExecPrice != value)
                {
                    this.childExecPrice = value;
                    this.NotifyChanged("ChildExecutedPrice");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating for ParentCompleted.
        /// </summary>
        public bool IsParentCompleted
        {
            get
            {
                return this.isParentCompleted;
            }

            // Stored without a change notice.
            set
            {
                this.isParentCompleted = value;
            }
        }

        /// <summary>
        /// CTCLID and OriginalPlatform are auto-properties with no change notice.
        /// </summary>
        public string CTCLID { get; set; }
        public string OriginalPlatform { get; set; }
        /// <summary>
        /// Gets or sets EDIS refernce number.
        /// </summary>
        public string EDISRefNo
        {
            get
            {
                return this.edisRefNo;
            }

            // EDISRefNo and EDISPlacedQty store values without change notices.
            set
            {
                this.edisRefNo = value;
            }
        }

        /// <summary>
        /// Gets or sets placed qty for EDIS.
        /// </summary>
        public int EDISPlacedQty
        {
            get
            {
                return this.edisPlacedQty;
            }

            set
            {
                this.edisPlacedQty = value;
            }
        }
    }
}
