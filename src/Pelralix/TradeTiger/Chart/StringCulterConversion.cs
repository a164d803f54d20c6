namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Globalization;

    /// <summary>
    /// Date text of the chart tables written in a given format, read in the application's culture.
    /// </summary>
    public static class StringCulterConversion
    {
        /// <summary>
        /// The date in the given format; text that does not read as a date is returned as it came.
        /// </summary>
        public static string ToDateString(string value, string format)
        {
            DateTime date;
            if (DateTime.TryParse(value, Constants.AppCulterInfo, DateTimeStyles.None, out date))
            {
                return date.ToString(format);
            }
            return value;
        }
    }
}
