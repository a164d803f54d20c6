/*
 * Chooses the icon for a window's replace button from a key string. A new BitmapImage loads
 * Assets/Min.png when the value equals Constants.KeyPageNavigator and Assets/Max.png otherwise.
 * Null or empty input skips loading. Errors are logged, and the partly built image is still
 * returned.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Shows the Min icon only for the page-navigator key; every other non-empty value gets Max.
    /// </summary>
    public class ReplaceBtnImageConveter : IValueConverter
    {
        public ReplaceBtnImageConveter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage img = new BitmapImage();
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(System.Convert.ToString(value)))
                    {
                        // Case labels must be compile-time constants, so KeyResultWindow and
                        // KeyPageNavigator have to stay const strings for this switch to compile.
                        // Matching is exact and case-sensitive.
                        switch (System.Convert.ToString(value))
                        {
                            // This case loads the same asset as default, so removing it would not
                            // change what is shown.
                            case Constants.KeyResultWindow:
                                {
                                    img.BeginInit();
                                    img.UriSource = new Uri(@"Assets/Max.png", UriKind.Relative);
                                    img.EndInit();
                                    break;
                                }
                            // Example: the page-navigator key gives Min.png, while a value such as
                            // "Other" reaches default and gives Max.png.
                            case Constants.KeyPageNavigator:
                                {
                                    img.BeginInit();
                                    img.UriSource = new Uri(@"Assets/Min.png", UriKind.Relative);
                                    img.EndInit();
                                    break;
                                }
                            default:
                                {
                                    img.BeginInit();
                                    img.UriSource = new Uri(@"Assets/Max.png", UriKind.Relative);
                                    img.EndInit();
                                    break;
                                }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The catch only logs; execution continues to the return below.
                GeneralEvents.Reference.LogError("ReplaceBtnImageConveter - ERROR", ex.Message + " StackTrace " + ex.StackTrace);
            }
            // A null or empty value returns an uninitialised image.
            return img;
        }
        /// <summary>
        /// Conversion is one-way; writing back through this converter throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
