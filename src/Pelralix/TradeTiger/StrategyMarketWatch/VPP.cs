/*
 * Holds two WPF converters. ToolTipConverter joins six bound values into a multi-line tooltip,
 * putting a TStrings label before each one, and falls back to an empty string after logging any
 * failure. TextConverter ignores its input and returns Fetch.guiCaption.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Reflection;
using System.Resources;

namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    public class ToolTipConverter : IMultiValueConverter
    {
        public ToolTipConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result;
            try
            {
                // The builder itself becomes the result, not a string. A tooltip shows its text
                // through ToString.
                StringBuilder contentVar = null;

                contentVar = new StringBuilder();
                // Fewer than six values throws IndexOutOfRangeException, which is caught below. A
                // null value leaves its label with nothing after it, since concatenating null adds
                // no text.
                contentVar.Append(TStrings.STRING_54 + values[0]).
                Append(TStrings.NEW_LINE + TStrings.STRING_55 + values[1]).
                Append(TStrings.NEW_LINE + TStrings.STRING_56 + values[2]).
                Append(TStrings.NEW_LINE + TStrings.STRING_57 + values[3]).
                Append(TStrings.NEW_LINE + TStrings.STRING_58 + values[4]).
                Append(TStrings.NEW_LINE + TStrings.STRING_59 + values[5]);
                result = contentVar;
            }
            catch (Exception exc)
            {
                LogMgr.LogException(LogMgr.GetLastError(), System.Reflection.MethodBase.GetCurrentMethod().ToString(), exc);
                // An empty string gives an empty tooltip instead of a broken binding.
                result = string.Empty;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return new[] { (object)DependencyProperty.UnsetValue };
        }
    }
    public class TextConverter : IValueConverter
    {
        public TextConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The caption is read only when the binding re-evaluates, so later changes to
            // Fetch.guiCaption do not appear until then.
            return Fetch.guiCaption;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
