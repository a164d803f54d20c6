using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchMaster
    {
        #region Events

        /// <summary>
        /// Signature for placing a single order from a research call; the market watch action tells
        /// the handler which order action to open.
        /// </summary>
        public delegate void OnOrderHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);
        public delegate void OnOrderHandlerNew(OrderServices.IOrder orderInfo);
        /// <summary>
        /// The first argument is the originating research call and the list holds the orders
        /// generated from it.
        /// </summary>
        public delegate void OnBulkOrderHandler(OrderInfo researchCallInfo, List<OrderInfo> orderInfo);    // to digest the results of order.
        public delegate void OnMasterLoadCompletedHandler(List<ResearchResponse> e);
        public delegate void OnHighlightCallHandler(string reportName, string instrument);                  // for highlighting a research call.
        public delegate void OnScripinMWAdvCallHandler(AdvancedResearchCall rCall);             // AdvancedResearchCall call arrived for scrip in MW.
        public delegate void OnScripinMWHandler(SimpleResearchCall rCall);                      // SimpleResearchCall call arrived for scrip in MW.
        public delegate void OnAddAlertHandler(List<ResearchPopUpItem> e);                                      // to add alert asynchronously
        /// <summary>
        /// When isShowSimilarAlerts is true the handler is asked to show other alerts as well as
        /// the given one.
        /// </summary>
        public delegate void OnPopulateAlertHandler(ResearchPopUpItem e, bool isShowSimilarAlerts, string scripName);   // request to populate alerts on research scrip.
        /// <summary>
        /// The same signature serves both directions: isSubscrib true subscribes the listed scrips,
        /// false unsubscribes them.
        /// </summary>
        public delegate void OnScripReqHandler(List<MarketWatchItem> e, bool isSubscrib);                               // to request in scrip in the for RESEARCH MW

        #endregion
    }
}
