/*
 * Chooses the up or down brush for a market-watch cell by comparing two numeric columns of the
 * bound DataRowView. The converter parameter (1 to 6) picks which column pair is compared,
 * values[0] only acts as a null gate, and values[1] supplies the row. Brushes come from
 * MKTSettings.Reference. Every other path returns null, and a conversion exception is logged
 * first.
 */
using System;
using System.Windows.Data;
using System.Data;
using System.Windows.Controls;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    public class UpDownColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// This field holds the parsed parameter. A converter instance shared by several bindings
        /// reuses it across calls, so its value is only meaningful right after the TryParse below.
        /// </summary>
        private int mArrVal;
        public UpDownColorConverter()
        {

        }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning UnsetValue makes WPF use the binding's fallback or default value instead
            // of a brush.
            if (values[0] == null)
                return DependencyProperty.UnsetValue;
            var dRowView = values[1] as DataRowView;
            // A missing row, a missing parameter or a Detached row skips all column reads and
            // returns null.
            if (dRowView != null && parameter != null && (dRowView.Row.RowState != DataRowState.Detached))
            {
                // A parameter that is not an integer falls through to the null return below
                // without logging.
                if (int.TryParse(parameter.ToString(), out this.mArrVal) && dRowView != null && dRowView.Row != null)
                {
                    var dRow = dRowView.Row;
                    try
                    {
                        // Parameter to column pair (compared, reference): 1 is 31 vs 29, 2 is 45
                        // vs 39, 3 is 34 vs 30, 4 is 47 vs 40, 5 is 54 vs 41, and 6 is 43 vs 37.
                        // Any other integer leaves the switch and returns null.
                        switch (this.mArrVal)
                        {
                            case 1:
                                // For example, column 31 = 101.5 and column 29 = 100 gives the up
                                // brush. Equal values such as 100 and 100 give the down brush,
                                // because ties go to the <= branch.
                                if (System.Convert.ToDouble(dRow[31]) > System.Convert.ToDouble(dRow[29]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[31]) <= System.Convert.ToDouble(dRow[29]))
                                    return MKTSettings.Reference.DownColorBrush;
                                // This break is reached only when neither comparison holds, which
                                // happens when either value is NaN. The method then returns null.
                                break;

                            case 2:
                                if (System.Convert.ToDouble(dRow[45]) > System.Convert.ToDouble(dRow[39]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[45]) <= System.Convert.ToDouble(dRow[39]))
                                    return MKTSettings.Reference.DownColorBrush;
                                break;
                            case 3:
                                if (System.Convert.ToDouble(dRow[34]) > System.Convert.ToDouble(dRow[30]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[34]) <= System.Convert.ToDouble(dRow[30]))
                                    return MKTSettings.Reference.DownColorBrush;
                                break;
                            case 4:
                                if (System.Convert.ToDouble(dRow[47]) > System.Convert.ToDouble(dRow[40]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[47]) <= System.Convert.ToDouble(dRow[40]))
                                    return MKTSettings.Reference.DownColorBrush;
                                break;

                            case 5:
                                if (System.Convert.ToDouble(dRow[54]) > System.Convert.ToDouble(dRow[41]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[54]) <= System.Convert.ToDouble(dRow[41]))
                                    return MKTSettings.Reference.DownColorBrush;
                                break;

                            case 6:
                                if (System.Convert.ToDouble(dRow[43]) > System.Convert.ToDouble(dRow[37]))
                                    return MKTSettings.Reference.UpColorBrush;
                                else if (System.Convert.ToDouble(dRow[43]) <= System.Convert.ToDouble(dRow[37]))
                                    return MKTSettings.Reference.DownColorBrush;
                                break;
                        }
                    }
                    catch (Exception exc)
                    {
                        // The exception is logged with the current method's name, and null leaves
                        // the cell with no brush from this converter.
                        LogMgr.LogException(LogMgr.GetLastError(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), exc);
                        return null;
                    }
                }
                return null;
            }
            else
                return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // A single UnsetValue tells WPF there is no value to push back to the source.
            return new[] { (object)DependencyProperty.UnsetValue };
        }
    }
}
