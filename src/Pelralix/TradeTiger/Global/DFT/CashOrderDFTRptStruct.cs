using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Cash-order report record. It only holds values and does no conversion, so prices stay in the
    /// units the report supplies.
    /// </summary>
    public class CashOrderDFTRptStruct
    {
        private long customerID;
        private String orderID;
        private String excahngeCode;
        private String s2kID;
        private String scripCode;
        private String orderType;
        private long orderQty;
        private long orderPrice;
        private long executedQty;
        private long executedPrice;
        private long discloseQty;
        private long triggerPrice;
        private String orderStatus;
        private String reqestStatus;
        private long orderDateTime;
        private String exchangeOrderID;
        private long exchangeDateTime;
        private String afterHours;
        private String segment;
        private String rmsCode;
        private String channelCode;
        private String channelUser;
        private long orderTrailingPrice;
        private long orderTargetPrice;
        private long upperPrice;
        private long lowerPrice;
        private long bracketSlPrice;
        private String orderTypeData;
        private String trailingStatus;
        private String mpCoverOrderId;
        private String goodTill;
        private long goodTillDate;
        private long skScripid;
        private long childTrailingPrice;




        public CashOrderDFTRptStruct()
        { }
        /// <summary>
        /// The property names are upper case, unlike the backing fields. Code that binds or maps by
        /// name depends on these exact spellings.
        /// </summary>
        public long CUSTOMERID { get { return this.customerID; } set { this.customerID = value; } }
        public string ORDERID { get { return this.orderID; } set { this.orderID = value; } }
        /// <summary>
        /// EXCHANGE reads and writes the excahngeCode field. Renaming the property changes the name
        /// used for binding, but renaming the field does not.
        /// </summary>
        public string EXCHANGE { get { return this.excahngeCode; } set { this.excahngeCode = value; } }
        public string S2KID { get { return this.s2kID; } set { this.s2kID = value; } }
        public string SCRIPCODE { get { return this.scripCode; } set { this.scripCode = value; } }
        /// <summary>
        /// ORDERTYPE and ORDER_TYPE are separate values with separate backing fields. Setting one
        /// never changes the other.
        /// </summary>
        public string ORDERTYPE { get { return this.orderType; } set { this.orderType = value; } }
        public Int64 ORDERQTY { get { return this.orderQty; } set { this.orderQty = value; } }
        public Int64 ORDERPRICE { get { return this.orderPrice; } set { this.orderPrice = value; } }
        public Int64 EXECQTY { get { return this.executedQty; } set { this.executedQty = value; } }
        public Int64 EXECPRICE { get { return this.executedPrice; } set { this.executedPrice = value; } }
        public Int64 DISCLOSEDQTY { get { return this.discloseQty; } set { this.discloseQty = value; } }
        public Int64 TRIGPRICE { get { return this.triggerPrice; } set { this.triggerPrice = value; } }
        public string ORDERSTATUS { get { return this.orderStatus; } set { this.orderStatus = value; } }
        public string REQUESTSTATUS { get { return this.reqestStatus; } set { this.reqestStatus = value; } }
        /// <summary>
        /// Order and exchange times are kept as raw Int64 values. Any conversion to a date happens
        /// outside this class.
        /// </summary>
        public Int64 ORDERDATETIME { get { return this.orderDateTime; } set { this.orderDateTime = value; } }
        public string EXCHORDERID { get { return this.exchangeOrderID; } set { this.exchangeOrderID = value; } }
        public Int64 EXCHDATETIME { get { return this.exchangeDateTime; } set { this.exchangeDateTime = value; } }
        public string AFTERHOUR { get { return this.afterHours; } set { this.afterHours = value; } }
        public string SEGMENT { get { return this.segment; } set { this.segment = value; } }
        public string RMSCODE { get { return this.rmsCode; } set { this.rmsCode = value; } }
        public string CHANNELCODE { get { return this.channelCode; } set { this.channelCode = value; } }
        public string CHANNELUSER { get { return this.channelUser; } set { this.channelUser = value; } }


        /// <summary>
        /// Unlike EMFColateralResponseStructure, these price fields have no display form that
        /// divides by 100. Callers must scale them themselves if needed.
        /// </summary>
        public long ORDER_TRAILING_PRICE { get { return this.orderTrailingPrice; } set {this.orderTrailingPrice=value; } }
        public long ORDER_TARGET_PRICE { get { return this.orderTargetPrice; } set {this.orderTargetPrice=value; } }
        public long UPPER_PRICE { get { return this.upperPrice; } set {this.upperPrice=value; } }
        public long LOWER_PRICE { get { return this.lowerPrice; } set {this.lowerPrice=value; } }
        public long BRACKET_SL_PRICE { get { return this.bracketSlPrice; } set {this.bracketSlPrice=value; } }
        public string ORDER_TYPE { get { return this.orderTypeData; } set {this.orderTypeData=value; } }
        public string TRAILING_STATUS { get { return this.trailingStatus; } set {this.trailingStatus=value; } }
        public string MP_COVER_ORDER_ID { get { return this.mpCoverOrderId; } set {this.mpCoverOrderId=value; } }
        public string GOODTILL { get { return this.goodTill; } set {this.goodTill=value; } }
        /// <summary>
        /// GOODTILLDATE is a raw long, kept apart from the GOODTILL string.
        /// </summary>
        public long GOODTILLDATE { get { return this.goodTillDate; } set {this.goodTillDate=value; } }
        public long SK_SCRIP_ID { get { return this.skScripid; } set {this.skScripid=value; } }
        public long CHILD_TRAILING_PRICE { get { return this.childTrailingPrice; } set {this.childTrailingPrice=value; } }
    }
}
