using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// What the Ignite order rights ask of a segment name.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// The segment id of a segment name: the exchange it names, by its index.
        /// </summary>
        public static int GetSegmentId(string segmentName)
        {
            return (int)segmentName.GetExchangeById();
        }
    }
}
