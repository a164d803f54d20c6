using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Members that the ribbon's market watch handlers (MainWindow.mnuItemHeatap_Click, FontIncrease_Click, FontDecrease_Click, RemoveScrip_Click) read.
    /// </summary>
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>The watch's rows (marketWatchItems) as market watch items, in grid order.</summary>
        public List<MarketWatchItem> LMarketWatchItem
        {
            get { return marketWatchItems.Select(GetMarketWatchItem).ToList(); }
        }

        /// <summary>
        /// The rows of the watch's subscription bands; nothing keeps such bands for a watch, so there are none and the heat
        /// map takes LMarketWatchItem.
        /// </summary>
        public List<MarketWatchItem> MarketWatchBandOptimizer
        {
            get { return null; }
        }

        /// <summary>The watch's rows as market watch items (LMarketWatchItem).</summary>
        public List<MarketWatchItem> GetMarketWatchItemList()
        {
            return LMarketWatchItem;
        }

        /// <summary>
        /// Makes the rows' font one point larger (true) or smaller (false, not below one point) and applies the row style
        /// built from it (CreateRowStyle).
        /// </summary>
        public void SetMarketWatchFontSize(bool increase)
        {
            if (increase)
                textFontSize++;
            else if (textFontSize > 1)
                textFontSize--;
            Style style = CreateRowStyle();
            if (style != null)
                grdView.RowStyle = style;
        }

        /// <summary>The watch keeps no trailing values of its rows, so nothing is cleared.</summary>
        public void ClearTrailingCache()
        {
        }
    }
}
