using System;

namespace Pelralix.TradeTiger.Global
{
    public static partial class GlobalMethods
    {
        /// <summary>
        /// Writes a progress line of a feed exchange's work to the console (TradeTigerClient.DownloadedNSECM writes
        /// Constants.MasterWriteLine as the master download starts).
        /// </summary>
        public static void ConsoleWriteLine(object exchange, string text)
        {
            Console.WriteLine(text);
        }
    }
}
