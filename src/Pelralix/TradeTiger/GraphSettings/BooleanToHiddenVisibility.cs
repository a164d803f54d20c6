/*
 * Maps a bound value to a WPF Visibility: text that parses as true gives Visible and false gives
 * Hidden, so the element keeps its layout space.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Pelralix.TradeTiger.GraphSettings
{
    public class BooleanToHiddenVisibility : IValueConverter
    {
        public object Convert(object value, System.Type targetType,
        object parameter, System.Globalization.CultureInfo culture)
        {           

            // Visible stays the result when value is null or its text, such as "1", fails
            // Boolean.Parse, because the catch returns this default.
            Visibility _visibility = Visibility.Visible;
            try
            {
               

                if ((Boolean.Parse(value.ToString()) == true))
                {
                    _visibility = Visibility.Visible;
                }
                else
                {
                    _visibility = Visibility.Hidden;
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
