namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The message WriteVoiceLoggerData asks with before it opens the voice logger file it saved
    /// (its text is its own name).
    /// </summary>
    internal static class AppMessages
    {
        public static string sVLoggerDLMessage = "sVLoggerDLMessage";
    }
}
