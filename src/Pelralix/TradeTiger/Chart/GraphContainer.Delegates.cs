using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    // The chart's event delegates.
    public partial class GraphContainer
    {
        public delegate void OnAddToMWandSaveScripListHandler(Constants.BullBearNames sender, List<MarketWatchItem> e);
        public delegate void OnGenerateCallHandler(Tuple<IgniteCall, Constants.TradeRequestTranCode> call, Constants.eAccessModule pType);
        public delegate void OnGenerateHLHandler(Tuple<IgniteHitList, Constants.TradeRequestTranCode> hitList);
        public delegate void OnOddEnhancerCallHandler(Tuple<bool, string, string> oddEnhancer, Constants.eAccessModule pType);
        public delegate void OnDetailOpenHandler(string exchange, string scripName, int igniteID, WinFormChartConstant.Mode mode);
        public delegate void OnATCOrderWindowOpenHandler(OrderInfo order);
        public delegate void OnATCOrderWindowOpenHandlerNew(Pelralix.TradeTiger.OrderServices.IOrder order, Pelralix.TradeTiger.DataModel.Tick tick, OrderInvoke invokedFrom);
        public delegate void OnADDCurrentTickDataHandler(object graphInfo);
        public delegate void OnXltOptGenerateCallHandler(Tuple<XltOption.XltOptCall, Constants.TradeRequestTranCode> call);
        public delegate void OnOpenAddScripHandler();
        public delegate void OnSingleScripDragedHanlder(string symbolName, object token);
        public delegate void OnOpenGraphSettingsHandler(Constants.ToolType toolType, object id, object tool, GraphContainer container);
        public delegate void OnRefreshGraphHandler(object baseKey);
        public delegate void OnInvokeMarketDepthHandler(string exchange, string scripName, bool isFromShortcut);
        public delegate void OnGraphLinkPeriodChangedHandler(object sender, EventArgs e);
        public delegate void OnGraphSettingsClickHandler(object sender, EventArgs e);
        public delegate void OnMultiGraphToolsDrawHandler(GraphContainer container, bool fromChartSettings);
        public delegate void OnBuySellHanlder(object sender, EventArgs e);
        public delegate void OnBuySellHanlderNew(object sender, EventArgs e);
        public delegate void OnIntervalChangeHandler(object sender, EventArgs e);
        public delegate void OnEntryLineHandler(object sender, EventArgs e);
        public delegate void OnAlert2GraphReqHandler(object sender, EventArgs e);
        public delegate void OnDeleteAllAlertListHandler(string request);
        public delegate void OnDeleteAlertHandler(string request);
        public delegate bool OnModifyAlertHandler(AlertList alert, object tool, object chartID, decimal price, bool isNew, GraphContainer container);
        public delegate void OnModifyAlertCompletedHandler(string message);
        public delegate void OnAddToPriceAlertHandler(string symbol, string exchange);
        public delegate void SaveAlertHandler(object sender, List<AlertList> alerts, object indicators, GraphKey graphKey);
        public delegate void OnGraphLinkByScripHandler(GraphKey graphLinkKey);
        public delegate void OnGraphLinkByExchangeHandler(GraphKey graphLinkKey);
        public delegate void OnSubScriptionHandler(Pelralix.TradeTiger.Global.Subcription.SubscriptionPopUp subscription);
        public delegate void OnOICurrentTickHandler(object sender, EventArgs e);
        public delegate void OnCompareChartClosedHandler(object compareParameter);
        public delegate void OnOISRAddedToChartHandler(object sender, EventArgs e);
        public delegate void OnOISRMultiFeedToChartHandler(GraphContainer container, List<string> scrips);
    }
}
