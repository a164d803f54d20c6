namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The order engine's field names the admin report's order columns read (fc…); each holds its own name.
    /// </summary>
    public static class EngineConstants
    {
        public const string fcAccountId = "fcAccountId";
        public const string fcAccountUniqueID = "fcAccountUniqueID";
        public const string fcAkamaiOrderId = "fcAkamaiOrderId";
        public const string fcAmendmentCount = "fcAmendmentCount";
        public const string fcBranchId = "fcBranchId";
        public const string fcBulkTransactionId = "fcBulkTransactionId";
        public const string fcClientID = "fcClientID";
        public const string fcClientOrderId = "fcClientOrderId";
        public const string fcExchangeId = "fcExchangeId";
        public const string fcExpiry = "fcExpiry";
        public const string fcFirstBroadcastTime = "fcFirstBroadcastTime";
        public const string fcIPAddress = "fcIPAddress";
        public const string fcIsMasterRowExpanded = "fcIsMasterRowExpanded";
        public const string fcLeg = "fcLeg";
        public const string fcLegMoved = "fcLegMoved";
        public const string fcManagerId = "fcManagerId";
        public const string fcModifiedBroadcastTime = "fcModifiedBroadcastTime";
        public const string fcMultileg = "fcMultileg";
        public const string fcNetValue = "fcNetValue";
        public const string fcNin = "fcNin";
        public const string fcOrderBroadcastTime = "fcOrderBroadcastTime";
        public const string fcOrderInsertionTime = "fcOrderInsertionTime";
        public const string fcOrderModificationTime = "fcOrderModificationTime";
        public const string fcOrderReceivedTime = "fcOrderReceivedTime";
        public const string fcOrderStatus = "fcOrderStatus";
        public const string fcOrderType = "fcOrderType";
        public const string fcOrderUniquID = "fcOrderUniquID";
        public const string fcProductType = "fcProductType";
        public const string fcQtyDisclosed = "fcQtyDisclosed";
        public const string fcRDMAccountID = "fcRDMAccountID";
        public const string fcRestingQuantity = "fcRestingQuantity";
        public const string fcScripCode = "fcScripCode";
        public const string fcScripTicker = "fcScripTicker";
        public const string fcStrategyName = "fcStrategyName";
        public const string fcTradeVALUE = "fcTradeVALUE";
        public const string fcTradedQuantity = "fcTradedQuantity";
        public const string fcTriggerPrice = "fcTriggerPrice";
        public const string fcUpdatedTime = "fcUpdatedTime";
        public const string fcUpstreamOrderId = "fcUpstreamOrderId";
    }
}
