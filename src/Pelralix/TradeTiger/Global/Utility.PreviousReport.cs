namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Whether a report of this type already shows in another window. The open report windows are
        /// not tracked, so none is found.
        /// </summary>
        public static bool IsPreviousReportVisible(ReportsName reportName)
        {
            return false;
        }
    }
}
