using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The trading permissions that the scanner's order path asks about.
    /// </summary>
    internal static class ApplicationSettings
    {
        /// <summary>
        /// Whether a margin trade funding (MTF) order may go on for the order. The user's MTF permission is not known here, so
        /// this refuses.
        /// </summary>
        internal static bool IsMTFAllowed(OrderInfo orderInfo)
        {
            return false;
        }
    }
}
