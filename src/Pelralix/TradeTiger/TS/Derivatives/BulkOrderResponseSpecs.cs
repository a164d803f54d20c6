namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Keys of the fields in the trading server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class BulkOrderResponseSpecs
    {
        public const string ORDER_RESPONSE_AfterHour = "AfterHour";
        public const string ORDER_RESPONSE_AllOrNone = "AllOrNone";
        public const string ORDER_RESPONSE_AllOrNone2 = "AllOrNone2";
        public const string ORDER_RESPONSE_AllOrNone3 = "AllOrNone3";
        public const string ORDER_RESPONSE_BlockedAmount = "BlockedAmount";
        public const string ORDER_RESPONSE_CALevel = "CALevel";
        public const string ORDER_RESPONSE_CALevel2 = "CALevel2";
        public const string ORDER_RESPONSE_CALevel3 = "CALevel3";
        public const string ORDER_RESPONSE_ErrorNo = "ErrorNo";
        public const string ORDER_RESPONSE_ErrorString = "ErrorString";
        public const string ORDER_RESPONSE_ExchangeID = "ExchangeID";
        public const string ORDER_RESPONSE_ExchangeStatus = "ExchangeStatus";
        public const string ORDER_RESPONSE_ExpiryDate = "ExpiryDate";
        public const string ORDER_RESPONSE_ExpiryDate2 = "ExpiryDate2";
        public const string ORDER_RESPONSE_ExpiryDate3 = "ExpiryDate3";
        public const string ORDER_RESPONSE_FutOptOrderType = "FutOptOrderType";
        public const string ORDER_RESPONSE_GoodTill = "GoodTill";
        public const string ORDER_RESPONSE_GoodTillDate = "GoodTillDate";
        public const string ORDER_RESPONSE_InstrumentType = "InstrumentType";
        public const string ORDER_RESPONSE_InstrumentType2 = "InstrumentType2";
        public const string ORDER_RESPONSE_InstrumentType3 = "InstrumentType3";
        public const string ORDER_RESPONSE_OpenClose = "OpenClose";
        public const string ORDER_RESPONSE_OpenClose2 = "OpenClose2";
        public const string ORDER_RESPONSE_OpenClose3 = "OpenClose3";
        public const string ORDER_RESPONSE_OptionType = "OptionType";
        public const string ORDER_RESPONSE_OptionType2 = "OptionType2";
        public const string ORDER_RESPONSE_OptionType3 = "OptionType3";
        public const string ORDER_RESPONSE_OrderAvgPrice2 = "OrderAvgPrice2";
        public const string ORDER_RESPONSE_OrderAvgPrice3 = "OrderAvgPrice3";
        public const string ORDER_RESPONSE_OrderDateTime = "OrderDateTime";
        public const string ORDER_RESPONSE_OrderExecQty2 = "OrderExecQty2";
        public const string ORDER_RESPONSE_OrderExecQty3 = "OrderExecQty3";
        public const string ORDER_RESPONSE_OrderID = "OrderID";
        public const string ORDER_RESPONSE_OrderPrice = "OrderPrice";
        public const string ORDER_RESPONSE_OrderPrice2 = "OrderPrice2";
        public const string ORDER_RESPONSE_OrderPrice3 = "OrderPrice3";
        public const string ORDER_RESPONSE_OrderQty2 = "OrderQty2";
        public const string ORDER_RESPONSE_OrderQty3 = "OrderQty3";
        public const string ORDER_RESPONSE_OrderQuantity = "OrderQuantity";
        public const string ORDER_RESPONSE_OrderTriggerPrice = "OrderTriggerPrice";
        public const string ORDER_RESPONSE_OrderType = "OrderType";
        public const string ORDER_RESPONSE_RMSCode = "RMSCode";
        public const string ORDER_RESPONSE_ScripCode = "ScripCode";
        public const string ORDER_RESPONSE_ScripCode2 = "ScripCode2";
        public const string ORDER_RESPONSE_ScripCode3 = "ScripCode3";
        public const string ORDER_RESPONSE_SegmentID = "SegmentID";
        public const string ORDER_RESPONSE_SpreadPriceDifference = "SpreadPriceDifference";
        public const string ORDER_RESPONSE_StrikePrice = "StrikePrice";
        public const string ORDER_RESPONSE_StrikePrice2 = "StrikePrice2";
        public const string ORDER_RESPONSE_StrikePrice3 = "StrikePrice3";
        public const string ORDER_RESPONSE_SuccessFlag = "SuccessFlag";
        public const string ORDER_RESPONSE_TokenID2 = "TokenID2";
        public const string ORDER_RESPONSE_TokenID3 = "TokenID3";
        public const string ORDER_RESPONSE_TransactionType = "TransactionType";
        public const string ORDER_RESPONSE_TransactionType2 = "TransactionType2";
        public const string ORDER_RESPONSE_TransactionType3 = "TransactionType3";
        public const string ORDER_RESPONSE_fno_sq_off = "fno_sq_off";
    }
}
