using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// The date texts the stock board puts into file names: the position screen's export file (UCPosition)
    /// and the data holder's per-client, per-day cache files (StockViewCoreData.DeserializeStockViewData).
    /// </summary>
    internal static class DateTimeExtensions
    {
        /// <summary>
        /// The date with dashes between day, month and year (Constants.DATE_FORMAT_STRING, "dd-MM-yyyy").
        /// </summary>
        public static string FormatDateWithDash(this DateTime date)
        {
            return date.ToString(Constants.DATE_FORMAT_STRING);
        }

        /// <summary>
        /// The date in the format given.
        /// </summary>
        public static string DateTimeToString(this DateTime date, string format)
        {
            return date.ToString(format);
        }
    }
}
