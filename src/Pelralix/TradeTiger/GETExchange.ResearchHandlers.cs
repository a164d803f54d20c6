/*
 * Nested delegate types for GETExchange callbacks that deliver research results, square-off data,
 * summary data, client lists or a closed subscription window to their handlers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class GETExchange : TradeExchange
    {
        #region delegate
        public delegate void OnSubscriptionWindowClosedHandler();

        public delegate void OnResearchPerformResponseHandler(BindingList<RsrchPerformanceResponse> e);
        /// <summary>
        /// Passes the request's transaction code with the list, so one handler can serve several
        /// request kinds.
        /// </summary>
        public delegate void OnResearchStkIdeaResponseHandler(List<ResearchStockIdea> e, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode transCode);
        public delegate void OnResearchCallResponseHandler(List<ResearchResponse> e, Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode transcode);
        public delegate void OnResSqCallsResponceHandler(List<ResSqOffData> resSqOffDataList, List<string> researchCallIDList);
        public delegate void OnIgniteClientSummaryResponseHandler(List<IgniteSummaryData> e);
        /// <summary>
        /// The record count is passed as its own argument next to the client list.
        /// </summary>
        public delegate void OnClientListCompletedHanlder(object sender, List<AdminUserInfo> clientList, int recordCount);
        #endregion delegate
    }
}
