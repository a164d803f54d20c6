namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of CashReportWindowRep that its report requests and handlers read.
    /// </summary>
    public partial class CashReportWindowRep
    {
        // The transaction code of the last cash report request (RequestCash, DPRequest, SRRequest, ShareObligationRequest): set before each request is built and sent as its TranCode.
        private string strSessionID;
        // The request id of the last cash report request (same requests): the transaction code with a suffix, kept as ReportData.LastCashRequestID.
        private string strRequestId;
        // Set while the orders of a right-click batch are built (ExecuteAllFunction, CancelAllFunction), cleared when the batch is done.
        private bool _rightclicked;
        // The bracket legs of one parent row in UpdateBktRow: the child report's rows of its group.
        private System.Data.DataRow[] gv;
    }
}
