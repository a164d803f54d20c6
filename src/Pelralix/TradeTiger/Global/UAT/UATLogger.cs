namespace Pelralix.TradeTiger.Global.UAT
{
    /// <summary>
    /// Hands a user activity record to the tracking queue that sends it to the server.
    /// </summary>
    public static class UATLogger
    {
        public static void Log(UATHeader uatData) { UserActivityTracking.SendToServer(uatData); }
        public static void LogBulkOrderUserAction(UATHeader uatData) { UserActivityTracking.SendToServer(uatData); }
    }
}
