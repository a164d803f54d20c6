/*
 * Declares the callback signatures that order code uses for order actions, cash-margin and span
 * requests, order requests, unlocking, scrip and client-list loading, tool-window sizing, ticks,
 * confirmations, links and research square-offs. Each is only a signature, so no state is shared
 * and no call order is set here.
 */
using System.Windows.Media;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The only delegate with the sender-plus-arguments shape; the rest pass bare strings, enums or
    /// ticks.
    /// </summary>
    public delegate void OnActionHandler(object sender, OrderEventArgs e);
    public delegate void OnCashMarginRequestHandler(string request);
    public delegate void OnSpanRequestHandler(string request);
    public delegate void OnReqForOrderHandler(string orderReq);
    public delegate void OnUnLockHandler(string url);
    public delegate void OnLoadScripForOrderHandler(Exchange exchange);
    public delegate void OnLoadPBClientListHandler();
    /// <summary>
    /// RowId is optional and defaults to 0, so callers may leave it out.
    /// </summary>
    public delegate void OnToolWindowSizeHandler(Exchange exchange, AdvOrderType advOrderType, ProductType productType, bool isPlanExit, bool isRiskMargin, int RowId = 0);
    public delegate void OnTickReqForOrderHandler(string exchange, string scripCode);
    public delegate void OnUpdatePriceInTitleBarEventHandler(Tick tick);
    public delegate void OnOrderTradeConfirmationHandler(string s, Brush e);
    public delegate void OnOpenLinkHander(Constants.LinkName url, Constants.BrowserOption e);
    public delegate void OnBigTradeReqForOrderHandler(string exchange, string scripCode, TTModules ttmodule);
    public delegate void OnResearchSqrOffHandler(string scripName, string scripCode, string exchange, string requestID);
    public delegate void OnCashMarginEnableChangedHandler();
}
