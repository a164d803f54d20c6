using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Logger
{
    /// <summary>
    /// Hands a log line to the program's logger through GeneralEvents, prefixed with its source.
    /// </summary>
    public static class Message
    {
        public static void ProcessMessage(GeneralEvents events, string source, string text)
        {
            events.RaiseOnLogger(source, source + GeneralConstants.Symbol + text);
        }
    }

    /// <summary>
    /// Joins a message and its stack trace with a separator into one log line.
    /// </summary>
    public static class LogDetails
    {
        public static string LogMessage(string message, string separator, string stackTrace)
        {
            return message + separator + stackTrace;
        }
    }

    public static class Exceptions
    {
        public static string GetMessage(Exception ex) { return ex.Message; }
        public static string GetStackTrace(Exception ex) { return ex.StackTrace; }
        // The message of a failure and of each failure inside it, one after another.
        public static string Messages(Exception ex)
        {
            string text = string.Empty;
            for (Exception current = ex; current != null; current = current.InnerException)
                text += (text.Length == 0 ? string.Empty : " ") + current.Message;
            return text;
        }
    }

    public static class GeneralConstants
    {
        public const string Symbol = " ==> ";
    }
}
