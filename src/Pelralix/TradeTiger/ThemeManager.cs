using System;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Utilities;

namespace Pelralix.TradeTiger
{
    public static partial class ThemeManager
    {
        public static ResourceDictionary resourceDictionary = new ResourceDictionary();
        /// <summary>
        /// Loads an absolute theme URI into one shared dictionary, merges it into the application
        /// resources once, then caches brushes in ThemeColors.
        /// </summary>
        public static void ApplyTheme(string themeFile)
        {
            try
            {
                // The same dictionary instance is reused so switching themes replaces colours in
                // place instead of stacking merged dictionaries.
                // The new theme is loaded into a separate dictionary first so a bad file leaves the
                // current theme in place.
                var loadedDictionary = new ResourceDictionary { Source = new Uri(themeFile, UriKind.Absolute) };
                resourceDictionary.Clear();
                resourceDictionary.Source = loadedDictionary.Source;
                ThemeColors.UpdateResources(resourceDictionary);
                ThemeColors.UpdateGridResources(resourceDictionary);
                // Contains guards against adding the shared dictionary a second time on later
                // theme switches.
                if (!Application.Current.Resources.MergedDictionaries.Contains(resourceDictionary))
                {
                    Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
                }

                // A theme file missing any of these keys gives null, and a non-Brush value throws
                // into the catch, leaving later brushes unchanged from the previous theme.
                ThemeColors.PositivePriceBrush = (Brush) resourceDictionary["PositivePriceBrush"];
                ThemeColors.NegativePriceBrush = (Brush) resourceDictionary["NegativePriceBrush"];
                ThemeColors.SubHeader1ColorBrush = (Brush) resourceDictionary["SubHeader1ColorBrush"];
                ThemeColors.SubHeader1TextColorBrush = (Brush) resourceDictionary["SubHeader1TextColorBrush"];
                ThemeColors.NormalClientColorBrush = (Brush) resourceDictionary["NormalClientColorBrush"];
                ThemeColors.OddLotColorBrush = (Brush) resourceDictionary["OddLotColorBrush"];
                ThemeColors.CanceledAmendedColorBrush = (Brush) resourceDictionary["CanceledAmendedColorBrush"];
                ThemeColors.RiskClientColorBrush = (Brush) resourceDictionary["RiskClientColorBrush"];
            }
            catch (Exception e)
            {
                AppLogger.Instance.LogException(e);
            }
        }

        /// <summary>
        /// Removes the theme dictionaries merged into an element's own resources.
        /// </summary>
        public static void ClearCustomTheme(DependencyObject element)
        {
            ((FrameworkElement)element).Resources.MergedDictionaries.Clear();
        }

        /// <summary>
        /// Merges a theme dictionary into an element's own resources.
        /// </summary>
        public static void ApplyCustomTheme(DependencyObject element, ResourceDictionary themeData)
        {
            ((FrameworkElement)element).Resources.MergedDictionaries.Add(themeData);
        }
    }
}
