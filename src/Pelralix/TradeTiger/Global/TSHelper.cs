using System;
using System.Data;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Small helpers of the trading-server report commands: reading a report row's column and
    /// raising a handler only when one is attached.
    /// </summary>
    public static class TSHelper
    {
        /// <summary>
        /// The client-code column the report commands remove a client's cached detail rows by
        /// (RptTradeDetails, RptNFOrderDetails, RptNFTradeDetails, RptTRLDetails). The column's name
        /// is its own.
        /// </summary>
        public const string strClientCode = "strClientCode";

        /// <summary>
        /// The value of the named column, or null when there is no row, no such column or the
        /// cell is empty (DBNull).
        /// </summary>
        public static object FetchColumnInfo(DataRow row, string columnName)
        {
            if (row == null || row.Table == null || !row.Table.Columns.Contains(columnName))
                return null;
            object value = row[columnName];
            return value == DBNull.Value ? null : value;
        }

        /// <summary>
        /// The value as text; null gives an empty string.
        /// </summary>
        public static string CheckToString(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public static void CheckNullAndInvoke<T>(Action<T> handler, T arg)
        {
            if (handler != null)
                handler(arg);
        }

        public static void CheckNullAndInvoke<T1, T2>(Action<T1, T2> handler, T1 arg1, T2 arg2)
        {
            if (handler != null)
                handler(arg1, arg2);
        }
    }
}
