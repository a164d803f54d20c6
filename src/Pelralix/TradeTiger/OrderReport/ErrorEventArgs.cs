using System;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// A failure handed to the general events' error log (WndEDISOTP): its message, the object it
    /// concerns (none there) and the exception itself.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message, object source, Exception exception)
        {
            Message = message;
            Source = source;
            Exception = exception;
        }

        public string Message { get; private set; }
        public object Source { get; private set; }
        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
