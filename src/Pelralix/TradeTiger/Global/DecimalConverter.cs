/*
 * Two value converters. The first passes values through unchanged to the view and turns a null or
 * empty entry back into decimal 0. The second enables a control unless the bound order type is
 * Modify.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
	public class DecimalConverter : IValueConverter
	{
	    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	    {
	        return value;
	    }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null, or text that is empty, gives decimal zero. Other values go back unchanged, so
			// parsing them is left to the binding.
			if (value == null || string.IsNullOrEmpty(value.ToString()))
				return 0M;

			return value;
		}

	}

    public class DisableCtrl : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            OrderType str;
            try
            {
                // A value that is not an OrderType makes the cast throw. The catch logs it and
                // returns true, which leaves the control enabled.
                str = (OrderType)value;
            }
            catch (Exception ex)
            {
                GALog.LogE(GeneralEvents.Reference, "Error in DisableCtrl: ", ex.Message + " - " + ex.StackTrace);
                return true;
            }
            // Only OrderType.Modify gives false.
            return str != OrderType.Modify;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return 0M;

            return value;
        }

    }
}
