using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
	/// <summary>
	/// Formats a count as "Selected N". For example, 3 becomes "Selected 3", and null gives an
	/// empty string.
	/// </summary>
	public class SelectedScripCountConverter : IValueConverter
	{
        ///<summary>
        /// To Convert selected count to string
        ///</summary>
        ///<param name="value">value</param>
        ///<param name="targetType">target Type</param>
        ///<param name="parameter">parameter</param>
        ///<param name="culture">culture</param>
        ///<returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            string scripName = string.Empty;
            if (value != null)
                scripName = ("Selected " + value);
            return scripName;
		}

        ///<summary>
        /// Not in use
        ///</summary>
        ///<param name="value">value</param>
        ///<param name="targetType">target Type</param>
        ///<param name="parameter">parameter</param>
        ///<param name="culture">culture</param>
        ///<returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
