using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// The view model of the TradeHunter level watch: the tab (zone interval) shown, the zone the
    /// grid is on, and the pop-up, chart and order requests raised from it.
    /// </summary>
    public partial class LevelWatchVM : Notifier
    {
        public static event Action<ZoneDataItem> OpenChartFromTradeHunterLevelWatchCallback;
        public static event Action<IOrder, Tick> TradeHunterOrderPlaceCallback;

        private ZoneDataItem currentZone;

        public string SelectedTab { get; set; }
        public string PreviousTab { get; set; }
        public List<string> lstAutoSquareOffDetails { get; } = new List<string>();

        /// <summary>The zone row the grid is on.</summary>
        public ZoneDataItem CurrentZone
        {
            get { return currentZone; }
            set { NotifyPropertyChanged("CurrentZone", ref currentZone, value); }
        }
    }
}
