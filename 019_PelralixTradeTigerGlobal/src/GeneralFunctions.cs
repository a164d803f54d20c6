namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// General helpers of the research and order modules.
    /// </summary>
    public static class GeneralFunctions
    {
        public static void TTWriteLog(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void SendMessageToSRM(GeneralEvents events, params object[] args) { events.InfoEvent(args); }
    }
}
