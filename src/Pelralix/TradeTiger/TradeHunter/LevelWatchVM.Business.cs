using System;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// The part of the level watch model that hands the pop-up, chart and order requests to the
    /// TradeHunter business layer.
    /// </summary>
    public partial class LevelWatchVM
    {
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
