namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Separators, number formats and field keys of the commodity trading server's messages.
    /// </summary>
    internal static class Variables
    {
        internal static class Constant
        {
            public const string EQUAL = "=";
            public const string PIPE = "|";
            public const string ZERO = "0.00";
            public const string INITIAL_VALUE = "0.00";
        }

        /// <summary>
        /// Keys of the order history reply. The code does not show their wire text, so each key is its field name.
        /// </summary>
        internal static class OrderHistoryKeys
        {
            public const string CustomerId = "CUSTOMERID";
            public const string DisclosedQty = "DISCLOSEDQTY";
            public const string ErrorMSG = "ERRORMSG";
            public const string ExchDateTime = "EXCHDATETIME";
            public const string ExchOrderID = "EXCHORDERID";
            public const string ExchangeCode = "EXCHANGECODE";
            public const string ExectedPrice = "EXECTEDPRICE";
            public const string ExecutedQty = "EXECUTEDQTY";
            public const string ExpiryDate = "EXPIRYDATE";
            public const string GoodTill = "GOODTILL";
            public const string GoodTillDate = "GOODTILLDATE";
            public const string InstrumentType = "INSTRUMENTTYPE";
            public const string ModifiedDisclosedQty = "MODIFIEDDISCLOSEDQTY";
            public const string ModifiedGoodTill = "MODIFIEDGOODTILL";
            public const string ModifiedGoodTillDate = "MODIFIEDGOODTILLDATE";
            public const string ModifiedOrderPrice = "MODIFIEDORDERPRICE";
            public const string ModifiedOrderQty = "MODIFIEDORDERQTY";
            public const string ModifiedOrderTrigPrice = "MODIFIEDORDERTRIGPRICE";
            public const string NoOfLot = "NOOFLOT";
            public const string OrderDateTime = "ORDERDATETIME";
            public const string OrderID = "ORDERID";
            public const string OrderPrice = "ORDERPRICE";
            public const string OrderQty = "ORDERQTY";
            public const string OrderStatus = "ORDERSTATUS";
            public const string OrderTrigPrice = "ORDERTRIGPRICE";
            public const string OrderType = "ORDERTYPE";
            public const string OrderValue = "ORDERVALUE";
            public const string PriceQuotation = "PRICEQUOTATION";
            public const string RMSCode = "RMSCODE";
            public const string RequestStatus = "REQUESTSTATUS";
            public const string ScripCode = "SCRIPCODE";
            public const string Symbol = "SYMBOL";
            public const string TenderPeriod = "TENDERPERIOD";
            public const string TradingUnit = "TRADINGUNIT";
        }

        /// <summary>
        /// Keys of the limit statement reply, named as above.
        /// </summary>
        internal static class LimitStatementKeys
        {
            public const string BookProfitLoss = "BOOKPROFITLOSS";
            public const string CombineMargin = "COMBINEMARGIN";
            public const string CommodityAvailableLimit = "COMMODITYAVAILABLELIMIT";
            public const string CommodityDeposit = "COMMODITYDEPOSIT";
            public const string CommodityNonCashLimit = "COMMODITYNONCASHLIMIT";
            public const string CommodityWithdrawalAmount = "COMMODITYWITHDRAWALAMOUNT";
            public const string MTMLoss = "MTMLOSS";
            public const string NSEWithdrawalAmount = "NSEWITHDRAWALAMOUNT";
            public const string WithdrawalPendingRequest = "WITHDRAWALPENDINGREQUEST";
        }
    }
}
