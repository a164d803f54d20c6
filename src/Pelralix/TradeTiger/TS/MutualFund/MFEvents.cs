using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Hands a message of a mutual-fund request or reply to the program's log.
    /// </summary>
    internal static class MFEvents
    {
        internal static void GeneralMessageHandler(GeneralEvents reference, object sender, string message)
        {
            reference.CreateLog(sender, message);
        }
    }
}
