namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class IPO
    {
        /// <summary>
        /// The field of the IPO rows that the company column of each tab's grid binds and sorts by (the rows'
        /// CompanyName, which the IPO reply fills).
        /// </summary>
        private const string ColumnName = "CompanyName";
    }
}
