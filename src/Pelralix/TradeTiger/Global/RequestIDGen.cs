namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Builds process-unique request IDs by appending a shared counter to the caller's codes.
    /// </summary>
    public class RequestIDGen
    {

        private static long gReqSeqNo;

        public static string RequestID(string transCode, string exchageCode)
        {
            // Interlocked keeps the increment atomic across threads. The value it returns is
            // used directly, so each concurrent caller gets its own number.
            long seqNo = global::System.Threading.Interlocked.Increment(ref gReqSeqNo);
            return transCode + exchageCode +  seqNo;
        }

    }
}
