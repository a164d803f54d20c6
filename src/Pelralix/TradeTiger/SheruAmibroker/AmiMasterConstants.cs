namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Column names of the AmiBroker strategy monitor's table (SheruAmiMonitor), read by its code and
    /// its grid's FieldName bindings; each column is named after the strategy master field it shows.
    /// </summary>
    public static class AmiMasterConstants
    {
        public const string StgyMasterId = "StgyMasterId";
        public const string StgyName = "StgyName";
        public const string customer = "customer";
        public const string customerid = "customerid";
        public const string isActive = "isActive";
        public const string ScripName = "ScripName";
        public const string AmiSymName = "AmiSymName";
        public const string Exchange = "Exchange";
        public const string Token = "Token";
        public const string LotSize = "LotSize";
        public const string Depth = "Depth";
        public const string OrderQuantity = "OrderQuantity";
        public const string OrderTol = "OrderTol";
        public const string Nooftries = "Nooftries";
        public const string TradeType = "TradeType";
        public const string StrategyType = "StrategyType";
        public const string ExecutionType = "ExecutionType";
        public const string IsIntraday = "IsIntraday";
        public const string isNewOrderAllowed = "isNewOrderAllowed";
        public const string NewOrderby = "NewOrderby";
        public const string NewOrderValue = "NewOrderValue";
        public const string isSqOffAllowed = "isSqOffAllowed";
        public const string Sqoffby = "Sqoffby";
        public const string SqOffValue = "SqOffValue";
        public const string isStoplossAllowed = "isStoplossAllowed";
        public const string Stoplossby = "Stoplossby";
        public const string StoplossValue = "StoplossValue";
        public const string ExistingQty = "ExistingQty";
        public const string BlockedQty = "BlockedQty";
        public const string BlockedSqOffQty = "BlockedSqOffQty";
        public const string PendingQty = "PendingQty";
        public const string AvgPrice = "AvgPrice";
        public const string PL = "PL";
        public const string M2M = "M2M";
        public const string IsStoplossHit = "IsStoplossHit";
        public const string IsRMSRejection = "IsRMSRejection";
        public const string Remarks = "Remarks";
    }
}
