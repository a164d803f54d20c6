/*
 * Builds grid cell appearance values from the shared appearance settings in XltOptCore.Instance.
 * The bound value is ignored; the converter parameter alone selects what comes back. The options
 * are a WPF brush built from a stored color, a WPF font style or weight derived from
 * System.Drawing font flags, the font size as text, or the font family name. A null parameter, an
 * unknown parameter and any exception all give null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using System.Globalization;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid.LookUp;
namespace Pelralix.TradeTiger.XltOption
{
    public class FormatGridCellFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // With no parameter there is nothing to choose, so null is returned.
                if (parameter == null) return parameter;

                // Lower-casing makes the match case-insensitive, so "BackColor" and "backcolor"
                // select the same branch.
                switch (parameter.ToString().ToLower())
                {
                    case "backcolor":
                        // System.Drawing.Color cannot be used directly as a WPF color, so each
                        // channel is copied into a System.Windows.Media.Color. A new brush is
                        // created on every call.
                        return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(XltOptCore.Instance.BackgroundColor.A, XltOptCore.Instance.BackgroundColor.R, XltOptCore.Instance.BackgroundColor.G, XltOptCore.Instance.BackgroundColor.B));
                    case "forecolor":
                        return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(XltOptCore.Instance.TextColor.A, XltOptCore.Instance.TextColor.R, XltOptCore.Instance.TextColor.G, XltOptCore.Instance.TextColor.B));
                    case "fontstyle":
                        // Any style that includes Italic counts, so a combined style such as
                        // Bold plus Italic gives Italic here.
                        return ((XltOptCore.Instance.TextFont.Style & System.Drawing.FontStyle.Italic) != 0) ? FontStyles.Italic : FontStyles.Normal;
                    case "fontsize":
                        // The size is returned as text rather than as a number, formatted with the
                        // current culture.
                        return XltOptCore.Instance.TextFont.Size.ToString();
                    case "fontfamily":
                        return  XltOptCore.Instance.TextFont.Name;

                    case "fontweight":
                        // Same flag test: Bold plus Italic gives Bold.
                        return ((XltOptCore.Instance.TextFont.Style & System.Drawing.FontStyle.Bold) != 0) ? FontWeights.Bold : FontWeights.Normal;
                    // Any other parameter gives null.
                    default:
                        return null;         
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the calling method's name, and then the method returns
                // null.
                GeneralEvents.Reference.PublishErrorMessage(ErrorMessageHelper.GetMethodName(), ex);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion runs one way only.
            throw new NotSupportedException();
        }
    }

}
