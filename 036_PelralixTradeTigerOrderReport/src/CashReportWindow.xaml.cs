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
    public partial class CashReportWindow : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {

        GeneralVM objGeneralVM;
        ReportsName objReportType;
        BarButtonItem mtmMenuLinkButton;
        System.Timers.Timer tmrRequestTimer;
        string currentCustomerId = string.Empty;
        string currentSegment;
        bool isFirstLoad;
        TableView currentTableView;
        TableView detailTableView;
        double gridHeight;
        OrderInfo objMWtoNetPos;
        bool isRequestPending;
        bool isDataLoaded;
        bool isRefreshRequired;
        bool isEditable;
        string filterText = string.Empty;
        bool isReportLoaded;
        bool isColumnChooserLoaded;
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
        public event Action<string, Constants.BrowserOption, string, string> OnOpenEODReportNew;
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
        bool IsErrorMessageShown, IsErrorMessageShown1;
        int ProceedButtonCounter = 0;

        public CashReportWindow()
        {
            InitializeComponent();
            // Fires every 1000 ms once started. AutoReset is left at its default, so ticks keep
            // coming until the timer is stopped, even while an earlier tick is still queued on the
            // dispatcher.
            tmrRequestTimer = new System.Timers.Timer(1000d);
            // The handler must be attached before the timer is started anywhere; a tick with no
            // handler does nothing.
            tmrRequestTimer.Elapsed += new ElapsedEventHandler(RequestTimer_Tick);
            // The column chooser binds to this control, so IsColumnChecked and the other members
            // are resolved against this instance rather than an inherited DataContext.
            grdColumnChooser.DataContext = this;
            // Runs after InitializeComponent because the report setup depends on the named XAML
            // elements already existing.
            InitializeReport();
        }

        /// <summary>
        /// Nullable bool with a default of true, so a three-state column chooser starts as all
        /// columns checked.
        /// </summary>
        public static readonly DependencyProperty IsColumnCheckedProperty = DependencyProperty.Register("IsColumnChecked", typeof(bool?), typeof(CashReportWindow), new PropertyMetadata(true));

        public ReportsName ReportType
        {
            get { return objReportType; }
            private set { objReportType = value; }
        }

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


        #region Set ToolTip and Flow Direction

        private void InitToolTip()
        {
            try
            {
                //-------------Other Report ToolBar-------------------
                cmbTradeBook.Items.Clear();
                // Entries are added in display order, and the returned indexes follow that order.
                // Any code that selects by position depends on this exact sequence, including the
                // conditional pledge entries below.
                int tbSharewise = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookSharewise));
                int tbNet = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookNet));
                int tradeBook = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBook));
                int tbDetailed = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.TradeBookDetailed));
                //----------------------------Other Report ToolBar----------------------
                if (Pelralix.TradeTiger.Global.Constants.IsNewDpToPledge)
                {
                    // The RMS host never gets the pledge summary or DP summary entries when the
                    // new DP-to-pledge flow is on. Outside RMS, DP summary also requires Fysad
                    // mode.
                    if (UserInfo.UserId != Constants.User.RMS)
                    {
                        int pledgeSummaryNew = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeSummaryNew));
                        if (Helpers.IsFysadmode())
                        {
                            int dpSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.DpSummary));
                        }
                    }
                }
                else if (Helpers.IsFysadmode())
                {
                    int pledgeSummaryNew = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeSummaryNew));
                    int dpSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.DpSummary));
                }
                //-------------Other Report ToolBar-------------------
                int holding = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Holding));
                int marginSold = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.MarginSold));
                int pledgeDepositHistory = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.PledgeDepositHistory));
                int marginSummary = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.MarginSummary));
                int ledger = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Ledger));
                int collateral = cmbTradeBook.Items.Add(Global.Utility.GetDescription(ReportsName.Collateral));
            }
            catch (Exception ex)
            {
                // A failure leaves the picker only partly filled, because Clear has already run
                // and items are added one by one. The failure is logged, not rethrown.
                GeneralEvents.Reference.Log("Initializing tool tip failed while configuration of Order Report.", ex.Message + " [Error: " + ex.StackTrace);
            }
        }

        #endregion

        #region RequestTimer_Tick

        void RequestTimer_Tick(object sender, ElapsedEventArgs e)
        {
            try
            {

                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the work is
                // marshalled to the UI dispatcher before it touches any control. BeginInvoke
                // queues it without blocking the timer thread.
                this.Dispatcher.BeginInvoke(new Action(ProcessRequestTimer), new object[0]);

            }
            catch (Exception ex)
            {
                // Only a failure to queue the call is caught here. An exception inside
                // ProcessRequestTimer surfaces on the dispatcher, not in this handler.
                GeneralEvents.Reference.Log("Failed to pop up portfolio window.", ex.Message + " [Error: " + ex.StackTrace);
            }
        }

        #endregion
    }
}
