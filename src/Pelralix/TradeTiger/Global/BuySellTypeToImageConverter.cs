/*
 * Picks a buy or a sell icon bitmap from the sign of a decimal value, and returns null when the
 * value is zero.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class BuySellTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast needs a boxed decimal, and there is no try here, so null or any
            // other type throws.
            var buySellImage = (decimal)value;
            var logoImage = new System.Windows.Media.Imaging.BitmapImage();
            logoImage.BeginInit();
            if (buySellImage > 0)
            {
                logoImage.UriSource = new Uri("../Images/Global/BuyIcon_ovr.png", UriKind.RelativeOrAbsolute);
            }
            else if (buySellImage < 0)
            {
                logoImage.UriSource = new Uri("../Images/Global/Sell_Ovr.png", UriKind.RelativeOrAbsolute);
            }

            // With zero no source is set, so the method returns before EndInit and no image is
            // built.
            if (logoImage.UriSource == null)
                return null;
            logoImage.EndInit();

            return logoImage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

}
