using System.Configuration;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public abstract partial class PreRequest
    {
        /// <summary>
        /// Sets up the table of the derivative details report named ("OrderDetails": dtNFOrderDetail;
        /// "TradeDetails": dtNFTradeDetail) with one column per name of the header message just stored
        /// in ReportsUtility (DerivativeOrderDetailFormat / DerivativeTradeDetailFormat), so the data rows
        /// that follow fill it by position. The trade table is keyed on its fifth column, the value
        /// DerTradeDetails checks before adding a trade.
        /// </summary>
        protected void SetHeaderColumns(string reportName)
        {
            bool isTrade = reportName == "TradeDetails";
            string[] columnNames = isTrade ? ReportServices.ReportsUtility.DerivativeTradeDetailFormat : ReportServices.ReportsUtility.DerivativeOrderDetailFormat;
            DataTable table = new DataTable(reportName);
            foreach (string columnName in columnNames)
            {
                table.Columns.Add(columnName);
            }
            if (isTrade)
            {
                if (table.Columns.Count > 4)
                    table.PrimaryKey = new DataColumn[] { table.Columns[4] };
                dtNFTradeDetail = table;
            }
            else
            {
                dtNFOrderDetail = table;
            }
        }

        /// <summary>
        /// Acknowledges a served report for the setup named: tells the report's waiters that the
        /// request is served, as the limit statement does once its request is marked downloaded
        /// (RequestUtilityNew.RaiseOnRepCompleted).
        /// </summary>
        protected void AckForReport(string setupName)
        {
            ReportServices.RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
        }

        /// <summary>
        /// The acknowledgement of a served report when Constants.IsNewReport is set; the same step as
        /// AckForReport.
        /// </summary>
        protected void AckNewReport(string setupName)
        {
            AckForReport(setupName);
        }

        /// <summary>
        /// The profile the reports are shown for (Constants.Profile.Current: the signed-in user's rows
        /// only; Constants.Profile.Consolidated: every row): appSettings "ProfileCrntSelection" (empty when unset).
        /// </summary>
        protected static string ProfileCrntSelection
        {
            get { return ConfigurationManager.AppSettings["ProfileCrntSelection"] ?? string.Empty; }
        }

        /// <summary>
        /// Whether a served report marks its request downloaded and sends the next pending one
        /// (UnsettledPos): appSettings "RequestDownloadMessage" set to true (false when unset).
        /// </summary>
        protected static bool RequestDownloadMessage()
        {
            return ConfigurationManager.AppSettings["RequestDownloadMessage"] == "true";
        }
    }
}
