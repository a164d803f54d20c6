using System;
using System.Linq;
using System.Windows.Data;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class OrderTypeColorConverter.
    /// </summary>
    public class OrderTypeColorConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public  object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value containing the up marker gets the up brush, and every other non-null value
            // gets the down brush.
            try
            {
                if (value != null)
                {
                    if (value.ToString().Contains(StaticConstants.Up))
                    {
                        return MKTSettings.Reference.UpColorBrush;
                    }
                    else
                    {
                        return MKTSettings.Reference.DownColorBrush; 
                    }
                }
                // Null gives an empty string rather than a brush.
                return StaticConstants.EmptyString;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(GeneralEvents.Reference, null, StaticConstants.Error + ex.Message + ex.StackTrace);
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
        public  object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
