using System.Configuration;
using System.Data;
using Pelralix.TradeTiger.Global;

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

        /// <summary>The reply text of a limit statement that holds no record (the report services' NoRecordIC).</summary>
        protected const string NO_RECORD_FOUND = ReportServices.Common.NoRecordIC;

        /// <summary>The value a limit statement's empty field is shown as (Constants.NoValue, as the report services' statements show it).</summary>
        protected static string NIL_AS_STRING
        {
            get { return Constants.NoValue; }
        }

        /// <summary>The request of the report being read: the report itself, which the request steps below act on.</summary>
        protected PreRequest GetUserRequest()
        {
            return this;
        }

        /// <summary>
        /// Marks the report's request served and tells its waiters, as the report services' limit
        /// statements do once the statement is in (RequestUtilityNew.RaiseOnRepCompleted).
        /// </summary>
        protected static void ConvertToUserRequestState(PreRequest request)
        {
            request.isRequestDownloaded = isRequest.isRequested;
            ReportServices.RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
        }

        /// <summary>The same step for the new reports' grid view (Constants.IsNewReport).</summary>
        protected static void ConvertToUserGridViewRequest(PreRequest request)
        {
            ConvertToUserRequestState(request);
        }

        /// <summary>
        /// Sends the next pending report request once a statement has been read (the report services'
        /// RequestUtilityNew.UpdateExchangeRequest), while the request is served.
        /// </summary>
        protected static void AddClient(PreRequest request)
        {
            if (request.isRequestDownloaded == isRequest.isRequested)
                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
        }

        /// <summary>The header name of field index of a statement's stored header, trimmed (as the report services' MXLimitstatement names its rows).</summary>
        protected static string DataRowNoAsColumns(string[] header, int index)
        {
            return header[index].Trim();
        }

        /// <summary>
        /// Hands the latest call-margin and payout figures to the limit statement that read them:
        /// the commodity statement's ProcessUpdateMTM, the currency statement's ProcessUpdateMTMCurr.
        /// </summary>
        protected static void UpdateFramework(PreRequest report, double callMargin, double payOutAmount)
        {
            if (report is MXLimitstatement)
                ((MXLimitstatement)report).ProcessUpdateMTM(callMargin, payOutAmount);
            else if (report is NCCurrencyLimit)
                ((NCCurrencyLimit)report).ProcessUpdateMTMCurr(callMargin, payOutAmount);
        }
    }
}
