using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Text helpers the admin report's order code reads report rows with.
    /// </summary>
    internal static class StringTools
    {
        /// <summary>A row's cell as text (as TSHelper's column read); a missing column or an empty cell gives an empty string.</summary>
        internal static string GetString(DataRow row, string column)
        {
            return TSHelper.CheckToString(TSHelper.FetchColumnInfo(row, column));
        }
    }
}
