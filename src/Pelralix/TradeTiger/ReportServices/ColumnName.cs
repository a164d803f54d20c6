namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Names of the report table columns that RequestUtilityNew reads by key. Each
    /// column's name is its own member name, as the report
    /// grids bind columns by field name.
    /// </summary>
    public static class ColumnName
    {
        public const string DPSRScripCode = "DPSRScripCode";
        public const string LimitsResponseHeader = "LimitsResponseHeader";
        public const string LimtsTotal = "LimtsTotal";
        public const string MarginRpt_SegName = "MarginRpt_SegName";
        public const string NFPositionProductType = "NFPositionProductType";
        public const string NFPositionScripCode = "NFPositionScripCode";
        public const string NRNetTurnOverScripCode = "NRNetTurnOverScripCode";
        public const string NetPositionScripCode = "NetPositionScripCode";
        public const string OrderDpExchangeCode = "OrderDpExchangeCode";
        public const string OrderNFExchangeCode = "OrderNFExchangeCode";
        public const string OrderNPExchangeCode = "OrderNPExchangeCode";
        public const string OrderNRNetTurnExchangeCode = "OrderNRNetTurnExchangeCode";
        public const string OrderNorCoverOrderId = "OrderNorCoverOrderId";
        public const string OrderNorExchange = "OrderNorExchange";
        public const string OrderNorOrderId = "OrderNorOrderId";
        public const string OrderNorOrderType = "OrderNorOrderType";
        public const string OrderNorScripName = "OrderNorScripName";
        public const string OrderNorStatusId = "OrderNorStatusId";
    }
}
