using System;
using System.Windows.Data;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class MyConverterExpanderState.
    /// </summary>
    public class MyConverterExpanderState : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// When implemented in a derived class, returns an object that
        /// is provided as the value of the target property for this markup
        /// extension.
        /// </summary>
        /// <param name="serviceProvider">Object that can provide services
        /// for the markup extension.</param>
        /// <returns>The object value to set on the property where the extension is
        /// applied.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets the converter be used inline in XAML without declaring a
            // resource.
            return this;
        }

        /// <summary>
        /// Converts the specified values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only values[2] decides the result, and every listed parameter behaves the same way.
            // A null parameter throws, since there is no try block here.
            switch (parameter.ToString())
            {
                case StaticConstants.Visible:
                case StaticConstants.ExpandedOrder:
                case StaticConstants.VisibleOrder:
                case StaticConstants.HiddenOrder:
                    if (values[2] != null && values[2].ToString().Equals(StaticConstants.Visible))
                    {
                        // The cast needs values[2] to be a boxed Visibility; an array shorter than
                        // three throws.
                        return (Visibility)values[2];
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }


                case StaticConstants.CollapsedOrder:
                    if (values[2] != null && values[2].ToString().Equals(StaticConstants.Visible))
                    {
                        return (Visibility)values[2];
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }



            }
            // Parameters not listed always collapse the target.
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object[].</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
