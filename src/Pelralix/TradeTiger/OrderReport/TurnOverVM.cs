namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The view model of the F&amp;O turnover (net position) report: the report view models' base
    /// (GeneralVM), whose exchange FNOReportWindow.SelectedExchange reads.
    /// </summary>
    public class TurnOverVM : GeneralVM
    {
    }
}
