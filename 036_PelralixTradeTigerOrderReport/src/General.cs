using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Shared helper of the report windows: a caught failure written to the program's log through
    /// the events object the caller names.
    /// </summary>
    internal static class General
    {
        public static void WriteToFile(GeneralEvents events, object sender, object message)
        {
            events.ErrorLog(sender, message);
        }
    }
}
