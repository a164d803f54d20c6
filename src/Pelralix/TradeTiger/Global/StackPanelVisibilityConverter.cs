/*
 * Maps the bound settings-exchange value to a boolean. Commodities, CurrencyFutures and
 * CurrencyOptions give false, and every other value gives true, including numbers that name no
 * member.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class StackPanelVisibilityConverter : IValueConverter
    {
        #region Public Methods (2) 

        // Public Methods (2) 

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast needs a Constants.SettingsExchanges value. There is no catch, so
            // null or any other type throws.
            Constants.SettingsExchanges exchange =
                   (Constants.SettingsExchanges)value;

            switch (exchange)
            {
                case Constants.SettingsExchanges.Commodities:
                case Constants.SettingsExchanges.CurrencyFutures:
                case Constants.SettingsExchanges.CurrencyOptions:
                    {
                        return false;
                    }
                default:
                    {
                        return true;
                    }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Public Methods
    }
}
