namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The position summary and holding report columns that TrailingSquareOff reads from the selected
    /// row. As OrderColumn's keys do, each holds its own name.
    /// </summary>
    public static class ReportColumnIndex
    {
        public const string Exchange = "Exchange";
        public const string Productid = "Productid";
        public const string ScripCode = "ScripCode";
        public const string Qty = "Qty";
        public const string EqAvgPrice = "EqAvgPrice";
        public const string SecurityName = "SecurityName";
        public const string CustomerID = "CustomerID";
        public const string S2kID = "S2kID";
        public const string DpQty = "DpQty";
    }
}
