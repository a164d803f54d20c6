using System;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows;


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class ControlVisibilityConverter.
    /// </summary>
    public class ControlVisibilityConverter : IValueConverter
    {

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Only a value whose text equals the visible constant passes through, cast back to
                // Visibility. Anything else collapses the control.
                if (value != null && value.ToString().Equals(StaticConstants.Visible))
                {
                    // The cast works only when the value is a boxed Visibility. A string that
                    // merely matches throws and yields null.
                    return (Visibility)value;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(GeneralEvents.Reference, StaticConstants.Error, ex);
                return null;
            }
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the value back unchanged, unlike the other converters here, which throw.
            return value;
        }
    }
}
