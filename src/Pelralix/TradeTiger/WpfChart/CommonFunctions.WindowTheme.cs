using System.Windows;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The chart windows' theme helper that DataWindow and TickListing call right after InitializeComponent.
    /// </summary>
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Takes the program's current theme into the window, as the other screens do (FTConstant.ApplyTheme
        /// merges Themes.ResourceDictionary once).
        /// </summary>
        public static void GetCurrentTheme(this Window window)
        {
            Pelralix.TradeTiger.RelativeStrength.FTConstant.ApplyTheme(window);
        }
    }
}
