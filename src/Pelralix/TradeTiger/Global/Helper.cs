using System;
using System.Globalization;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Text, number and date helpers the research call models read their display values through.
    /// </summary>
    public static class Helper
    {
        public static bool IsNullOrEmptyOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>Text that is no date gives DateTime.MinValue.</summary>
        public static DateTime GetDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result) ? result : DateTime.MinValue;
        }

        public static string FormatDate(ref DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }

        public static bool GetDecimal(string value, out decimal result)
        {
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>Text that is no number gives 0.</summary>
        public static decimal GetDecimal(string value)
        {
            decimal result;
            GetDecimal(value, out result);
            return result;
        }

        /// <summary>A builder for a caller's message text; the caller clears it once the text is taken.</summary>
        public static StringBuilder GetStringBuilder()
        {
            return new StringBuilder();
        }

        /// <summary>
        /// The value cut (not rounded) to the given number of decimals: 10.789 to 2 gives 10.78.
        /// The chart's tools compare prices this way.
        /// </summary>
        public static float TruncateDecimals(float value, int decimals)
        {
            decimal factor = (decimal)Math.Pow(10, decimals);
            return (float)(Math.Truncate((decimal)value * factor) / factor);
        }

        /// <summary>
        /// Whether the logged-in user is a back-office user, whom the scanner's scrip-list request
        /// asks all scrips for. The user carries no such flag, so no user is one.
        /// </summary>
        public static bool IsBackOfficeUser()
        {
            return false;
        }

        /// <summary>
        /// The segment field of a server request: the request's own name, sent beside its transaction code.
        /// </summary>
        public static string GetSegment(string tranCode, string requestName)
        {
            return requestName;
        }
    }
}
