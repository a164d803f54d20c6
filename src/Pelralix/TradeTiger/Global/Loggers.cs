using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Log entry points the modules call under other names. Each hands its arguments to
    /// GeneralEvents' log at the level its name tells; the Instance forms are GeneralEvents itself.
    /// </summary>
    public static class ErrorLogger
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
        public static GeneralEvents GeneralLogger { get { return GeneralEvents.Reference; } }
        public static GeneralEvents GetInstance() { return GeneralEvents.Reference; }
        public static void Log(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void Error(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogError(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogDebug(params object[] args) { GeneralEvents.Reference.Debug(args); }
        public static void W(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class GlobalLogger
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
        public static GeneralEvents GetInstance() { return GeneralEvents.Reference; }
        public static void LogMessage(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogWrite(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogWriter(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogStatus(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogUAT(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogFiles(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogException(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogExeption(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogError(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GlobalLoggers
    {
        public static void Logger(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class ExceptionUtility
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
        public static void LogError(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogException(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogMessage(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void WriteLog(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static string FormatException(Exception ex) { return ex == null ? string.Empty : ex.Message + Environment.NewLine + ex.StackTrace; }
        public static string GetFullException(this Exception ex) { return FormatException(ex); }
        public static string FormatExceptionMessage(Exception ex) { return ex == null ? string.Empty : ex.Message; }
        public static string FormatExceptionStackTrace(Exception ex) { return ex == null ? string.Empty : ex.StackTrace; }
        public static string DecodeError(this Exception ex) { return FormatException(ex); }
        public static string Print(this Exception ex) { return FormatException(ex); }
        public static string Value(this Exception ex) { return FormatException(ex); }
    }
    public static class SpreadUtilities
    {
        public static void WriteTrace(params object[] args) { GeneralEvents.Reference.Debug(args); }
    }

    public static class IPLogger
    {
        public static void LogRollingData(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class QueuedLogger
    {
        public static void logMessage(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class Diag
    {
        public static void logEvent(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class ExceptionLogHandler
    {
        public static void Log(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class LogMessage
    {
        public static void Send(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class GlobalCommon
    {
        public static void fnWriteErrors(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class TTTrace
    {
        public static void Write(params object[] args) { GeneralEvents.Reference.Debug(args); }
    }

    public static class EventLogger
    {
        public static GeneralEvents GetRef { get { return GeneralEvents.Reference; } }
        public static void Log(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void ExceptionLogging(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void LogEvent(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class ByteLogger
    {
        public static GeneralEvents GetRef { get { return GeneralEvents.Reference; } }
    }

    public static class GblMethods
    {
        public static void WriteLog(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class GeneralHandlers
    {
        public static void WriteExceptionLog(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void WriteDebugLog(params object[] args) { GeneralEvents.Reference.Debug(args); }
    }

    public static class GlobFTLog
    {
        public static void Error(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class LogHelper
    {
        public static void ErrorLogger(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GlobalEvents
    {
        public static void AddTraceEvent(params object[] args) { GeneralEvents.Reference.Debug(args); }
    }

    public static class GeneralModule
    {
        public static string CreateExceptionLogEntry(Exception ex) { return ExceptionUtility.FormatException(ex); }
    }

    public static class GALog
    {
        public static void LogE(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class OutPutWrite
    {
        public static void Write(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class CLogger
    {
        public static void Log(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogError(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class Logs
    {
        public static GeneralEvents Log { get { return GeneralEvents.Reference; } }
        public static void WriteLogLine(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GlobalConstant
    {
        public static void WriteToReferenceLog(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class FileLogger
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
        public static void logEvent(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class TraceLog
    {
        public static void Write(params object[] args) { GeneralEvents.Reference.Info(args); }
    }

    public static class StandardEvents
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
    }

    public static class exFormater
    {
        public static string Formate(Exception ex) { return ExceptionUtility.FormatException(ex); }
        public static string GetTrace(Exception ex) { return ExceptionUtility.FormatException(ex); }
    }

    public static class LogAdditionalInfo
    {
        public static string GenericInfo(Exception ex) { return ExceptionUtility.FormatException(ex); }
    }

    public static class GeneralLogger
    {
        public static void SendToLogFile(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class ErrorLog
    {
        public static void WriteLog(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void Write(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void AddErrorLog(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class TTLogger
    {
        public static GeneralEvents Instance { get { return GeneralEvents.Reference; } }
        public static GeneralEvents Logger { get { return GeneralEvents.Reference; } }
        public static GeneralEvents GetLogger() { return GeneralEvents.Reference; }
        public static GeneralEvents GetInstance() { return GeneralEvents.Reference; }
        public static void Log(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void Error(params object[] args) { GeneralEvents.Reference.Error(args); }
        public static void AdminClickLog(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class WriteLog
    {
        public static GeneralEvents GetInstance() { return GeneralEvents.Reference; }
        public static void WriteLogEntry(params object[] args) { GeneralEvents.Reference.Info(args); }
        public static void LogErrorToFile(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GenericUtilities
    {
        public static void WriteError(params object[] args) { GeneralEvents.Reference.Error(args); }

        /// <summary>Deletes the file (the disclaimer store's plain copies and old archives).</summary>
        public static void RemoveFile(string path) { System.IO.File.Delete(path); }
    }

    public static class TraceWriter
    {
        public static void WriteTrace(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GenUtil
    {
        public static void GenericExceptionHandler(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GeneralExceptions
    {
        public static void SendExceptionMsg(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class ExceptionLogger
    {
        public static void LogException(params object[] args) { GeneralEvents.Reference.Error(args); }

        /// <summary>Logs a failure on the given events with its sender and text (the chart panes' scale).</summary>
        public static void ProcessExUsingFileLogger(GeneralEvents events, object sender, string data) { events.Error(sender, data); }
    }

    public static class GeneralFailures
    {
        public static void Log(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class DataLogger
    {
        public static void LogErrorMessage(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GeneralException
    {
        public static void LogError(params object[] args) { GeneralEvents.Reference.Error(args); }

        /// <summary>Logs a failure on the given events with its sender and text (the research close alerts).</summary>
        public static void Report(GeneralEvents events, object sender, string data) { events.Error(sender, data); }
    }

    public static class RuntimeEvents
    {
        public static void Write(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    // The order report windows (CashReportWindow, FNOReportWindow) log a caught failure through these names, each with the events
    // object, a tag and the message.
    public static class GeneralLog
    {
        public static void LogReport(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GeneralEventLog
    {
        public static class GeneralEvent
        {
            public static void SaveGeneralEvent(params object[] args) { GeneralEvents.Reference.Error(args); }
        }
    }

    public static class GeneralEventLogs
    {
        public static class Helper
        {
            public static void objEventLogger(params object[] args) { GeneralEvents.Reference.Error(args); }
        }
    }

    public static class ClientLogger
    {
        public static void LogInitialized(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class GlobalDataAndMessageHandler
    {
        public static void WriteLog(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public static class LogWriter
    {
        public static void WriteLog(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    /// <summary>
    /// The log text of a failure: its message, the separator the caller gives, then its stack trace.
    /// </summary>
    public static class LogReport
    {
        public static string SetLogInformation(string message, string separator, string stackTrace) { return message + separator + stackTrace; }
    }

    /// <summary>
    /// The level a debug log line is written at.
    /// </summary>
    public enum DebugLogCap { Error }

    public static class MyCmLogger
    {
        public static void Log(params object[] args) { GeneralEvents.Reference.Error(args); }
    }

    public class LogHandler
    {
        public static LogHandler Reference { get; } = new LogHandler();
        public void LogWrite(params object[] args) { GeneralEvents.Reference.Error(args); }
    }
}
