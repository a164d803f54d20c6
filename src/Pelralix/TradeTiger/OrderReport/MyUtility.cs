using System;
using System.Data;
using System.Globalization;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Text helpers the report parsers and converters use on raw field values.
    /// </summary>
    public static class MyUtility
    {
        public const string EmptyStr = "";

        /// <summary>The value as text with trailing blanks removed; null gives an empty string.</summary>
        public static string RtrmStr(object value)
        {
            return Convert.ToString(value).TrimEnd();
        }

        /// <summary>The value as text with leading and trailing blanks removed; null gives an empty string.</summary>
        public static string SRtrim(object value)
        {
            return Convert.ToString(value).Trim();
        }

        public static DataColumn[] GetdtColumns(DataTable table)
        {
            DataColumn[] columns = new DataColumn[table.Columns.Count];
            table.Columns.CopyTo(columns, 0);
            return columns;
        }

        /// <summary>True for null, empty or blank text.</summary>
        public static bool IsNull(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>The text as a decimal; text that is no number gives 0.</summary>
        public static decimal SdecimalVal(this string value)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        /// <summary>Raises a row command's action with its two values; an action no one set does nothing.</summary>
        public static void FireAction<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            Global.TSHelper.CheckNullAndInvoke(action, arg1, arg2);
        }
    }
}
