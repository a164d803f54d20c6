/*
 * Holds one futures-and-options order acknowledgement as a mutable set of values, each kept in a
 * private field behind a get/set property, and renders it as a single delimited text line. Only
 * one setter does extra work: assigning exDateTime also fills the read-only ExchangeDateTime text.
 * ToString writes every property plus the shared Constants.ProductId value, and turns any failure
 * into a logged error and an empty string.
 */
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// THIS CLASS RESPONSIBLE FOR RESPOND THE ORDER ACK REQUEST
    /// </summary>
    public class FOOrderAckResponse
    {
        #region PROPERTIES
        /// <summary>
        /// All fields start at their type defaults, null for strings and 0 for numbers, so unset
        /// values print as empty text or zero.
        /// </summary>
        private string _exchange;
        private long _custid;
        private int _exackcode;
        private string _pelralixorderid;
        private string _errormessage;
        private string _exchangeorderid;
        /// <summary>
        /// Kept apart from _exchanggtd: ExchangeGTDDate and ExchangeGTD are two independent
        /// strings, and neither setter touches the other.
        /// </summary>
        private string _exchangegtddate;
        private long _disclosedqty;
        private int _pelralixtoken;
        private string _insttype;
        private string _scripsymbol;
        /// <summary>
        /// Expiry is a raw long and, unlike exDateTime, is never converted to date text here;
        /// ToString prints the number as stored.
        /// </summary>
        private long _expirydate;
        private int _strikeprice;
        private string _optiontype;
        /// <summary>
        /// Raw side value as an int; no enum is derived from it in this class.
        /// </summary>
        private int _buysellindicator;
        private long _orderqty;
        private int _orderprice;
        private int _triggerprice;
        private string _openclose;
        /// <summary>
        /// Raw numeric exchange timestamp; _exchangedatetime holds its formatted text and is
        /// written only by the exDateTime setter.
        /// </summary>
        private long _exdatetime;
        private string _exchangedatetime;
        private string _exchanggtd;
        private long _remainingqty;
        private string _orderexenumber;
        private long _orderexequantity;
        private int _orderexeprice;
        /// <summary>
        /// Backing field for CounterTradeOrderNumber, despite the shorter name.
        /// </summary>
        private int _ctonumber;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Leaves every field at its default, so callers fill the object through the property
        /// setters.
        /// </summary>
        public FOOrderAckResponse()
        { } 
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
        public string ErrorMessage
        {
            get { return this._errormessage; }
            set { this._errormessage = value; }
        }
        public string ExchangeOrderID
        {
            get { return this._exchangeorderid; }
            set { this._exchangeorderid = value; }
        }
        public string ExchangeGTDDate
        {
            get { return this._exchangegtddate; }
            set { this._exchangegtddate = value; }
        }
        public long DisclosedQty
        {
            get { return this._disclosedqty; }
            set { this._disclosedqty = value; }
        }
        public int PelralixToken
        {
            get { return this._pelralixtoken; }
            set { this._pelralixtoken = value; }
        }
        public string InstType
        {
            get { return this._insttype; }
            set { this._insttype = value; }
        }
        public string ScripSymbol
        {
            get { return this._scripsymbol; }
            set { this._scripsymbol = value; }
        }
        /// <summary>
        /// Printed as a plain number, so any meaning of its digits is left to the caller.
        /// </summary>
        public long ExpiryDate
        {
            get { return this._expirydate; }
            set { this._expirydate = value; }
        }
        public int StrikePrice
        {
            get { return this._strikeprice; }
            set { this._strikeprice = value; }
        }
        public string OptionType
        {
            get { return this._optiontype; }
            set { this._optiontype = value; }
        }
        /// <summary>
        /// Stored and printed exactly as given; values are not checked against any set of side
        /// codes.
        /// </summary>
        public int BuySellIndicator
        {
            get { return this._buysellindicator; }
            set { this._buysellindicator = value; }
        }
        public long OrderQty
        {
            get { return this._orderqty; }
            set { this._orderqty = value; }
        }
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
        public string OpenClose
        {
            get { return this._openclose; }
            set { this._openclose = value; }
        }
        /// <summary>
        /// Raw timestamp; setting it is the only way ExchangeDateTime gets a value.
        /// </summary>
        public long exDateTime
        {
            get { return this._exdatetime; }
            set
            {
                // A fresh object holds 0, so assigning 0 leaves ExchangeDateTime null; only a
                // value different from the current one is converted.
                if (this._exdatetime != value)
                {
                    this._exdatetime = value;
                    // Converts through Constants.sekLongToDateTime and formats with a 24-hour,
                    // 19-character pattern, so a quarter past two in the afternoon prints its time
                    // part as 14:15:00. The ':' marks use the current culture's time separator.
                    this.ExchangeDateTime = Constants.sekLongToDateTime(this._exdatetime).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
        }
        /// <summary>
        /// Read-only to callers and derived only from exDateTime; it stays null until a nonzero
        /// value, or any value differing from the current one, is assigned.
        /// </summary>
        [SkipProperty]
        public string ExchangeDateTime
        {
            get { return this._exchangedatetime; }
            private set { this._exchangedatetime = value; }
        }
        /// <summary>
        /// A second, independent GTD string; setting it does not update ExchangeGTDDate.
        /// </summary>
        public string ExchangeGTD
        {
            get { return this._exchanggtd; }
            set { this._exchanggtd = value; }
        }
        public long RemainingQty
        {
            get { return this._remainingqty; }
            set { this._remainingqty = value; }
        }
        public string OrderExeNumber
        {
            get { return this._orderexenumber; }
            set { this._orderexenumber = value; }
        }
        public long OrderExeQuantity
        {
            get { return this._orderexequantity; }
            set { this._orderexequantity = value; }
        }
        public int OrderExePrice
        {
            get { return this._orderexeprice; }
            set { this._orderexeprice = value; }
        }
        /// <summary>
        /// Reads and writes _ctonumber and is printed last by ToString.
        /// </summary>
        public int CounterTradeOrderNumber
        {
            get { return this._ctonumber; }
            set { this._ctonumber = value; }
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
                // trailing space, with null strings turning into empty text. ProductId comes from
                // Constants rather than from this object, so every instance prints the same value
                // for it. Both exDateTime and its formatted ExchangeDateTime are written side by
                // side, and the client address is fetched again on each call.
                _strbldData.Append(" Method: " + MessageType.FOOAR.ToString() + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Reference IP Addresss: " + PelralixUtilities.ReferenceClass.GetClientIP() + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Exchange: " + Exchange + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" CustID: " + CustID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExAckCode: " + ExAckCode + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" PelralixOrderID: " + PelralixOrderID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ErrorMessage: " + ErrorMessage + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeOrderID: " + ExchangeOrderID + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeGTDDate: " + ExchangeGTDDate + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" DisclosedQty: " + DisclosedQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" PelralixToken: " + PelralixToken + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" InstType: " + InstType + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ScripSymbol: " + ScripSymbol + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExpiryDate: " + ExpiryDate + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" StrikePrice: " + StrikePrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OptionType: " + OptionType + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" BuySellIndicator: " + BuySellIndicator + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderQty: " + OrderQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderPrice: " + OrderPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" TriggerPrice: " + TriggerPrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OpenClose: " + OpenClose + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" exDateTime: " + exDateTime + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeDateTime: " + ExchangeDateTime + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ExchangeGTD: " + ExchangeGTD + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" RemainingQty: " + RemainingQty + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderExeNumber: " + OrderExeNumber + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderExeQuantity: " + OrderExeQuantity + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" OrderExePrice: " + OrderExePrice + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" ProductId: " + Constants.ProductId + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" CounterTradeOrderNumber: " + CounterTradeOrderNumber + PelralixConstants.ParametersDelimiter + " ");


                // StringBuilder.ToString never returns null, but the text still passes through
                // StringUtilities.HandleNull, so the result is whatever that helper yields.
                string _strData = _strbldData.ToString();
                return StringUtilities.HandleNull(_strData);
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged at Error level with its message, the
                // client address and the exception object, and an empty string is returned instead
                // of rethrowing.
                GeneralLogger.LogMessage(global::LogCategory.Log, global::LogLevel.Error, "FOOrderAckResponse64-To_String:" + ex.Message + " Reference:" + PelralixUtilities.ReferenceClass.GetClientIP(), ex);
                return string.Empty;
            }
        }
        #endregion
    }
}
