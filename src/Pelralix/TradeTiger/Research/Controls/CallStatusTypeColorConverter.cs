using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// This is the Convertion of A Trade Type to Font Color for Call Type.
    /// </summary>
    public class CallStatusTypeColorConverter : IValueConverter
    {
        /// <summary>
        /// This is the IValueConverter method override.
        /// </summary>
        /// <param name="value">Passing the value</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns color as per call status.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing status shows in the default white.
            if (value == null)
                return Brushes.White;

            try
            {
                // Upper-casing and trimming make the match ignore case and surrounding spaces.
                string val = value.ToString().ToUpper().Trim();

                switch (val)
                {
                    // Both "BUY" and "BUY CALL" are shown as buys; only the exact "SELL" is shown
                    // as a sell.
                    case "BUY":
                    case "BUY CALL":
                        return new SolidColorBrush(Colors.Green);
                    case "SELL":
                        return new SolidColorBrush(Colors.Red);
                    // Any other status, for example a closed call, stays white.
                    default:
                        return Brushes.White;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the cell falls back to white.
                ApplicationLogger.LogError(GeneralEvents.Reference, GeneralExtensions.GetLineNumber(), ex);
                return Brushes.White;
            }
        }

        /// <summary>
        /// This is the IValueConverter method override.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The targetType of converted value.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Throws the not implemented exception.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way binding only.
            throw new NotImplementedException();
        }
    }
}
