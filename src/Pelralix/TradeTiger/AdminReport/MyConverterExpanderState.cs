/*
 * Chooses a Visibility for expander icons from the third bound value; as a MarkupExtension it can
 * be written inline in XAML without a resource entry. The converter parameter names the icon. The
 * four expand icons and SegmentWiseCollapseIcon pass values[2] through as a Visibility unless it
 * is null or the text ExpanderTransparentBackgroundColor, and every other case gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.AdminReport
{
    public class MyConverterExpanderState : MarkupExtension, IMultiValueConverter
    {
        public MyConverterExpanderState()
        {
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself makes one instance serve as both the markup value and the
            // converter.
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            switch (System.Convert.ToString(parameter))
            {
                case "SegmentWiseExpandIcon":
                case "ClientWiseExpandIcon":
                case "SapWiseExpandIcon":
                case "BranchWiseExpandIcon":
                    // Only values[2] is read, so the binding must supply at least three values.
                    // Convert.ToString turns null into empty text, so null passes this check and
                    // is caught by the next one.
                    if (System.Convert.ToString(values[2]) != "ExpanderTransparentBackgroundColor")
                    {
                        if (values[2] != null)
                            return (Visibility)values[2];
                        return Visibility.Collapsed;
                    }
                    return Visibility.Collapsed;
                case "SegmentWiseCollapseIcon":
                    if (System.Convert.ToString(values[2]) != "ExpanderTransparentBackgroundColor" && values[2] != null)
                    {
                        // A value that is not a boxed Visibility throws here, since nothing is
                        // caught.
                        return (Visibility)values[2];
                    }
                    return Visibility.Collapsed;
                default:
                    return Visibility.Collapsed;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
