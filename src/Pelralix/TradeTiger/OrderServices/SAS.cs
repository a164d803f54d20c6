namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The smart-add state the Ignite order rights read before a currency bracket order.
    /// </summary>
    public static class SAS
    {
        /// <summary>
        /// Set when the data for a currency bracket order is too thin to build it; nothing sets it yet.
        /// </summary>
        public static bool IsDataInsufficient;
    }
}
