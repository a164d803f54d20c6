/*
 * Pairs a scrip name with one RSI value, with no period attached.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class RSISample
    {
        public string ScripName { get; set; }
        public decimal RSI { get; set; }
    }
}
