/*
 * Shows the panel for one advanced order type: the bound type is compared with the type given as
 * the converter parameter, and Visible is returned only on a match.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class OrderTypetoPlaceVisibility : IValueConverter
    {
        public OrderTypetoPlaceVisibility() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
                AdvOrderType advOrderType = (AdvOrderType)value;
                // The parameter must be a boxed AdvOrderType, for example from x:Static; a string
                // parameter makes this unboxing cast throw.
                AdvOrderType ordToCheck = (AdvOrderType)parameter;
                // Bracket and BracketTSL both map to the Bracket panel, so a BracketTSL value with
                // parameter BracketTSL gives Collapsed.
                if (advOrderType == AdvOrderType.Bracket || advOrderType == AdvOrderType.BracketTSL)
                {
                    if (ordToCheck == AdvOrderType.Bracket)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
                else if(advOrderType == ordToCheck)
                {
                    return Visibility.Visible;
                }
            
            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
