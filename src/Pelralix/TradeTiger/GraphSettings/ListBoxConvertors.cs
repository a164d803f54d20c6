using System;
using System.Windows.Media;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Turns a stored colour (a colour of either toolkit, a name or "#AARRGGBB") into the brush
    /// that shows it.
    /// </summary>
    public class ListBoxConvertors
    {
        public static readonly ListBoxConvertors InstanceOf = new ListBoxConvertors();

        public object Convert(object value, Type targetType, object parameter)
        {
            if (value is System.Drawing.Color)
            {
                System.Drawing.Color color = (System.Drawing.Color)value;
                return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            }
            if (value is Color)
            {
                return new SolidColorBrush((Color)value);
            }
            return new BrushConverter().ConvertFromString(System.Convert.ToString(value));
        }
    }
}
