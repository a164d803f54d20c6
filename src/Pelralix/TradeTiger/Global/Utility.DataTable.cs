using System.Data;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// An empty table of that name; callers add their own columns.
        /// </summary>
        public static DataTable CreateDataTable(string tableName)
        {
            return new DataTable(tableName);
        }
    }
}
