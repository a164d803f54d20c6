/*
 * Converts smart-search data into WPF display values: an exchange code into its logo bitmap, a
 * text box plus character index into a placement rectangle, a position code or a count into
 * Visibility, and a bool into ScrollBarVisibility. Every converter is one-way, and each
 * ConvertBack throws NotSupportedException. All of them except PlacementRecConverter catch
 * exceptions in Convert, log them through GeneralEvents.Reference.LogError and fall back to a
 * default: an empty bitmap, Collapsed or Hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    
    public class ExchToImageConveter : IValueConverter
    {
        
        /// <summary>
        /// Matches value.ToString() exactly and case-sensitively against three spellings per
        /// exchange segment; e.g. "NSE_FO" and "nse_fo" both give F.jpg, but "Nse_Fo" matches no
        /// case.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Created before the switch and returned uninitialized when value is null or matches
            // no case, so callers get an empty BitmapImage rather than null.
            var bm = new BitmapImage();
            try
            {
                if (value != null)
                {
                    switch (value.ToString())
                    {
                        case "NSEFO":
                        case "NSE_FO":
                        case "nse_fo":
                            bm.BeginInit();
                            // The image is a relative pack URI into the Pelralix.TradeTiger.Core
                            // assembly, so that assembly must ship the Images folder with these
                            // file names.
                            bm.UriSource = new Uri("/Pelralix.TradeTiger.Core;component/Images/F.jpg", UriKind.Relative);
                            bm.EndInit();
                            break;
                        case "NSECM":
                        case "NSE_TR":
                        case "nse_cm":
                            bm.BeginInit();
                            bm.UriSource = new Uri("/Pelralix.TradeTiger.Core;component/Images/T.jpg", UriKind.Relative);
                            bm.EndInit();
                            break;
                        case "BSECM":
                        case "BSE_TR":
                        case "bse_cm":
                            bm.BeginInit();
                            bm.UriSource = new Uri("/Pelralix.TradeTiger.Core;component/Images/B.jpg", UriKind.Relative);
                            bm.EndInit();
                            break;
                        case "MCXFO":
                        case "MCX_FO":
                        case "mcx_fo":
                            bm.BeginInit();
                            bm.UriSource = new Uri("/Pelralix.TradeTiger.Core;component/Images/M.jpg", UriKind.Relative);
                            bm.EndInit();
                            break;
                        case "NCDEX":
                        case "NCDEX_FO":
                        case "ncdex_fo":
                            bm.BeginInit();
                            bm.UriSource = new Uri("/Pelralix.TradeTiger.Core;component/Images/N.jpg", UriKind.Relative);
                            bm.EndInit();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Error occured in ExchToImageConveter : ", ex.Message + "\r\n" + ex.StackTrace);
            }
            
            return bm;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
    }

    public class PlacementRecConverter : IMultiValueConverter
    {
        
        /// <summary>
        /// Expects values[0] to be the ExTextBox and values[1] to be anything whose text parses to
        /// a character index; returns an empty Rect when either is null or the first is not an
        /// ExTextBox.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Rect rect = new Rect();
            int position;
            if (values[0]  != null && values[1] != null)
            {
                var source = values[0] as ExTextBox;
                // A failed parse leaves position at 0, so the first character is used; e.g. "12"
                // gives index 12, while "abc" gives 0.
                int.TryParse(values[1].ToString(), out position);
                if (source != null)
                {
                    // The true argument asks for the trailing edge of the character. This method
                    // catches no exceptions, so any exception from this call, or from indexing
                    // values with fewer than two entries, reaches the binding.
                    rect = source.GetRectFromCharacterIndex(position, true);
                }
            }
            return rect;
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
    }
    
    public class AddPositionVisibilityConveter : IValueConverter
    {
        
        /// <summary>
        /// Only the exact codes "OP" and "CP" make the element visible; null, any other text and
        /// any exception give Collapsed, which also removes the element from layout.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    switch (value.ToString())
                    {
                        case "OP":
                        case "CP":
                            return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Exception occured in AddPositionVisibilityConveter : ", ex.Message + "\r\n" + ex.StackTrace);
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
    }
    
    public class CountToVisibilityConverter : IValueConverter
    {
        
        /// <summary>
        /// System.Convert.ToInt32 rounds fractions to the nearest integer, with ties going to the
        /// even one, so 0.4 and 0.5 give 0 and Collapsed while 0.6 gives 1 and Visible; text such
        /// as "abc" throws, is logged and yields Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if(System.Convert.ToInt32(value)>0)
                    {
                        return Visibility.Visible;
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogError("Exception occured in CountToVisibilityConverter : ", ex.Message+"\r\n"+ex.StackTrace);
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
    }
    
    public class BoolToScrollVisibilityConverter : IValueConverter
    {
        
        /// <summary>
        /// Unboxes value as bool, so only a boxed true shows the scroll bar; null, false and any
        /// non-bool value give Hidden, and a non-bool value first throws InvalidCastException,
        /// which is logged.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if((bool)value)
                    {
                        return ScrollBarVisibility.Visible;
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogError("Exception occured in BoolToScrollVisibilityConverter : ", ex.Message + "\r\n" + ex.StackTrace);
            }
            // Hidden, not Disabled, is the fallback, so the bar stays out of view while the
            // content can still scroll.
            return ScrollBarVisibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        } 
    }
}
