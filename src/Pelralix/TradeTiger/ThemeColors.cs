using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The current theme's dictionaries and price/row brushes, as ThemeManager.ApplyTheme sets them.
    /// </summary>
    public static class ThemeColors
    {
        public static ResourceDictionary Resources;
        public static ResourceDictionary GridResources;
        public static Brush PositivePriceBrush, NegativePriceBrush, SubHeader1ColorBrush, SubHeader1TextColorBrush,
            NormalClientColorBrush, OddLotColorBrush, CanceledAmendedColorBrush, RiskClientColorBrush;

        public static void UpdateResources(ResourceDictionary resources) { Resources = resources; }

        public static void UpdateGridResources(ResourceDictionary resources) { GridResources = resources; }
    }
}
