namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Whether a report of this type already shows in another window. No file keeps the open
        /// report windows, so none is found.
        /// </summary>
        public static bool IsPreviousReportVisible(ReportsName reportName)
        {
            return false;
        }
    }
}
