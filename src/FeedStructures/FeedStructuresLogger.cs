using System.Diagnostics;

namespace FeedStructures
{
    /// <summary>
    /// Log of the feed structures: writes to the trace listeners of the process.
    /// </summary>
    public sealed class FeedStructuresLogger
    {
        public static readonly FeedStructuresLogger Instance = new FeedStructuresLogger();

        private FeedStructuresLogger()
        {
        }

        public void LogException(string message)
        {
            Trace.TraceError(message);
        }

        public void LogInfo(string message)
        {
            Trace.TraceInformation(message);
        }
    }
}
