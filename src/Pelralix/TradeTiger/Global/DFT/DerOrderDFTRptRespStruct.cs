/*
 * Holds one order-report record as a mutable set of fields, each exposed through an upper-case
 * public property whose getter and setter pass the value straight through with no check,
 * conversion or event. Nothing in the class fills or reads the object itself: callers assign
 * properties one at a time and read them back later. There is no constructor, so every long starts
 * at 0 and every string at null until it is set. A reader therefore cannot tell an unset numeric
 * field from one that was set to 0. Prices, quantities and times are all whole numbers, and no
 * scaling or formatting is applied here.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// The class overrides neither Equals nor GetHashCode, so two instances holding identical
    /// values compare unequal with == and as dictionary keys, because comparison is by reference.
    /// </summary>
    public class DerOrderDFTRptRespStruct
    {
        /// <summary>
        /// Fields written without an access modifier are private by default in C#, so these fields
        /// and the explicitly private ones from orderTrailingPrice onward have the same access.
        /// </summary>
        long custId;
        string orderId;
        string exchange;
        string contract;
        /// <summary>
        /// ordertype and orderType further down are two separate fields that differ only in letter
        /// case. ORDERTYPE uses this one and FNOORDERTYPE uses the other, so setting one property
        /// leaves the other unchanged.
        /// </summary>
        string ordertype;
        string buySell;
        long orderQty;
        /// <summary>
        /// Prices are stored as long, so a fractional price can only be held if the caller encodes
        /// it as a scaled integer. The same holds for every price field below, because none of them
        /// is converted here.
        /// </summary>
        long orderPrice;
        long execQty;
        long avgPrice;
        string orderStatus;
        /// <summary>
        /// Int64 is the same type as long. The different spelling has no effect on storage or
        /// behaviour.
        /// </summary>
        Int64 orderDateTime;
        string requestStatus;
        string channelCode;
        long exchAckTime;
        string exchangeOrderId;
        string s2kid;
        long lastModTime;
        long openQty;
        long point_of_Increments;
        long discloseQty;
        long minFill;
        long orderTriggerPrice;
        string segment;
        long traderId;
        string scripCode;
        string userId;
        string clientAcc;
        string clientGroup;
        string afterHourflag;
        string goodTill;
        long goodTillDate;
        /// <summary>
        /// The field ORSToken differs from the property ORSTOKEN only in case, and C# treats the
        /// two as distinct identifiers. Take care when renaming either one.
        /// </summary>
        long ORSToken;
        long updateDate;
        string updateUser;
        string instrumenttype;
        /// <summary>
        /// expdate, goodTillDate, updateDate, lastModTime and exchAckTime are raw longs. Nothing
        /// here converts them to DateTime or checks their range.
        /// </summary>
        long expdate;
        string optiontype;
        long strikePrice;
        long cancelLevel;
        string allOrNone;
        string orderPlacedOnOpenCalOption;
        string orderType;
        string squareOffFlag;
        string coverOrderId;
        private long orderTrailingPrice;
        private long orderTargetPrice;
        private long upperPrice;
        private long lowerPrice;
        private long childSLPrice;
        private long childTrailingPrice;
        private string trailingStatus;
        private string advOrderType;
        private long orderTrail_by_Price;
        private long childTrail_by_Price;
        private string productCode;
        private string channelUser;
        private string orsExchangeMarketCode;

        public long CUSTOMERID
        {
            get { return custId; }
            set { custId = value; }
        }

        public string ORDERID
        {
            get { return orderId; }
            set { orderId = value; }
        }

        public string EXCHANGE
        {
            get { return exchange; }
            set { exchange = value; }
        }


        public string CONTRACT
        {
            get { return contract; }
            set { contract = value; }
        }

        /// <summary>
        /// Reads and writes ordertype (all lower case), not the orderType field that backs
        /// FNOORDERTYPE.
        /// </summary>
        public string ORDERTYPE
        {
            get { return ordertype; }
            set { ordertype = value; }
        }

        public string BUYSELL
        {
            get { return buySell; }
            set { buySell = value; }
        }

        public long ORDERQTY
        {
            get { return orderQty; }
            set { orderQty = value; }
        }

        public long ORDERPRICE
        {
            get { return orderPrice; }
            set { orderPrice = value; }
        }

        /// <summary>
        /// No relation between ORDERQTY, EXECQTY and OPENQTY is kept. For example, setting EXECQTY
        /// to 40 on an order of 100 leaves OPENQTY at whatever value it last had, and a negative
        /// value or an executed quantity above the order quantity is accepted as well.
        /// </summary>
        public long EXECQTY
        {
            get { return execQty; }
            set { execQty = value; }
        }

        public long AVGPRICE
        {
            get { return avgPrice; }
            set { avgPrice = value; }
        }

        public string ORDERSTATUS
        {
            get { return orderStatus; }
            set { orderStatus = value; }
        }

        public Int64 ORDERDATETIME
        {
            get { return orderDateTime; }
            set { orderDateTime = value; }
        }

        public string REQUESTSTATUS
        {
            get { return requestStatus; }
            set { requestStatus = value; }
        }

        public string CHANNELCODE
        {
            get { return channelCode; }
            set { channelCode = value; }
        }

        public long EXCHACKTIME
        {
            get { return exchAckTime; }
            set { exchAckTime = value; }
        }
        public string EXCHANGEORDERID
        {
            get { return exchangeOrderId; }
            set { exchangeOrderId = value; }
        }


        public string S2KID
        {
            get { return s2kid; }
            set { s2kid = value; }
        }

        public long LASTMODTIME
        {
            get { return lastModTime; }
            set { lastModTime = value; }
        }

        public long OPENQTY
        {
            get { return openQty; }
            set { openQty = value; }
        }

        /// <summary>
        /// POI stores into point_of_Increments. Several other properties, such as MIF, CALEVEL,
        /// AON, OPOC, AFTERHOUR, EXPIRYDATE and DISCLOSEDQTY, are also named differently from their
        /// fields, so trace usages by property name rather than by field name.
        /// </summary>
        public long POI
        {
            get { return point_of_Increments; }
            set { point_of_Increments = value; }
        }

        public long DISCLOSEDQTY
        {
            get { return discloseQty; }
            set { discloseQty = value; }
        }

        /// <summary>
        /// MIF stores into minFill. Like the quantity properties, it accepts any long, including 0
        /// and negative values.
        /// </summary>
        public long MIF
        {
            get { return minFill; }
            set { minFill = value; }
        }

        public long ORDERTRIGGERPRICE
        {
            get { return orderTriggerPrice; }
            set { orderTriggerPrice = value; }
        }

        public string SEGMENT
        {
            get { return segment; }
            set { segment = value; }
        }

        public long TRADERID
        {
            get { return traderId; }
            set { traderId = value; }
        }

        public string SCRIPCODE
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        public string USERID
        {
            get { return userId; }
            set { userId = value; }
        }

        public string CLIENTACC
        {
            get { return clientAcc; }
            set { clientAcc = value; }
        }

        public string CLIENTGROUP
        {
            get { return clientGroup; }
            set { clientGroup = value; }
        }

        public string AFTERHOUR
        {
            get { return afterHourflag; }
            set { afterHourflag = value; }
        }
        public string GOODTILL
        {
            get { return goodTill; }
            set { goodTill = value; }
        }

        public long GOODTILLDATE
        {
            get { return goodTillDate; }
            set { goodTillDate = value; }
        }

        /// <summary>
        /// Returns the ORSToken field exactly as last set, or 0 if it was never assigned.
        /// </summary>
        public long ORSTOKEN
        {
            get { return ORSToken; }
            set { ORSToken = value; }
        }

        public long UPDATEDATE
        {
            get { return updateDate; }
            set { updateDate = value; }
        }

        public string UPDATEUSER
        {
            get { return updateUser; }
            set { updateUser = value; }
        }

        public string INSTRUMENTTYPE
        {
            get { return instrumenttype; }
            set { instrumenttype = value; }
        }

        public long EXPIRYDATE
        {
            get { return expdate; }
            set { expdate = value; }
        }

        public string OPTIONTYPE
        {
            get { return optiontype; }
            set { optiontype = value; }
        }

        public long STRIKEPRICE
        {
            get { return strikePrice; }
            set { strikePrice = value; }
        }

        /// <summary>
        /// CALEVEL stores into cancelLevel with no range check.
        /// </summary>
        public long CALEVEL
        {
            get { return cancelLevel; }
            set { cancelLevel = value; }
        }

        /// <summary>
        /// AON and the other flag-like properties are strings, not bools. Any text, an empty string
        /// or null is stored as given, and interpreting the value is left to callers.
        /// </summary>
        public string AON
        {
            get { return allOrNone; }
            set { allOrNone = value; }
        }

        public string OPOC
        {
            get { return orderPlacedOnOpenCalOption; }
            set { orderPlacedOnOpenCalOption = value; }
        }

        /// <summary>
        /// Uses orderType, with a capital T. Writing ORDERTYPE does not change this value, so both
        /// properties must be set if both are meant to agree.
        /// </summary>
        public string FNOORDERTYPE
        {
            get { return orderType; }
            set { orderType = value; }
        }

        public string SQOFFFLAG
        {
            get { return squareOffFlag; }
            set { squareOffFlag = value; }
        }

        /// <summary>
        /// From here on the property names use underscores, and the backing fields are declared
        /// private explicitly. The pass-through behaviour is the same as above.
        /// </summary>
        public string COVER_ORDER_ID
        {
            get { return coverOrderId; }
            set { coverOrderId = value; }
        }

        public long ORDER_TRAILING_PRICE
        {
            get { return orderTrailingPrice; }
            set { orderTrailingPrice = value; }
        }

        public long ORDER_TARGET_PRICE
        {
            get { return orderTargetPrice; }
            set { orderTargetPrice = value; }
        }

        public long UPPER_PRICE
        {
            get { return upperPrice; }
            set { upperPrice = value; }
        }

        public long LOWER_PRICE
        {
            get { return lowerPrice; }
            set { lowerPrice = value; }
        }

        /// <summary>
        /// CHILD_SL_PRICE and CHILD_TRAILING_PRICE are stored independently of ORDER_TRAILING_PRICE
        /// and ORDER_TARGET_PRICE. No ordering between UPPER_PRICE and LOWER_PRICE is enforced
        /// either.
        /// </summary>
        public long CHILD_SL_PRICE
        {
            get { return childSLPrice; }
            set { childSLPrice = value; }
        }

        public long CHILD_TRAILING_PRICE
        {
            get { return childTrailingPrice; }
            set { childTrailingPrice = value; }
        }

        public string TRAILING_STATUS
        {
            get { return trailingStatus; }
            set { trailingStatus = value; }
        }


        public string ADV_ORDER_TYPE
        {
            get { return advOrderType; }
            set { advOrderType = value; }
        }

        /// <summary>
        /// Stores into orderTrail_by_Price. Its value is unrelated to ORDER_TRAILING_PRICE within
        /// this class.
        /// </summary>
        public long ORDER_TRAIL_BY_PRICE
        {
            get { return orderTrail_by_Price; }
            set { orderTrail_by_Price = value; }
        }

        public long CHILD_TRAIL_BY_PRICE
        {
            get { return childTrail_by_Price; }
            set { childTrail_by_Price = value; }
        }

        public string PRODUCT_CODE
        {
            get { return productCode; }
            set { productCode = value; }
        }

        public string CHANNEL_USER
        {
            get { return channelUser; }
            set { channelUser = value; }
        }

        /// <summary>
        /// As with every string property here, null or an empty string is stored as given, with no
        /// trimming or validation.
        /// </summary>
        public string ORS_EXCHANGE_MARKET_CODE
        {
            get { return orsExchangeMarketCode; }
            set { orsExchangeMarketCode = value; }
        }
    }
}
