using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Logger
{
    /// <summary>
    /// The log's entry points in the forms the parts call them: with the events, the sender or method and the text or
    /// exception, or through the logger object under each of its names. Each writes at the level its name tells.
    /// </summary>
    public partial class Logger
    {
        private readonly Func<NSpring.Logging.Logger> file;

        private Logger(Func<NSpring.Logging.Logger> file) { this.file = file; }

        public static Logger Instance { get; } = new Logger(null);
        public static Logger GetInstance => Instance;
        public static Logger Reference => Instance;
        public static Logger GetLogger() => Instance;
        public static Logger GetLoggerInstance() => Instance;
        public Logger CustomerLogger => this;

        /// <summary>The strategy master log: its lines go to the file App opens for it.</summary>
        public static Logger StrategyMasterLogger { get; } = new Logger(() => TradeTiger.StrategyMasterLogger.File);

        /// <summary>The events the callers hand as the source of a line.</summary>
        public static GeneralEvents Source => GeneralEvents.Reference;

        public enum LogFlags { LogError }

        public static void Error(params object[] parts) => Write(Level.Exception, parts);
        public static void ErrorLog(params object[] parts) => Write(Level.Exception, parts);
        public static void ErrorLogReport(params object[] parts) => Write(Level.Exception, parts);
        public static void Exception(params object[] parts) => Write(Level.Exception, parts);
        public static void fn_WriteErrorLogFile(params object[] parts) => Write(Level.Exception, parts);
        public static void HandleException(params object[] parts) => Write(Level.Exception, parts);
        public static void LogError(params object[] parts) => Write(Level.Exception, parts);
        public static void LogException(params object[] parts) => Write(Level.Exception, parts);
        public static void LogFatal(params object[] parts) => Write(Level.Exception, parts);
        public static void LogPredefinedError(params object[] parts) => Write(Level.Exception, parts);
        public static void WriteErrorLog(params object[] parts) => Write(Level.Exception, parts);
        public static void WriteException(params object[] parts) => Write(Level.Exception, parts);
        public static void WriteLogEntry(params object[] parts) => Write(Level.Exception, parts);
        public static void LogWarn(params object[] parts) => Write(Level.Warning, parts);
        public static void FileLog(params object[] parts) => Write(Level.Info, parts);
        public static void Log(params object[] parts) => Write(Level.Info, parts);
        public static void Info(params object[] parts) => Write(Level.Info, parts);
        public static void LogData(params object[] parts) => Write(Level.Info, parts);
        public static void LogForTradeTigerWithClass(params object[] parts) => Write(Level.Info, parts);
        public static void LogInfo(params object[] parts) => Write(Level.Info, parts);
        public static void LogMessage(params object[] parts) => Write(Level.Info, parts);
        public static void logMessage(params object[] parts) => Write(Level.Info, parts);
        public static void LogNew(params object[] parts) => Write(Level.Info, parts);
        public static void LogString(params object[] parts) => Write(Level.Info, parts);
        public static void LogWrite(params object[] parts) => Write(Level.Info, parts);
        public static void Write(params object[] parts) => Write(Level.Info, parts);
        public static void WriteInfoLog(params object[] parts) => Write(Level.Info, parts);
        public static void WriteLog(params object[] parts) => Write(Level.Info, parts);

        public static string AppendExceptionMessage(string title, string message, string strStackTrace) => LogDetails.LogMessage(title + message, GeneralConstants.Symbol, strStackTrace);

        public static string GetExceptionDetails(Exception exception) => LogDetails.LogMessage(exception.Message, GeneralConstants.Symbol, exception.StackTrace);

        public static string GetCurrentMethod([CallerMemberName] string method = "") => method;

        public static string fn_GetCurrentMethod([CallerMemberName] string method = "") => method;

        public void A(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void Error(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void ErrorLog(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void F(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void Fatal(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void ForError(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void LogAppException4(params object[] parts) => Put(Level.Exception, parts);
        public void LogError(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void LogException(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void LogExceptions(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteError(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteErrorLog(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteErrorLogLine(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteException(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteExceptionToLogWithMethodName(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void WriteFeedErrorLog(object message, object detail = null) => Put(Level.Exception, message, detail);
        public void Warn(object message, object detail = null) => Put(Level.Warning, message, detail);
        public void WriteWarning(object message, object detail = null) => Put(Level.Warning, message, detail);
        public void CreateTTLogFile(object message, object detail = null) => Put(Level.Info, message, detail);
        public void Info(object message, object detail = null) => Put(Level.Info, message, detail);
        public void Log(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogActionButtonResponse(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogEvents(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogInfo(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogMessage(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogQueue(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogToFile(object message, object detail = null) => Put(Level.Info, message, detail);
        public void LogWriteText(object message, object detail = null) => Put(Level.Info, message, detail);
        public void WriteInfoLog(object message, object detail = null) => Put(Level.Info, message, detail);
        public void WriteLog(object message, object detail = null) => Put(Level.Info, message, detail);
        public void WriteLogWF(object message, object detail = null) => Put(Level.Info, message, detail);
        public void D(object message, object detail = null) => Put(Level.Debug, message, detail);
        public void Debug(object message, object detail = null) => Put(Level.Debug, message, detail);
        public void WriteDebugLog(object message, object detail = null) => Put(Level.Debug, message, detail);

        /// <summary>Counts one more log of the module named and gives its id.</summary>
        public string GenerateLogID(ref int count, string name) => name + ++count;

        /// <summary>The program is closing: what waits is written and the files are closed.</summary>
        public void OnClose() => StopFileStream();

        public void SetEventToExitExceptionLog() => StopFileStream();

        private static void Write(Level level, object[] parts) => Write(level, Text(parts));

        private void Put(Level level, params object[] parts)
        {
            if (file == null) Write(level, parts);
            else lock (streams) file()?.Log(level, Text(parts));
        }

        /// <summary>The parts of a line joined; the events and the logger are left out, a sender (a window, a control) is named by its type.</summary>
        private static string Text(object[] parts) => string.Join(" ", parts.Where(part => part != null && !(part is GeneralEvents || part is Logger))
            .Select(part => part is string || part is Exception || part is MemberInfo || part is IConvertible ? Convert.ToString(part) : part.GetType().FullName));
    }
}
