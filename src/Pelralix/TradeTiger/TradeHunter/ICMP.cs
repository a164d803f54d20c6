/*
 * Like the Ignite ICMP but with LTPrice, so importing both namespaces makes ICMP ambiguous.
 */
namespace Pelralix.TradeTiger.TradeHunter
{
    public interface ICMP
    {
        float LTPrice { get; set; }
        float PreviousCMP { get; set; }
    }
}
