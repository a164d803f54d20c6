namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// One order line of a basket trailing stop-loss request; it has the layout of a basket order
    /// line.
    /// </summary>
    public class BktTSLOrderItem : BktOrderItem
    {
        public BktTSLOrderItem(byte[] data)
            : base(data)
        {
        }
    }
}
