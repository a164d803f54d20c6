using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>The log text helpers of the client's trade hunter and ignite handlers.</summary>
    public static class utils
    {
        /// <summary>The log line of an exception caught at the numbered place: the number, then the exception.</summary>
        public static string GetExceptionInformation(int place, Exception ex)
        {
            return place + ": " + ex;
        }
    }
}
