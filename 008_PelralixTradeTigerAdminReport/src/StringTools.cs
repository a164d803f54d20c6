using System;
using System.Data;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Text helpers the admin report's order pieces read report rows with.
    /// </summary>
    internal static class StringTools
    {
        /// <summary>A row's cell as text; a column the row's table lacks, or a null cell, gives an empty string.</summary>
        internal static string GetString(DataRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column))
                return string.Empty;
            return Convert.ToString(row[column]);
        }
    }
}
