using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the client available limit report's header message carries;
    /// ClientavailLimit sizes each row by them; null until a header has
    /// come.
    /// </summary>
    public class ReportUtil
    {
        public static ReportUtil Instance { get; } = new ReportUtil();

        public string[] headClientavalLmt;

        public void AddColumnName(List<string> columns)
        {
            headClientavalLmt = columns.ToArray();
        }
    }
}
