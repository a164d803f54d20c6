using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// Reads a feed date: digits only as yyyyMMdd, else day-month-year with '-' or '/'.
        /// </summary>
        public static DateTime GetDateFromCimInt(string value)
        {
            return DateTime.ParseExact(value.Trim(), new[] { "yyyyMMdd", "dd-MM-yyyy", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>
        /// Releases a queue or other resource the caller holds.
        /// </summary>
        public static void CloseInstance(IDisposable instance)
        {
            instance.Dispose();
        }
    }
}
