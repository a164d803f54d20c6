/*
 * Shows an element only for NSEFO and BSEFO. It collapses the element for any other exchange, and
 * for input that does not parse.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class ExpiryVisibilityConverter : IValueConverter
    {
        #region Methods (1) 

        // Public Methods (1) 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The value is parsed from its text, so either an Exchange or its name string,
                // such as "BSEFO", works. A null value or an unknown name throws and is logged,
                // and the element is collapsed.
                var exch = (Exchange) Enum.Parse(typeof (Exchange), value.ToString());

                if (exch == Exchange.NSEFO || exch == Exchange.BSEFO)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                
                GALog.LogE(GeneralEvents.Reference, "Error in ExpiryVisibilityConverter: ", ex.Message + " - " + ex.StackTrace);
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Methods
    }
}
