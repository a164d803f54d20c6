/*
 * Shows an element only when the bound advanced-order type equals the one given as the converter
 * parameter, and collapses it otherwise.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class OrderTypetoVisibility : IValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            AdvOrderType compare1 = (AdvOrderType) value;
            // Both the value and the parameter must be AdvOrderType values. A null or string
            // parameter, such as one written as plain text in markup, makes the cast throw.
            AdvOrderType compare2 = (AdvOrderType) parameter;
            if (compare1 == compare2)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
