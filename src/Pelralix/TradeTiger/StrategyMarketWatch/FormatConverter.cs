/*
 * Formats the second bound value as a number for a WPF multi-binding. It parses that value to a
 * double and passes it to Format.GetRadixCommaFormat with a .NET three-section pattern: grouped
 * two decimals, negatives in parentheses, zero as a dash. Both branches pass the same pattern.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    public class FormatConverter : IMultiValueConverter
    {
        private double mDoubleVal;
        public FormatConverter()
        {

        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // double.Parse uses the current culture and throws on a null or non-numeric second
            // value, because nothing here catches it.
            this.mDoubleVal = double.Parse(values[1].ToString());
            if ((values[0].Equals("translation") || values[0].Equals("rotateTransform")))
                return Format.GetRadixCommaFormat(ref this.mDoubleVal, "#,##0.00;(#,##0.00);-");
            return Format.GetRadixCommaFormat(ref this.mDoubleVal, "#,##0.00;(#,##0.00);-");

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
