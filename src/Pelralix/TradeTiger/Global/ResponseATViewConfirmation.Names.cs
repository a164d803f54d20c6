namespace Pelralix.TradeTiger.Global
{
    public partial class ResponseATViewConfirmation
    {
        /// <summary>
        /// The names the dependency properties register under: each is the name of the property
        /// that reads it.
        /// </summary>
        private static class A
        {
            public const string G05696 = "GraphName", G110 = "ScripCode", G60 = "Exchange", G58 = "ScripName", G231 = "ConditionName",
                G114 = "ToolName", G662 = "GroupName", G663 = "TimeFrame", G2068 = "IsGenerated", G21950 = "UniqueID";
        }
    }

    /// <summary>
    /// The names the alert confirmation's initiated and triggered times register under.
    /// </summary>
    public static class TxChartIndicator
    {
        public const string DATE_TIME = "InitiatedDateTime", TIME_STAMP = "TriggeredDateTime";
    }
}
