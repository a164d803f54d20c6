using System;
using System.Collections.Generic;
using System.Globalization;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Reads and writes the text fields of a mutual-fund reply.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// The value stored under key, or an empty string when the reply did not carry it.
        /// </summary>
        internal static string getValueByKeyFromHashtable(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// The number written with four decimals, in the invariant culture.
        /// </summary>
        internal static string DoubleToratindot4String(ref double value)
        {
            return value.ToString("0.0000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Text that is empty or no number reads as zero. The text is read in the invariant culture.
        /// </summary>
        internal static double parseDouble(string text)
        {
            double value;
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }
}
