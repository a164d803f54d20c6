using System;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The source, message, stack trace (and, from FOTurnOverWrapper, the module) of a caught exception, handed to
    /// GeneralEvents.OnLogError by the F&amp;O turnover store.
    /// </summary>
    public class ErrorMessageEventArgs : EventArgs
    {
        public ErrorMessageEventArgs(string source, string message, string stackTrace)
        {
            Source = source;
            Message = message;
            StackTrace = stackTrace;
        }

        public ErrorMessageEventArgs(string source, string message, string module, string stackTrace)
            : this(source, message, stackTrace)
        {
            Module = module;
        }

        public string Source { get; private set; }

        public string Message { get; private set; }

        public string StackTrace { get; private set; }

        public string Module { get; private set; }
    }
}
