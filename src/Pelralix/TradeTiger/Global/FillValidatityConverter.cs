/*
 * A multi-value converter whose reverse conversion is not supported. ConvertBack throws
 * NotSupportedException, so a two-way binding that writes back through it fails with that
 * exception.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public partial class FillValidatityConverter : IMultiValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
