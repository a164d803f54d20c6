#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport {
    public partial class CashReportWindowRep
    {
        #region Delegates

        /// <summary>
        /// Callback signatures the panel uses to hand order, chart, link and report actions to its
        /// host.
        /// </summary>
        public delegate void OnBuySellHandler(object sender, OrderInfo e);
        public delegate void OnProcessAllOrderHandler(List<IOrder> lstOrder, OrderType orderType, OrderInvoke orderInvoke);
        public delegate void OnCancelAllOrderHandler(List<OrderInfo> e, Constants.OrderType orderType);
        public delegate void OnInvokeGraphHandler(object sender, string exchangeName, string scripCode);
        public delegate void OnTickReqForOrderHandler(object sender, string exchange, string scripCode);
        public delegate void OnShtRepReqHandler(object sender, string rep, string exch);
        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.None);
        public delegate void OnTransferHandler(string e);
        public delegate void OnOrderReportRequestHandler(Constants.TradeRequestTranCode sender, string e);
        public delegate void OnModifyOrderHandler(OrderInfo e, bool fWindow);
        public delegate void OnSendMsgHandler(string e);
        public delegate void OnLoggerHandler(object sender, string s);
        public delegate void OnOpenAddScripHandler();
        public delegate void OnOpenEODHander(string url, Constants.BrowserOption e, string customerId);
        public delegate void OnOpenLinkHander(string url, Constants.BrowserOption e, string customerId);
        public delegate void OnFundTrasferHandler();
        public delegate void OnReportCaptionHandler(object sender, string reportName);
        public delegate void OnInvokeFromViewInCBGraphHandler(object sender, string exchangeName, string scripCode, List<MarketWatchItem> lst);
        public delegate void OnAddInMarketWatchHanlde(string sender, List<MarketWatchItem> e);

        public delegate bool OnUnlockProcessHandler(string msg);
        public delegate void OnHeatMapClickHandler(List<MarketWatchItem> lstDPSR);

        #endregion

        /// <summary>
        /// Holds the output details.
        /// </summary>
        public static DataTable dtReportDetails = Utility.CreateDataTable("dtdetails");

        /// <summary>
        /// Holds the output trade dataset.
        /// </summary>
        public static DataTable dtReportTrade = Utility.CreateDataTable("dtTrade");

        /// <summary>
        /// Holds the output trail dataset.
        /// </summary>
        public static DataTable dtReportTrail = Utility.CreateDataTable("dtTrail");

        /// <summary>
        /// Holds the selected turnover scrip.
        /// </summary>
        public string selectedTurnOverScrip;

        /// <summary>
        /// OnOrderReportRequest event handle.
        /// </summary>
        public event OnOrderReportRequestHandler OnOrderReportRequest;

        /// <summary>
        /// OnCancelAllOrder event handle.
        /// </summary>
        public event OnCancelAllOrderHandler OnCancelAllOrder;
    }
}
