/*
 * Picks the text for a margin value cell from four bound values: a percent value, an amount, the
 * product type and the buy/sell side. Any input equal to Constants.HIDDEN is replaced by a
 * default: Constants.Hyphen for the two texts, CNC for the product and Buy for the side. NRML
 * returns the amount text, and every other product returns the percent text. For SPL, the percent
 * text becomes Constants.T4 on a sell or when the parameter is Constants.T5M. Both texts are
 * computed before one of them is chosen.
 */
namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Define the <see cref="ValConverter" />
    /// </summary>
    public class ValConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="values">Object of values</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">Cutlure info</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both texts start as a hyphen, so a HIDDEN input keeps that placeholder.
            string percentValue = Constants.Hyphen;
            string rupeeIsland = Constants.Hyphen;
            // The amount is compared as text with HIDDEN and T4 first. Only other values are
            // converted with DecimalFormater and formatted with Constants.Amp. No try wraps this
            // method, so a null input throws out of Convert.
            if (values[1].ToString() == Constants.HIDDEN)
            {
                rupeeIsland = Constants.Hyphen;
            }
            else if (values[1].ToString() == Constants.T4)
            {
                rupeeIsland = Constants.T4;
            }
            else
            {
                decimal tIME = values[1].DecimalFormater();
                rupeeIsland = tIME.ToString(Constants.Amp);
            }

            // A null parameter becomes empty text, which never matches T5M.
            string parameterText = parameter == null ? string.Empty : parameter.ToString();

            // A value that is not HIDDEN is cast directly, so it must already be the enum. A
            // HIDDEN side counts as Buy, and a HIDDEN product counts as CNC.
            BuySellType buySell = values[3].ToString() == Constants.HIDDEN ? BuySellType.Buy : (BuySellType)values[3];
            ProductType productType = values[2].ToString() == Constants.HIDDEN ? ProductType.CNC : (ProductType)values[2];

            // For the NSEROAM user, the raw percent text is used and the SPL rule is skipped.
            if (Constants.MyUser == Constants.User.NSEROAM)
            {
                percentValue = values[0].ToString() == Constants.HIDDEN ? Constants.Hyphen : values[0].ToString();
            }
            else if (productType == ProductType.SPL)
            {
                // For example, an SPL sell gives T4, and an SPL buy with parameter T5M also gives
                // T4. An SPL buy with any other parameter shows values[0].
                if (parameterText == Constants.T5M || buySell == BuySellType.Sell)
                {
                    percentValue = Constants.T4;
                }
                else
                {
                    percentValue = values[0].ToString() == Constants.HIDDEN ? Constants.Hyphen : values[0].ToString();
                }
            }
            else
            {
                percentValue = values[0].ToString() == Constants.HIDDEN ? Constants.Hyphen : values[0].ToString();
            }

            // The product alone picks the result. NRML returns the amount text, while a CNC or
            // HIDDEN product returns the percent text.
            if (productType != ProductType.NRML)
            {
                return percentValue;
            }

            return rupeeIsland;
        }

        /// <summary>
        /// The ConvertBack
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetTypes">The targetTypes</param>
        /// <param name="parameter">The parameter</param>
        /// <param name="culture">The culture</param>
        /// <returns>The <see cref="object[]"/></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
