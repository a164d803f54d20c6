using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the order details, trailing order details,
    /// trade details and NC order reports carries; NewOrderDetails, TrailDetails, NewTradeDetails
    /// and NCOrder size each row by them; null until a header has come.
    /// </summary>
    public class ReportsColumnMapping
    {
        public static ReportsColumnMapping Instance { get; } = new ReportsColumnMapping();

        private string[] newOrderReportOutputValues;

        private string[] trailReportOutputValues;

        private string[] tradeReportOutputValues;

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

        public void AddTradeDetailsColumns(List<string> columns)
        {
            tradeReportOutputValues = columns.ToArray();
        }

        public string[] GetTradeReportOutputValues()
        {
            return tradeReportOutputValues;
        }

        /// <summary>
        /// The NC order report's field list and confirmation field list, both set from its
        /// header row (NCOrder).
        /// </summary>
        public string[] CmtObjFields { get; private set; }

        public string[] CmtObjConfFields { get; private set; }

        public void SetCmtObjFields(List<string> columns)
        {
            CmtObjFields = columns.ToArray();
        }

        public void SetCmtObjConfFields(List<string> columns)
        {
            CmtObjConfFields = columns.ToArray();
        }

        /// <summary>
        /// The DPSR report's column names, set from its header page (DPSR); they fix the width of
        /// every record.
        /// </summary>
        public string[] DPSRColumns { get; private set; }

        public void SetDPSRColumns(List<string> columns)
        {
            DPSRColumns = columns.ToArray();
        }

        /// <summary>
        /// The net position report's column names, set from its "4903" header message
        /// (Netposition); they fix the width of every row and the turnover table's columns.
        /// </summary>
        public string[] NetPositionColumns { get; private set; }

        public void SetNetPositionColumns(List<string> columns)
        {
            NetPositionColumns = columns.ToArray();
        }
    }
}
