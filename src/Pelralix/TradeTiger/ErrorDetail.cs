using System;
using System.Diagnostics;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The line an exception was thrown at, which the feed exchanges' error logs append after the exception's
    /// message and stack trace (FeedServerExchanges' handlers).
    /// </summary>
    internal static class ErrorDetail
    {
        internal static string GetLineNumber(Exception ex)
        {
            StackFrame frame = new StackTrace(ex, true).GetFrame(0);
            int line = frame == null ? 0 : frame.GetFileLineNumber();
            return line > 0 ? " Line: " + line : string.Empty;
        }
    }
}
