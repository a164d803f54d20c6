using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    public partial class BFTExchange
    {
        private static BFTExchange instance;

        /// <summary>
        /// The one BFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static BFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new BFTExchange();
            }
            return instance;
        }
    
        /// <summary>
        /// Shows a span reply in the client's span calculator window, in the order of its six figures
        /// (span, exposure, total, premium, margin benefit, net margin).
        /// </summary>
        private void ShowSpanResult(SpanCalcResult result)
        {
            TradeTigerClient.Reference.SpanCalculatorWindow.SetData(result.SpanMargin, result.GEMargin, result.Total, result.PremiumMargin, result.MarginBenefit, result.NetMargin);
        }
    }
}
