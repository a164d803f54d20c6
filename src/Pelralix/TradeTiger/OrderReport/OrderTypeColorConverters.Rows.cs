using Pelralix.TradeTiger.Global;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Bracket row brush by status, compared case-insensitively; unknown statuses and null give
    /// white.
    /// </summary>
    public class BktColorConverters : IValueConverter
    {
        public BktColorConverters()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retvalue;
            try
            {
                if (value == null) { return System.Windows.Media.Brushes.White; }

                switch (value.ToString().ToUpper())
                {
                    case "EXECUTED":
                        retvalue = System.Windows.Media.Brushes.DarkGreen;
                        break;
                    case "OPEN":
                        // Opaque light yellow (ARGB 255, 255, 255, 128).
                        retvalue = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 128));
                        break;
                    case "PARTLY EXECUTED":
                    case "PARTIAL EXECUTED":
                        retvalue = System.Windows.Media.Brushes.Purple;
                        break;
                    default:
                        retvalue = System.Windows.Media.Brushes.White;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, "BktColorConverters-" + ex.Message + ex.StackTrace);
                retvalue = null;
            }

            return retvalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Expects values as [status mode, buy/sell, order kind, order status]; only rows whose mode is
    /// "CLIENT" get a colour, all others are white.
    /// </summary>
    public class ParentChildColorConverters : IMultiValueConverter
    {
        public ParentChildColorConverters()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retvalue;
            try
            {
                if (values[0] == null) { return System.Windows.Media.Brushes.White; }
                string strstatus, strBuySell;

                switch (values[0].ToString().ToUpper())
                {
                    case "CLIENT":
                        // A missing fourth value or a null one counts as "NULL", so such rows,
                        // like sent or errored ones, stay white.
                        strstatus = values.Length > 3 ? (values[3] != null ? values[3].ToString() : "NULL") : "NULL";

                        if (strstatus == "NULL" || strstatus.ToUpper() == ("SENT") ||
                            (strstatus.ToUpper() == ("ERROR")))
                        {
                            retvalue = System.Windows.Media.Brushes.White;
                            break;
                        }

                        strBuySell = string.Empty;
                        if (values[1] != null)
                        {
                            strBuySell = values[1].ToString().ToUpper();
                        }
                        switch (strBuySell)
                        {
                            case "SELL":
                            case "S":
                                retvalue = System.Windows.Media.Brushes.Red;
                                break;
                            // A plain "B" maps to gold, unlike "BUY", which is green unless the
                            // order kind is ALERT (gold) or OCO_HEADER (orange red).
                            case "B":
                                retvalue = System.Windows.Media.Brushes.Gold;
                                break;
                            case "BUY":
                                if (values[2] != null && values[2].ToString().ToUpper() == ("ALERT"))
                                {
                                    retvalue = System.Windows.Media.Brushes.Gold;
                                }
                                else if (values[2] != null && values[2].ToString().ToUpper() == ("OCO_HEADER"))
                                {
                                    retvalue = System.Windows.Media.Brushes.OrangeRed;
                                }
                                else
                                    retvalue = System.Windows.Media.Brushes.Green;
                                break;
                            // Any buy/sell text not listed, including empty, gives orange red.
                            default:
                                retvalue = System.Windows.Media.Brushes.OrangeRed;
                                break;
                        }
                        break;
                    default:
                        retvalue = System.Windows.Media.Brushes.White;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("ParentChildColorConverters", ex.Message + ":" + ex.StackTrace);
                retvalue = null;
            }
            return retvalue;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Visible only for the exact, case-sensitive text "Alert"; null, empty, "NA" and everything
    /// else collapse.
    /// </summary>
    public class TabItemVisibilityConverter : IValueConverter
    {
        public TabItemVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return System.Windows.Visibility.Collapsed;

            if (!string.IsNullOrEmpty(value.ToString()) && value.ToString() != "NA")
            {
                if (value.ToString().Equals("Alert"))
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Collapsed;
            }
            else
                return System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ExpandButtonVisibilityConverter : IValueConverter
    {
        public ExpandButtonVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Shows the expand button only for the exact text "CLIENT"; the empty-string and
                // repeated checks add no further condition.
                if (value != null && value.ToString() == "CLIENT" && !value.ToString().Equals(""))
                {
                    if (value.ToString() == "CLIENT")
                        return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("ExpandButtonVisibilityConverter", ex.Message + ":" + ex.StackTrace);
                return System.Windows.Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Same rule as ExpandButtonVisibilityConverter: visible only for exactly "CLIENT".
    /// </summary>
    public class ExpandButtonVisibilityConverterFO : IValueConverter
    {
        public ExpandButtonVisibilityConverterFO()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null && value.ToString() == "CLIENT" && !value.ToString().Equals(""))
                {
                    if (value.ToString() == "CLIENT")
                        return System.Windows.Visibility.Visible;
                }
                return System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("ExpandButtonVisibilityConverterFO", ex.Message + ":" + ex.StackTrace);
                return System.Windows.Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
