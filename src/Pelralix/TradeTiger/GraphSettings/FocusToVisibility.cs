/*
 * Maps a bound value to a WPF Visibility: text that parses as true gives Visible and false gives
 * Collapsed, so the element also gives up its layout space.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Pelralix.TradeTiger.GraphSettings
{
    public class FocusToVisibility : IValueConverter
    {
        public object Convert(object value, System.Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {           

            // Boolean.Parse ignores case, so "False" collapses, while null or unparsable text such
            // as "0" leaves this Visible default in place.
            Visibility _visibility = Visibility.Visible;
            try
            {
               

                if ((Boolean.Parse(value.ToString()) == true))
                {
                    _visibility = Visibility.Visible;
                }
                else
                {
                    _visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ee)
            {
            }
            return _visibility;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
