/*
 * Binding converters for the level settings. The first converts the GDI+ colour stored in
 * PFLevelData into a WPF brush. The second maps a dash style's name to a combo box index and an
 * index back to a name. The first converter, like the one in TextLengthToBoolConverter, throws in
 * ConvertBack, so bindings that use it must be one-way.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace Pelralix.TradeTiger.GraphSettings
{
    public class ConvertColorToBrush : IValueConverter
    {
        #region IValueConverter Members

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed System.Drawing.Color: any other type throws
            // InvalidCastException and null throws NullReferenceException, because neither case is
            // caught here.
            System.Drawing.Color GDIColor = (System.Drawing.Color)value;
            return new System.Windows.Media.SolidColorBrush((
                System.Windows.Media.Color.FromArgb(GDIColor.A, GDIColor.R, GDIColor.G, GDIColor.B)));
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }


    public class ConvertDashStyleToComBoBoxSelectedItem : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// The indexes must match the order of the items in the style combo box. Any name that is
        /// not listed returns 0, the Dash item, and a null value throws in ToString.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //0 - Dash
            //1 - Dash Dot
            //2 - Dash Dot Dot
            //3 - Dotted
            //4 - Solid
            int _ret = 0;
            switch (value.ToString())
            {
                case "Dash":
                    _ret = 0;
                    break;
                case "DashDot":
                    _ret = 1;
                    break;
                case "DashDotDot":
                    _ret = 2;
                    break;
                case "Dot":
                    _ret = 3;
                    break;
                case "Solid":
                    _ret = 4;
                    break;
                default:
                    break;
            }
            return _ret;
        }

        /// <summary>
        /// Returns a style name string, not a DashStyle. For example, index 2 gives "DashDotDot",
        /// and any value outside 0 to 4 gives "Dash".
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string _ret = "Dash";
            switch (value.ToString())
            {
                case "0":
                    _ret = "Dash";
                    break;
                case "1":
                    _ret = "DashDot";
                    break;
                case "2":
                    _ret = "DashDotDot";
                    break;
                case "3":
                    _ret = "Dot";
                    break;
                case "4":
                    _ret = "Solid";
                    break;
                default:
                    break;
            }
            return _ret;
        }
        #endregion
    }
}
