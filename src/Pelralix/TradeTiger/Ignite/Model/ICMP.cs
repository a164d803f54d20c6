/*
 * Holds a settable current price and the price before it, as floats.
 */
namespace Pelralix.TradeTiger.Ignite.Model
{
    public interface ICMP
    {
        float CMP
        {
            get;
            set;
        }
        float PreviousCMP
        {
            get;
            set;
        }
    }
}
