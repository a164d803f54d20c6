/*
 * Maps an order status string to a WPF text decoration for data binding. The listed terminal
 * statuses, meaning cancelled, closed, completed, expired, rejected and the AMO variants, matched
 * exactly as spelled in the cases, get a strikethrough. Any other status, and null, yields null.
 * Conversion works in one direction only.
 */
using System.Windows.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public class ValueToTextDecorationsConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value,
                            System.Type targetType,
                            object parameter,
                            System.Globalization.CultureInfo culture)
        {
            // A null value returns null, so no decoration is applied. Otherwise the match uses
            // value.ToString() and is exact and case-sensitive.
            if (null == value)
                return null;
            switch (value.ToString())
            {
                case "CANCELLED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "COLSED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "CLOSED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "COMPLETED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "COMLETED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "COMPELTED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "COMPEL":
                    return System.Windows.TextDecorations.Strikethrough;
                // INSERTED is a newly placed, still open order, so it keeps the default
                // decoration.
                case "INSERTED":
                    return null;
                case "EXPIRED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "REJECTED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "AMO REJECTED":
                    return System.Windows.TextDecorations.Strikethrough;
                case "AMO CLOSED":
                    return System.Windows.TextDecorations.Strikethrough;

            }
            // Unlisted text falls through to null. A lowercase "cancelled", for example, gets no
            // strikethrough.
            return null;
        }

        /// <summary>
        /// Only one-way bindings are supported. A binding that tries to write a value back throws
        /// NotSupportedException.
        /// </summary>
        public object ConvertBack(object value,
                                    System.Type targetType,
                                    object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
