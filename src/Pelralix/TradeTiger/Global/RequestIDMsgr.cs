/*
 * Builds IDs as login, local date as yyyyMMdd, and a process-wide counter joined by underscores.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class RequestIDMsgr
    {

        private static long gReqSeqNo;

        public static string RequestID(string loginID)
        {
            // The counter never restarts with the date; for example, login "ab" with counter 7
            // gives "ab_<date>_7".
            long seq = global::System.Threading.Interlocked.Increment(ref gReqSeqNo);
            return  loginID + "_" + DateTime.Now.ToString("yyyyMMdd") + "_"+seq;
        }

    }
}
