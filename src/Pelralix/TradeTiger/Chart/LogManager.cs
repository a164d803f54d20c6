using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The log the chart's classes write to under this name: each call hands its arguments (the
    /// level where given, GeneralEvents.Reference, the sender and the text) on to the program's
    /// GeneralEvents, as Global's loggers do.
    /// </summary>
    internal static class LogManager
    {
        internal static void WriteLog(params object[] args) { GeneralEvents.Reference.WriteLog(args); }
        internal static void Log(params object[] args) { GeneralEvents.Reference.Log(args); }
        internal static void AddLogEvent(params object[] args) { GeneralEvents.Reference.Error(args); }
    }
}
