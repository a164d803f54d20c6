/*
 * Builds request IDs from a shared, thread-safe counter.
 */
using System.Threading;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Generates request IDs for outgoing requests
    /// </summary>
    public class RequestIDGenerator
    {
        private static int requestID;

        public static string getRequestID(string transCode, string ExchangeCode)
        {
            int id = Interlocked.Increment(ref requestID);
            // For example, codes "A" and "B" on the third call give "AB3".
            return transCode + ExchangeCode + id.ToString();
        }
    }
}
