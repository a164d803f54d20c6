namespace Pelralix.TradeTiger.ReportServices.Properties
{
    /// <summary>
    /// The part's resource strings that RequestUtilityNew reads: exchange codes, the total row of
    /// the limit statement and the order type of square-off orders.
    /// </summary>
    internal static class Resources
    {
        internal static string NC = "NC";
        internal static string NEXG = "BC";
        internal static string DefaultExg = "BC";
        internal static string LimitHeader = "Total";
        internal static string SqOff = "SqOff";
    }
}
