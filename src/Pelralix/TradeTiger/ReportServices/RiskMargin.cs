/*
 * One stop-loss price band, inclusive at both ends, with buy and sell padding percentages out of
 * 100.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    internal class RiskMargin
    {
        public decimal FromStopLoss { get; set; }

        public decimal ToStopLoss { get; set; }

        public decimal BuyRiskPaddingPercentage { get; set; }

        public decimal SellRiskPaddingPercentage { get; set; }
    }
}
