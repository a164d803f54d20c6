using System;
using System.Globalization;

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

    /// <summary>The readings of an IPO reply's fields (IPO.UpdateData).</summary>
    internal static class IPOReplyFields
    {
        /// <summary>The date a field gives in the format named; the default date when it is not one.</summary>
        internal static DateTime ParseDate(this string value, string format)
        {
            DateTime date;
            return DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : CConstants.DefaultDate;
        }
    }

    /// <summary>The number readings of the IPO page (IPO.UpdateData: the issue type of a new listing).</summary>
    internal static class Utilities
    {
        /// <summary>The whole number a field gives; 0 when it is none.</summary>
        internal static int ParseInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number : 0;
        }
    }

    /// <summary>
    /// The requests that follow the IPO page's first list (IPO.UpdateData, once a reply is read): the lists of its other
    /// tabs (open now, new listings, to be listed: IPO.getRequest 1 to 3) are asked for, one a reply, through the
    /// client's detail viewer as the tabs ask for them, so each tab holds its list when it is chosen; each is asked once.
    /// </summary>
    internal sealed class LoginEvents
    {
        internal static readonly LoginEvents Reference = new LoginEvents();

        private int nextList = 1;

        internal void DetailRequest()
        {
            if (IPO.Refernce != null && nextList <= 3)
            {
                TradeTigerClient.Reference.NewsDetailViewer.ShowDetail(IPO.Refernce.getRequest(nextList++).ToString(), false);
            }
        }
    }
}
