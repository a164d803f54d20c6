/*
 * Holds one cash-order acknowledgement as a mutable set of values, each kept in a private field
 * behind a get/set property, and renders it as a single delimited text line. Two setters do extra
 * work: assigning buySell also fills the read-only BuySell enum, and assigning exDateTime also
 * fills the read-only ExchangeDateTime text. The raw values must therefore be set through those
 * two properties for the derived ones to match. ToString reads every property, raw and derived
 * alike, and turns any failure during the build into a logged error and an empty string.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// THIS CLASS RESPONSIBLE FOR RESPOND THE ORDER ACK REQUEST
    /// </summary>
    public class CashOrderAckResponse
    {
        #region PROPERTIES

        /// <summary>
        /// Every backing field starts at its type default, null for strings and 0 for numbers, so a
        /// newly built response prints empty text and zeros for anything a caller has not set.
        /// </summary>
        private string _exchange;
        private long _custid;
        private int _ackcode;
        private int _exackcode;
        private string _pelralixorderid;
        private string _exchangeorderid;
        private string _segmentcode;
        private string _pelralixsymbol;
        /// <summary>
        /// Raw side code as received; BuySell is derived from it and has no backing field of its
        /// own.
        /// </summary>
        private int _buysell;

        /// <summary>
        /// Quantities are longs while prices below are ints; this class stores and prints them as
        /// given, with no scaling or cross-checks such as remaining quantity against order
        /// quantity.
        /// </summary>
        private long _ordqty;
        private long _remainingqty;
        private long _tradeqty;
        private long _disclosedqty;
        private long _disclosedremainingqty;
        private int _orderprice;

        private int _triggerprice;
        private int _tradeprice;
        private int _tradeid;
        /// <summary>
        /// Raw numeric exchange timestamp; _exchangedatetime holds its formatted text and is
        /// written only by the exDateTime setter.
        /// </summary>
        private long _exdatetime;
        private string _exchangedatetime;
        private string _channelcode;


        private string _channeluser;
        private string _errormessage;
        private int _ordertrailingprice;
        private int _orderTargetPrice;
        private int _upperprice;
        private int _childslprice;
        private int _lowerprice;
        private string _ordertype;
        private string _coverorderid;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Leaves every field at its default, so callers fill the object through the property
        /// setters, for example with an object initializer.
        /// </summary>
        public CashOrderAckResponse() { }
        #endregion

        #region Property Definitions

        public string Exchange
        {
            get { return this._exchange; }
            set { this._exchange = value; }
        }
        public long CustID
        {
            get { return this._custid; }
            set { this._custid = value; }
        }
        public int AckCode
        {
            get { return this._ackcode; }
            set { this._ackcode = value; }
        }
        public int ExAckCode
        {
            get { return this._exackcode; }
            set { this._exackcode = value; }
        }
        public string PelralixOrderID
        {
            get { return this._pelralixorderid; }
            set { this._pelralixorderid = value; }
        }
        public string ExchangeOrderID
        {
            get { return this._exchangeorderid; }
            set { this._exchangeorderid = value; }
        }
        public string SegmentCode
        {
            get { return this._segmentcode; }
            set { this._segmentcode = value; }
        }
        public string PelralixSymbol
        {
            get { return this._pelralixsymbol; }
            set { this._pelralixsymbol = value; }
        }
        /// <summary>
        /// Lower-case raw side code; set this one, since BuySell has a private setter and only
        /// follows this value.
        /// </summary>
        public int buySell
        {
            get { return this._buysell; }
            set
            {
                // The comparison skips repeated values. On a new object, assigning 0 is skipped
                // too, but BuySell already holds the enum's zero value then, so the two still
                // agree.
                if (this._buysell != value)
                {
                    this._buysell = value;
                    // The cast through short keeps only the low 16 bits under C#'s default
                    // unchecked conversion, so 65537 gives the same code as 1, and the enum cast
                    // accepts numbers that match no named member.
                    this.BuySell = (BuySellTypeCode)((short)this._buysell); 
                }
            }
        }
        /// <summary>
        /// Computed rather than stored from input: it changes only when buySell changes, and like
        /// ExchangeDateTime it carries SkipProperty.
        /// </summary>
        [SkipProperty]
        public BuySellTypeCode BuySell { get; private set; }

        public long OrderQty
        {
            get { return this._ordqty; }
            set { this._ordqty = value; }
        }
        public long RemainingQty
        {
            get { return this._remainingqty; }
            set { this._remainingqty = value; }
        }
        public long TradeQty
        {
            get { return this._tradeqty; }
            set { this._tradeqty = value; }
        }
        public long DisclosedQty
        {
            get { return this._disclosedqty; }
            set { this._disclosedqty = value; }
        }
        public long DisclosedRemainingQty
        {
            get { return this._disclosedremainingqty; }
            set { this._disclosedremainingqty = value; }
        }
        /// <summary>
        /// A plain int with no conversion applied here; ToString prints it exactly as stored.
        /// </summary>
        public int OrderPrice
        {
            get { return this._orderprice; }
            set { this._orderprice = value; }
        }
        public int TriggerPrice
        {
            get { return this._triggerprice; }
            set { this._triggerprice = value; }
        }
        public int TradePrice
        {
            get { return this._tradeprice; }
            set { this._tradeprice = value; }
        }
        public int TradeID
        {
            get { return this._tradeid; }
            set { this._tradeid = value; }
        }
        /// <summary>
        /// Raw timestamp; setting it is the only way ExchangeDateTime gets a value.
        /// </summary>
        public long exDateTime
        {
            get { return this._exdatetime; }
            set
            {
                // On a fresh object _exdatetime is 0, so assigning 0 leaves ExchangeDateTime null
                // instead of formatting a time; only a value different from the current one
                // triggers conversion.
                if (this._exdatetime != value)
                {
                    this._exdatetime = value;
                    // Converts through Constants.sekLongToDateTime and formats with a fixed
                    // 19-character pattern: four-digit year, two-digit month and day, then a
                    // 24-hour clock, so a quarter past two in the afternoon prints as 14:15:00.
                    // The ':' marks take the current culture's time separator.
                    this.ExchangeDateTime = Constants.sekLongToDateTime(this._exdatetime).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }
        /// <summary>
        /// Read-only to callers; it is rewritten each time exDateTime changes and stays null until
        /// then.
        /// </summary>
        [SkipProperty]
        public string ExchangeDateTime
        {
            get { return this._exchangedatetime; }
            private set { this._exchangedatetime = value; }
        }
        public string ChannelCode
        {
            get { return this._channelcode; }
            set { this._channelcode = value; }
        }
        public string ChannelUser
        {
            get { return this._channeluser; }
            set { this._channeluser = value; }
        }
        /// <summary>
        /// Free text with no link to AckCode or ExAckCode enforced here; it prints as an empty
        /// value when unset.
        /// </summary>
        public string ErrorMessage
        {
            get { return this._errormessage; }
            set { this._errormessage = value; }
        }
        public int OrderTrailingPrice
        {
            get { return this._ordertrailingprice; }
            set { this._ordertrailingprice = value; }
        }
        public int OrderTargetPrice
        {
            get { return this._orderTargetPrice; }
            set { this._orderTargetPrice = value; }
        }
        public int UpperPrice
        {
            get { return this._upperprice; }
            set { this._upperprice = value; }
        }
        public int ChildSLPrice
        {
            get { return this._childslprice; }
            set { this._childslprice = value; }
        }
        public int LowerPrice
        {
            get { return this._lowerprice; }
            set { this._lowerprice = value; }
        }
        public string OrderType
        {
            get { return this._ordertype; }
            set { this._ordertype = value; }
        }
        /// <summary>
        /// Plain string, printed last by ToString.
        /// </summary>
        public string CoverOrderID
        {
            get { return this._coverorderid; }
            set { this._coverorderid = value; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// THIS METHOD USED TO RETURN STRING IN SPECIFIC FORMAT
        /// </summary>
        public override string ToString()
        {
            try
            {
                StringBuilder _strbldData = new StringBuilder();

                // Each pair is written as a leading space, label, value, ParametersDelimiter and a
                // trailing space. String concatenation turns a null property into empty text, so
                // unset strings show as a bare label. Both buySell and BuySell, and both
                // exDateTime and ExchangeDateTime, are written, so each raw value appears beside
                // its derived form. The client address is fetched from
                // PelralixUtilities.ReferenceClass.GetClientIP on every call.
                _strbldData.Append(" Method: " + MessageType.CashOAR.ToString() + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Reference IP Addresss: " + PelralixUtilities.ReferenceClass.GetClientIP() + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Exchange: " + Exchange + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" CustID: " + CustID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" AckCode: " + AckCode + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExAckCode: " + ExAckCode + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" PelralixOrderID: " + PelralixOrderID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeOrderID: " + ExchangeOrderID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" SegmentCode: " + SegmentCode + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" PelralixSymbol: " + PelralixSymbol + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" buySell: " + buySell + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" BuySell: " + BuySell + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderQty: " + OrderQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" RemainingQty: " + RemainingQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" TradeQty: " + TradeQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" DisclosedQty: " + DisclosedQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" DisclosedRemainingQty: " + DisclosedRemainingQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderPrice: " + OrderPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" TriggerPrice: " + TriggerPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" TradePrice: " + TradePrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" TradeID: " + TradeID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" exDateTime: " + exDateTime + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeDateTime: " + ExchangeDateTime + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ChannelCode: " + ChannelCode + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ChannelUser: " + ChannelUser + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ErrorMessage: " + ErrorMessage + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderTrailingPrice: " + OrderTrailingPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderTargetPrice: " + OrderTargetPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" UpperPrice: " + UpperPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ChildSLPrice: " + ChildSLPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" LowerPrice: " + LowerPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderType: " + OrderType + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" CoverOrderID: " + CoverOrderID + PelralixConstants.ParametersDelimiter + " ");


                // StringBuilder.ToString never returns null, but the text still passes through
                // StringUtilities.HandleNull, so this method returns whatever that helper yields.
                string _strData = _strbldData.ToString();
                return StringUtilities.HandleNull(_strData);
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged at Error level with its message, the
                // client address and the exception object. The method then returns an empty string
                // instead of rethrowing, so a logging caller gets text rather than an exception
                // from the build step.
                GeneralLogger.LogMessage(global::LogCategory.Log, global::LogLevel.Error, "FOOrderAckResponse64-To_String:" + ex.Message + " Reference:" + PelralixUtilities.ReferenceClass.GetClientIP(), ex);
                return string.Empty;
            }
        }

        #endregion
    }
}
