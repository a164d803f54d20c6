namespace Pelralix.TradeTiger.Order
{
    #region Using directives

    using System;
    using System.Windows;
    using System.Windows.Data;
    using static Pelralix.TradeTiger.Global.Constants;

    #endregion

    /// <summary>
    /// Define the <see cref="HideLimitPanel" />
    /// </summary>
    public class HideLimitPanel : IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter object</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Object</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is ignored; only the current user decides. A change of user shows
            // only when the binding re-evaluates.
            return (MyUser == User.NSEROAM) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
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
            // One-way only; the panel never writes back.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
