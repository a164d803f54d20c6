/*
 * Static state shared across the market watch; the brush field is returned by several colour
 * converters here.
 */
using System.ComponentModel;
using System.Windows.Media;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.MarketWatch
{
    public static class MWClipboard
    {
        public static BindingList<Tick> SelectedMWItems { get; set; }
        public static int BlankScripCode { get; set; }
        public static SolidColorBrush dynamicSolidColorBrush;
    }
}
