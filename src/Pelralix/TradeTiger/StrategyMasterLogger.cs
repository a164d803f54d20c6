using System;
using System.Diagnostics;
using NSpring.Logging;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Entries of the strategy process and the AmiBroker link, written to the strategy master log
    /// that App opens (nothing is written before it is open).
    /// </summary>
    public partial class StrategyMasterLogger
    {
        private static readonly StrategyMasterLogger reference = new StrategyMasterLogger();

        public static StrategyMasterLogger Reference()
        {
            return reference;
        }

        public static void StrategyMasterLogInfo(string message)
        {
            File?.Log(Level.Info, message);
        }

        public static void StrategyMasterLogInfo(string where, Exception exception)
        {
            File?.Log(Level.Exception, where + " : " + exception);
        }

        /// <summary>
        /// File, line and method of the caller, e.g. "StgyProcess.cs:212 ProcessDepth".
        /// </summary>
        public static string GetFileAndLine()
        {
            StackFrame frame = new StackFrame(1, true);
            return System.IO.Path.GetFileName(frame.GetFileName()) + ":" + frame.GetFileLineNumber() + " " + frame.GetMethod().Name;
        }

        /// <summary>
        /// The application name with the caller's type and method, e.g. "TradeTiger AmiProcessOrder.StartThreads".
        /// </summary>
        public static string GetExceptionInfo(string appName)
        {
            var method = new StackFrame(1).GetMethod();
            return appName + " " + method.DeclaringType.Name + "." + method.Name;
        }

        public void LogError(string info, Exception exception)
        {
            File?.Log(Level.Exception, info + " : " + exception);
        }
    }
}
