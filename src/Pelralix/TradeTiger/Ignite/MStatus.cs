namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Messages of the hit level alert window (each key holds its own name, as the program's other
    /// message keys do).
    /// </summary>
    public static class MStatus
    {
        public static string NoActionSelectedErrorMsg = "NoActionSelectedErrorMsg";
        public static string NoConditionSelectedErrorMsg = "NoConditionSelectedErrorMsg";
        public static string AlertCreationErrorMsg = "AlertCreationErrorMsg";
        public static string AlertCancellationErrorMsg = "AlertCancellationErrorMsg";
        public static string HitAlertUIDataErrorMsg = "HitAlertUIDataErrorMsg";
    }
}
