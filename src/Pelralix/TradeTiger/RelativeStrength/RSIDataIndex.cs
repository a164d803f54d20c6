/*
 * Pairs one RSI value with the scrip and period it belongs to.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class RSIDataIndex
    {
        public string PeriodName { get; set; }
        public string ScripName { get; set; }

        public decimal RSI { get; set; }
    }
}
