namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The F&amp;O turnover store's way to set the flag (FOTurnOverDataStorage, FOTurnOverWrapper.Dispose).
    /// </summary>
    public partial class NotifyRM
    {
        public static void SetNotifyRM(NotifyRM notify, bool isRM) { notify.IsRM = isRM; }
    }
}
