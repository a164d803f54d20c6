/*
 * Holds two values and no logic of its own: a derivative margin calculator reference and a SPAN
 * calculation result, each read and written through a plain property with no checks.
 */
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Order
{
    internal class DerivativeSpanMargin
    {
        #region Fields

        private IDerivativeMarginCalc _derivativeMarginCalc;
        private SpanCalcResult _spanResult;

        #endregion

        #region Properties

        public IDerivativeMarginCalc DerivativeMarginCalc
        {
            get { return _derivativeMarginCalc; }
            set { _derivativeMarginCalc = value; }
        }

        public SpanCalcResult SpanResult
        {
            get { return _spanResult; }
            set { _spanResult = value; }
        }

        #endregion
    }
}
