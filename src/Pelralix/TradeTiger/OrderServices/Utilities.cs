using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Small helpers of the order and scrip classes.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// True when the new value differs from the stored one (ordinal for strings), so setters raise only real changes.
        /// </summary>
        public static bool IsPropertyValueChanged<T>(T oldValue, T newValue)
        {
            return !Equals(oldValue, newValue);
        }

        /// <summary>
        /// The RMS code of an order: the exchange and the product's description, e.g. "NSEFO-EMF".
        /// </summary>
        public static string GetRMSCode(Exchange exchange, ProductType productType)
        {
            return exchange + "-" + productType.GetDescription();
        }
    }
}
