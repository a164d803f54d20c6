using System;
using System.Runtime.InteropServices;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    /// <summary>
    /// Error log of the strategy market watch's converters; writes through the program's logger.
    /// </summary>
    public static class LogMgr
    {
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        public static void LogException(int lastError, string method, Exception exception)
        {
            Logger.Logger.WriteLogFile(method + " (last error " + lastError + ")", exception);
        }
    }
}
