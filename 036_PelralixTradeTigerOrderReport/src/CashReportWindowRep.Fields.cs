namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Fields of CashReportWindowRep that its pieces read and that no piece declares; each has the type its uses give.
    /// </summary>
    public partial class CashReportWindowRep
    {
        // The transaction code of the last cash report request (.7): set before each request is built and sent as its TranCode.
        private string strSessionID;
        // The request id of the last cash report request (.7): the transaction code with a suffix, kept as ReportData.LastCashRequestID.
        private string strRequestId;
        // Set while the orders of a right-click batch are built (.7), cleared when the batch is done.
        private bool _rightclicked;
        // The bracket legs of one parent row in UpdateBktRow (CashReport.3): the child report's rows of its group.
        private System.Data.DataRow[] gv;
    }
}
