using System;
using System.Windows.Data;
using System.Windows;
using Pelralix.TradeTiger.Global;
using A;
using StringTable = global::TradeTiger.StringTable;
using System.Globalization;

namespace Pelralix.TradeTiger.ExchangeIndices
{
    /// <summary>
    /// Decides whether an index row shows, based on its name and the running product edition.
    /// </summary>
    public class ConvertIndexToVisibility : IValueConverter
    {
        public ConvertIndexToVisibility()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Collapsed is the default. A null value, an unmatched name or an exception all leave
            // the row hidden.
            Visibility result = Visibility.Collapsed;
            try
            {
                string a = QGD.A(value);
                if (a != null)
                {
                    // Names in this group show only in the equity or combined editions.
                    if (YJD.A(a, StringTable.Get(1466)) ||
                        YJD.A(a, StringTable.Get(1495)) ||
                        YJD.A(a, StringTable.Get(1524)))
                    {
                        if (Constants.AppID == Constants.AppIDs.EQ_TradeTiger ||
                            Constants.AppID == Constants.AppIDs.Combined_TradeTiger)
                        {
                            result = Visibility.Visible;
                        }
                        else
                        {
                            result = Visibility.Collapsed;
                        }
                    }
                    else if (YJD.A(a, StringTable.Get(1553)) || YJD.A(a, StringTable.Get(1582)))
                    {
                        // Names in this group show only in the derivatives or combined editions.
                        if (Constants.AppID == Constants.AppIDs.FO_TradeTiger ||
                            Constants.AppID == Constants.AppIDs.Combined_TradeTiger)
                        {
                            result = Visibility.Visible;
                        }
                        else
                        {
                            result = Visibility.Collapsed;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PGD.A(GeneralEvents.Reference, this, QGD.A(e));
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter, so ConvertBack always throws.
            throw WKD.A();
        }
    }
}
