using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Research
{
    public static class OrdersLib
    {
        /// <summary>
        /// Sends the market-watch items of a research screen for feed subscription, through the
        /// request utility whose scrip requests the client subscribes (as DPSR asks for its rows).
        /// The request kind (ApiConstants.RR for the research rows) and the master only name the
        /// sender; an empty list sends nothing.
        /// </summary>
        public static void SendMWInfo(ResearchMaster master, string requestType, List<MarketWatchItem> lstMarketWatchItem)
        {
            if (lstMarketWatchItem == null || lstMarketWatchItem.Count == 0)
                return;
            RequestUtilityNew.ObjRequestUtilityNew.OnScripReq?.Invoke(lstMarketWatchItem, true);
        }
    }
}
