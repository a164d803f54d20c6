using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The report data calls of the cash report window's options (CashReportWindow's option handlers
    /// through Constants.GetServiceMapping), on the report tables and request states this class keeps.
    /// </summary>
    public partial class RequestUtilityNew
    {
        /// <summary>Clears the report's tables (ClearRptDataTablesNew).</summary>
        public void ClearReportData(ReportsName reportName)
        {
            this.ClearRptDataTablesNew(reportName);
        }

        /// <summary>Makes the report requestable again: its request state goes back to not downloaded.</summary>
        public void InitializeReportData(ReportsName reportName)
        {
            this.SetReportRequested(reportName, false);
        }

        /// <summary>
        /// Sets the report's request state: requested (already sent, not sent again by
        /// UpdateExchangeRequest) or not.
        /// </summary>
        public void SetReportRequested(ReportsName reportName, bool isRequested)
        {
            PreRequest report;
            if (_dicOfPreRequest != null && _dicOfPreRequest.TryGetValue(reportName, out report))
            {
                report.isRequestDownloaded = isRequested ? ReportRequest.Yes : ReportRequest.No;
            }
        }

        /// <summary>
        /// Requests the report: its request state is set to pending and the pending request goes
        /// out through UpdateExchangeRequest, as the other reports' requests do.
        /// </summary>
        public void RequestReport(ReportsName reportName)
        {
            this.SetReportRequested(reportName, false);
            this.UpdateExchangeRequest();
        }
    }
}
