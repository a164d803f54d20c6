/*
 * WPF value converters for Smart Search bindings that turn raw row and column values into brushes,
 * display text, trend images, visibility and column numbers. Each Convert reads the bound value,
 * mostly through its ToString text, and most wrap their work in a try block that logs failures
 * through SSUtility.Log with a short prefix and then return a fallback such as the Green brush, an
 * empty string or zero. The colour converters other than ColorSelectorConverter look up the
 * Neutral, Green and Red keys through Application.Current.FindResource, so those resources must be
 * reachable from the running application. The two column converters also switch on the
 * ConverterParameter text to choose which column's result to give. Only those two implement
 * ConvertBack; the others throw NotSupportedException, which limits them to one-way bindings.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// This class is used to convert the values into meaningful values.,
    /// Converts the Profit ,loss values into colors
    /// </summary>
    public class ProfitLossConverter : IValueConverter
    {
        /// <summary>
        /// This will do conversion of data values from source to data values to target.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any exception from parsing or from the resource lookup ends in the catch below,
            // which logs it and shows Green.
            try
            {
                float valueType = 0f;
                if (value != null)
                {
                    // Parsing uses the invariant culture, so "12.5" reads as 12.5 whatever the
                    // user's locale; text such as "abc" throws FormatException and is shown in
                    // Green through the catch.
                    valueType = float.Parse(value.ToString(), CultureInfo.InvariantCulture);
                    // Exact comparison with zero, so "0.00" and "-0" give Neutral, "12.5" gives
                    // Green and "-3" gives Red.
                    if (valueType == 0f)
                    {
                        return (SolidColorBrush)Application.Current.FindResource("Neutral");
                    }
                    if (valueType > 0f)
                    {
                        return (SolidColorBrush)Application.Current.FindResource("Green");
                    }
                    return (SolidColorBrush)Application.Current.FindResource("Red");
                }
                else
                {
                    // A null value is shown in Green, the same as a gain, not in the Neutral
                    // colour.
                    return (SolidColorBrush)Application.Current.FindResource("Green");
                }
            }
            catch (Exception ex)
            {
                // The log line joins the converter prefix, the message and the stack trace with
                // TTApiConstants.Delimeter.
                SSUtility.Log("ProfLoss : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return (SolidColorBrush)Application.Current.FindResource("Green");
            }
        }

        /// <summary>
        /// This will do conversion of data values from target to data values of source.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack is not supported, so a two-way binding that writes back through this
            // converter throws.
            throw new NotSupportedException();
        }
    }

     /// <summary>
     /// Converts the order type value into color
     /// </summary>
    public class OrderTypeColorConverter : IValueConverter
    {
        /// <summary>
        /// Gives Green when the text names the market or limit order type held in TTApiConstants
        /// and Red for any other non-empty text.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string orderType = string.Empty;
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        // Upper-casing with the invariant culture lets mixed-case input match, but
                        // only against constants stored in upper case, because Equals here is an
                        // ordinal, case-sensitive comparison.
                        orderType = value.ToString().ToUpperInvariant();
                        if (orderType.Equals(TTApiConstants.OrderType_Market) || orderType.Equals(TTApiConstants.OrderType_Limit))
                        {
                            return (SolidColorBrush)Application.Current.FindResource("Green");
                        }
                        else
                        {
                            return (SolidColorBrush)Application.Current.FindResource("Red");
                        }
                    }
                }
                // Null or empty text falls through to Green, the same result as a market or limit
                // order.
                return (SolidColorBrush)Application.Current.FindResource("Green");
            }
            catch (Exception ex)
            {
                SSUtility.Log("OrderTypeConvert : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return (SolidColorBrush)Application.Current.FindResource("Green");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Converting into Text 
    /// </summary>
    public class NAConverter : IValueConverter
    {
        /// <summary>
        /// Replaces a negative number with the text N/A and passes every other value through as the
        /// same object, keeping its original type.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        if (System.Convert.ToDouble(value) < 0)
                        {
                            return "N/A";
                        }
                        else
                        {
                            return value;
                        }
                    }
                }
                // Null comes back as null and an empty string as the empty string.
                return value;
            }
            catch (Exception ex)
            {
                SSUtility.Log("NAConvert : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// Changes the Buy / sell color base on the Buy sell values
    /// </summary>
    public class ColorSelectorConverter : IValueConverter
    {
        /// <summary>
        /// There is no try block here; the comparison is ordinal and case-sensitive, so the bound
        /// text must equal the upper-cased BuySellType.Buy text exactly to get green, and every
        /// other string gets red.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string)
            {
                if (string.Equals(((string)(value)), BuySellType.Buy.ToString().ToUpperInvariant()))
                {
                    // Brushes are created on each call from Colors, not taken from the Green and
                    // Red resources the other converters use.
                    return new SolidColorBrush(Colors.Green);
                }
                else
                {
                    return new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Binding.DoNothing leaves the target property at its current value for null or
                // any non-string input.
                return Binding.DoNothing;
            }
        } 


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// used to get the spot price from the value
    /// </summary>
    public class SpotPriceConverter : IValueConverter
    {
        /// <summary>
        /// Builds the label "Spot " plus the value to two decimals, e.g. 1234.5 gives "Spot
        /// 1234.50"; zero, negative, null or empty input gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string spotPrice = string.Empty;
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        if (System.Convert.ToDouble(value) > 0)
                        {
                            float spotValue = float.Parse(value.ToString());
                            spotPrice = "Spot " + spotValue.ToString("0.00");
                        }
                    }
                }
                return spotPrice;
            }
            catch (Exception ex)
            {
                SSUtility.Log("Spot : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }
        }       

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// used to back value (boolean) to the value 
    /// </summary>
    public class ColumnVisiblityConverter : IValueConverter
    {
        /// <summary>
        /// Returns an int, not a Visibility: the bound value names an SS_ColumnType member, the
        /// ConverterParameter names a column, and each pair listed below selects a number, with 0
        /// for every other pair.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SS_ColumnType columnType = SS_ColumnType.NONE;
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        // Enum.Parse is case-sensitive, so text naming no member throws
                        // ArgumentException, and a null ConverterParameter throws at
                        // parameter.ToString(); both are caught below and give 0.
                        columnType = (SS_ColumnType)Enum.Parse(typeof(SS_ColumnType), value.ToString());


                        switch (parameter.ToString())
                        {
                            case "BuySell":
                                {
                                    // BuySell gives 250 for ATM and 233 for every other type, NONE
                                    // included.
                                    if (columnType != SS_ColumnType.ATM)
                                    {
                                        return 233;
                                    }
                                    else
                                    {
                                        return 250;
                                    }
                                }
                            case "Price":
                                {
                                    // Traced: any type other than ATM returns 0 here at once, and
                                    // ATM, which is not ALL, returns 20.
                                    if (columnType != SS_ColumnType.ATM)
                                    {
                                        return 0;
                                    }
                                    else if (columnType != SS_ColumnType.ALL)
                                    {
                                        return 20;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "NSEPrice":
                                {
                                    // NSEPrice and BSEPrice give 115 for ALL or for their own
                                    // exchange type, so NSE with BSEPrice gives 0.
                                    if (columnType == SS_ColumnType.ALL || columnType == SS_ColumnType.NSE)
                                    {
                                        return 115;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "BSEPrice":
                                {
                                    if (columnType == SS_ColumnType.ALL || columnType == SS_ColumnType.BSE)
                                    {
                                        return 115;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "MCX":
                                {
                                    // MCX gives 106 for ALL or ATM, the same two types for which
                                    // ColumnHeaderConverter gives the header OI.
                                    if (columnType == SS_ColumnType.ALL || columnType == SS_ColumnType.ATM)
                                    {
                                        return 106;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "NCDEX":
                                {
                                    // NCDEX gives 20 only for ALL.
                                    if (columnType == SS_ColumnType.ALL)
                                    {
                                        return 20;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "OI":
                                {
                                    // OI and Volume both depend on ATM alone, giving 100 and 110,
                                    // while LTPValue below gives 150 only for LTP.
                                    if (columnType == SS_ColumnType.ATM)
                                    {
                                        return 100;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "Volume":
                                {
                                    if (columnType == SS_ColumnType.ATM)
                                    {
                                        return 110;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            case "LTPValue":
                                {
                                    if (columnType == SS_ColumnType.LTP)
                                    {
                                        return 150;
                                    }
                                    else
                                    {
                                        return 0;
                                    }
                                }
                            // Unknown parameter names leave the switch and reach the shared return
                            // of 0.
                            default:
                                //Not Matched
                                break;
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                SSUtility.Log("ColumnVisblity : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return 0;
            }
        }

        /// <summary>
        /// ConvertBack method use to convert the value from visibility to the column type.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Maps the target's text back to a type: Visible gives ALL, Collapsed or BuySell give
            // ALL only when the parameter is BuySell or NCDEX, and anything else gives NONE. No
            // try block guards it, so a null value or parameter throws NullReferenceException.
            switch (value.ToString())
            {
                case "Visible":
                    {
                        return SS_ColumnType.ALL;
                    }
                case "BuySell":
                case "Collapsed":
                    {
                        if (parameter.ToString() == "BuySell" || parameter.ToString() == "NCDEX")
                        {
                            return SS_ColumnType.ALL;
                        }
                        else
                        {
                            return SS_ColumnType.NONE;
                        }
                    }
                default:
                    {
                        return SS_ColumnType.NONE;
                    }
            }
        }
    }

    /// <summary>
    /// This Class is used to convert the header text value into meaningful values.,
    /// used to get the  values from the source values
    /// </summary>
    public class ColumnHeaderConverter : IValueConverter
    {
        /// <summary>
        /// Gives header text for three column keys: NSE and BSE only under ALL, and OI for the MCX
        /// key under ALL or ATM; every other key or type, and any failure, gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SS_ColumnType columnType = SS_ColumnType.NONE;
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        // Same parsing and parameter rules as ColumnVisiblityConverter, so the two
                        // converters accept the same type names and fail the same way.
                        columnType = (SS_ColumnType)Enum.Parse(typeof(SS_ColumnType), value.ToString());

                        switch (parameter.ToString())
                        {
                            case "NSEPrice":
                                {
                                    // Only ALL labels the column, so NSE with NSEPrice gives ""
                                    // here while ColumnVisiblityConverter gives 115 for the same
                                    // pair.
                                    if (columnType == SS_ColumnType.ALL)
                                    {
                                        return "NSE";
                                    }
                                    else
                                    {
                                        return "";
                                    }
                                }
                            case "BSEPrice":
                                {
                                    if (columnType == SS_ColumnType.ALL)
                                    {
                                        return "BSE";
                                    }
                                    else
                                    {
                                        return "";
                                    }
                                }
                            case "MCX":
                                {
                                    if (columnType == SS_ColumnType.ALL || columnType == SS_ColumnType.ATM)
                                    {
                                        return "OI";
                                    }
                                    else
                                    {
                                        return "";
                                    }
                                }
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                SSUtility.Log("ColumnHeader : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
                return string.Empty;
            }

        }

        /// <summary>
        /// ConvertBack method use to convert the value from visibility enum type 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Same mapping as ColumnVisiblityConverter.ConvertBack, with the same behaviour on
            // null input.
            switch (value.ToString())
            {
                case "Visible":
                    {
                        return SS_ColumnType.ALL;
                    }
                case "BuySell":
                case "Collapsed":
                    {
                        if (parameter.ToString() == "BuySell" || parameter.ToString() == "NCDEX")
                        {
                            return SS_ColumnType.ALL;
                        }
                        else
                        {
                            return SS_ColumnType.NONE;
                        }
                    }
                default:
                    {
                        return SS_ColumnType.NONE;
                    }
            }
        }
    }

    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// used to get thedata from the treand source value(indicator from binding image sorces)
    /// </summary>
    public class PercentChangedImgConverter : IValueConverter
    {
        /// <summary>
        /// Chooses a trend arrow from the sign of the value: above zero loads TrendUpIcon, and zero
        /// or below loads TrendDownIcon.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new BitmapImage on each call; for null, empty or unparsable input it is returned
            // without any source having been set.
            BitmapImage image = new BitmapImage();

            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        // Double.Parse uses the current culture; e.g. "0.35" gives the up arrow
                        // while "0" and "-1.2" give the down arrow.
                        if (Double.Parse(value.ToString()) > 0)
                        {
                            image.BeginInit();
                            // A relative resource path into the TradeTiger_HistoryModule
                            // assembly's Images folder; UriSource must be set between BeginInit
                            // and EndInit for the BitmapImage to load it.
                            image.UriSource = new Uri("/TradeTiger_HistoryModule;component/Images/TrendUpIcon.png", UriKind.RelativeOrAbsolute);
                            image.EndInit();
                        }
                        else
                        {
                            image.BeginInit();
                            image.UriSource = new Uri("/TradeTiger_HistoryModule;component/Images/TrendDownIcon.png", UriKind.RelativeOrAbsolute);
                            image.EndInit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, the uninitialised image created above is still returned.
                SSUtility.Log("InvestorImage : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
            }
            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// used to hide the  image when the value is zero.  
    /// </summary>
    public class ImgVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Shows the image for any non-zero number, positive or negative, and collapses it for
        /// zero; null, empty or unparsable input keeps the starting Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.ToString()))
                    {
                        // Exact comparison with zero, so "0.00" collapses while "0.001" and "-0.5"
                        // show.
                        if (Double.Parse(value.ToString()) == 0)
                        {
                            visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Visibility : " + ex.Message + TTApiConstants.Delimeter + ex.StackTrace, LogType.Exception);
            }
            return visibility;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// This Class is used to convert the values into meaningful values.,
    /// used to get the search category 
    /// </summary>
    public partial class SearchCategoryConverter : IValueConverter
    {
        /// <summary>
        /// The category a search row is listed under (its module type) as the text shown; no value
        /// shows nothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null value gives its ToString text, which for an enum value is the member
            // name.
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// As with the other one-way converters here, writing back throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
