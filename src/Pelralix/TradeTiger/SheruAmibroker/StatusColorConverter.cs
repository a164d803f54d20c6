/*
 * Multi-binding converter that picks a status foreground brush from three bound values: two status
 * strings and a country. For India only the second status matters; elsewhere the first status is
 * checked before the second, and anything not matching the trigger status falls back to white.
 */
using System;
using System.Windows.Media;
using System.Windows.Data;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    public class StatusColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// Overwritten on every Convert call from the third bound value.
        /// </summary>
        string country;
        public StatusColorConverter()
        {
            
        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            this.country = values[2].ToString();
            // For India the first bound status is ignored entirely.
            if (country == AmiBrokerConstants.COUNTRY_INDIA)
            {
                if (values[1].ToString() == AmiBrokerConstants.OMSSTATUS_TRIGGER)
                    return Brushes.Cyan;
                else
                    return Brushes.White;
            }
            else
            {
                // When both statuses equal the trigger status, MintCream wins because this check
                // runs first.
                if (values[0].ToString() == AmiBrokerConstants.OMSSTATUS_TRIGGER )
                    return Brushes.MintCream;
                else if (values[1].ToString() == AmiBrokerConstants.OMSSTATUS_TRIGGER)
                    return Brushes.Cyan ;
                return Brushes.White;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way binding only; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
