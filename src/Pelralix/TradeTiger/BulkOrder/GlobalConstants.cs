namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The order grid's status column and the confirmation texts that the bulk order composer's
    /// response handling (DispalyCashBulkOrder, gvBulkOrder_CellValueChanged) reads. The status column is the one
    /// the composer's order table holds ("OrderStatus", added in SetInstrumentsList); each text holds
    /// its own name (as UIConstants' keys do).
    /// </summary>
    internal static class GlobalConstants
    {
        internal const string FID_HEAD_Status = "OrderStatus";
        internal const string OrderConfirmationPrefix = "OrderConfirmationPrefix";
        internal const string OrderConfirmationSeparator = "OrderConfirmationSeparator";
        internal const string ConfermationMessage = "ConfermationMessage";
    }
}
