/*
 * Returns a number for a grid row: 0 in the COMM application, 30 when the bound value is the text
 * "(Applicable)", and otherwise the GridFoot value from order settings.
 */
using System;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class GridRowVisibilityConverter : IValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (Pelralix.TradeTiger.Global.Constants.AppID == Pelralix.TradeTiger.Global.Constants.AppIDs.COMM)
                return 0;
            // Equals compares the boxed value with the string, so only a string that is exactly
            // "(Applicable)" matches, and case counts.
            if (Equals(value, "(Applicable)"))
                return 30;

            return OrderSetting.Instance.GridFoot;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
