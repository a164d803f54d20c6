/*
 * Picks a row brush for a DevExpress grid row from two of its cells. The first binding value is
 * expected to be the row's RowData, and the converter reads that row's LTP and Symbol cells
 * through its view's data control. A negative LTP, or a Symbol that is missing or false, yields a
 * new brush in the default market-watch background colour. Any other row gets the shared brush
 * held in MWClipboard.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    public class Conv : IMultiValueConverter
    {
        #region IValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything other than RowData, or a row without a handle, skips the LTP test and ends
            // in the background brush, because the Symbol value then stays null.
            var rd = values[0] as RowData;
            if (rd != null && rd.RowHandle != null)
            {
                if (rd.View.DataControl.GetCellValue(rd.RowHandle.Value, "LTP") != null)
                {
                    // The cell text must parse as an integer: for example "-5" gives the
                    // background brush, while "12.5" makes Convert.ToInt32 throw.
                    if (System.Convert.ToInt32(rd.View.DataControl.GetCellValue(rd.RowHandle.Value, "LTP").ToString()) < 0)
                    {
                        return new SolidColorBrush(Color.FromArgb(Constants.DefaultMwSettings.BackgroundColor.A,
                                                                  Constants.DefaultMwSettings.BackgroundColor.R,
                                                                  Constants.DefaultMwSettings.BackgroundColor.G,
                                                                  Constants.DefaultMwSettings.BackgroundColor.B));
                    }
                }
            }
            object value = null;
            if (rd != null)
            {
                if (rd.RowHandle != null) value = rd.View.DataControl.GetCellValue(rd.RowHandle.Value, "Symbol");
            }
            if (value == null || value.Equals(false))
            {
                return new SolidColorBrush(Color.FromArgb(Constants.DefaultMwSettings.BackgroundColor.A,
                                                          Constants.DefaultMwSettings.BackgroundColor.R,
                                                          Constants.DefaultMwSettings.BackgroundColor.G,
                                                          Constants.DefaultMwSettings.BackgroundColor.B));
            }
            return MWClipboard.dynamicSolidColorBrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
