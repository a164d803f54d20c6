namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The logger the simulator and research requests write their failures to; it hands on to the
    /// program's log file.
    /// </summary>
    public class QLogger
    {
        public static readonly QLogger Instance = new QLogger();

        public void Fatal(string category, object source, string message)
        {
            Logger.Logger.LogFatal(category, source, message);
        }
    }

    /// <summary>
    /// Log categories, used only as the text that heads a log line.
    /// </summary>
    public static class LoggingConstants
    {
        public const string LOG_EXCEPTION = "LOG_EXCEPTION";
    }
}
