using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the order details and of the trailing order
    /// details report carries; NewOrderDetails and TrailDetails size each row by them. Written
    /// from their callers; null until a header has come.
    /// </summary>
    public class ReportsColumnMapping
    {
        public static ReportsColumnMapping Instance { get; } = new ReportsColumnMapping();

        private string[] newOrderReportOutputValues;

        private string[] trailReportOutputValues;

        public void AddNewOrderDetailsColumns(List<string> columns)
        {
            newOrderReportOutputValues = columns.ToArray();
        }

        public string[] GetNewOrderReportOutputValues()
        {
            return newOrderReportOutputValues;
        }

        public void AddTrailDetailsColumns(List<string> columns)
        {
            trailReportOutputValues = columns.ToArray();
        }

        public string[] GetTrailReportOutputValues()
        {
            return trailReportOutputValues;
        }
    }
}
