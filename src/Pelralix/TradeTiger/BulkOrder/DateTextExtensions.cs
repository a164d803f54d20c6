using System;
using System.Globalization;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Date text helpers of the bulk order composer's data grid (gvData_CellValueChanged).
    /// </summary>
    internal static class DateTextExtensions
    {
        /// <summary>
        /// Moves a date given as text past the weekend (a Saturday or Sunday becomes the next
        /// Monday) and writes it back in the given format; text that does not read as a date is
        /// returned as it is.
        /// </summary>
        internal static string IncreaseMinutesByConfigWeekends(this string dateText, string format)
        {
            DateTime date;
            if (!DateTime.TryParse(dateText, out date))
            {
                return dateText;
            }
            while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
            {
                date = date.AddDays(1d);
            }
            return date.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
