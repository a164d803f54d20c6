using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund.SebiExceptions
{
    /// <summary>
    /// Logs the stack trace of an error a mutual-fund request or reply caught.
    /// </summary>
    internal static class ExceptionHelper
    {
        internal static void StackTrace(GeneralEvents reference, object sender, string trace)
        {
            reference.CreateLog(sender, trace);
        }
    }
}
