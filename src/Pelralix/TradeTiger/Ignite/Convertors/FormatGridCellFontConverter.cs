/*
 * Produces grid cell styling from the shared watch settings in IgniteVM.IgWatchSettingsKeyData,
 * choosing what to return by the converter parameter and ignoring the bound value. Each parameter
 * name yields one kind of result: a background or text brush, or a font style, family, size or
 * weight. An unknown or null parameter and any exception all give null to the target.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Ignite.Model;
namespace Pelralix.TradeTiger.Ignite.Convertors
{
    public class FormatGridCellFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null parameter returns itself, that is null, before ToString can be called on
                // it.
                if (parameter == null) return parameter;
                switch (parameter.ToString())
                {
                    case "Background":
                        // A new brush is built from the stored colour's alpha, red, green and blue
                        // parts on every call, so a changed setting shows when the binding is
                        // evaluated again.
                        return new SolidColorBrush(Color.FromArgb(IgniteVM.IgWatchSettingsKeyData.BackgroundColor.A, IgniteVM.IgWatchSettingsKeyData.BackgroundColor.R, IgniteVM.IgWatchSettingsKeyData.BackgroundColor.G, IgniteVM.IgWatchSettingsKeyData.BackgroundColor.B));
                    case "TextColor":
                        return new SolidColorBrush(Color.FromArgb(IgniteVM.IgWatchSettingsKeyData.TextColor.A, IgniteVM.IgWatchSettingsKeyData.TextColor.R, IgniteVM.IgWatchSettingsKeyData.TextColor.G, IgniteVM.IgWatchSettingsKeyData.TextColor.B));
                    case "FontStyle":
                        return IgniteVM.IgWatchSettingsKeyData.TextFont.Italic ? FontStyles.Italic : FontStyles.Normal;
                    case "FontFamily":
                        // Only the family name of the stored font is carried over.
                        return new FontFamily(IgniteVM.IgWatchSettingsKeyData.TextFont.FontFamily.Name);
                    case "FontSize":
                        // The stored size is returned as it is, with no unit conversion.
                        return IgniteVM.IgWatchSettingsKeyData.TextFont.Size;
                    case "FontWeight":
                        return IgniteVM.IgWatchSettingsKeyData.TextFont.Bold ? FontWeights.Bold : FontWeights.Normal;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a null settings object, are logged silently and give null rather
                // than breaking the binding.
                GeneralEvents.Reference.RiseOnLogErrorSilently(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                return null;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
