using System.Windows;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The settings dialog of a heat map, opened from its settings button over the map it sets.
    /// </summary>
    public class HeatMapSettings : Window
    {
        /// <summary>The heat map whose settings the dialog shows.</summary>
        public NewHitMap HitMap { get; private set; }

        public HeatMapSettings(NewHitMap hitMap)
        {
            HitMap = hitMap;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
