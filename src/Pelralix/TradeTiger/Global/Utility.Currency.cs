using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// An amount's text with two decimals, the form the report rows give amounts ("{0:0.00}"),
        /// e.g. "1234.5" gives "1234.50"; text that is no number is returned as it is.
        /// </summary>
        public static string FormatCurrency(string amount)
        {
            decimal value;
            if (decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return value.ToString("0.00", CultureInfo.InvariantCulture);
            }
            return amount;
        }

        /// <summary>
        /// The value's text, or "0" when it is zero.
        /// </summary>
        public static string DispOrZero(decimal value)
        {
            return value == 0m ? "0" : value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rounds the value through the given format (e.g. "#.##" keeps two decimals) and returns its text;
        /// a value the format shows as empty becomes 0.
        /// </summary>
        public static string Round(ref decimal value, string format)
        {
            string text = value.ToString(format, CultureInfo.InvariantCulture);
            value = (text.Length == 0 || text == "-") ? 0m : decimal.Parse(text, CultureInfo.InvariantCulture);
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
