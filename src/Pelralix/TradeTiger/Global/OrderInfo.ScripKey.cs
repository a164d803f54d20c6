namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A member of OrderInfo that the order window (OrderControl) sets and reads.
    /// </summary>
    public partial class OrderInfo
    {
        /// <summary>The order's scrip key: the exchange followed by the scrip code, as the window sends
        /// it with its tick request.</summary>
        public string ScripKey { get; set; }
    }
}
