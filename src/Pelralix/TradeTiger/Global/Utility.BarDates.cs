using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The first trading day from the given date (yyyyMMdd) on: the date itself, or the next day
        /// that is no Saturday or Sunday (the days GetDaysDifference counts).
        /// </summary>
        public static DateTime IncrementDateByBarInterval(string exchange, int date)
        {
            DateTime day = DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                day = day.AddDays(1);
            return day;
        }
    }
}
