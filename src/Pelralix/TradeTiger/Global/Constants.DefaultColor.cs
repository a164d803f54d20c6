using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Default market watch colours: up and down as the dynamic report's defaults
        /// (DynamicRepDefaultSettings), on a black background under the default white text.
        /// </summary>
        public static class DefaultColor
        {
            public static Color GetUpDefaultColor() { return Color.FromArgb(255, 0, 255, 0); }

            public static Color GetDownDefaultColor() { return Color.Red; }

            public static Color GetBackDefaultColor() { return Color.Black; }
        }
    }
}
