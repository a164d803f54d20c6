/*
 * Turns a mutual-fund category code string into a brush for WPF bindings, one way only. Convert
 * matches the code against sixteen fixed keys, reads the matching colour from the shared
 * BigMoney.Common.ColorConverter instance and wraps it in a new brush through CreateBrush. Unknown
 * codes get the text colour, a null value gets a transparent brush, and ConvertBack refuses every
 * call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MFMarketWatch
{
    public class ColorValueConverter : IValueConverter
    {
        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that is not a string makes this cast throw
                // InvalidCastException, so the bound property must supply a string.
                string colorvalue = (string)value;
                // Matching is exact and case-sensitive, so "mf_category_01" or a code with
                // trailing spaces misses every case and lands in the default branch.
                switch (colorvalue)
                {
                    case "MF_CATEGORY_01":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.OpenEnded);

                    case "MF_CATEGORY_02":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.CloseEnded);

                    case "MF_CATEGORY_03":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Diversified);

                    case "MF_CATEGORY_04":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Taxplanning);

                    case "MF_CATEGORY_05":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Sector);

                    case "MF_CATEGORY_06":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Index);

                    case "MF_CATEGORY_07":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.FMP);

                    case "MF_CATEGORY_08":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.MIP);

                    case "MF_CATEGORY_09":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.ShortTerm);

                    case "MF_CATEGORY_10":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Growth);

                    case "MF_CATEGORY_11":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.IncomeDividend);

                    case "MF_CATEGORY_12":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Equity);

                    case "MF_CATEGORY_13":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Debt);

                    case "MF_CATEGORY_14":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.FundofFunds);

                    case "MF_CATEGORY_15":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.Gilt);

                    case "MF_CATEGORY_16":
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.EquityDebt);

                    // Any unmatched string, including an empty one, is drawn in the shared text
                    // colour rather than left transparent.
                    default:
                        return CreateBrush(BigMoney.Common.ColorConverter.Instance.TextColor);
                }
            }

            // Only null reaches here, so a row with no category shows no colour, while an unknown
            // category still shows the text colour.
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter supports only one-way bindings; a TwoWay or OneWayToSource binding
            // that pushes a value back throws here.
            throw new NotSupportedException();
        }

        #endregion Public Methods

        #region Private Methods

        private static SolidColorBrush CreateBrush(Color color)
        {
            // Copies the four channels into a fresh brush on every call, so each bound element
            // gets its own unfrozen instance instead of sharing one.
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        #endregion Private Methods
    }
}
