namespace Pelralix.TradeTiger.Order
{
    #region Using directives

    using System;
    using System.Windows;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;

    #endregion

    /// <summary>
    /// Define the <see cref="HideMarginColConverter" />
    /// </summary>
    public class HideMarginColConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="values">Object of values</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">cutlure info</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A hidden product counts as 1 and a hidden side as Buy, so hidden inputs always give
            // 125.
            int productType = values[0].ToString() == Constants.HIDDEN ? 1 : (int)(ProductType)values[0];
            BuySellType buySell = values[1].ToString() == Constants.HIDDEN ? BuySellType.Buy : (BuySellType)values[1];

            // Returns 0 only when the product's numeric value is 4 and the side is Sell. Any other
            // type in either slot throws on the cast, uncaught here.
            return productType == 4 && buySell == BuySellType.Sell ? 00D : 125D;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetTypes">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Object</returns>
        /// <exception cref="System.NotSupportedException">Not supported exception</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new System.NotSupportedException();
        }
    }
}
