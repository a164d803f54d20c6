using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The heat map's theme and colour defaults and its commodity entries.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The background of the current theme, as the main window shows it.
        /// </summary>
        public static Brush GetThemeBackground()
        {
            return Application.Current?.MainWindow?.Background;
        }

        /// <summary>
        /// The heat map's tile colour bands: Constants.ImagesColors, filled with the default
        /// bands (ColorSetting.DefaultSettings) while it holds none.
        /// </summary>
        public static List<ColorSetting> GetDefaultImagesColors()
        {
            if (Constants.ImagesColors.Count == 0)
                Constants.ImagesColors.AddRange(ColorSetting.DefaultSettings());
            return Constants.ImagesColors;
        }

        /// <summary>
        /// The heat map's condition colour bands: Constants.ConditionsColors, filled with the
        /// default bands (ColorSetting.DefaultSettings) while it holds none.
        /// </summary>
        public static List<ColorSetting> GetDefaultSelectedColors()
        {
            if (Constants.ConditionsColors.Count == 0)
                Constants.ConditionsColors.AddRange(ColorSetting.DefaultSettings());
            return Constants.ConditionsColors;
        }

        /// <summary>
        /// The scrip names a commodity entry of the heat map covers: the entry's own name,
        /// which the map matches against the commodity scrip master's names.
        /// </summary>
        public static string[] GetCommodityNames(string commodity)
        {
            return string.IsNullOrEmpty(commodity) ? new string[0] : new string[] { commodity.Trim() };
        }

        /// <summary>
        /// The heat map's default scrip list. The map has no default scrips, so the list
        /// is empty and the map takes its rows from the index chosen on it.
        /// </summary>
        public static List<MarketWatchItem> GetDefaultScripList()
        {
            return new List<MarketWatchItem>();
        }
    }
}
