namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The DataTable.Compute expressions and row filters NFNetPostion totals its call and put option
    /// rows with, for the commodity limit statement. Each holds its own name.
    /// </summary>
    public static class NFNetPositionFilter
    {
        public const string CallExpression = "CallExpression";
        public const string CallFilter = "CallFilter";
        public const string PutExpression = "PutExpression";
        public const string PutFilter = "PutFilter";
    }
}
