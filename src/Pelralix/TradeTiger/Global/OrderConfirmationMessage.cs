/*
 * Holds the details of one order confirmation as plain settable properties, all backed by private
 * fields except two auto-properties. Values are stored exactly as given, with no parsing or
 * validation, so prices, quantities, IDs and error details stay strings. Several concepts have two
 * independent representations, and setting one never updates the other. IsCashBTPChildModified is
 * the only computed member; it combines IsChildModified, ProdType and IsBTPMktProtectDisable on
 * every read.
 */
using System;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public partial class OrderConfirmationMessage
    {
        #region Private Members

        private String _orderID;
        private String _scripName;
        private String _exchangeName;
        private String _orderDateTime;
        /// <summary>
        /// Holds the Constants.OrderType value behind OrderType; the next field holds a separate
        /// OrderType value behind OrderTypeNew, and the two are never synchronised.
        /// </summary>
        private Constants.OrderType _oType;
        private OrderType _orderType;

        private Constants.OrderTradeType _tType;
        private BuySellType _sType;
        private Constants.OrderPriceType _pType;
        private ProductType _prodType;
        /// <summary>
        /// _pr and _tr back OrderPrice and TriggerPrice; as strings they can hold text that is not
        /// a number.
        /// </summary>
        private String _pr;
        private String _tr;
        private String _DiscQty;
        /// <summary>
        /// _ErrNo, _Error and _ErrorMsg are three unrelated slots, so setting an error number does
        /// not fill in the message or vice versa.
        /// </summary>
        private String _ErrNo;
        private String _Error;
        private String _ErrorMsg;
        private String _Qty;
        private String _CustomerId;
        private String _S2KId;
        private String _CustomerName;
        /// <summary>
        /// Backs UpperPrice, and _lowerPriceRange backs LowerPrice; nothing checks that the lower
        /// value is at or below the upper one.
        /// </summary>
        private String _upperPriceRange;
        private String _BktTriggerPrice;
        private String _lowerPriceRange;

        /// <summary>
        /// _sAdvType is the string form exposed as AdvOrderType, and _advOrderType is the enum form
        /// exposed as AdvOrderTypeNew; each must be set separately.
        /// </summary>
        private String _sAdvType;
        private AdvOrderType _advOrderType;
        private String _trailStartPr;
        private String _trailExitPr;

        /// <summary>
        /// Backs IsChildModified and defaults to false, which makes IsCashBTPChildModified false
        /// until it is set.
        /// </summary>
        private Boolean _isChildModify;

        #endregion

        #region Public Properties

        public String OrderID
        {
            get { return _orderID; }
            set { _orderID = value; }
        }
        public String ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }
        public String ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }
        public string OrderDateTime
        {
            get { return _orderDateTime; }
            set { _orderDateTime = value; }
        }
        public Constants.OrderType OrderType
        {
            get { return _oType; }
            set { _oType = value; }
        }
        public OrderType OrderTypeNew
        {
            get { return _orderType; }
            set { _orderType = value; }
        }
        public Constants.OrderTradeType OrderTradeType
        {
            get { return _tType; }
            set { _tType = value; }
        }
        public BuySellType BuySellType
        {
            get { return _sType; }
            set { _sType = value; }
        }
        public Constants.OrderPriceType OrderPriceType
        {
            get { return _pType; }
            set { _pType = value; }
        }
        public ProductType ProdType
        {
            get { return _prodType; }
            set { _prodType = value; }
        }
        public String OrderPrice
        {
            get { return _pr; }
            set { _pr = value; }
        }
        public String TriggerPrice
        {
            get { return _tr; }
            set { _tr = value; }
        }
        public String DiscloseQty
        {
            get { return _DiscQty; }
            set { _DiscQty = value; }
        }
        public String ErrorNo
        {
            get { return _ErrNo; }
            set { _ErrNo = value; }
        }
        public String Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        public String ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }
        public String Quantity
        {
            get { return _Qty; }
            set { _Qty = value; }
        }
        public String CustomerID
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }
        public string S2KID
        {
            get { return _S2KId; }
            set { _S2KId = value; }
        }
        public String CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }
        public string UpperPrice
        {
            get { return _upperPriceRange; }
            set { _upperPriceRange = value; }
        }
        public string BktTriggerPrice
        {
            get { return _BktTriggerPrice; }
            set { _BktTriggerPrice = value; }
        }
        public string LowerPrice
        {
            get { return _lowerPriceRange; }
            set { _lowerPriceRange = value; }
        }
        public String AdvOrderType
        {
            get { return _sAdvType; }
            set { _sAdvType = value; }
        }
        public AdvOrderType AdvOrderTypeNew
        {
            get { return _advOrderType; }
            set { _advOrderType = value; }
        }
        public string TslStartPrice
        {
            get { return _trailStartPr; }
            set { _trailStartPr = value; }
        }
        public string TslExitPrice
        {
            get { return _trailExitPr; }
            set { _trailExitPr = value; }
        }
        /// <summary>
        /// Defaults to false and is read only by IsCashBTPChildModified.
        /// </summary>
        public bool IsBTPMktProtectDisable { get; set; }

        public bool IsChildModified
        {
            get { return _isChildModify; }
            set { _isChildModify = value; }
        }
        /// <summary>
        /// Only code inside the class can assign this brush; callers can only read it.
        /// </summary>
        public System.Windows.Media.Brush Brushes { get; private set; }

        /// <summary>
        /// Recomputed on every read and has no setter. It is true only when all three inputs hold:
        /// for example, a modified child with ProdType BigTradePlus and IsBTPMktProtectDisable true
        /// gives true. The same order with the flag false, or any other product type, gives false.
        /// </summary>
        public bool IsCashBTPChildModified
        {
            get
            {
                if (IsChildModified && ProdType == ProductType.BigTradePlus)
                    return this.IsBTPMktProtectDisable ? true : false;
                return false;
            }
        }
        #endregion
    }
}
