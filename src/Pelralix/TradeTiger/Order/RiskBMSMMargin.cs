/*
 * Builds margin text from three bound values: a product type, a margin amount and a total margin
 * amount. Each amount is converted to a decimal through its string form and formatted with
 * Constants.Amp. MIS shows both amounts joined by Constants.Ampersand. NRML shows the total
 * followed by Constants.NormalOrder. Any other product shows only the margin. If a step throws,
 * the error is logged and whatever margin was already parsed is returned.
 */
namespace Pelralix.TradeTiger.Order
{
    //Risk-BMSM

    #region Using directives

    using System;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;

    #endregion

    /// <summary>
    /// Define the <see cref="RiskBMSMMargin" />
    /// </summary>
    public class RiskBMSMMargin : IMultiValueConverter
    {
        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="values">Object of values</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">cultru info</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both amounts are declared outside the try so the catch can still format margin. If
            // the error came before margin was set, the catch returns zero formatted with
            // Constants.Amp.
            decimal margin = default;
            decimal totalmargin = default;
            try
            {
                ProductType marginType = (ProductType)Enum.Parse(typeof(ProductType), (values[0].ToString()));
                if (marginType == ProductType.MIS)
                {
                    // In the MIS path, if values[1] parses but values[2] fails, margin keeps its
                    // parsed value. The catch then shows that amount alone, without the total.
                    margin = System.Convert.ToDecimal(values[1].ToString());
                    totalmargin = System.Convert.ToDecimal(values[2].ToString());
                    return margin.ToString(Constants.Amp) + Constants.Ampersand + totalmargin.ToString(Constants.Amp);
                }

                if (marginType == ProductType.NRML)
                {
                    // NRML reads only values[2], so the margin input at values[1] can be anything
                    // without causing an error here.
                    totalmargin = System.Convert.ToDecimal(values[2].ToString());
                    return totalmargin.ToString(Constants.Amp) + Constants.NormalOrder;
                }

                // Every other product type falls through to this line, for example CNC, which
                // shows just the formatted margin.
                margin = System.Convert.ToDecimal(values[1].ToString());
                return margin.ToString(Constants.Amp);
            }
            catch (Exception exe)
            {
                GeneralEvents.Reference.RaiseOnLogger("Risk-Margin", exe.Message + " in " + exe.Source);
                return margin.ToString(Constants.Amp);
            }
        }

        /// <summary>
        /// ConvertBack not supported
        /// </summary>
        /// <param name="value">Value object</param>
        /// <param name="targetTypes">Target types</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Object</returns>
        /// <exception cref="System.NotSupportedException">Not supported exception</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
