namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members of OrderInfo that the ignite call's order preparation (IgniteCallPerformsVM.PreparedObj/CheckOrder) sets and reads.
    /// </summary>
    public partial class OrderInfo
    {
        /// <summary>The state of the call's earlier order, as LastTraded gives it for the order's current type.</summary>
        public string OrderState { get; set; }

        /// <summary>The folio the order is booked under (the ignite calls' orders go under "MISCALLS").</summary>
        public string FolioNo { get; set; }

        /// <summary>The call's entry price, as text, that goes with the order.</summary>
        public string ScripToken { get; set; }

        /// <summary>The transaction the order makes besides its side (Square for a square-off of the call's order).</summary>
        public Constants.OrderTradeType TransType { get; set; }
    }
}
