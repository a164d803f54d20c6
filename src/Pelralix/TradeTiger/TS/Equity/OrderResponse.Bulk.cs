using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class OrderResponse
    {
        /// <summary>
        /// The request numbers of the bulk order replies (BulkOrderRequest) that the cash link has
        /// taken; NCTExchange adds each one when it starts the bulk run of that reply.
        /// </summary>
        public static readonly HashSet<string> BulkRequestNumbers = new HashSet<string>();

        /// <summary>
        /// Whether the request number belongs to a bulk order, i.e. a bulk order reply carried it.
        /// </summary>
        public static bool IsBulkRequest(string requestNumber)
        {
            lock (BulkRequestNumbers)
            {
                return requestNumber != null && BulkRequestNumbers.Contains(requestNumber);
            }
        }
    }
}
