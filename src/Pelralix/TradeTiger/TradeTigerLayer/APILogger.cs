using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Log of the API server (listener, requests, replies). It writes through the program's log
    /// (GeneralEvents.OnLogger): information at Info level, errors and exceptions at Exception
    /// level.
    /// </summary>
    public sealed class APILogger
    {
        public static readonly APILogger Instance = new APILogger();

        private APILogger()
        {
        }

        public void Info(string message)
        {
            GeneralEvents.Reference.RaiseOnLoggerInfo(this, message);
        }

        public void Error(string message)
        {
            GeneralEvents.Reference.RaiseOnLogger(this, message);
        }

        public void LogException(Exception ex)
        {
            GeneralEvents.Reference.RaiseOnException(this, ex);
        }

        public void LogException(string message, Exception ex)
        {
            Error(message);
            LogException(ex);
        }
    }
}
