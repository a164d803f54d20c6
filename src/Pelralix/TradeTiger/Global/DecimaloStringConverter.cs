using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Shows a decimal zero as an empty box, and turns an empty box back into zero.
    /// </summary>
    public class DecimaloStringConverter : IValueConverter
    {
        #region IValueConverter Members
       
        public object Convert(object value, Type targetType,
                                                                            object parameter, CultureInfo culture)
        {
            // Null returns the int 0, not a string.
            if (value == null)
                return 0;
            // This unboxing cast throws for anything that is not a boxed decimal. There is no
            // catch in this method.
            var dValue = (decimal)value;
            return dValue == 0 ? string.Empty : dValue.ToString();
        }
        
        public object ConvertBack(object value, Type targetType,
                                                                                 object parameter, CultureInfo culture)
        {
            var sValue = (string)value;
            // The empty case returns a decimal 0, as does the other case.
            // Convert.ToDecimal uses the current culture and throws on text it cannot parse.
            return string.IsNullOrEmpty(sValue) ? (object)0m : System.Convert.ToDecimal(sValue);
        }
        #endregion
    }
}
