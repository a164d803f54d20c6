using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Netposition's header step: the net position table gets a column for each field of the "4903"
    /// header (ReportsColumnMapping NetPositionColumns), as Netposition then does for its turnover
    /// table. A column already there is kept, so a repeated header does not
    /// throw.
    /// </summary>
    public static class ReportDataProcessor
    {
        public static void CreateColumnInTurnOverReport(DataTable table)
        {
            lock (table)
            {
                foreach (string column in ReportsColumnMapping.Instance.NetPositionColumns)
                {
                    if (!table.Columns.Contains(column))
                        table.Columns.Add(new DataColumn(column));
                }
            }
        }
    }
}
