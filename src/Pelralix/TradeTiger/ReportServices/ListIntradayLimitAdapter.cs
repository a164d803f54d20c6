using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the NC intraday limit report carries;
    /// NCIntradayLimit sizes each record and builds its summary table columns by them;
    /// empty until a header has come.
    /// </summary>
    public static class ListIntradayLimitAdapter
    {
        private static readonly List<string> intradayLimitColumns = new List<string>();

        public static List<string> GetInstance()
        {
            return intradayLimitColumns;
        }

        public static void SetColumns(List<string> columns, List<string> headerFields)
        {
            lock (columns)
            {
                columns.Clear();
                columns.AddRange(headerFields);
            }
        }

        public static string[] GetRecordFields(List<string> columns)
        {
            lock (columns)
            {
                return columns.ToArray();
            }
        }

        public static string[] GetColumns(List<string> columns)
        {
            lock (columns)
            {
                return columns.ToArray();
            }
        }
    }
}
