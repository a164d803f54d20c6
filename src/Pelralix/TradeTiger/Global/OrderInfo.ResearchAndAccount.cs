namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members of an order that the order window's placement (OrderControl.PlaceOrder) reads: plain values, set by
    /// whoever fills the order (a research call, the customer's account data).
    /// </summary>
    public partial class OrderInfo
    {
        /// <summary>The PAN shown with a placed order.</summary>
        public string PlaceOrderPan { get; set; }

        /// <summary>The DP account shown with a placed order.</summary>
        public string DPAccount { get; set; }

        /// <summary>The research call the order comes from; empty for an order of the user's own.</summary>
        public string ResearchCallId { get; set; }

        /// <summary>The exchange of that research call.</summary>
        public string ResearchExchangeCode { get; set; }

        /// <summary>The symbol of that research call.</summary>
        public string ResearchSymbol { get; set; }

        /// <summary>1 when the order squares off the research call.</summary>
        public int ResearchSquareOffFlag { get; set; }

        /// <summary>The parent order of a leg of a bracket/cover order.</summary>
        public string ParentOrder { get; set; }
    }
}
