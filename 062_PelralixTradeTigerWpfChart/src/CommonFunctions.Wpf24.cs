using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The chart windows' theme helper that DataWindow and TickListing call right after InitializeComponent.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Takes the program's current theme into the window: merges the theme dictionary (Themes.ResourceDictionary, which
        /// DataWindow's own AddResource also merges) into its resources, once.
        /// </summary>
        public static void GetCurrentTheme(this Window window)
        {
            ResourceDictionary theme = Themes.ResourceDictionary;
            if (theme != null && !window.Resources.MergedDictionaries.Contains(theme))
            {
                window.Resources.MergedDictionaries.Add(theme);
            }
        }
    }
}
