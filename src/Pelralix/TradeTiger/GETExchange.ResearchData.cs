using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of the general trade exchange that TradingServerExchanges and TradeTigerClient read.
    /// </summary>
    public partial class GETExchange
    {
        private static readonly GETExchange instance = new GETExchange();

        /// <summary>
        /// The one general trade exchange of the client; TradingServerExchanges takes it in its constructor.
        /// </summary>
        public static GETExchange GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Research performance rows gathered from the general server's replies; the performance chart
        /// (TradeTigerClient's research performance handlers) shows this list.
        /// </summary>
        public List<RsrchPerformanceResponse> ResearchPerformanceList = new List<RsrchPerformanceResponse>();

        /// <summary>
        /// The admin user's client list is complete (TradingServerExchanges fills the client pickers from it).
        /// </summary>
        public event OnClientListCompletedHanlder OnClientListCompleted;

        /// <summary>
        /// Square-off data of research calls with the call ids it covers.
        /// </summary>
        public event OnResSqCallsResponceHandler OnResSqCallsResponce;

        /// <summary>
        /// Research calls of a request kind, told by its transaction code.
        /// </summary>
        public event OnResearchCallResponseHandler OnResearchCallResponse;

        /// <summary>
        /// Research stock ideas of a request kind, told by its transaction code.
        /// </summary>
        public event OnResearchStkIdeaResponseHandler OnResearchStkIdeaResponse;

        /// <summary>
        /// Research performance rows for the performance screens.
        /// </summary>
        public event OnResearchPerformResponseHandler OnResearchPerformResponse;

        /// <summary>
        /// The Ignite client summary.
        /// </summary>
        public event OnIgniteClientSummaryResponseHandler OnIgniteClientSummaryResponse;

        /// <summary>
        /// The subscription window has closed.
        /// </summary>
        public event OnSubscriptionWindowClosedHandler OnSubscriptionWindowClosed;
    }
}
