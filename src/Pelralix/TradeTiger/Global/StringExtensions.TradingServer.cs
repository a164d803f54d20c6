using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// String helpers the general trading exchange (GETExchange.ParseData) reads on its reply fields.
    /// </summary>
    public static class TradingServerStringExtensions
    {
        /// <summary>
        /// The text whose UTF-8 bytes the string carries one per character.
        /// </summary>
        public static string ConvertBytes2UTF8String(this string value)
        {
            return Encoding.UTF8.GetString(value.Select(c => (byte)c).ToArray());
        }

        /// <summary>
        /// Whether the string holds any of the characters of chars.
        /// </summary>
        public static bool ContainsAny(this string value, string chars)
        {
            return value.IndexOfAny(chars.ToCharArray()) >= 0;
        }

        /// <summary>
        /// Whether the string does not hold other, case ignored.
        /// </summary>
        public static bool ContainsNoneIgnoreCase(this string value, string other)
        {
            return value.IndexOf(other, StringComparison.OrdinalIgnoreCase) < 0;
        }

        /// <summary>
        /// The items joined with the separator.
        /// </summary>
        public static string JoinWith(this IEnumerable<string> items, string[] separator)
        {
            return string.Join(string.Concat(separator), items);
        }

        /// <summary>
        /// The string split on the separator character.
        /// </summary>
        public static string[] InstantSplitter(this string value, char separator)
        {
            return value.Split(separator);
        }

        /// <summary>
        /// The part of the string before the first marker; the whole string when it holds none.
        /// </summary>
        public static string Before(this string value, string marker)
        {
            int index = value.IndexOf(marker, StringComparison.Ordinal);
            return index < 0 ? value : value.Substring(0, index);
        }
    }
}
