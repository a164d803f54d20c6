namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The log of the small windows (customer container, value converters): its lines go to the program's log file.
    /// </summary>
    public class SMLogger
    {
        private static readonly SMLogger instance = new SMLogger();

        public static SMLogger Instance() { return instance; }

        public void WriteLog(string message) { Logger.Logger.WriteLogFile(message); }
    }
}
