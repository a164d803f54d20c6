using System;
using System.Diagnostics;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Conversions the parts call on Utility: text that is missing or not a number reads as zero or
    /// empty, never as an exception.
    /// </summary>
    public static partial class Utility
    {
        public static decimal ToDecimal(string value)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        public static decimal ToDecimal(string value, int decimals)
        {
            return Math.Round(ToDecimal(value), decimals);
        }

        public static double StringToDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0d;
        }

        public static double ConvertStringToDouble(string value) { return StringToDouble(value); }

        /// <summary>
        /// Parses the text into result; text that is no number leaves result as it was.
        /// </summary>
        public static void KDbl(string value, ref double result)
        {
            double parsed;
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out parsed))
            {
                result = parsed;
            }
        }

        public static string DoubleToString(double value) { return value.ToString(CultureInfo.InvariantCulture); }

        public static string DoubleToString(ref double value) { return DoubleToString(value); }

        public static string IntToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }

        public static bool ParseBoolValue(int value) { return value != 0; }

        public static int ParseIntValue(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int ToInteger(string value) { return ParseIntValue(value); }

        public static int ToInteger(int value) { return value; }

        public static int ToInt(object value) { return ParseIntValue(KillNull(value)); }

        public static long ToLong(this string value)
        {
            long result;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0L;
        }

        public static long ConvertStringToLong(string value) { return ToLong(value); }

        public static byte ToByte(string value)
        {
            byte result;
            return byte.TryParse(value, out result) ? result : (byte)0;
        }

        /// <summary>
        /// Null and DBNull read as empty text.
        /// </summary>
        public static string KillNull(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString();
        }

        public static string ConvertToString(object value) { return KillNull(value); }

        public static string GetSafeString(object value) { return KillNull(value).Trim(); }

        public static string ToStringOrEmpty(object value) { return KillNull(value); }

        public static string ConvertStringToString(string value) { return value ?? string.Empty; }

        public static byte ConvertStringToByte(string value) { byte result; return byte.TryParse(value, out result) ? result : (byte)0; }

        public static bool IsNullOrEmpty(object value) { return KillNull(value).Trim().Length == 0; }

        public static bool IsNotNullOrEmpty(object value) { return !IsNullOrEmpty(value); }

        public static decimal CheckRound(double value) { return Math.Round((decimal)value, 2); }

        public static decimal RoundOfDecimal(decimal value, int decimals) { return Math.Round(value, decimals); }

        public static long Subtract(long first, long second) { return first - second; }

        public static T ParseEnumValue<T>(string value, bool ignoreCase) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }

        public static string ExceptionString(Exception ex) { return ex == null ? string.Empty : ex.Message + " " + ex.StackTrace; }

        public static string GetExceptionMsg(Exception ex) { return ExceptionString(ex); }

        public static string getErrorString(Exception ex) { return ExceptionString(ex); }

        /// <summary>
        /// The name of the method that calls this one.
        /// </summary>
        public static string GetCurrentMethodName()
        {
            var method = new StackFrame(1).GetMethod();
            return method == null ? string.Empty : method.DeclaringType?.Name + "." + method.Name;
        }
    }
}
