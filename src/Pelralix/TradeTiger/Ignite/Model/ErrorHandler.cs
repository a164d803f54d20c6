using System;
using System.Diagnostics;
using System.Xml.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// Writes an exception of the Ignite business objects as an XML error record (message, method,
    /// line and status) for the exception log.
    /// </summary>
    public static class ErrorHandler
    {
        public const string Successful = "Successful";

        public static string GetCurrentMethodName(Exception ex)
        {
            return ex?.TargetSite?.Name ?? string.Empty;
        }

        public static int GetCurrentLineNumber(Exception ex)
        {
            StackFrame frame = new StackTrace(ex, true).GetFrame(0);
            return frame == null ? 0 : frame.GetFileLineNumber();
        }

        public static string WriteToXml(Exception ex)
        {
            return WriteToXml(ex, Successful, GetCurrentMethodName(ex), GetCurrentLineNumber(ex));
        }

        public static string WriteToXml(Exception ex, string status, string methodName, int lineNumber)
        {
            return new XElement("Error",
                new XElement("Message", ex?.Message),
                new XElement("Method", methodName),
                new XElement("Line", lineNumber),
                new XElement("Status", status),
                new XElement("StackTrace", ex?.StackTrace)).ToString();
        }
    }
}
