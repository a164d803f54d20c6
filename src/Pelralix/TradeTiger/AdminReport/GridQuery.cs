namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The column names of the admin report's order and child tables that its row filters and updates name; each holds its own name.
    /// </summary>
    public static class GridQuery
    {
        public const string AverageFillPrice = "AverageFillPrice";
        public const string AverageFillPriceAMO = "AverageFillPriceAMO";
        public const string BookedProfitLossAMO = "BookedProfitLossAMO";
        public const string FilledQtyAMO = "FilledQtyAMO";
        public const string IsVisible = "IsVisible";
        public const string LimitPrice = "LimitPrice";
        public const string LimitPriceAMO = "LimitPriceAMO";
        public const string LinkedOrderNumber = "LinkedOrderNumber";
        public const string LocalTemplateId = "LocalTemplateId";
        public const string OrderNumber = "OrderNumber";
        public const string OrderNumberMarket = "OrderNumberMarket";
        public const string PendingQty = "PendingQty";
        public const string PendingStatus = "PendingStatus";
        public const string Price1 = "Price1";
        public const string Price2 = "Price2";
        public const string Priority = "Priority";
        public const string ProductType = "ProductType";
        public const string ProductTypeDisplay = "ProductTypeDisplay";
        public const string RefQuery = "RefQuery";
        public const string Remarks = "Remarks";
        public const string SOR = "SOR";
        public const string TableType = "TableType";
        public const string Tag = "Tag";
        public const string TradePriority = "TradePriority";
        public const string TriggerPrice1 = "TriggerPrice1";
        public const string TriggerPriceAMO = "TriggerPriceAMO";
        public const string TriggerPricepsf = "TriggerPricepsf";
        public const string UnFilledAMO = "UnFilledAMO";
    }
}
