using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The date of a messenger archive file, whose name is the day as yyyyMMdd (SendMessageNew's TodayFile),
        /// e.g. 20240315 gives 15 March 2024.
        /// </summary>
        public static DateTime ConvertDate(int date)
        {
            return DateTime.ParseExact(date.ToString("00000000"), "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
