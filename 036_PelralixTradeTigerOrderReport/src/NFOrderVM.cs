namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The view model of the F&amp;O order report: the report view models' base (GeneralVM), whose
    /// PropertyChanged FNOReportWindow's PropertyChangedHandler listens to. Only the type is read by
    /// the pieces that build (FNOReportWindow.11 tells its changes from other senders' by it).
    /// </summary>
    public class NFOrderVM : GeneralVM
    {
    }
}
