using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Services
{
    /// <summary>
    /// Writes an exception, with its message, to the application's log.
    /// </summary>
    public static class GeneralLogService
    {
        public static void Log(GeneralEvents reference, string message, Exception exception)
        {
            reference.LogException(message, exception);
        }
    }
}
