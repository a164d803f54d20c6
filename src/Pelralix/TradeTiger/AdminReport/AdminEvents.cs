namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The drill-downs AdminReportRep's grid raises through AdminEvent (AdminEventArgs.Action), one
    /// for each column a click on a non-zero cell opens.
    /// </summary>
    public enum AdminEvents
    {
        CheckRejectionDescription,
        CheckRemark,
        OpenOutcallremarkref,
        CheckMessage,
        OpenManualSquareOFF
    }
}
