/*
 * Maps a boolean to a WPF Visibility the inverted way: true collapses the element and false shows
 * it. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class BooltoVisibilityConverter : IValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolValue = false;
            try
            {
                // System.Convert.ToBoolean treats null as false, so a null value shows the
                // element. A string such as "true" is parsed, while text that does not parse
                // throws and is logged below.
                boolValue = System.Convert.ToBoolean(value);
                if (boolValue)
                {
                    return Visibility.Collapsed;
                }
                else
                    return Visibility.Visible;

            }
            catch (Exception ex)
            {
                GALog.LogE(GeneralEvents.Reference, "Error in BooltoVisibility: ", ex.Message + " - " + ex.StackTrace);
            }

            // Reached only after an exception, so a value that cannot be converted hides the
            // element.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
