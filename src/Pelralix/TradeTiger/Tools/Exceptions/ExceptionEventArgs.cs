using System;

namespace Pelralix.TradeTiger.Tools.Exceptions
{
    /// <summary>
    /// Carries an exception to the log; its text is the exception's.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public override string ToString()
        {
            return Convert.ToString(Exception);
        }
    }
}
