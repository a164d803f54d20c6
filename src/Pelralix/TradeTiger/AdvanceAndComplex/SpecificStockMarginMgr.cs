using A;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    ///  Specific Stock Margin calculation class
    /// </summary>
    internal class SpecificStockMarginMgr
    {
        private Pelralix.TradeTiger.OrderServices.ICashMarginCalc _primaryMarginCalc;
        private Pelralix.TradeTiger.OrderServices.ICashMarginCalc _secondaryMarginCalc;

        /// <summary>
        /// NRML product type uses the primary calculator; every other product type uses the
        /// secondary one.
        /// </summary>
        public Pelralix.TradeTiger.OrderServices.ICashMarginCalc GetCashMarginCalc(Pelralix.TradeTiger.Global.ProductType productType)
        {
            if (productType == Pelralix.TradeTiger.Global.ProductType.NRML)
            {
                return _primaryMarginCalc;
            }
            return _secondaryMarginCalc;
        }

        /// <summary>
        /// Sets five values on each calculator to zero and skips any calculator that is null. An
        /// exception is logged rather than thrown, which can leave a calculator partly reset.
        /// </summary>
        public void ResetMargins()
        {
            try
            {
                if ((object)_primaryMarginCalc != null)
                {
					THW.A(_primaryMarginCalc, 0m);
                    SHW.A(_primaryMarginCalc, 0m);
                    IOV.A(_primaryMarginCalc, 0m);
                    GUV.A(_primaryMarginCalc, 0m);
                    CUV.A(_primaryMarginCalc, 0m);
                }
                if ((object)_secondaryMarginCalc != null)
                {
                    THW.A(_secondaryMarginCalc, 0m);
                    SHW.A(_secondaryMarginCalc, 0m);
                    IOV.A(_secondaryMarginCalc, 0m);
                    GUV.A(_secondaryMarginCalc, 0m);
                    CUV.A(_secondaryMarginCalc, 0m);
                }
            }
            catch (System.Exception exp)
            {
                Pelralix.TradeTiger.Logger.Logger.LogException(
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference,
                    exp, StringDecryptor.Get(24302));
            }
        }
    }
}
