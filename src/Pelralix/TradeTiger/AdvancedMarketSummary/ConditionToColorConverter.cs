/*
 * Maps an integer code to a text brush for a WPF binding. Ten codes give green and eight give red.
 * Any other integer takes the brush stored in the application resources under
 * TTResFontColor_AMS_Sectors. If a step throws, the exception is logged and the opaque black
 * starting brush is returned.
 */
using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class ConditionToColorConverter : System.Windows.Data.IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Opaque black is what comes back when anything below throws, because FontColor is
            // only replaced after a step succeeds.
            System.Windows.Media.SolidColorBrush FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            try
            {
                // Unboxing needs a boxed int, so null or any other boxed type (a long, a string)
                // throws and black is returned. For example, 8 gives green, 9 gives red and 3
                // gives the resource brush.
                switch ((int)value)
                {
                    case 1:
                    case 8:
                    case 10:
                    case 12:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                    case 20:
                    case 23:
                        FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 180, 0));
                        break;
                    case 2:
                    case 9:
                    case 11:
                    case 13:
                    case 17:
                    case 19:
                    case 21:
                    case 24:
                        FontColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, 0));
                        break;
                    default:
                        // If the stored resource is not a SolidColorBrush, the cast throws and
                        // black is kept.
                        FontColor = (System.Windows.Media.SolidColorBrush)System.Windows.Application.Current.Resources["TTResFontColor_AMS_Sectors"];
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the binding always gets a value.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.LogException(this, string.Concat(ex.TargetSite, Common.Constants.SYMBOL_STRING_SPACE, ex.StackTrace));
            }
            return FontColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion back is never supported, so this converter only fits one-way bindings.
            throw new NotSupportedException();
        }
    }
}
