using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Timers;
using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        GeneralVM objGeneralVM;
        OrderInfo objMWtoNetPos;
        bool isEditable;
        public Action<IOrder, OrderInvoke> OnPopUpOrder;
        public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessAllOrder;
        public Action<string, List<MarketWatchItem>> OnAddInMarketWatch;
        public event Action<ReportOptions, string> OnLoadReportWindow;
        public Action<Constants.TradeRequestTranCode, string> OnOrderReportRequest;
        public Action<IOrder, OrderInvoke> OnModifyCancelOrder;
        public Action OnSaveReport;
        public Action<string, Constants.BrowserOption, string> OnOpenLink;
        public Action<ReportsName, DataRow> OnDetailsReport;
        public event Action<string> OnTransfer;
        public event OnFundTrasferHandler OnFundTrasfer;
        public event Action<string> OnSendMsg;
        public event Action<Constants.NewsNeventsModuleType, MarketWatchItem> OnOpenNewsWindow;
        public Action<ReportsName, string> OnLimitMouseUp;
        public Action<List<MarketWatchItem>> OnLoadHeatMap;
        public Action<string, string, List<MarketWatchItem>> OnLoadChartbook;
        public Action OnUpdateDetailsReport;
        public Action<string> OnNFOrderReportRequest;
        public Action<MarketWatchItem> OnPriceAlert, OnMarketDepth;
        public Action<ReportsName, AdminUserInfo> OnChangeReportHeader;
        public Action<ReportsName> OnInsideRptCustChanged, OnResizeRptWnd;
        public Action<string> OnCashMarginRequest;
        public Action<string> OnShowKYCMsg;
        string toolKey;
        public string ToolKey
        {
            private get { return toolKey; }
            set { toolKey = value; }
        }
        ReportsName ReportName;

        /// <summary>
        /// Nullable bool with a default of true, so a three-state column chooser starts as all
        /// columns checked.
        /// </summary>
        public static readonly DependencyProperty IsColumnCheckedProperty = DependencyProperty.Register("IsColumnChecked", typeof(bool?), typeof(CashReportWindow), new PropertyMetadata(true));

        public OrderInfo ObjMWtoNetPos
        {
            get { return objMWtoNetPos; }
            set { objMWtoNetPos = value; }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                if (isEditable != value)
                {
                    isEditable = value;
                }
            }
        }

        public bool? IsColumnChecked
        {
            get { return (bool?)GetValue(IsColumnCheckedProperty); }
            set { SetValue(IsColumnCheckedProperty, value); }
        }
    }
}
