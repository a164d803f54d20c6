using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// The part of the call watch model that reads the calls from, and hands requests to, the
    /// TradeHunter business layer.
    /// </summary>
    public partial class TradeHunterCallWatchVM
    {
        public TradeHunterCallWatchVM(bool? isActiveCoreData)
        {
            ObjTH = new ObservableCollectionEx<THCallDetails>();
            lstStrategyTypes = TradeHunterBusinessObjects.Reference.GetTHStrategyType(null);
            lstExpiry = new ObservableCollection<THExpiry> { new THExpiry { ExpiryId = 0, ExpiryDate = "-- Select --" } };
            lstStrikePrice = new ObservableCollection<THStrikePrice> { new THStrikePrice { StrikeId = 0 } };
            expiry = lstExpiry[0];
            strikePrice = lstStrikePrice[0];
            strategy = lstStrategyTypes.FirstOrDefault();
            // The call watch shows the live calls; the performance report fills its list itself.
            if (isActiveCoreData == true)
                PopulateCalls(this, TradeHunterBusinessObjects.Reference.GetThCalls());
        }

        /// <summary>Pop-up of the given call, stepping through the calls listed.</summary>
        public void OpenChart(ObservableCollectionEx<THCallDetails> calls, long callRefNo)
        {
            TradeHunterBusinessObjects.Reference.SendDataToShowPopUp(calls, callRefNo);
        }

        /// <summary>Chart of the given call: the call watch's one call, or the report's scrip.</summary>
        public void addItemInMarketWatch(long callRefNo, string windowType)
        {
            try
            {
                if (windowType == "Status")
                {
                    THCallDetails call = TradeHunterBusinessObjects.Reference.GetPerfCallbyID(callRefNo);
                    if (call != null)
                        OpenChartFromTradeHunterPerformanceCallback?.Invoke(new List<MarketWatchItem> { new MarketWatchItem { Exchange = call.Exchange, ScripCode = call.ScripCode.ToString(), ScripName = call.Symbol } });
                }
                else
                {
                    THCallDetails call = TradeHunterBusinessObjects.Reference.GetCallbyID(callRefNo);
                    if (call != null)
                        OpenChartFromTradeHunterCallWatchCallback?.Invoke(call, Constants.eAccessModule.TradeHunter);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionLog("addItemInMarketWatch", ex);
            }
        }

        /// <summary>Order on the selected call, handed to the client to place.</summary>
        public void OpenOrder(bool isShortcut, Constants.IgOrderType orderType, bool isSAM)
        {
            Tuple<IOrder, Tick> order = TradeHunterOrders.InitilizeOrderInfoNew(SelectedItem, null, orderType, isShortcut, isSAM);
            if (order == null)
                return;
            if (windowtype == "Status")
                TradeHunterFromPerfFormanceCallback?.Invoke(order.Item1, order.Item2);
            else
                TradeHunterFromCallWatchCallaback?.Invoke(order.Item1, order.Item2);
        }
    }
}
