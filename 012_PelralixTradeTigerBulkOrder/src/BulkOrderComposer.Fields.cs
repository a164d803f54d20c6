namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The fields the validation of the bulk order's rows (BulkOrderComposer.3.xaml.cs) reads and
    /// sets and no piece declares, typed from their uses.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>The exchange code of the row being validated (MX, NX, NC, NF ...).</summary>
        private string exchange;

        /// <summary>The transaction type (BUY or SELL) of the row being validated.</summary>
        private string transactionType;
    }
}
