using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using NSpring.Logging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Logger
{
    /// <summary>
    /// The program's log: App opens its files at start (each line goes to every file opened), writes the lines that
    /// GeneralEvents hands on, keeps the activity file of each server, and closes them all at exit.
    /// </summary>
    public partial class Logger
    {
        private static readonly List<NSpring.Logging.Logger> streams = new List<NSpring.Logging.Logger>();
        private static readonly Dictionary<Constants.Server, NSpring.Logging.Logger> activityStreams = new Dictionary<Constants.Server, NSpring.Logging.Logger>();
        private readonly Func<NSpring.Logging.Logger> file;

        private Logger(Func<NSpring.Logging.Logger> file) { this.file = file; }

        /// <summary>The program's log as an object, under each name the callers use for it.</summary>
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

        /// <summary>Opens a log file whose lines are written once bufferSize of them wait (at once when bufferSize is 1 or less).</summary>
        internal static NSpring.Logging.Logger OpenFile(string fileName, int bufferSize)
        {
            var logger = new NSpring.Logging.Logger(fileName) { BufferSize = bufferSize, IsBufferingEnabled = bufferSize > 1 };
            logger.Open();
            return logger;
        }

        public static void AddFileStream(string fileName, int bufferSize)
        {
            lock (streams) streams.Add(OpenFile(fileName, bufferSize));
        }

        /// <summary>Makes fileName the activity file of server, closing the one it had.</summary>
        public static void AddFileStream(Constants.Server server, string fileName)
        {
            lock (streams)
            {
                if (activityStreams.TryGetValue(server, out NSpring.Logging.Logger old)) old.Close();
                activityStreams[server] = OpenFile(fileName, 1);
            }
        }

        public static void Startup(string message) => Write(Level.Info, "Startup " + message);

        public static void WriteLogFile(string message) => Write(Level.Exception, message);

        public static void WriteLogFile(Exception exception) => Write(Level.Exception, exception.ToString());

        public static void WriteLogFile(string message, Exception exception) => Write(Level.Exception, message + " : " + exception);

        public static void WriteLogFile(DispatcherUnhandledExceptionEventArgs e) => Write(Level.Exception, "Unhandled " + e.Exception.GetType().FullName + " on the dispatcher thread");

        public static void WriteToLogWarning(string message) => Write(Level.Warning, message);

        public static void WriteToLogInfo(string message) => Write(Level.Info, message);

        public static void WriteToLogDebug(string message) => Write(Level.Debug, message);

        public static void WriteToLogVerbose(string message) => Write(Level.Verbose, message);

        // The entry points the parts call with the events, the sender or method, and the text or exception.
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
        public static void WriteToFile(params object[] parts) => Write(Level.Info, parts);
        public static void WriteDebugLog(params object[] parts) => Write(Level.Debug, parts);

        public static void LogStatus(string message, SmartSearch.LogType logType) => SmartSearch.SSUtility.Log(message, logType);

        public static string AppendExceptionMessage(string title, string message, string strStackTrace) => LogDetails.LogMessage(title + message, GeneralConstants.Symbol, strStackTrace);

        public static string GetExceptionDetails(Exception exception) => LogDetails.LogMessage(exception.Message, GeneralConstants.Symbol, exception.StackTrace);

        public static string GetCurrentMethod([CallerMemberName] string method = "") => method;

        public static string fn_GetCurrentMethod([CallerMemberName] string method = "") => method;

        // The same through the logger object (Instance and its other names), a text and an optional exception or detail.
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

        /// <summary>Counts a log of the module named on and gives its id.</summary>
        public string GenerateLogID(ref int count, string name) => name + ++count;

        /// <summary>The program is closing: what waits is written and the files are closed.</summary>
        public void OnClose() => StopFileStream();

        public void SetEventToExitExceptionLog() => StopFileStream();

        /// <summary>Writes what waits and closes every file.</summary>
        public static void StopFileStream()
        {
            lock (streams)
            {
                foreach (var stream in streams) stream.Close();
                foreach (var stream in activityStreams.Values) stream.Close();
                streams.Clear();
                activityStreams.Clear();
            }
        }

        public static void CloseStreamWriter(StreamWriter writer) => writer?.Close();

        private static void Write(Level level, params object[] parts)
        {
            string message = Text(parts);
            lock (streams)
                foreach (var stream in streams) stream.Log(level, message);
        }

        private void Put(Level level, params object[] parts)
        {
            if (file == null) Write(level, parts);
            else lock (streams) file()?.Log(level, Text(parts));
        }

        /// <summary>The parts of a line joined; the events are left out and a sender (a window, a control) is named by its type.</summary>
        private static string Text(object[] parts) => string.Join(" ", parts.Where(part => part != null && !(part is GeneralEvents))
            .Select(part => part is string || part is Exception || part is MemberInfo || part is IConvertible ? Convert.ToString(part) : part.GetType().FullName));
    }
}
