/*
 * Carries two records side by side, A and B, each with its own RSI, scrip name, period name and
 * percentage change.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
    public class RSICompareData
    {
        public decimal ARSI { get; set; }
        public string AScripName { get; set; }
        public string APeriodName { get; set; }
        public double APerChange { get; set; }

        public decimal BRSI { get; set; }
        public string BScripName { get; set; }
        public string BPeriodName { get; set; }
        public double BPerChange { get; set; }

    }
}
