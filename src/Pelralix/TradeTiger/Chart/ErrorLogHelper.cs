using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The error log the interval picker (IntervalSeletion) writes to from its catch blocks: each call
    /// passes GeneralEvents.Reference, the sender (or null) and the text of the exception, which is
    /// handed on to GeneralEvents as an exception, as the Ignite part's order-code logger (CSDN.WriteLog) does.
    /// </summary>
    internal static class ErrorLogHelper
    {
        internal static void WriteLog(GeneralEvents events, object sender, string message) { events.HandleException(sender, message); }
    }
}
