namespace Pelralix.TradeTiger.Order
{
    // Hide/show Margin-Need Label

    using System;
    using System.Windows;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Define the <see cref="MarginNeedVisibleConverter" />
    /// </summary>
    public class MarginNeedVisibleConverter : IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">cutlre info</param>
        /// <returns>Object</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Checked first, so this user sees the label even on commodity exchanges.
            if (Constants.MyUser == Constants.User.NSEROAM)
            {
                return Visibility.Visible;
            }

            // The exchange is parsed by name; an unrecognised value makes Enum.Parse throw, and
            // nothing here catches it.
            if (((Exchange)Enum.Parse(typeof(Exchange), value.ToString())).CommodityDerivative())
            {
                return Visibility.Collapsed;
            }

            // All non-commodity-derivative exchanges show the label.
            return Visibility.Visible;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Object</returns>
        /// <exception cref="System.NotSupportedException">Not supported exception</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
