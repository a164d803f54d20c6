namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Names of the F&amp;O net position table columns that NFNetPostion reads by key. Each
    /// column's name is its own member name, as the report
    /// grids bind columns by field name.
    /// </summary>
    public static class NFNetPositionColumn
    {
        public const string BuyAvgRate = "BuyAvgRate";
        public const string BuyQty = "BuyQty";
        public const string BuyValue = "BuyValue";
        public const string CFOpenPL = "CFOpenPL";
        public const string CFPL = "CFPL";
        public const string CFQty = "CFQty";
        public const string CFRate = "CFRate";
        public const string CFSquareOffPL = "CFSquareOffPL";
        public const string Divisor = "Divisor";
        public const string ExpiryDate = "ExpiryDate";
        public const string InstrumentName = "InstrumentName";
        public const string LTP = "LTP";
        public const string MTM = "MTM";
        public const string Multiplier = "Multiplier";
        public const string NetQty = "NetQty";
        public const string NetUnrealizedPL = "NetUnrealizedPL";
        public const string OverallBEP = "OverallBEP";
        public const string PositionType = "PositionType";
        public const string PrevClose = "PrevClose";
        public const string ProductType = "ProductType";
        public const string RealizedPL = "RealizedPL";
        public const string ScripCode = "ScripCode";
        public const string SellAvgRate = "SellAvgRate";
        public const string SellQty = "SellQty";
        public const string SellValue = "SellValue";
        public const string StrikePrice = "StrikePrice";
        public const string UnrealizedPL = "UnrealizedPL";
    }
}
