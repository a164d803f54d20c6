/*
 * Turns a numeric value into Constants.Positive when it is zero or more and into
 * Constants.Negative otherwise, for single and multi bindings alike, and gives MyUtility.EmptyStr
 * for null or blank input.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public class ColorUpdate : MarkupExtension, IMultiValueConverter, IValueConverter
    {
        public ColorUpdate()
        {
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
           
            if (value == null || (MyUtility.RtrmStr(value).IsNull()))
            {
                return MyUtility.EmptyStr;
            }


            if (MyUtility.SRtrim(value).SdecimalVal() >= 0)
            {
                return Constants.Positive;
            }


            return Constants.Negative;
        }

        /// <summary>
        /// Conversion goes one way only, so both ConvertBack methods throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returning this instance lets the class be written in XAML as a markup extension wherever
        /// a converter is expected.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return (this);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // Only values[0] is read and the other values are ignored; an empty array throws
            // IndexOutOfRangeException.
            if (values[0] == null || (MyUtility.RtrmStr(values[0]).IsNull()))
            {
                return MyUtility.EmptyStr;
            }

            double value = 0.0;
            // The TryParse result is not checked, so text that does not parse leaves value at 0.0
            // and yields Positive: "abc" gives Constants.Positive.
            bool result = double.TryParse(MyUtility.SRtrim(values[0]), out value);

            if ( value >= 0)
            {
                return Constants.Positive;
            }


            return Constants.Negative;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
