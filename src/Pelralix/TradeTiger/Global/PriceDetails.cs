namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Price-call details paired with what the client chose. Decimal fields default to zero, so a
    /// zero target or stop loss cannot be told apart from one that was never set.
    /// </summary>
    public partial class PriceDetails
    {
        public PriceDetails()
        {
                
        }

        string _exchange;
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public string ScripCode { get; set; }

        /// <summary>Whether the order may be copied into a bulk order (the stock ideas screen's orders may not).</summary>
        public bool CanCopyOnBulk { get; set; }
        public BuySellType BuySell { get; set; }

        string _scripName;
        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        decimal _targetOne;
        public decimal TargetOne
        {
            get { return _targetOne; }
            set { _targetOne = value; }
        }

        decimal _stopLoss;
        public decimal StopLoss
        {
            get { return _stopLoss; }
            set { _stopLoss = value; }
        }

        /// <summary>
        /// The side of the call itself; ClientBuySell holds the side the client picked, and the two
        /// can differ.
        /// </summary>
        BuySellType _callBuySell;
        public BuySellType CallBuySell
        {
            get { return _callBuySell; }
            set { _callBuySell = value; }
        }

        BuySellType _clientBuySell;
        public BuySellType ClientBuySell
        {
            get { return _clientBuySell; }
            set { _clientBuySell = value; }
        }

        ProductType _pType;
        public ProductType PType
        {
            get { return _pType; }
            set { _pType = value; }
        }

        /// <summary>
        /// Only stored here; nothing in this class sets it from the other fields.
        /// </summary>
        bool _isValidOrder;
        public bool IsValidOrder
        {
            get { return _isValidOrder; }
            set { _isValidOrder = value; }
        }

        decimal _marketPrice;
        public decimal MarketPrice
        {
            get { return _marketPrice; }
            set { _marketPrice = value; }
        }

        OrderValidity _validity;
        public OrderValidity Validity
        {
            get { return _validity; }
            set { _validity = value; }
        }

        /// <summary>The pip unit of the scrip's prices, as a scanner's order gives it.</summary>
        public int IntigerPipUnit { get; set; }

        /// <summary>The exchange segment of the order, as an XltOption strategy leg gives it.</summary>
        public string ExSegment { get; set; }

        /// <summary>The client code of the call the order is made from (TradeHunter).</summary>
        public string ClientCode { get; set; }

        /// <summary>Set when the order follows the call's own flow (an entry, or an exit the check passed).</summary>
        public bool FLow { get; set; }

        /// <summary>Set when the trade carries its own stop loss (StopLoss with SLTriggerPrice); the Ignite order rights then put it on the bracket leg.</summary>
        public bool IsTradePlusSL { get; set; }

        /// <summary>The trigger price of the trade's own stop loss.</summary>
        public decimal SLTriggerPrice { get; set; }

        /// <summary>The portfolio the order is booked under.</summary>
        public string Portfolio { get; set; }

        int _quantity;
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Zero when never set, just like TargetOne and StopLoss.
        /// </summary>
        decimal _limitLoss;
        public decimal LimitLoss
        {
            get { return _limitLoss; }
            set { _limitLoss = value; }
        }
    }
}
