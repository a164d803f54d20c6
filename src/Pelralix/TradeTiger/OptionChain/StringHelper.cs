using System.Text.RegularExpressions;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Text helpers of the option chain's instrument names.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>The instrument name without a trailing expiry month (e.g. "OPTSTKJAN" gives "OPTSTK").</summary>
        public static string RemoveExpiryMonthFromInstrumentName(string instrumentName)
        {
            return Regex.Replace(instrumentName ?? string.Empty, "(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)[0-9]*$", string.Empty, RegexOptions.IgnoreCase);
        }
    }
}
