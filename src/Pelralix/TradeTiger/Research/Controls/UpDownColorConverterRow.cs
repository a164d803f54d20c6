using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// This is set sybmol row background color as per Down and Up Symbols.
    /// </summary>
    public class UpDownColorConverterRow : IMultiValueConverter
    {
        /// <summary>
        /// This is the IMultiValueConverter method override.
        /// </summary>
        /// <param name="values">Passing the values UpSymbols & DownSymbols</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">An object to pass as a parameter to help the operation.</param>
        /// <param name="culture">An object to pass as a parameter to help the operation.</param>
        /// <returns>Returns the color as per row symbals.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Failures are logged and the row falls back to white rather than breaking the grid.
            try
            {
                // The first binding only guards against an unloaded row; the counts are read from
                // the second value.
                if (values[0] == null)
                    return Brushes.White;

                // A second value that is not a ResearchStockIdea gives white below instead of a
                // direction colour.
                ResearchStockIdea symbol = values[1] as ResearchStockIdea;

                if (symbol != null)
                {
                    // More rising symbols than falling ones takes the user's up colour, and the
                    // reverse takes the down colour.
                    if (symbol.UPSymbols > symbol.DownSymbols)
                    {
                        return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.UPColor.A, MKTSettings.Reference.UPColor.R, MKTSettings.Reference.UPColor.G, MKTSettings.Reference.UPColor.B));
                    }
                    else if (symbol.DownSymbols > symbol.UPSymbols)
                    {
                        return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.DownColor.A, MKTSettings.Reference.DownColor.R, MKTSettings.Reference.DownColor.G, MKTSettings.Reference.DownColor.B));
                    }
                    // A tie returns null, so the row shows no colour of its own and not white.
                    return null;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, GeneralExtensions.GetLineNumber(), ex);
                return Brushes.White;
            }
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
