/*
 * Recommendation details inherited by IOrder: login, exchange, scrip, request id, order type and
 * trade type as strings, plus an enum source and a surveillance indicator.
 */
#region using directives
using Pelralix.TradeTiger.Global;
#endregion

namespace Pelralix.TradeTiger.OrderServices
{
    public interface ITracking
    {
        string RecommendedLoginID { get; set; }
        string RecommendedExchangeName { get; set; }
        string RecommendedScripName { get; set; }
        string RecommendedRequestID { get; set; }
        string RecommendedOrderType { get; set; }
        string RecommendedOrderTradeType { get; set; }
        RecommendedSource RecommendedSource { get; set; }
        string SurveillanceIndicator { get; set; }
    }
}
