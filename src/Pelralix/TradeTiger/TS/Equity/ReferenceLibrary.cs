using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Hands a message of a report object to the program's log.
    /// </summary>
    internal static class ReferenceLibrary
    {
        internal static void SendMessage(GeneralEvents reference, object sender, string message)
        {
            reference.DebugMsg(sender, message);
        }
    }
}
