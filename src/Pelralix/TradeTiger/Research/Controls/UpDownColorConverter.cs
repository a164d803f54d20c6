using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// This is to set the font color of AdvancesAndDecliners ( Advance & Decline values).
    /// </summary>
    public class UpDownColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="values">Passing the values Advance & Decline values</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns font color as per the compared values.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any exception, including a short values array or a null parameter, is logged and
            // shown as white.
            try
            {
                // With no advance value the cell keeps the default white brush.
                if (values[0] == null)
                    return Brushes.White;

                // TryParse leaves zero on failure, so an unparsable count compares as 0.
                double upValue = 0;
                double downValue = 0;

                // Both values are parsed from their string form, so int, double or string bindings
                // all work.
                bool resultUpValue = double.TryParse(values[0].ToString(), out upValue);
                bool resultDownValue = double.TryParse(values[1].ToString(), out downValue);

                // The same converter serves two columns; the binding parameter picks which one is
                // being coloured.
                if (parameter.Equals("UpFont"))
                {
                    // Colours come from the user's font settings and are copied channel by channel
                    // into a WPF brush, because the settings hold a different colour type.
                    if (upValue < downValue)
                    {
                        return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.UPColor.A, MKTSettings.Reference.UPColor.R, MKTSettings.Reference.UPColor.G, MKTSettings.Reference.UPColor.B));
                    }
                    else if (upValue > downValue)
                    {
                        return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.DownColor.A, MKTSettings.Reference.DownColor.R, MKTSettings.Reference.DownColor.G, MKTSettings.Reference.DownColor.B));
                    }
                    // Equal counts, including both zero, keep the neutral white.
                    return Brushes.White;

                }
                else if (parameter.Equals("DownFont"))
                {
                    // The decline column always uses the plain text colour, whatever the counts.
                    return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.TextColor.A, MKTSettings.Reference.TextColor.R, MKTSettings.Reference.TextColor.G, MKTSettings.Reference.TextColor.B));
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, GeneralExtensions.GetLineNumber(), ex);
                return Brushes.White;
            }
            // An unrecognised parameter falls through to white.
            return Brushes.White;
        }

        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetTypes">The types to convert to.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns a white color.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way binding only; the value passed back is ignored.
            return new object[] { Brushes.White };
        }
    }
}
