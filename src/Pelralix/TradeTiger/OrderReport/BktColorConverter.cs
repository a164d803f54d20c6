namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using Pelralix.TradeTiger.Global;
    using System.Windows.Data;
    using System.Windows.Media;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TS.Equity;
    using System.Windows;
    /// <summary>
    /// Class BktColorConverter.
    /// </summary>
    public class BktColorConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public  object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Maps an order status to a row background: accepted green, open a light yellow,
            // trigger or confirm orange, and anything else no colour.
            try
            {
                if (value != null)
                {
                    switch (value.ToString().Trim())
                    {

                        case StaticConstants.Accept:
                            return StaticConstants.Green;

                        case StaticConstants.Open:
                            // This brush is created anew on every call, unlike the shared
                            // constants used for the other statuses.
                            return new SolidColorBrush(Color.FromArgb(255, 255, 255, 128));

                        case StaticConstants.Trigger:
                        case StaticConstants.Confirm:
                            return StaticConstants.OrangeBackGroung;

                        default:
                            return StaticConstants.EmptyString;
                    }
                }
                return StaticConstants.EmptyString;
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog(GeneralEvents.Reference, null, StaticConstants.Error + ex.Message + ex.StackTrace);
                return null;
            }

        }
        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public  object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
