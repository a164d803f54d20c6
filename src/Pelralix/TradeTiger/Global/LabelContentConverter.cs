/*
 * Ignores the bound value and picks the label text from the application ID: "STATUS" in the COMM
 * application and "MSG/STATUS" in any other.
 */
using System;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global
{
    public class LabelContentConverter : IValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The result depends only on a static value, so the label changes only when the
            // binding is evaluated again.
            if (Pelralix.TradeTiger.Global.Constants.AppID == Pelralix.TradeTiger.Global.Constants.AppIDs.COMM)
                return "STATUS";

            return "MSG/STATUS";
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
