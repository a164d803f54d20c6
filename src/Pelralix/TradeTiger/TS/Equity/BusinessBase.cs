using System;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Conversions between the text a report field holds and its number. Text that is empty or no
    /// number reads as zero.
    /// </summary>
    internal static class BusinessBase
    {
        internal static long String2Long(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0;
        }

        internal static float String2Float(string value)
        {
            float result;
            return float.TryParse(value, out result) ? result : 0;
        }

        internal static string Number2String(ref long value)
        {
            return value.ToString();
        }

        internal static string Float2String(ref float value, string format)
        {
            return value.ToString(format);
        }
    }
}
