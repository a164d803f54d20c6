using System;

namespace A
{
    /// <summary>
    /// The program log under the name its callers use (WBU.A() the instance; A the exception lines, F the error
    /// lines, D the information lines); its lines go to the program's log.
    /// </summary>
    internal class WBU
    {
        private static readonly WBU instance = new WBU();

        internal static WBU A() { return instance; }

        internal void A(Exception exception) { Pelralix.TradeTiger.Logger.Logger.WriteLogFile(exception); }

        internal void A(string context, Exception exception) { Pelralix.TradeTiger.Logger.Logger.WriteLogFile(context, exception); }

        internal void F(string message) { Pelralix.TradeTiger.Logger.Logger.WriteLogFile(message); }

        internal void D(string message) { Pelralix.TradeTiger.Logger.Logger.WriteToLogInfo(message); }
    }
}
