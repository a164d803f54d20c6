/*
 * Carries one order's details as a mutable set of properties covering identity, prices,
 * quantities, customer, validity, recommendation, advance-order and risk settings. The properties
 * shown simply store and return values, so nothing is validated or converted on set. Several
 * public names are aliases that share another property's storage, so writing any one of them
 * changes all of them. Status, OrderStatus and NewOrderStatus are three names for one value.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class OrderInfo : ICloneable
    {
        /// <summary>
        /// Only these four strings start empty, along with Exchange and Segment, which alias two of
        /// them. The other strings start null, ints at 0, bools false and enums at their zero
        /// value, so readers of other properties must allow for null.
        /// </summary>
        public OrderInfo()
        {
            ExchangeName = String.Empty;
            ScripCode = String.Empty;
            ScripName = String.Empty;
            SegmentName = String.Empty;
        }

        string _scripName;
        /// <summary>
        /// Starts as an empty string from the constructor but can be set back to null, since the
        /// setter stores any value.
        /// </summary>
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        string _ScripCode;
        public string ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        string _exchangeName;
        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }

        string _segmentName;
        public string SegmentName
        {
            get { return _segmentName; }
            set { _segmentName = value; }
        }

        /// <summary>
        /// Alias of ExchangeName with no storage of its own: setting either name changes the other,
        /// so both always read the same.
        /// </summary>
        public string Exchange { get { return ExchangeName; } set { ExchangeName = value; } }
        /// <summary>
        /// Alias of SegmentName, shared the same way as Exchange; ExchangeSegment further down is a
        /// separate auto-property and is not tied to either.
        /// </summary>
        public string Segment { get { return SegmentName; } set { SegmentName = value; } }
        /// <summary>
        /// Symbol and Token are independent auto-properties with their own storage, and both start
        /// null.
        /// </summary>
        public string Symbol { get; set; }
        public string Token { get; set; }
        public string ExchangeCode { get; set; }
        /// <summary>
        /// TradeType and PriceType forward to OrderTradeType and OrderPriceType below, so either
        /// name in each pair can be used interchangeably.
        /// </summary>
        public Constants.OrderTradeType TradeType { get { return OrderTradeType; } set { OrderTradeType = value; } }
        public Constants.OrderPriceType PriceType { get { return OrderPriceType; } set { OrderPriceType = value; } }
        /// <summary>
        /// OrderStatus and Status both forward to NewOrderStatus; setting any one of the three
        /// changes what all three return.
        /// </summary>
        public Constants.NewOrderStatus OrderStatus { get { return NewOrderStatus; } set { NewOrderStatus = value; } }
        /// <summary>
        /// Price forwards to OrderPrice, which is a string, so the value is stored as given and any
        /// numeric parsing is left to the reader.
        /// </summary>
        public string Price { get { return OrderPrice; } set { OrderPrice = value; } }
        public Constants.NewOrderStatus Status { get { return NewOrderStatus; } set { NewOrderStatus = value; } }
        /// <summary>
        /// Qty forwards to Quantity and DisclosedQuantity forwards to DisclosedQty, so each pair
        /// shares one int.
        /// </summary>
        public int Qty { get { return Quantity; } set { Quantity = value; } }
        public int DisclosedQuantity { get { return DisclosedQty; } set { DisclosedQty = value; } }
        public string Remarks { get; set; }
        public string InstrumentName { get; set; }
        public string ExchangeSegment { get; set; }
        /// <summary>
        /// ExpiryDate is kept as text, and no date format is imposed here.
        /// </summary>
        public string ExpiryDate { get; set; }
        public string StopLossPrice { get; set; }
        public string LimitPrice { get; set; }
        /// <summary>
        /// OrderID, ShareOrdID, ExhangeOrderId, RequestID and TradeID each have their own storage;
        /// setting one never fills another.
        /// </summary>
        public string OrderID { get; set; }


        /// <summary>
        /// Backing field reached through both OrderPriceType and PriceType.
        /// </summary>
        Constants.OrderPriceType _orderPriceType;
        public Constants.OrderPriceType OrderPriceType
        {
            get { return _orderPriceType; }
            set { _orderPriceType = value; }
        }

        Constants.OrderTradeType _orderTradeType;
        public Constants.OrderTradeType OrderTradeType
        {
            get { return _orderTradeType; }
            set { _orderTradeType = value; }
        }

        /// <summary>
        /// OrderType uses Constants.OrderType while Order_Type below uses Constants.Order_Type.
        /// They are separate fields with separate enum types and are not kept in step.
        /// </summary>
        Constants.OrderType _orderType;
        public Constants.OrderType OrderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }

        /// <summary>
        /// OrderCurrentType is a plain string next to the two enum-typed order type properties and
        /// is not derived from either of them.
        /// </summary>
        string orderCurrentType;
        public string OrderCurrentType
        {
            get { return orderCurrentType; }
            set { orderCurrentType = value; }
        }

        Constants.Order_Type order_Type;
        public Constants.Order_Type Order_Type
        {
            get { return order_Type; }
            set { order_Type = value; }
        }

        /// <summary>
        /// Backing field reached through both Quantity and Qty.
        /// </summary>
        int quantity;
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        string _shareOrdID;
        public string ShareOrdID
        {
            get { return _shareOrdID; }
            set { _shareOrdID = value; }
        }

        /// <summary>
        /// ExecutedQty is a string while Quantity is an int. Comparing executed against ordered
        /// quantity therefore needs a parse, which fails on null or non-numeric text.
        /// </summary>
        string _executedQty;
        public string ExecutedQty
        {
            get { return _executedQty; }
            set { _executedQty = value; }
        }

        string _orderRMSCode;
        public string OrderRMSCode
        {
            get { return _orderRMSCode; }
            set { _orderRMSCode = value; }
        }

        /// <summary>
        /// Backing field reached through both DisclosedQty and DisclosedQuantity.
        /// </summary>
        int _disclosedQty;
        public int DisclosedQty
        {
            get { return _disclosedQty; }
            set { _disclosedQty = value; }
        }

        /// <summary>
        /// Backing field reached through both OrderPrice and Price. Like the other prices here it
        /// is text, so a value such as 101.50 stays exactly as entered.
        /// </summary>
        string orderPrice;
        public string OrderPrice
        {
            get { return orderPrice; }
            set { orderPrice = value; }
        }

        /// <summary>
        /// LTP, BidPrice, OfferPrice, ExecutedPrice and TriggerPrice are separate strings that
        /// start null.
        /// </summary>
        string _LTP;
        public string LTP
        {
            get { return _LTP; }
            set { _LTP = value; }
        }

        string _bidPrice;
        public string BidPrice
        {
            get { return _bidPrice; }
            set { _bidPrice = value; }
        }

        string _offerPrice;
        public string OfferPrice
        {
            get { return _offerPrice; }
            set { _offerPrice = value; }
        }

        string _executedPrice;
        public string ExecutedPrice
        {
            get { return _executedPrice; }
            set { _executedPrice = value; }
        }

        string _triggerPrice;
        public string TriggerPrice
        {
            get { return _triggerPrice; }
            set { _triggerPrice = value; }
        }

        /// <summary>
        /// AfterHoursFlag is a string rather than a bool, so its meaning depends on the text
        /// callers store.
        /// </summary>
        string _AfterHoursFlag;
        public string AfterHoursFlag
        {
            get { return _AfterHoursFlag; }
            set { _AfterHoursFlag = value; }
        }

        string _s2kID;
        public string S2kID
        {
            get { return _s2kID; }
            set { _s2kID = value; }
        }

        /// <summary>
        /// CustomerName is stored on its own and is not built from the first, middle and last name
        /// properties below.
        /// </summary>
        string _customerName;
        public string CustomerName
        {
            get { return _customerName; }
            set { _customerName = value; }
        }

        string _customerID;
        public string CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        string _exhangeOrderId;
        public string ExhangeOrderId
        {
            get { return _exhangeOrderId; }
            set { _exhangeOrderId = value; }
        }

        string _customerFirstName;
        public string CustomerFirstName
        {
            get { return _customerFirstName; }
            set { _customerFirstName = value; }
        }

        string _customerMiddleName;
        public string CustomerMiddleName
        {
            get { return _customerMiddleName; }
            set { _customerMiddleName = value; }
        }

        string _customerLastName;
        public string CustomerLastName
        {
            get { return _customerLastName; }
            set { _customerLastName = value; }
        }

        string _Series;
        public string Series
        {
            get { return _Series; }
            set { _Series = value; }
        }

        string _ProductType;
        public string ProductType
        {
            get { return _ProductType; }
            set { _ProductType = value; }
        }

        string _requestID;
        public string RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        string _exchangeIndex;
        public string ExchangeIndex
        {
            get { return _exchangeIndex; }
            set { _exchangeIndex = value; }
        }

        string _BsOrderTypeShortName;
        public string BsOrderTypeShortName
        {
            get { return _BsOrderTypeShortName; }
            set { _BsOrderTypeShortName = value; }
        }

        /// <summary>
        /// ModifyFlag starts false on a new instance and changes only when set.
        /// </summary>
        bool _modifyFlag;
        public bool ModifyFlag
        {
            get { return _modifyFlag; }
            set { _modifyFlag = value; }
        }

        string _tradeID;
        public string TradeID
        {
            get { return _tradeID; }
            set { _tradeID = value; }
        }

        string _DPID;
        public string DPID
        {
            get { return _DPID; }
            set { _DPID = value; }
        }

        string _DPClientID;
        public string DPClientID
        {
            get { return _DPClientID; }
            set { _DPClientID = value; }
        }

        string _Validity;
        public string Validity
        {
            get { return _Validity; }
            set { _Validity = value; }
        }

        /// <summary>
        /// SelectedDays is an int while GTDDate and GTD are strings. None is derived from another,
        /// so callers must keep them consistent.
        /// </summary>
        int _selectedDays;
        public int SelectedDays
        {
            get { return _selectedDays; }
            set { _selectedDays = value; }
        }

        string _gtdDate;
        public string GTDDate
        {
            get { return _gtdDate; }
            set { _gtdDate = value; }
        }

        string _gtd;
        public string GTD
        {
            get { return _gtd; }
            set { _gtd = value; }
        }

        string _optionType;
        public string OptionType
        {
            get { return _optionType; }
            set { _optionType = value; }
        }

        /// <summary>
        /// The Recommended properties hold their own login, exchange, scrip, request and order type
        /// values, separate from the order's own fields above.
        /// </summary>
        string _recommendedLoginID;
        public string RecommendedLoginID
        {
            get { return _recommendedLoginID; }
            set { _recommendedLoginID = value; }
        }

        string _recommendedExchangeName;
        public string RecommendedExchangeName
        {
            get { return _recommendedExchangeName; }
            set { _recommendedExchangeName = value; }
        }

        string _recommendedScripName;
        public string RecommendedScripName
        {
            get { return _recommendedScripName; }
            set { _recommendedScripName = value; }
        }

        string _recommendedRequestId;
        public string RecommendedRequestID
        {
            get { return _recommendedRequestId; }
            set { _recommendedRequestId = value; }
        }

        string _recommendedOrderType;
        public string RecommendedOrderType
        {
            get { return _recommendedOrderType; }
            set { _recommendedOrderType = value; }
        }

        string _recommendedOrderTradeType;
        public string RecommendedOrderTradeType
        {
            get { return _recommendedOrderTradeType; }
            set { _recommendedOrderTradeType = value; }
        }

        /// <summary>
        /// RecommendedSource is an int that starts at 0.
        /// </summary>
        int _recommendedSource;
        public int RecommendedSource
        {
            get { return _recommendedSource; }
            set { _recommendedSource = value; }
        }

        /// <summary>
        /// TrailingPrice, TargetPrice, UpperPrice, LowerPrice and the two Child prices are strings
        /// with no link to one another or to OrderPrice.
        /// </summary>
        string _trailingPrice;
        public string TrailingPrice
        {
            get { return _trailingPrice; }
            set { _trailingPrice = value; }
        }

        string _targetPrice;
        public string TargetPrice
        {
            get { return _targetPrice; }
            set { _targetPrice = value; }
        }

        string _upperPrice;
        public string UpperPrice
        {
            get { return _upperPrice; }
            set { _upperPrice = value; }
        }

        string _lowerPrice;
        public string LowerPrice
        {
            get { return _lowerPrice; }
            set { _lowerPrice = value; }
        }

        string _childSLPrice;
        public string ChildSLPrice
        {
            get { return _childSLPrice; }
            set { _childSLPrice = value; }
        }

        string _childTrailingPrice;
        public string ChildTrailingPrice
        {
            get { return _childTrailingPrice; }
            set { _childTrailingPrice = value; }
        }


        #region Advance Order

        string _advOrderType;
        public string AdvOrderType
        {
            get { return _advOrderType; }
            set { _advOrderType = value; }
        }

        /// <summary>
        /// AdvOrderTradeType has the same enum type as OrderTradeType but separate storage, so
        /// setting one leaves the other unchanged.
        /// </summary>
        Constants.OrderTradeType _AdvOrderTradeType;
        public Constants.OrderTradeType AdvOrderTradeType
        {
            get { return _AdvOrderTradeType; }
            set { _AdvOrderTradeType = value; }
        }

        string _childOrderType;
        public string ChildOrderType
        {
            get { return _childOrderType; }
            set { _childOrderType = value; }
        }

        /// <summary>
        /// BracketQty is separate from Quantity, and neither is derived from the other.
        /// </summary>
        int _BracketQty;
        public int BracketQty
        {
            get { return _BracketQty; }
            set { _BracketQty = value; }
        }

        #endregion Advance Order

        /// <summary>
        /// The single store behind NewOrderStatus, OrderStatus and Status.
        /// </summary>
        Constants.NewOrderStatus _newOrderStatus;
        public Constants.NewOrderStatus NewOrderStatus
        {
            get { return _newOrderStatus; }
            set { _newOrderStatus = value; }
        }

        /// <summary>
        /// Capital and the Ignite risk values are strings, so they hold whatever text is assigned,
        /// including null.
        /// </summary>
        string _Capital;
        public string Capital
        {
            get { return _Capital; }
            set { _Capital = value; }
        }

        string _igniteEnvironment;
        public string IgniteEnvironment
        {
            get { return _igniteEnvironment; }
            set { _igniteEnvironment = value; }
        }

        string _igniteRiskPerTrade;
        public string IgniteRiskPerTrade
        {
            get { return _igniteRiskPerTrade; }
            set { _igniteRiskPerTrade = value; }
        }

        string _igniteRiskRatio;
        public string IgniteRiskRatio
        {
            get { return _igniteRiskRatio; }
            set { _igniteRiskRatio = value; }
        }

        string _ignitePosition;
        public string IgnitePosition
        {
            get { return _ignitePosition; }
            set { _ignitePosition = value; }
        }

        /// <summary>
        /// CashLimit is text as well and is not parsed on set.
        /// </summary>
        string _cashLimit;
        public string CashLimit
        {
            get { return _cashLimit; }
            set { _cashLimit = value; }
        }

        /// <summary>
        /// SheruID is an int that starts at 0.
        /// </summary>
        int _sheruID;
        public int SheruID
        {
            get { return _sheruID; }
            set { _sheruID = value; }
        }

        /// <summary>
        /// OrdRefType and SubProduct hold their enums' zero value until they are set.
        /// </summary>
        Constants.OrderRefType _OrdRefType;
        public Constants.OrderRefType OrdRefType
        {
            get { return _OrdRefType; }
            set { _OrdRefType = value; }
        }        

        Constants.SubProduct _subProduct;
        public Constants.SubProduct SubProduct
        {
            get { return _subProduct; }
            set { _subProduct = value; }
        }

        /// <summary>
        /// Used to clone the Object
        /// </summary>
        public object Clone()
        {
            // A memberwise copy: fields that hold objects are shared with the clone.
            return this.MemberwiseClone();
        }
    }
}
