namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Reads one order confirmation record of the trading server into an OrderResponse (for its callers,
    /// BCTExchange.ParseData, which parse each single-order and bulk-order record this way and skip a null).
    /// </summary>
    public static class OrderResponseExtensions
    {
        /// <summary>
        /// The record parsed as OrderResponse(string) parses it; null when it carried no "key=value" pair, as
        /// TTServer.ForwardSafeFreshOrderResponse and ForwardSafeBulkOrderResponse skip such an item.
        /// </summary>
        public static OrderResponse ToOrderResponse(this string record)
        {
            OrderResponse response = new OrderResponse(record);
            return response.Validation ? response : null;
        }
    }
}
