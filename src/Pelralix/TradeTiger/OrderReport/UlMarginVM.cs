namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The view model of the F&amp;O underlying-wise margin report: the report view models' base
    /// (GeneralVM), whose exchange FNOReportWindow.SelectedExchange reads.
    /// </summary>
    public class UlMarginVM : GeneralVM
    {
    }
}
