namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The view model of the F&amp;O order report: the report view models' base (GeneralVM), whose
    /// PropertyChanged FNOReportWindow's PropertyChangedHandler listens to; that handler tells its changes
    /// from other senders' by its type, SelectedExchange reads its exchange.
    /// </summary>
    public class NFOrderVM : GeneralVM
    {
    }
}
