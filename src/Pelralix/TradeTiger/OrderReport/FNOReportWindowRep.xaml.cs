/*
 * A WPF user control that sets up the filter combo boxes of an order report, swaps its theme
 * resources and logs unhandled dispatcher exceptions. The constructor records the instance as
 * objRequestMatserHolder, sets two GeneralEvents flags, hooks the dispatcher exception handler,
 * fills the combos through loadOrder (which calls loadTradeStatus), subscribes to column changes
 * on the shared order report table, and binds to ClientsPortfolio.Instance. LoadUserList fills the
 * client combo from any thread by marshalling onto that combo's dispatcher. Which combo entries
 * appear depends on the Segregation and Constants flags at the moment the combos are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using System.Threading;
using System.Linq.Expressions;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using System.Collections;
using Pelralix.TradeTiger.TS.Commodity;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Transactions;
using Pelralix.TradeTiger.StrategyRepository;
using System.ComponentModel.Design;
using System.Windows.Controls.Primitives;
using System.Data.SqlClient;
using Pelralix.TradeTiger.TS.Equity;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        /// <summary>
        /// Backs cmbClientList once loadOrder binds it; because it is a BindingList, items added
        /// later show up in the combo without rebinding.
        /// </summary>
        BindingList<string> clientList = new BindingList<string>();
        private List<Pelralix.TradeTiger.Global.MarketWatchItem> mw = new List<Pelralix.TradeTiger.Global.MarketWatchItem>();
        public string customerId;
        public Dictionary<string, List<Pelralix.TradeTiger.Global.BulkorderItemComm>> pushedOrders = new Dictionary<string, List<Pelralix.TradeTiger.Global.BulkorderItemComm>>();
        BindingList<PosAnalysisReport> posAnalysisReport = new BindingList<PosAnalysisReport>();
        public string selectedTurnOverScrip;
        BindingList<ExerciseReport> exerciseReport = new BindingList<ExerciseReport>();
        string selectedCategiry;
        string selectedSegment;
        /// <summary>
        /// Static, so these tables are shared by every instance of this control rather than held
        /// per window.
        /// </summary>
        public static DataTable dtNFOrderReportChild;
        public static DataTable dtNFOrderReportChild_Single;
        bool busyFlag;
        public bool sRequestForCommLmt;
        bool updateFlag;
        ArrayList orderList;
        DataTable dtReport;
        AllocateFundTransfer allocateFundTransfer;
        bool loadFlag;
        #region ApplyTheme
        /// <summary>
        /// Clearing first means only the latest theme is merged, so keys from an earlier theme
        /// cannot survive a switch; resources declared directly in this.Resources are not touched.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }
        #endregion
        #region Custom Events

        public event OnPopUpOrderHandler OnPopUpOrder;
         
        public event OnPopUpOrdHandler OnPopUpOrd;
     
        public event OnAddInPortfoliogreeksWatchHanlde OnAddInPortFolioGreeksWatch;

        public event OnBuySellHandler OnBuySell;
        
        public event OnShtRepReqHandler OnShtRepReq;
        public event OnAddInMarketWatchHanlde OnAddInMarketWatch;
        public event OnModifyOrderHandler OnModifyOrder;

        public event OnCancelAllOrderHandler OnCancelAllOrder;
        /// <summary>
        /// Uses the same delegate type as OnCancelAllOrder, so both events take handlers with one
        /// signature.
        /// </summary>
        public event OnCancelAllOrderHandler OnSquareOffAllOrder;
        public event OnReportCaptionHandler OnReportCaption;
        public event OnInvokeGraphHandler OnInvokeGraph;
        public event OnProcessAllOrderHandler OnProcessAllOrder;

        public event OnUnlockProcessHandler OnUnlockProcess;
        #endregion


        public FNOReportWindowRep()
        {
            InitializeComponent();
            // Set before the exception handler is attached, so the handler's identity check
            // already treats this instance as the current one.
            objRequestMatserHolder = this;
            Pelralix.TradeTiger.Global.GeneralEvents.FOReportWin = true;
            Pelralix.TradeTiger.Global.GeneralEvents.FnoPrintFlag = true;
            this.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);

            loadOrder();
            // Subscribes to a table owned by RequestUtilityNew rather than this control, so that
            // table keeps a reference to this control while the subscription lasts.
            RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.ColumnChanged += dtOrderReport_ColumnChanged;
            this.DataContext = ClientsPortfolio.Instance;
            // In the XTS build both order posting buttons are collapsed, so they take no layout
            // space.
            if (Constants.AppID == Constants.AppIDs.XTS)
            {
                this.btnPostOrders.Visibility = System.Windows.Visibility.Collapsed;
                this.btnBulkPost.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // A window that a newer one has replaced unhooks itself here, so each exception is
            // logged once, by the latest window.
            if (objRequestMatserHolder != this)
            {
                this.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
                return;
            }
            // The "FNOReportWindowRep : " prefix marks where in the log the entry came from.
            Pelralix.TradeTiger.Global.GeneralEvents.Reference.WriteLog(this, "FNOReportWindowRep : " + e.Exception);
            // Marking the exception handled keeps WPF from treating it as fatal, so the
            // application keeps running after it has been logged.
            e.Handled = true;
        }

        /// <summary>
        /// Can be called from a background thread: Dispatcher.Invoke runs the same binding steps on
        /// the combo's UI thread and blocks the caller until they finish. Each item is shown by its
        /// Name property and yields its Value property as the selected value, and the first client
        /// is selected.
        /// </summary>
        public void LoadUserList(List<AdminUserInfo> clietList)
        {
            try
            {
                if (xcomBoxclient.Dispatcher.Thread != Thread.CurrentThread)
                {
                    this.xcomBoxclient.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new ThreadStart(() =>
                        {
                            this.xcomBoxclient.ItemsSource = clietList;
                            this.xcomBoxclient.DisplayMemberPath = "Name";
                            this.xcomBoxclient.SelectedValuePath = "Value";
                            this.xcomBoxclient.SelectedIndex = 0;
                        }));
                }
                else
                {
                    this.xcomBoxclient.ItemsSource = clietList;
                    this.xcomBoxclient.DisplayMemberPath = "Name";
                    this.xcomBoxclient.SelectedValuePath = "Value";
                    this.xcomBoxclient.SelectedIndex = 0;
                }
            }
            catch (Exception Ex)
            {
                // Failures are logged with the stack trace and not rethrown, so the caller cannot
                // tell that binding failed.
                GeneralEvents.Reference.LogError("LoadUserList : " + Ex.Message + Ex.StackTrace);
            }
        }
        /// <summary>
        /// Fills the segment, trade status, request type and order status combos plus the client
        /// list, in that order. Any exception stops the remaining steps and is only logged, so
        /// controls after the failing step keep whatever items they had.
        /// </summary>
        private void loadOrder()
        {
            try
            {
                this.cmbOrderType.Items.Clear();
                // These five segment entries are always present; the two single-segment entries
                // below are appended only when segregation allows them. cmbOrderType gets no
                // selected index here, unlike the request and status combos.
                int allEquitySeg = this.cmbOrderType.Items.Add(Constants.REP_ALL_EQ_CTRL);
                int allEquityFutureSeg = this.cmbOrderType.Items.Add(Constants.REP_ALL_EQ_FUTURE);
                int allFutureOptionSeg = this.cmbOrderType.Items.Add(Constants.REP_ALL_DERI_Ctrl);
                int allCommoditySeg = this.cmbOrderType.Items.Add(Constants.REP_ALL_COMMODITY);
                int allCurrencySeg = this.cmbOrderType.Items.Add(Constants.REP_ALL_CURR_Ctrl);
                // IsAllReportsEnabled switches on both single-segment entries; otherwise each
                // depends on its own flag.
                if (Segregation.IsAllReportsEnabled || Segregation.IsCommodityReportEnabled)
                {
                    int commodityOnly = this.cmbOrderType.Items.Add(Constants.REP_COMMODITY_CTRL);
                }
                if (Segregation.IsAllReportsEnabled || Segregation.IsEquityReportEnabled)
                {
                    int equityOnly = this.cmbOrderType.Items.Add(Constants.REP_EQ_CTRL_Ctrl);
                }
                // Called here so the trade status combo is filled with the other filters and
                // inherits the same error handling.
                loadTradeStatus();
                this.cmbReqType.Items.Clear();
                int allRequestValue = this.cmbReqType.Items.Add(Constants.REQ_ALL_Ctrl);
                int newOrderValue = this.cmbReqType.Items.Add(Constants.REQ_NEW_CTRL);
                int amendOrderValue = this.cmbReqType.Items.Add(Constants.REQ_AMEND_CTRL);
                int cancelOrderValue = this.cmbReqType.Items.Add(Constants.REQ_CANCEL_CTRL);
                int postedOrderValue = this.cmbReqType.Items.Add(Constants.REQ_POSTED_CTRL);
                // Index 0 is the REQ_ALL_Ctrl entry, so the report starts unfiltered by request
                // type.
                this.cmbReqType.SelectedIndex = 0;
                this.cmbOrderStatus.Items.Clear();
                int allStatusValue = this.cmbOrderStatus.Items.Add(Constants.REQ_ALL_Ctrl);
                int errorInputValue = this.cmbOrderStatus.Items.Add(Constants.REQ_ERROR_IN_CTRL);
                int requestInTimeOutValue = this.cmbOrderStatus.Items.Add(Constants.REQ_TIMEOUT_Ctrl);
                int executedOrderValue = this.cmbOrderStatus.Items.Add(Constants.REQ_EXECUTED_CTRL);
                int errorHouseValue = this.cmbOrderStatus.Items.Add(Constants.REQ_ERROR_OUT_CTRL);
                int cancelConfirmed = this.cmbOrderStatus.Items.Add(Constants.REQ_CANCELCONFIRMED_CTRL);
                int postedConfirmed = this.cmbOrderStatus.Items.Add(Constants.REQ_POSTEDCONFIRMED_CTRL);
                int amendConfirmed = this.cmbOrderStatus.Items.Add(Constants.REQ_AMENDCONFIRMED_CTRL);
                int validByDayValue = this.cmbOrderStatus.Items.Add(Constants.REQ_VALIDDAY_CTRL);
                // Likewise selects the REQ_ALL_Ctrl entry for order status.
                this.cmbOrderStatus.SelectedIndex = 0;
                // Seeds the client filter with the same "all" entry used by the other combos
                // before it is bound.
                clientList.Add(Constants.REQ_ALL_Ctrl);
                this.cmbClientList.ItemsSource = clientList;
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError("loadOrder : " + Ex.Message + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Each of the nine cases picks a flag and a caption, and the caption is added only when
        /// that flag equals TradeStatus.Checked. For example, with only IsAdmin checked the loop
        /// adds "Admin"; a non-XTS build then inserts "Trading" in front, giving "Trading", "Admin"
        /// with "Trading" selected, while an XTS build shows just "Admin".
        /// </summary>
        private void loadTradeStatus()
        {
            try
            {
                Constants.TradeStatus traStatus = Constants.TradeStatus.Unknown;
                string traCaption = string.Empty;
                this.cmbTradeStatus.Items.Clear();
                // traStatus and traCaption carry over between passes, so any case that might add
                // nothing must set traStatus back to Unknown or the previous caption would be
                // added again.
                for (int i = 0; i < 9; i++)
                {
                    switch (i)
                    {
                        // "Trading" is listed only when both IsAdmin and IsDealer are checked. The
                        // break inside the inner if leaves the switch before the reset to Unknown
                        // below it.
                        case 0:
                            if (Constants.IsAdmin == Constants.TradeStatus.Checked)
                            {
                                if (Constants.IsDealer == Constants.TradeStatus.Checked)
                                {
                                    traStatus = Constants.IsDealer;
                                    traCaption = "Trading";
                                    break;
                                }
                            }
                            traStatus = Constants.TradeStatus.Unknown;
                            break;
                        case 1:
                            traStatus = Constants.IsAdmin;
                            traCaption = "Admin";
                            break;
                        case 2:
                            traStatus = Constants.IsDealer;
                            traCaption = "Dealer";
                            break;
                        // "Commodity" is added here only when checker status and commodity trading
                        // are both checked.
                        case 3:
                            if (Constants.IsChcekerStatusEnable == Constants.TradeStatus.Checked)
                            {
                                if (Constants.IsCommodityTrade == Constants.TradeStatus.Checked)
                                {
                                    traStatus = Constants.IsCommodityTrade;
                                    traCaption = "Commodity";
                                    break;
                                }
                            }
                            traStatus = Constants.TradeStatus.Unknown;
                            break;
                        case 4:
                            traStatus = Constants.IsChcekerStatusEnable;
                            traCaption = "Checker";
                            break;
                        case 5:
                            traStatus = Constants.IsCommodityTrade;
                            traCaption = "Commodity";
                            break;
                        // "Currency" needs both currency flags; cases 7 and 8 then list each
                        // currency flag separately.
                        case 6:
                            if (Constants.IsCurrencyTrade == Constants.TradeStatus.Checked)
                            {
                                if (Constants.IsCurrencyDerivaTrade == Constants.TradeStatus.Checked)
                                {
                                    traStatus = Constants.IsCurrencyDerivaTrade;
                                    traCaption = "Currency";
                                    break;
                                }
                            }
                            traStatus = Constants.TradeStatus.Unknown;
                            break;
                        case 7:
                            traStatus = Constants.IsCurrencyTrade;
                            traCaption = "Currency Normal";
                            break;
                        case 8:
                            traStatus = Constants.IsCurrencyDerivaTrade;
                            traCaption = "Currency Options";
                            break;
                    }
                    if (traStatus == Constants.TradeStatus.Checked)
                    {
                        int commodityOnly = this.cmbTradeStatus.Items.Add(traCaption);
                    }
                }
                // Outside XTS, "Trading" is always put first, whatever the loop added, so index 0
                // is never empty there.
                if (Constants.AppID != Constants.AppIDs.XTS)
                {
                    this.cmbTradeStatus.Items.Insert(0, "Trading");
                }
                this.cmbTradeStatus.SelectedIndex = 0;
            }
            catch (Exception Ex)
            {
                // Unlike the other handlers, only the message is logged here, without the stack
                // trace.
                GeneralEvents.Reference.LogError("loadTradeStatus : " + Ex.Message);
            }
        }
    }
}
