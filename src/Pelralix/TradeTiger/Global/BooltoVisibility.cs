using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
	/// <summary>
	/// Turns a boolean into Visible or Collapsed. A value that cannot be converted is logged and
	/// treated as false, so the element is collapsed.
	/// </summary>
	public class BooltoVisibility : IValueConverter
	{
        ///<summary>
        /// To Convert bool to Visibility
        ///</summary>
        ///<param name="value">value</param>
        ///<param name="targetType">target Type</param>
        ///<param name="parameter">parameter</param>
        ///<param name="culture">culture</param>
        ///<returns></returns>
	    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
		    var boolValue = false;
		    try
		    {
		        // Convert.ToBoolean accepts bool, numbers (non-zero is true) and the strings
		        // "True" or "False". Null gives false without an exception.
		        boolValue = System.Convert.ToBoolean(value);
		    }
            catch (Exception ex)
            {
                GALog.LogE(GeneralEvents.Reference, "Error in BooltoVisibility: ", ex.Message + " - " + ex.StackTrace);
            }

            return boolValue ? Visibility.Visible : Visibility.Collapsed;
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
