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
            public const string CustomerId = "CustomerId";
            public const string DisclosedQty = "DisclosedQty";
            public const string ErrorMSG = "ErrorMSG";
            public const string ExchDateTime = "ExchDateTime";
            public const string ExchOrderID = "ExchOrderID";
            public const string ExchangeCode = "ExchangeCode";
            public const string ExectedPrice = "ExectedPrice";
            public const string ExecutedQty = "ExecutedQty";
            public const string ExpiryDate = "ExpiryDate";
            public const string GoodTill = "GoodTill";
            public const string GoodTillDate = "GoodTillDate";
            public const string InstrumentType = "InstrumentType";
            public const string ModifiedDisclosedQty = "ModifiedDisclosedQty";
            public const string ModifiedGoodTill = "ModifiedGoodTill";
            public const string ModifiedGoodTillDate = "ModifiedGoodTillDate";
            public const string ModifiedOrderPrice = "ModifiedOrderPrice";
            public const string ModifiedOrderQty = "ModifiedOrderQty";
            public const string ModifiedOrderTrigPrice = "ModifiedOrderTrigPrice";
            public const string NoOfLot = "NoOfLot";
            public const string OrderDateTime = "OrderDateTime";
            public const string OrderID = "OrderID";
            public const string OrderPrice = "OrderPrice";
            public const string OrderQty = "OrderQty";
            public const string OrderStatus = "OrderStatus";
            public const string OrderTrigPrice = "OrderTrigPrice";
            public const string OrderType = "OrderType";
            public const string OrderValue = "OrderValue";
            public const string PriceQuotation = "PriceQuotation";
            public const string RMSCode = "RMSCode";
            public const string RequestStatus = "RequestStatus";
            public const string ScripCode = "ScripCode";
            public const string Symbol = "Symbol";
            public const string TenderPeriod = "TenderPeriod";
            public const string TradingUnit = "TradingUnit";
        }

        /// <summary>
        /// Keys of the limit statement reply, named as above.
        /// </summary>
        internal static class LimitStatementKeys
        {
            public const string BookProfitLoss = "BookProfitLoss";
            public const string CombineMargin = "CombineMargin";
            public const string CommodityAvailableLimit = "CommodityAvailableLimit";
            public const string CommodityDeposit = "CommodityDeposit";
            public const string CommodityNonCashLimit = "CommodityNonCashLimit";
            public const string CommodityWithdrawalAmount = "CommodityWithdrawalAmount";
            public const string MTMLoss = "MTMLoss";
            public const string NSEWithdrawalAmount = "NSEWithdrawalAmount";
            public const string WithdrawalPendingRequest = "WithdrawalPendingRequest";
        }
    }
}
