/*
 * Chooses a caption constant for a margin title from four bound values, in this array order:
 * exchange, buy/sell side, product type and scrip group. The first three are parsed into enums
 * from their text, and the fourth is read as text, with null treated as empty. Only NFO and MCX
 * choose among the premium, required, delivery and intraday captions. Every other exchange, and
 * any failure while reading the inputs, gives Constants.PremiumDelivery. ConvertBack throws, so
 * the binding works one way only.
 */
namespace Pelralix.TradeTiger.Order
{
    //Deri-Margin-Title

    #region Using directives

    using System;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;

    #endregion

    /// <summary>
    /// Define the <see cref="DeriMarginTitle" />
    /// </summary>
    public class DeriMarginTitle : IMultiValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts the DeriMarginTitle
        /// </summary>
        /// <param name="values">Object of values</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">culture info</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The try covers both indexing and parsing. A missing element, a null in the first
            // three values, or text that is not an enum member throws and ends in the catch.
            try
            {
                // Parsing ToString() accepts a bound value that is the enum itself, its name as a
                // string, or its number as a string.
                Exchange exchange = (Exchange)Enum.Parse(typeof(Exchange), (values[0].ToString()));
                BuySellType buysell = (BuySellType)Enum.Parse(typeof(BuySellType), (values[1].ToString()));
                ProductType producttype = (ProductType)Enum.Parse(typeof(ProductType), (values[2].ToString()));
                // A null scrip group becomes an empty string, so it cannot match Constants.Option.
                // An array with only three elements still throws here and falls to the catch.
                string scripGroup = values[3] != null ? values[3].ToString() : "";

                if (exchange == Exchange.NFO || exchange == Exchange.MCX)
                {
                    // The option check comes before the side check, so an option's caption ignores
                    // buy or sell. For example, an NRML option gives PremiumDelivery and an MIS
                    // option gives PremiumIntraday.
                    if (scripGroup == Constants.Option)
                    {
                        if (producttype == ProductType.NRML)
                        {
                            return Constants.PremiumDelivery;
                        }
                        return Constants.PremiumIntraday;
                    }

                    // For scrips that are not options, a buy shows Required whatever its product
                    // type. Only sells go on to the delivery or intraday split.
                    if (buysell == BuySellType.Buy)
                    {
                        return Constants.Required;
                    }

                    // For example, an NRML sell gives Delivery, and an MIS sell falls through to
                    // Intraday.
                    if (producttype == ProductType.NRML)
                    {
                        return Constants.Delivery;
                    }

                    return Constants.Intraday;
                }

                // Exchanges other than NFO and MCX get the same caption as the option NRML case.
                return Constants.PremiumDelivery;
            }
            catch (Exception exe)
            {
                // Logs the message and source under the "Deri-Margin-Title" tag. It then returns
                // the same default caption as other exchanges, so the view still receives a
                // string.
                GeneralEvents.Reference.RaiseOnLogger("Deri-Margin-Title", exe.Message + " in " + exe.Source);
                return Constants.PremiumDelivery;
            }
        }

        /// <summary>
        /// ConvertBack not supported
        /// </summary>
        /// <param name="value">value object</param>
        /// <param name="targetTypes">Target type list</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">culture information</param>
        /// <returns>Object</returns>
        /// <exception cref="System.NotSupportedException">Not supported exception</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
