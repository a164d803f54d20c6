namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    ///  Specific Stock Margin calculation class
    /// </summary>
    internal class SpecificStockMarginCalcProcessor
    {
        /// <summary>
        ///  DerivativeMarginCalculator
        ///  </summary>
		public Pelralix.TradeTiger.OrderServices.IDerivativeMarginCalc DerivativeMarginCalc
		{
			get => _derivativeMarginCalc;
            set => _derivativeMarginCalc = value;
        }

        private Pelralix.TradeTiger.OrderServices.SpanCalcResult _spanResult;
        /// <summary>
        /// SpanResult
        /// </summary>
		public Pelralix.TradeTiger.OrderServices.SpanCalcResult SpanResult
		{
			get => _spanResult;
            set => _spanResult = value;
        }

        private Pelralix.TradeTiger.OrderServices.IDerivativeMarginCalc _derivativeMarginCalc;
    }
}
