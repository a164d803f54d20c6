using System;
using System.Collections;
using System.Text.RegularExpressions;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// String helpers of the chart constants (template and chart-type names).
    /// </summary>
    public static class ChartExtensions
    {
        /// <summary>
        /// "WeeklySwing" gives "Weekly Swing": a space before each capital that follows a small
        /// letter or a digit. Text that already has its spaces comes back as it is.
        /// </summary>
        public static string SplitCamelCase(this string value)
        {
            return Regex.Replace(value, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }
    }

    /// <summary>
    /// Display names of an enum's members.
    /// </summary>
    public static class EnumExtended
    {
        /// <summary>
        /// Each member name as key, with its Description (or its name split at the capitals) as
        /// the display name.
        /// </summary>
        public static SortedList GetEnumDisplayNames<T>() where T : struct
        {
            var list = new SortedList();
            foreach (Enum value in Enum.GetValues(typeof(T)))
            {
                string description = value.GetDescription();
                list[value.ToString()] = description == value.ToString() ? description.SplitCamelCase() : description;
            }
            return list;
        }
    }

    /// <summary>
    /// Checks on Constants.CommonConstants that the study list asks.
    /// </summary>
    public static class CommonConstantsExtensions
    {
        /// <summary>
        /// Whether the chart data comes from a third-party vendor rather than the exchange feed.
        /// Nothing in the program sets it yet, so it stays false.
        /// </summary>
        private static bool ThirdPartyData { get; set; }

        public static bool IsThirdPartyData()
        {
            return ThirdPartyData;
        }
    }
}
