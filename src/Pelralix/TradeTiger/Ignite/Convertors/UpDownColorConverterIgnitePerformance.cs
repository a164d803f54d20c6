/*
 * Colours a performance cell by comparing two prices of the row object in values[1]. LTP above CMP
 * gives the configured up colour and CMP above LTP the down colour, both taken from
 * IgniteVM.IgWatchSettingsKeyData. values[0] serves only as a null gate.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.Convertors
{
    public class UpDownColorConverterIgnitePerformance : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values[0] == null) return DependencyProperty.UnsetValue;
                // A second value that is not an ICMP skips the comparison and ends at the
                // UnsetValue return below, and fewer than two values throw and are caught.
                ICMP itm = (values[1] as ICMP);
                if (itm != null)
                {
                    // Example: LTP 101.5 and CMP 100 take this branch and get the up colour, and
                    // swapping them gives the down colour.
                    if (itm.LTP > itm.CMP)
                    {
                        return new SolidColorBrush(Color.FromArgb(IgniteVM.IgWatchSettingsKeyData.UPColor.A, IgniteVM.IgWatchSettingsKeyData.UPColor.R, IgniteVM.IgWatchSettingsKeyData.UPColor.G, IgniteVM.IgWatchSettingsKeyData.UPColor.B));
                    }
                    else if (itm.CMP > itm.LTP)
                    {
                        return new SolidColorBrush(Color.FromArgb(IgniteVM.IgWatchSettingsKeyData.DownColor.A, IgniteVM.IgWatchSettingsKeyData.DownColor.R, IgniteVM.IgWatchSettingsKeyData.DownColor.G, IgniteVM.IgWatchSettingsKeyData.DownColor.B));
                    }
                    else 
                    {
                        // Equal prices return null, which clears the brush, unlike the UnsetValue
                        // paths that leave the binding's fallback in place.
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RiseOnLogErrorSilently(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                return DependencyProperty.UnsetValue;
            }

            return DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[] { DependencyProperty.UnsetValue };
        }
    }
}
