namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global.UAT;

    /// <summary>
    /// The chart screens' step before an activity record is sent (DataListing's export record).
    /// </summary>
    public static class UserActivityRepository
    {
        /// <summary>
        /// The details every record shares (session, login id, exchange time) are the readonly fields
        /// UATHeader's constructor takes when the record is created, so a record reaches this step with
        /// them already set and nothing is changed here.
        /// </summary>
        public static void SetCommonDetails(UATHeader record)
        {
        }
    }
}
