/*
 * Turns a call and a price value into display text with two decimals, wrapping the number in
 * parentheses when the call's DetailCallStatus is one of four values. The ltp field keeps the last
 * price that was parsed, and every early return and the error path show that stored value, so the
 * text can come from an earlier conversion.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    public class DecimalConverter : IMultiValueConverter
    {
        /// <summary>
        /// Kept between calls to Convert. It starts at 0, so before any price has been parsed every
        /// path renders "0.00".
        /// </summary>
        private double ltp;
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {

                var call = values[0] as XltOptCall;

                // Both a null call and a pair of unset values fall back to the stored ltp without
                // parsing anything.
                if (values[0] == null || (values[0] == DependencyProperty.UnsetValue && values[1] == DependencyProperty.UnsetValue))
                    return ltp.ToString("0.00");

                if (call == null || call.DetailCallStatus == null)
                    return ltp.ToString("0.00");
                
                // The value is parsed from its string form with the current culture. For example,
                // "123.456" is stored and shown as 123.46. A non-numeric string throws, lands in
                // the catch block and leaves ltp unchanged.
                if (values[1] != null)
                    ltp = System.Convert.ToDouble(values[1].ToString());
                // In the "(0.00)" format the parentheses are literal characters, so a stored 12.5
                // becomes "(12.50)".
                if (call.DetailCallStatus == "I-BOOK" || call.DetailCallStatus == "I-RO" || call.DetailCallStatus == "I-STOP" || call.DetailCallStatus=="RE-OFFERED")
                    return ltp.ToString("(0.00)");
                else
                    return ltp.ToString("0.00");

            }
            catch (Exception ex)
            {
                // Reports the failure, then falls through to return the stored ltp.
                GeneralEvents.Reference.PublishErrorMessage("LTP With Normal Format" + values[0].ToString(), ex.Message + " | Ex.Stack" + ex.StackTrace);
            }
            return ltp.ToString("0.00");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The conversion runs one way only.
            throw new NotSupportedException();
        }
    }

}
