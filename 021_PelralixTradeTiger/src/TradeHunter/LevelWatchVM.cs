using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// The view model of the TradeHunter level watch: the tab (zone interval) shown, the zone the
    /// grid is on, and the pop-up, chart and order requests raised from it.
    /// </summary>
    public class LevelWatchVM : Notifier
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

        /// <summary>Pop-up of the given zone, stepping through the zones listed.</summary>
        public void InitializePopup(ObservableCollection<ZoneDataItem> zones, long zoneId)
        {
            TradeHunterBusinessObjects.Reference.SendDataToShowPopUpInLevelWatch(zones, zoneId);
        }

        /// <summary>Chart of the given zone.</summary>
        public void OnInitiateChart(long zoneId)
        {
            ZoneDataItem zone = TradeHunterBusinessObjects.Reference.GetZoneDetailsbyID(zoneId);
            if (zone != null)
                OpenChartFromTradeHunterLevelWatchCallback?.Invoke(zone);
        }

        /// <summary>
        /// Order on the current zone's call, handed to the client to place. A Regular order type
        /// takes its side from the call's trend; buySellType is the side the user asked for.
        /// </summary>
        public void OnInitiateOrder(BuySellType buySellType, bool isShortcut, Constants.IgOrderType orderType, bool isSam)
        {
            THCallDetails call = TradeHunterBusinessObjects.Reference.GetTHZoneDetailsbyZoneID(CurrentZone.ZoneId);
            if (call == null)
                return;
            Tuple<IOrder, Tick> order = TradeHunterOrders.InitilizeOrderInfoNew(call, null, orderType, isShortcut, isSam);
            if (order != null)
                TradeHunterOrderPlaceCallback?.Invoke(order.Item1, order.Item2);
        }
    }
}
