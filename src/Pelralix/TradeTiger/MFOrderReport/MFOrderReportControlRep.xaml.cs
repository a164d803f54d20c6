/*
 * Shows the mutual-fund reports in one grid, one report at a time, and turns the focused row into
 * order actions. Choosing a report in the combo rebuilds the filter combos, buttons and tooltips,
 * binds the grid to that report's list, and reapplies the saved layout, totals and pinned columns.
 * Get Latest then clears that list, builds a request and raises OnOrderReportRequest with the
 * serialized payload. Replies come back through the public Parse methods, which append rows on the
 * UI thread while holding a lock on the grid, then rebind and reapply filters. Buttons,
 * context-menu items and shortcuts read the focused row into an MFOrderInfo, raise a tick request
 * and OnModifyOrder, and open order entry, with the order type chosen from the report and the
 * button's current tooltip. Position replies also register every scheme with a market watch, so
 * later ticks revalue those rows in UpdatePrice.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;

namespace Pelralix.TradeTiger.MFOrderReport
{
    /// <summary>
    /// Interaction logic for MFOrderReportControlRep.xaml
    /// </summary>
    public partial class MFOrderReportControlRep : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Each report keeps its own BindingList, and the grid's ItemsSource is switched between
        /// them on every report change. Switching does not empty the lists, so a report shows the
        /// rows of its last reply until Get Latest clears it before a new request or
        /// MFReports_ResetFunds clears everything. As BindingLists, their adds and clears raise
        /// ListChanged, which a bound grid follows.
        /// </summary>
        private BindingList<OrderReportResponce> lstOrderReport = new BindingList<OrderReportResponce>();
        private BindingList<PortfolioResponce> lstPortfolio = new BindingList<PortfolioResponce>();
        private BindingList<SIPOrderReportResponce> lstSipOrder = new BindingList<SIPOrderReportResponce>();
        /// <summary>
        /// SIP history and nominee rows never appear in the main grid. They feed the lower detail
        /// grid, gridLastMFReport, which is rebound to whichever of these two lists answered last.
        /// </summary>
        private BindingList<SIPOrderHistoryResponce> lstSipOrderHistory = new BindingList<SIPOrderHistoryResponce>();
        private BindingList<PositionReportResponse> lstPosition = new BindingList<PositionReportResponse>();
        private BindingList<CashStatementResponce> lstCashStatement = new BindingList<CashStatementResponce>();
        private BindingList<CustomerProfileResponce> lstCustomerProfile = new BindingList<CustomerProfileResponce>();
        private BindingList<NamineeDetailsResponce> lstNamineeDetails = new BindingList<NamineeDetailsResponce>();
        /// <summary>
        /// Holds the six report names in display order. SelectedIndex switches elsewhere depend on
        /// that order, and the string switches compare against these exact names.
        /// </summary>
        private List<string> CmbSelection = new List<string>();
        /// <summary>
        /// Shared list for market-watch registration. AddSchemesInWatchWindow and the Position
        /// reply both clear and refill this same instance before passing it to
        /// OnMultipleScripAdded, so a subscriber that keeps the reference sees its contents
        /// replaced on the next call.
        /// </summary>
        private List<MarketWatchItem> lstMFMarketWatch = new List<MarketWatchItem>();
        /// <summary>
        /// Field reused while building market-watch items. btnMkt_Click declares a local with the
        /// same name, so that handler leaves this field untouched.
        /// </summary>
        private MarketWatchItem cusItem;
        /// <summary>
        /// Items source of cmbFilter. CONST_FILTER is kept as its first entry and means no scheme
        /// filter. SetMarketWatch rebuilds the rest from the scheme codes of the selected report's
        /// list.
        /// </summary>
        private BindingList<string> lstSipOrderFilter = new BindingList<string>();
        /// <summary>
        /// Collects one market-watch item per visible grid row in btnMkt_Click. It is cleared at
        /// the start of each click before it is handed to OnAddInMarketWatch.
        /// </summary>
        private List<MarketWatchItem> lstCusItem = new List<MarketWatchItem>();

        #endregion

        #region Events   
        /// <summary>
        /// Raised for every outbound request: report refreshes, SIP history, nominee details and
        /// fund transfers. The second argument is the request object's ToString output, and the
        /// third is a short request name. With no subscriber nothing is sent, but local side
        /// effects such as cleared lists and the recorded request ID still happen.
        /// </summary>
        public event OnOrderReportRequestHandler OnOrderReportRequest;
        /// <summary>
        /// Raised by FormMFOrderInfoBuyOrSell with the filled order details, after the tick request
        /// and before order entry opens.
        /// </summary>
        public event OnModifyOrderHandler OnModifyOrder;
        /// <summary>
        /// Raised only from the cross-thread path of ParseMFSIPOrderReport, to report that a SIP
        /// refresh left no visible rows.
        /// </summary>
        public event OnOrderTradeConfirmationHandler OnOrderTradeConfirmation;
        /// <summary>
        /// Raised through RaiseTickRequest once for each order built from a row. It carries the MF
        /// exchange constant and the row's scheme code.
        /// </summary>
        public event OnTickReqForOrderHandler OnTickReqForOrder;
        /// <summary>
        /// AddSchemesInWatchWindow raises this with a named watch. The Position reply raises it
        /// with the MF exchange constant as the watch name.
        /// </summary>
        public event OnMultipleScripAddedHanlder OnMultipleScripAdded;
        /// <summary>
        /// Raised by btnMkt_Click, and by the matching menu item, with a watch name made from a
        /// fixed prefix and the report name.
        /// </summary>
        public event OnAddInMarketWatchHanlde OnAddInMarketWatch;
        #endregion

        #region Delegates
        /// <summary>
        /// The handler types are nested in this control, so subscribers refer to them through the
        /// class name. OnOrderReportRequestHandler receives a transaction code, the serialized
        /// request and a request name, in that order.
        /// </summary>
        public delegate void OnOrderReportRequestHandler(Constants.TradeRequestTranCode sender, string e, string reportName);
        public delegate void OnModifyOrderHandler(MFOrderInfo e);
        public delegate void OnOrderTradeConfirmationHandler(object sender, string s);
        public delegate void OnTickReqForOrderHandler(object sender, string exchange, string scripCode);
        public delegate void OnMultipleScripAddedHanlder(object sender, string mktName, List<MarketWatchItem> MFMarketWatchItems);
        public delegate void OnAddInMarketWatchHanlde(string sender, List<MarketWatchItem> e);
        #endregion

        #region Public Methods
        /// <summary>
        /// InitializeComponent has to run first, because LoadValues sets items sources and
        /// selections on combos declared in the XAML.
        /// </summary>
        public MFOrderReportControlRep()
        {
            InitializeComponent();
            // LoadValues ends by selecting the first report, so any selection handler attached in
            // the XAML runs during construction, before the theme is applied.
            LoadValues();
            ApplyTheme(Constants.SetTheme);           
        }

        /// <summary>
        /// Because the list is cleared before the add, the control holds exactly one merged
        /// dictionary, the latest theme. Calling this again switches themes without stacking old
        /// resources. Any dictionary that other code merged into this control is removed as well.
        /// </summary>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);

        }
        private void LoadValues()
        {
            // These names are both the combo entries and the case labels of every string switch on
            // the report name. Renaming one here means renaming it in each of those switches; a
            // name with no matching case is bound and configured by no branch.
            string[] arrReports = { "Order Report", "Portfolio Report", "SIP Order Report", "Position Report", "Cash Statement Report", "Customer Profile Report" };
            CmbSelection.AddRange(arrReports);
            cmbMFReports.ItemsSource = CmbSelection;
            // The filter combo starts with only the no-filter entry. Scheme codes are added once
            // report rows exist.
            lstSipOrderFilter.Add(Constants.CONST_FILTER);
            cmbFilter.ItemsSource = lstSipOrderFilter;
            cmbFilter.SelectedIndex = 0;
            // The report is selected after cmbFilter has its items and first entry selected, so
            // code that reacts to the report change finds the filter combo ready.
            cmbMFReports.SelectedIndex = 0;
        }
        private void RaiseTickRequest(string exchange, string scripCode)
        {
            // The null check skips the call when no handler is attached. The event is raised on
            // the calling thread.
            if (OnTickReqForOrder != null)
            {
                OnTickReqForOrder(this, exchange, scripCode);
            }
        }
        /// <summary>
        /// Used only for the SIP no-records message from ParseMFSIPOrderReport.
        /// </summary>
        private void RaiseOrderTradeConfirmation(string message)
        {
            if (OnOrderTradeConfirmation != null)
            {
                OnOrderTradeConfirmation(this, message);
            }
        }
        #endregion  

        #region Private Methods

        /// <summary>
        /// Runs on every change of the report combo, including changes made in code by
        /// CreateOrderReportDataGrid. It reconfigures the controls and rebinds the grid but sends
        /// no request, so the grid shows whatever rows that report's list still holds from its last
        /// reply, or nothing.
        /// </summary>
        private void cmbMFReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // While the terminal is locked, the message box is shown and the method returns
                // early. The grid then keeps its previous source and layout even though the combo
                // already shows the new report.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.Show
                    (
                        Constants.CONST_RESTRICTED_MODE_MESSAGE,
                        Constants.CONST_AMENDMENT_MF,
                        MessageBoxButton.OK,
                        MessageBoxIcon.Information
                    );
                    return;
                }
                // The order matters. Controls and filters are set for the report first. The grid
                // is then rebound, the scheme filter list is rebuilt, the saved layout is
                // restored, and only then are the footer totals and pinned columns applied.
                // Pinning last stops a restored layout from undoing the fixed columns.
                DisplayCmbAndBtns();
                // Clearing FilterCriteria drops the previous report's filter, which can refer to
                // columns the next data source lacks. No filter is reapplied here; the next reply
                // or a click on the filter button does that.
                gridControl.FilterCriteria = null;
                // SelectedItem is assumed to be non-null here. A null value throws inside
                // ToString, and the catch only logs it.
                string reportName = cmbMFReports.SelectedItem.ToString();

                #region Tab selection
                // A report name that matches no case leaves the grid bound to its previous source,
                // while the steps after the switch still run against the new selection.
                if (reportName != null)
                {
                    switch (reportName)
                    {
                        case "Order Report":
                            // The lock is taken on the grid object itself. The response handlers
                            // lock the same object while they append rows, so rebinding here does
                            // not overlap with them.
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstOrderReport;
                                gridControl.RefreshData();
                            }
                            break;
                        case "Portfolio Report":
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstPortfolio;
                                gridControl.RefreshData();
                            }
                            break;
                        case "SIP Order Report":
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstSipOrder;
                                gridControl.RefreshData();
                            }
                            break;
                        case "Position Report":
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstPosition;
                                gridControl.RefreshData();
                            }
                            break;
                        case "Cash Statement Report":
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstCashStatement;
                                gridControl.RefreshData();
                            }
                            break;
                        case "Customer Profile Report":
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = lstCustomerProfile;
                                gridControl.RefreshData();
                            }
                            break;
                    }
                }
                #endregion

                // Rebuilds the scheme-code filter list from the list just bound and resets
                // cmbFilter to the no-filter entry.
                SetMarketWatch();
                // The saved layout is restored after rebinding, so it is applied to the columns of
                // the new source.
                RestoreLayout();
                UpdateFooterValue();
                // Reads the selection again instead of reusing reportName; both hold the same text
                // at this point.
                ColuumnsDocking(cmbMFReports.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                // Failures are only logged, with the context constant, message and stack trace.
                // The user sees no message, and every step after the failing one is skipped.
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SELECTION_CHANGE + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Public entry point that opens a report and fetches it in one call. The combo assignment
        /// triggers the report-switch logic, and then Get Latest runs its own checks. A locked
        /// terminal, a short customer code or a cancelled confirmation each stop the request
        /// without telling the caller. Get Latest sends whichever report is selected once the
        /// assignment has been made.
        /// </summary>
        public void CreateOrderReportDataGrid(string reportName)
        {
            #region Displaying Reports
            try
            {
                // The caller can be on any thread. Combo changes and the Get Latest call are
                // marshalled to the UI thread because they touch WPF controls. All filter combos
                // are reset before the report is selected, so the new request is not sent with
                // filters left over from the previous report.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Dispatcher.Invoke is synchronous, so the calling thread waits until the UI
                    // work has finished, including any confirmation box that Get Latest shows.
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // Index 0 of cmbFilter, cmbMFSchemes and cmbMFsClass is CONST_FILTER
                        // wherever a report fills them, so these resets clear the scheme, class
                        // and status filters.
                        cmbFilter.SelectedIndex = 0;
                        cmbMFSchemes.SelectedIndex = 0;
                        cmbMFsClass.SelectedIndex = 0;
                        // If this changes the SIP type selection, cmbSipType_SelectionChanged runs
                        // and empties the SIP order and SIP history lists.
                        cmbSipType.SelectedIndex = 0;
                        // Setting SelectedItem raises cmbMFReports_SelectionChanged, which rebinds
                        // the grid before btnGetLatest_Click sends the request.
                        cmbMFReports.SelectedItem = reportName;
                        // btnGetLatest_Click ignores its sender and event arguments, so passing
                        // null is enough.
                        btnGetLatest_Click(null, null);
                    }));
                }
                else
                {
                    // These are the same steps for a caller already on the UI thread. Both
                    // branches must be changed together.
                    cmbFilter.SelectedIndex = 0;
                    cmbMFSchemes.SelectedIndex = 0;
                    cmbMFsClass.SelectedIndex = 0;
                    cmbSipType.SelectedIndex = 0;
                    cmbMFReports.SelectedItem = reportName;
                    btnGetLatest_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ORDER_REPORT_DISPLAY + ex.Message + ex.StackTrace);
            }
            #endregion
        }
        /// <summary>
        /// Sets the visibility of the filter controls and action buttons, and their tooltips, for
        /// the selected report. The tooltips do more than label the buttons: btnModify_Click,
        /// btnOrderDet_Click, btnCancel_Click and btnCancelAll_Click switch on them to choose the
        /// order type. Changing a tooltip constant here therefore changes what the button does.
        /// </summary>
        private void DisplayCmbAndBtns()
        {
            try
            {
                // True is the default for reports that do not set it again. Portfolio, Position
                // and any unknown name keep fixed rows on top, while the other four cases set it
                // back to false.
                tableView.ShowFixedRowsOnTop = true;
                // The detail panel is collapsed on each switch, because the history or nominee
                // rows it may show belong to the previous report.
                bdrSchemeDetials.Visibility = Visibility.Collapsed;
                bdrNamineeDet.Visibility = Visibility.Collapsed;
                // A tiny star height combined with a zero-pixel details row lets the report row
                // take all of the space while the details panel is hidden. The same four-step hide
                // sequence is repeated in several handlers and must stay identical in each.
                rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
                // The fund-transfer toolbar is hidden here, and only the Cash Statement case shows
                // it again.
                grdTransferReport.Visibility = Visibility.Collapsed;

                // The SIP type and scheme combos are refilled on every report switch. Clearing
                // cmbSipType raises cmbSipType_SelectionChanged, which empties lstSipOrder and
                // lstSipOrderHistory as a side effect.
                string reportName = cmbMFReports.SelectedItem.ToString();
                if (reportName != null)
                {
                    switch (reportName)
                    {
                        case "Order Report":
                            {
                                lblFilter.Visibility = Visibility.Visible;
                                cmbFilter.Visibility = Visibility.Visible;
                                lblSipType.Visibility = Visibility.Collapsed;
                                cmbSipType.Visibility = Visibility.Collapsed;
                                lblMFsClass.Visibility = Visibility.Visible;
                                cmbMFsClass.Visibility = Visibility.Visible;
                                lblMFSchemes.Visibility = Visibility.Visible;
                                cmbMFSchemes.Visibility = Visibility.Visible;
                                pnlSipfilter.Visibility = Visibility.Visible;
                                btnFilter.Visibility = Visibility.Visible;

                                // The Order Report reuses the class combo for order types and the
                                // scheme combo for order statuses. In both, CONST_FILTER is the
                                // first entry and means that no filter applies.
                                cmbMFsClass.Items.Clear();
                                cmbMFsClass.Items.Add(Constants.CONST_FILTER);
                                cmbMFsClass.Items.Add(Constants.CONST_ORDER_TYPE_1);
                                cmbMFsClass.Items.Add(Constants.CONST_ORDER_TYPE_2);
                                cmbMFsClass.Items.Add(Constants.CONST_ORDER_TYPE_3);
                                cmbMFsClass.Items.Add(Constants.CONST_ORDER_TYPE_4);
                                // Clearing the combo drops its selection. Selecting CONST_FILTER
                                // again after the refill leaves the type filter off until the user
                                // picks a type.
                                cmbMFsClass.SelectedItem = Constants.CONST_FILTER;

                                cmbMFSchemes.Items.Clear();
                                cmbMFSchemes.Items.Add(Constants.CONST_FILTER);
                                cmbMFSchemes.Items.Add(Constants.CONST_ORDER_STATUS_1);
                                cmbMFSchemes.Items.Add(Constants.CONST_ORDER_STATUS_2);
                                cmbMFSchemes.Items.Add(Constants.CONST_ORDER_STATUS_3);
                                cmbMFSchemes.Items.Add(Constants.CONST_STATUS_PENDING);
                                cmbMFSchemes.Items.Add(Constants.CONST_ORDER_STATUS_5);
                                cmbMFSchemes.SelectedItem = Constants.CONST_FILTER;

                                // -- Buttons Visibility --
                                btnModify.Visibility = Visibility.Collapsed;
                                // For orders, Modify and Details are hidden, but their tooltips
                                // are still set. mnuModify_ItemClick and the Alt+N shortcut call
                                // the button handlers directly, and those handlers act on these
                                // tooltips.
                                btnModify.ToolTip = Constants.CONST_BTN_MODIFY_ORDER_SIP;
                                btnOrderDet.Visibility = Visibility.Collapsed;
                                btnOrderDet.ToolTip = Constants.NAV_DETAIL_INFO;
                                // With the stop-cancel tooltip, btnCancel_Click takes its cancel
                                // branch, which for this report cancels the focused order.
                                btnCancel.ToolTip = Constants.CONST_BTN_STP_CANCEL;
                                btnCancelAll.Visibility = Visibility.Collapsed;
                                btnCancelAll.ToolTip = Constants.CONST_BTN_CANCEL_ALL;
                                btnRedem.Visibility = Visibility.Collapsed;
                                btnCancel.Visibility = Visibility.Visible;
                                btnAddInMW.Visibility = Visibility.Visible;
                                tableView.ShowFixedRowsOnTop = false;
                                break;
                            }
                        case "Portfolio Report":
                            {
                                lblFilter.Visibility = Visibility.Visible;
                                cmbFilter.Visibility = Visibility.Visible;
                                lblSipType.Visibility = Visibility.Visible;
                                cmbSipType.Visibility = Visibility.Visible;
                                lblMFsClass.Visibility = Visibility.Collapsed;
                                cmbMFsClass.Visibility = Visibility.Collapsed;
                                lblMFSchemes.Visibility = Visibility.Collapsed;
                                cmbMFSchemes.Visibility = Visibility.Collapsed;
                                pnlSipfilter.Visibility = Visibility.Visible;
                                btnFilter.Visibility = Visibility.Visible;

                                // The cmbSipType combo serves as the portfolio type picker here.
                                // Get Latest reads its selected text to set the MFSP flag of the
                                // Portfolio request.
                                lblSipType.Text = Constants.CONST_LBL_PORTFOLIO_TYPE;
                                cmbSipType.Items.Clear();
                                cmbSipType.Items.Add(Constants.CONST_PORTFOLIO_TYPE_1);
                                cmbSipType.Items.Add(Constants.CONST_PORTFOLIO_TYPE_2);
                                // Selecting index 0 raises cmbSipType_SelectionChanged. That
                                // handler empties the SIP lists and enables or disables Modify,
                                // depending on whether the selected text equals the SIP constant.
                                cmbSipType.SelectedIndex = 0;

                                //-- Buttons Visibility --
                                btnModify.ToolTip = Constants.CONST_BTN_PURCHASE;
                                // This is set after the combo refill, so it overrides whatever
                                // cmbSipType_SelectionChanged chose for btnModify.
                                btnModify.IsEnabled = true;
                                // With these tooltips the buttons map to order types as follows:
                                // Modify gives a purchase, Details a SIP purchase, Cancel (through
                                // its fallback branch) an FSIP purchase, Cancel All a switch, and
                                // Redeem a redemption. Each acts on the focused holding.
                                btnOrderDet.ToolTip = Constants.CONSTANT_CMB_SIP;
                                btnCancel.ToolTip = Constants.CONSTANT_CMB_SWITCH;
                                btnCancelAll.ToolTip = Constants.CONST_BTN_CANCEL_SIP;
                                // This combo is hidden for Portfolio and still holds the previous
                                // report's entries. The Portfolio filter branch does not read it.
                                cmbMFSchemes.SelectedItem = Constants.CONST_FILTER;
                                btnModify.Visibility = Visibility.Visible;
                                btnOrderDet.Visibility = Visibility.Visible;
                                btnCancel.Visibility = Visibility.Visible;
                                btnCancelAll.Visibility = Visibility.Visible;
                                btnRedem.Visibility = Visibility.Visible;
                                btnAddInMW.Visibility = Visibility.Visible;
                                break;
                            }
                        case "SIP Order Report":
                            {
                                lblFilter.Visibility = Visibility.Visible;
                                cmbFilter.Visibility = Visibility.Visible;
                                lblSipType.Visibility = Visibility.Visible;
                                cmbSipType.Visibility = Visibility.Visible;
                                lblMFsClass.Visibility = Visibility.Collapsed;
                                cmbMFsClass.Visibility = Visibility.Collapsed;
                                lblMFSchemes.Visibility = Visibility.Visible;
                                cmbMFSchemes.Visibility = Visibility.Visible;
                                pnlSipfilter.Visibility = Visibility.Visible;
                                btnFilter.Visibility = Visibility.Visible;

                                // The SIP type combo now offers SIP and Switch. Selecting SIP at
                                // index 0 disables Modify through cmbSipType_SelectionChanged, and
                                // this case does not enable it again, so Modify works only after
                                // the user picks Switch.
                                lblSipType.Text = Constants.CONST_LBL_SIP_TYPE;
                                cmbSipType.Items.Clear();
                                cmbSipType.Items.Add(Constants.CONSTANT_CMB_SIP);
                                cmbSipType.Items.Add(Constants.CONSTANT_CMB_SWITCH);
                                cmbSipType.SelectedIndex = 0;

                                // The status list includes CONST_STATUS_PENDING because
                                // ParseMFSIPOrderReport rewrites "Not Triggered" and "In Process"
                                // to that constant, so the pending entry matches those rows.
                                cmbMFSchemes.Items.Clear();
                                cmbMFSchemes.Items.Add(Constants.CONST_FILTER);
                                cmbMFSchemes.Items.Add(Constants.CONST_SIP_STATUS_1);
                                cmbMFSchemes.Items.Add(Constants.CONST_SIP_STATUS_2);
                                cmbMFSchemes.Items.Add(Constants.CONST_SIP_STATUS_3);
                                cmbMFSchemes.Items.Add(Constants.CONST_ORDER_STATUS_3);
                                cmbMFSchemes.Items.Add(Constants.CONST_STATUS_PENDING);
                                cmbMFSchemes.SelectedItem = Constants.CONST_FILTER;

                                // These repeat settings made earlier in this case, and the outcome
                                // is the same.
                                pnlSipfilter.Visibility = Visibility.Visible;
                                grdTransferReport.Visibility = Visibility.Collapsed;

                                //-- Buttons Visibility --
                                btnModify.ToolTip = Constants.CONST_BTN_MODIFY_ORDER_SIP;
                                // With these tooltips, Modify gives a SIP or FSIP modify, Details
                                // requests the SIP history of the focused scheme, and Cancel gives
                                // a SIP or FSIP cancel. The SIP type text chooses between SIP and
                                // FSIP.
                                btnOrderDet.ToolTip = Constants.NAV_DETAIL_INFO;
                                btnCancel.ToolTip = Constants.CONST_BTN_STP_CANCEL;
                                btnCancelAll.ToolTip = Constants.CONST_BTN_CANCEL_ALL;
                                btnModify.Visibility = Visibility.Visible;
                                btnOrderDet.Visibility = Visibility.Visible;
                                btnCancel.Visibility = Visibility.Visible;
                                btnCancelAll.Visibility = Visibility.Collapsed;
                                btnRedem.Visibility = Visibility.Collapsed;
                                btnAddInMW.Visibility = Visibility.Visible;
                                tableView.ShowFixedRowsOnTop = false;
                                break;
                            }
                        case "Position Report":
                            {
                                // Position leaves cmbSipType with whatever items the previous
                                // report put there. The combo is hidden, and the Position request
                                // does not read it.
                                lblFilter.Visibility = Visibility.Visible;
                                cmbFilter.Visibility = Visibility.Visible;
                                lblSipType.Visibility = Visibility.Collapsed;
                                cmbSipType.Visibility = Visibility.Collapsed;
                                lblMFsClass.Visibility = Visibility.Collapsed;
                                cmbMFsClass.Visibility = Visibility.Collapsed;
                                lblMFSchemes.Visibility = Visibility.Collapsed;
                                cmbMFSchemes.Visibility = Visibility.Collapsed;
                                pnlSipfilter.Visibility = Visibility.Visible;
                                btnFilter.Visibility = Visibility.Visible;

                                //-- Buttons Visibility --
                                btnModify.Visibility = Visibility.Visible;
                                btnOrderDet.Visibility = Visibility.Visible;
                                btnCancel.Visibility = Visibility.Visible;
                                btnCancelAll.Visibility = Visibility.Visible;
                                btnRedem.Visibility = Visibility.Visible;
                                btnAddInMW.Visibility = Visibility.Visible;
                                // The tooltips match Portfolio, so the buttons give the same order
                                // types. For this report, FormMFOrderInfoBuyOrSell reads holding
                                // units and NAV instead of folio units.
                                btnModify.ToolTip = Constants.CONST_BTN_PURCHASE;
                                btnModify.IsEnabled = true;
                                btnOrderDet.ToolTip = Constants.CONSTANT_CMB_SIP;
                                btnCancel.ToolTip = Constants.CONSTANT_CMB_SWITCH;
                                btnCancelAll.ToolTip = Constants.CONST_BTN_CANCEL_SIP;
                                break;
                            }
                        case "Cash Statement Report":
                            {
                                // Only the labels are collapsed one by one in this case. The
                                // combos keep the visibility that earlier reports gave them.
                                lblFilter.Visibility = Visibility.Collapsed;
                                lblSipType.Visibility = Visibility.Collapsed;
                                lblMFsClass.Visibility = Visibility.Collapsed;
                                lblMFSchemes.Visibility = Visibility.Collapsed;
                                // Cash Statement hides the whole filter panel and all action
                                // buttons, and shows only the fund-transfer toolbar.
                                pnlSipfilter.Visibility = Visibility.Collapsed;

                                //-- Buttons Invisible --
                                btnModify.Visibility = Visibility.Collapsed;
                                btnOrderDet.Visibility = Visibility.Collapsed;
                                btnCancel.Visibility = Visibility.Collapsed;
                                btnCancelAll.Visibility = Visibility.Collapsed;
                                btnRedem.Visibility = Visibility.Collapsed;
                                btnAddInMW.Visibility = Visibility.Collapsed;
                                // This repeats the collapse of Details made just above.
                                btnOrderDet.Visibility = Visibility.Collapsed;
                                // Only this case shows the transfer toolbar. Every other report
                                // relies on the collapse at the start of this method.
                                grdTransferReport.Visibility = Visibility.Visible;
                                tableView.ShowFixedRowsOnTop = false;
                                break;
                            }
                        case "Customer Profile Report":
                            {
                                // Customer Profile hides the filter panel, and btnFilter_Click has
                                // no branch for this report anyway.
                                lblFilter.Visibility = Visibility.Collapsed;
                                lblSipType.Visibility = Visibility.Collapsed;
                                lblMFsClass.Visibility = Visibility.Collapsed;
                                lblMFSchemes.Visibility = Visibility.Collapsed;
                                pnlSipfilter.Visibility = Visibility.Collapsed;
                                btnModify.Visibility = Visibility.Collapsed;
                                btnOrderDet.Visibility = Visibility.Collapsed;
                                btnCancel.Visibility = Visibility.Collapsed;
                                btnCancelAll.Visibility = Visibility.Collapsed;
                                btnRedem.Visibility = Visibility.Collapsed;
                                btnAddInMW.Visibility = Visibility.Collapsed;
                                // Customer Profile keeps only the Details button and renames it,
                                // through its tooltip, to request nominee details. Its width is
                                // set to 100 and is never reset when another report is selected.
                                btnOrderDet.Visibility = Visibility.Visible;
                                // btnOrderDet_Click matches this tooltip to send the nominee
                                // request.
                                btnOrderDet.ToolTip = Constants.CUSTOMER_TRANSACTION_INFO;
                                btnOrderDet.Width = 100;
                                tableView.ShowFixedRowsOnTop = false;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SHOW_COMB_BTN + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns "customerCode,accountCode" for the current login type, or an empty string when
        /// no code is known. Callers split on the comma and take index 0 or index 1.
        /// </summary>
        public static string GetCustomerId()
        {
            // The empty default is what callers get for a login type outside the three cases and
            // whenever the required code is missing.
            var customerID = String.Empty;
            switch (Constants.LoginUserType)
            {
                case Constants.UserType.Exchange:
                    // A null AccountCode still concatenates as empty, so a customer code C with no
                    // account code gives "C,".
                    if (Constants.CustomerCode != null)
                    {
                        if (Constants.CustomerCode.ToString().Length > 0)
                        {
                            customerID = Constants.CustomerCode + "," + Constants.AccountCode;
                        }
                    }
                    break;
                // Associate logins use the client fields instead of the customer fields, under the
                // same non-empty rule.
                case Constants.UserType.Associate:
                    if (Constants.ClientID != null)
                    {
                        if (Constants.ClientID.ToString().Length > 0)
                        {
                            customerID = Constants.ClientID + "," + Constants.ClientAccountCode;
                        }
                    }
                    break;
                case Constants.UserType.Invester:
                    // An Investor with no customer code still gets the comma-joined string if
                    // advance orders are enabled. A null CustomerCode concatenates as empty, so
                    // the result can be just "," followed by the account code.
                    if (Constants.CustomerCode == null || Constants.CustomerCode.ToString().Length <= 0)
                    {
                        if (!Constants.IsAdvanceOrderEnabled)
                        {
                            break;
                        }
                    }
                    // For example, a customer code "C1" and an account code "A9" give "C1,A9",
                    // which callers split back into "C1" and "A9".
                    customerID = Constants.CustomerCode + "," + Constants.AccountCode;
                    break;
            }
            return customerID;
        }
        /// <summary>
        /// Clears every report and detail list, and resets the shared pre-request flag so the next
        /// request is treated as a first one.
        /// </summary>
        public void MFReports_ResetFunds()
        {
            // Each Clear raises a list reset, so a grid bound to one of these lists empties at
            // once. The scheme filter list and ReportData.LastMFRequestID are left as they are, so
            // the next Get Latest still asks for confirmation.
            try
            {
                lstOrderReport.Clear();
                lstPortfolio.Clear();
                lstSipOrder.Clear();
                lstSipOrderHistory.Clear();
                lstPosition.Clear();
                lstCashStatement.Clear();
                lstCustomerProfile.Clear();
                lstNamineeDetails.Clear();
                Constants.IsMFPreRequestFlag = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CLEAR_ALL_REPORTS + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Sends a single MF scheme to a market watch named by MFName. The list is shared and
        /// cleared on each call, so subscribers receive the same list instance each time.
        /// </summary>
        public void AddSchemesInWatchWindow(string schmemCode,string MFName)
        {
            try
            {
                lstMFMarketWatch.Clear();
                cusItem = new MarketWatchItem();
                // The exchange is fixed to the MF constant. The scheme code is used as passed,
                // with no trimming or validation.
                cusItem.Exchange = Constants.CONST_EXCHANGE_MFUND;
                cusItem.ScripCode = schmemCode;
                lstMFMarketWatch.Add(cusItem);
                if (OnMultipleScripAdded != null)
                {
                    // MFName is passed as the event's market-watch name argument and is not stored
                    // in the item.
                    OnMultipleScripAdded(this, MFName, lstMFMarketWatch);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ADD_MKT + ex.Message);
            }
        }
        /// <summary>
        /// Requests the SIP history for the focused row's scheme. The detail grid is emptied first
        /// so that stale history is not shown while the reply is pending. The response handler only
        /// shows the panel when at least one row arrives.
        /// </summary>
        private void LastMFSchemewiese()       
        {
            try
            {
                // Without a focused data row, or before the view is attached to a grid, the method
                // does nothing and shows no message.
                if (tableView.FocusedRowHandle >= 0 && tableView.DataControl != null)
                {
                    // The focused row must have a SchemeCode cell. A null value throws in
                    // ToString, and the catch below logs it.
                    string schemeCode = gridControl.GetCellValue(tableView.FocusedRowHandle, "SchemeCode").ToString().Trim();
                    
                    var MFOrderHeader = new OrderReportHeader();
                    // SessionID is converted with ToString, so a null session throws here and the
                    // request is not sent.
                    MFOrderHeader.SessionID = Constants.SessionID.ToString();

                    // The history list is cleared and the detail grid unbound before the request
                    // goes out, so ParseMFSIPOrderHistory appends the new reply to an empty list.
                    lstSipOrderHistory.Clear();
                    gridLastMFReport.ItemsSource = null;
                    gridLastMFReport.RefreshData();
                    // The transaction code is also passed to GenerateRequestID with the MF
                    // exchange constant. The ID it returns goes into the header and is recorded
                    // below.
                    MFOrderHeader.TransactionCode = Convert.ToString(1630);
                    MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1630), Constants.CONST_EXCHANGE_MFUND);
                    // This header block is repeated in every request builder of this control: the
                    // same channel ID, the message-ID constant reused as the record count, an
                    // empty log identifier and an action name. A change to the header format has
                    // to be made in each builder.
                    MFOrderHeader.ChannelID = "101";
                    MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                    MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                    MFOrderHeader.LogIdentifier = "";
                    MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                    SIPOrderHistoryReport lastMf = new SIPOrderHistoryReport();
                    lastMf.OrderReportHeader = MFOrderHeader;
                    // Only the first part of GetCustomerId is sent. An empty result gives an empty
                    // customer code rather than an error.
                    lastMf.CustomerCode = GetCustomerId().Split(",".ToCharArray())[0];
                    lastMf.MFSchmemCode = schemeCode;
                    lastMf.ReportName = Constants.CONST_ACTION_ORDER_REPORT;
                    // The request ID is stored so that the next Get Latest asks for confirmation.
                    // Detail requests share this slot with the report requests.
                    ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                    if (OnOrderReportRequest != null)
                    {
                        // The reply is expected through ParseMFSIPOrderHistory, which opens the
                        // detail panel only if rows arrive.
                        OnOrderReportRequest(Constants.TradeRequestTranCode.MFLastReportRequest,
                            lastMf.ToString(),
                            Constants.CONST_REQ_LAST_MF_REPORT);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_LAST_MF_REPORT + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Sends the nominee-details request for the logged-in customer. It does not read the
        /// focused row, so it behaves the same on any row or with none focused. The reply arrives
        /// through ParseMFRepNamineeDetails.
        /// </summary>
        private void NamineeDetRequest()
        {
            try
            {
                // This flag is set before the nominee request is sent, and nothing here clears it.
                Constants.IsMFReportFocus = true;
                // Because the list is cleared first, the reply is appended to an empty list. The
                // detail grid is unbound so that old rows are not shown in the meantime.
                lstNamineeDetails.Clear();
                gridLastMFReport.ItemsSource = null;
                gridLastMFReport.RefreshData();
                var MFOrderHeader = new OrderReportHeader();
                MFOrderHeader.SessionID = Constants.SessionID.ToString();
                MFOrderHeader.TransactionCode = Convert.ToString(1631);
                MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1631), Constants.CONST_EXCHANGE_MFUND);
                MFOrderHeader.ChannelID = "101";
                MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.LogIdentifier = "";
                MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                NamineeRequest NamineeReq = new NamineeRequest();
                NamineeReq.OrderReportHeader = MFOrderHeader;
                // As in the SIP history request, only the customer-code part of GetCustomerId is
                // used.
                NamineeReq.CustomerCode = GetCustomerId().Split(",".ToCharArray())[0];
                // Recording the ID here makes the next Get Latest ask for confirmation, as the
                // report requests do.
                ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.MFNomineeDetailsRequest,
                        NamineeReq.ToString(),
                        Constants.CONST_REQ_NOMINEE_DETAILS);
                }
            }
            catch (Exception ex)
            {
                // This uses the same log constant as LastMFSchemewiese, so failures of the two
                // requests carry the same context text.
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_LAST_MF_REPORT + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Pins up to four key columns to the left for each report, 80 pixels wide and fixed in
        /// place. A missing column name returns null and throws, which stops the pinning of the
        /// remaining columns for that report.
        /// </summary>
        public void ColuumnsDocking(string reportName)
        {
            try
            {
                // Cash Statement and Customer Profile have no case, so nothing is pinned for them.
                // The pinning is applied again on each report switch and after Order, SIP,
                // Portfolio and Position replies.
                if (reportName != null)
                {
                    switch (reportName)
                    {
                        case "Order Report":
                            {
                                // Each column is looked up by field name three times: for the
                                // fixed style, the width and the moving rule. The names must match
                                // the grid's column names for the report's data type.
                                gridControl.Columns["OrderStatus"].Fixed = FixedStyle.Left;
                                gridControl.Columns["OrderStatus"].Width = 80;
                                gridControl.Columns["OrderStatus"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns[Constants.CONST_COL_ORDER_NO].Fixed = FixedStyle.Left;
                                gridControl.Columns[Constants.CONST_COL_ORDER_NO].Width = 80;
                                gridControl.Columns[Constants.CONST_COL_ORDER_NO].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["FolNo"].Fixed = FixedStyle.Left;
                                gridControl.Columns["FolNo"].Width = 80;
                                gridControl.Columns["FolNo"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["MFOrderDraft"].Fixed = FixedStyle.Left;
                                gridControl.Columns["MFOrderDraft"].Width = 80;
                                gridControl.Columns["MFOrderDraft"].AllowMoving = DefaultBoolean.False;
                                break;
                            }
                        case "Portfolio Report":
                            {
                                // Portfolio pins three columns: Amount, SBPaynow and FolNo.
                                gridControl.Columns["Amount"].Fixed = FixedStyle.Left;
                                gridControl.Columns["Amount"].Width = 80;
                                gridControl.Columns["Amount"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["SBPaynow"].Fixed = FixedStyle.Left;
                                gridControl.Columns["SBPaynow"].Width = 80;
                                gridControl.Columns["SBPaynow"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["FolNo"].Fixed = FixedStyle.Left;
                                gridControl.Columns["FolNo"].Width = 80;
                                gridControl.Columns["FolNo"].AllowMoving = DefaultBoolean.False;
                                break;
                            }
                        case "SIP Order Report":
                            {
                                // The SIP report pins the scheme code, status and STP end date
                                // columns.
                                gridControl.Columns["SchemeCode"].Fixed = FixedStyle.Left;
                                gridControl.Columns["SchemeCode"].Width = 80;
                                gridControl.Columns["SchemeCode"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["OrderStatus"].Fixed = FixedStyle.Left;
                                gridControl.Columns["OrderStatus"].Width = 80;
                                gridControl.Columns["OrderStatus"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["StpEndDate"].Fixed = FixedStyle.Left;
                                gridControl.Columns["StpEndDate"].Width = 80;
                                gridControl.Columns["StpEndDate"].AllowMoving = DefaultBoolean.False;
                                break;
                            }
                        case "Position Report":
                            {
                                // Position pins FolNo, MFOrderDraft and the scheme-description
                                // column.
                                gridControl.Columns["FolNo"].Fixed = FixedStyle.Left;
                                gridControl.Columns["FolNo"].Width = 80;
                                gridControl.Columns["FolNo"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns["MFOrderDraft"].Fixed = FixedStyle.Left;
                                gridControl.Columns["MFOrderDraft"].Width = 80;
                                gridControl.Columns["MFOrderDraft"].AllowMoving = DefaultBoolean.False;
                                gridControl.Columns[Constants.CONST_SCHEME_DESC].Fixed = FixedStyle.Left;
                                gridControl.Columns[Constants.CONST_SCHEME_DESC].Width = 80;
                                gridControl.Columns[Constants.CONST_SCHEME_DESC].AllowMoving = DefaultBoolean.False;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_COLUMNS_DOCKING + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Rebuilds the footer totals of the main grid for the selected report. It is called after
        /// every rebind and reply, including SIP history replies, where it still acts on the main
        /// grid and not on the detail grid.
        /// </summary>
        public void UpdateFooterValue()
        {
            try
            {
                // With no visible rows the method returns before clearing, so the summaries from
                // the previous report stay in place.
                if (gridControl.VisibleRowCount == 0)
                {
                    return;
                }
                // Totals are rebuilt from scratch so that summaries from another report do not
                // remain attached to columns that no longer exist. Only Portfolio and Position get
                // sums. The summed fields are the Str-suffixed display columns.
                gridControl.TotalSummary.Clear();
                string reportName = cmbMFReports.SelectedItem.ToString();
                if (reportName != null)
                {
                    switch (reportName)
                    {
                        case "Portfolio Report":
                            // Add returns the new summary item, so its DisplayFormat is set in the
                            // same statement. All seven Portfolio sums share one format constant.
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "AmountStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "NavStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "UnitsStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "BuyamountStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "BuynavStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "BuyUnitStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "SellamounStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            break;
                        // Position sums two columns. Order, SIP, Cash Statement and Customer
                        // Profile reach no case and keep the cleared, empty footer.
                        case "Position Report":
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "MFDrFolioStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            gridControl.TotalSummary.Add(SummaryItemType.Sum, "purchaseavgNAVStr").DisplayFormat = Constants.CONST_SUMMARY_FORMAT;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_FOOTER_VALUE + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Despite its name, this method rebuilds the scheme-code filter list for the current
        /// report. CONST_FILTER is always the first entry. Scheme codes are added once each, in
        /// order of first appearance. Cash Statement and Customer Profile get only the CONST_FILTER
        /// entry.
        /// </summary>
        private void SetMarketWatch()
        {
            try
            {
                // Clearing the BindingList updates cmbFilter's items at once and drops its
                // selection, which is why the no-filter entry is selected again at the end.
                lstSipOrderFilter.Clear();
                lstSipOrderFilter.Add(Constants.CONST_FILTER);
                // This dispatches on the index rather than the name. Indexes 4 and 5, Cash
                // Statement and Customer Profile, add no codes.
                switch (cmbMFReports.SelectedIndex)
                {
                    case 0:
                        foreach (OrderReportResponce item in lstOrderReport)
                        {
                            // For rows whose scheme codes are A, B, A in that order, the combo
                            // ends up with the no-filter entry, then A, then B. Contains scans the
                            // codes gathered so far for each row.
                            if (!lstSipOrderFilter.Contains(item.SchCode))
                            {
                                lstSipOrderFilter.Add(item.SchCode);
                            }
                        }
                        break;
                    case 1:
                        {
                            foreach (PortfolioResponce item in lstPortfolio)
                            {
                                if (!lstSipOrderFilter.Contains(item.SchCode))
                                {
                                    lstSipOrderFilter.Add(item.SchCode);
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            foreach (SIPOrderReportResponce item in lstSipOrder)
                            {
                                if (!lstSipOrderFilter.Contains(item.SchCode))
                                {
                                    lstSipOrderFilter.Add(item.SchCode);
                                }
                            }
                            break;
                        }
                    case 3:
                        {
                            foreach (PositionReportResponse item in lstPosition)
                            {
                                if (!lstSipOrderFilter.Contains(item.SchCode))
                                {
                                    lstSipOrderFilter.Add(item.SchCode);
                                }
                            }
                            break;
                        }
                }
                // With the no-filter entry selected, btnFilter_Click applies no scheme filter
                // until the user chooses a code.
                cmbFilter.SelectedItem = Constants.CONST_FILTER;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SET_MKT_WATCH + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Applies an MF tick to every Position row with the same scheme code. The current value is
        /// NAV × quantity, and the unrealised P/L is rounded to a whole number. For example, a NAV
        /// of 25.5 on 100 units with 2,000 invested gives a value of 2,550 and a P/L of 550. The
        /// tick's last-trade time is written into MargeLoss. Totals are recalculated afterwards.
        /// </summary>
        public void UpdatePrice(MFTick tickM)
        {
            try
            {
                // The grid lock stays held while Dispatcher.Invoke waits for the UI thread. Parse
                // methods called on other threads therefore wait until the tick has been applied
                // and the totals refreshed.
                lock (gridControl)
                {
                    if (Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                // Only the Position list is updated, whatever report the grid
                                // shows. If another report is bound, these rows change without
                                // being on screen.
                                foreach (PositionReportResponse draft in lstPosition)
                                {
                                    // Matching uses exact string equality, so a scheme code that
                                    // differs only in case or spaces gets no update. Every row
                                    // with the same scheme receives the tick.
                                    if (draft.SchCode == tickM.Scrip)
                                    {
                                        // The steps run in order: NAV first, then the value from
                                        // the new NAV, then the P/L from the new value. Reordering
                                        // them would compute from stale numbers.
                                        draft.CurrentNAV = Convert.ToDouble(tickM.NAV);
                                        draft.CurrentAmount = draft.CurrentNAV * draft.NetQty;
                                        draft.MargeLoss = tickM.LastTradeTime;
                                        draft.UnRealisePL = Math.Round(draft.CurrentAmount - draft.NetAmount);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure inside the loop is logged here. The totals below are
                                // still refreshed for the rows updated before it.
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_MKT_PRICE_UPDATE + ex.Message + ex.StackTrace);
                            }
                            // Totals are refreshed once per tick, after all matching rows, not
                            // once per row.
                            gridControl.UpdateTotalSummary();
                        }));
                    }
                    else
                    {
                        // The same update runs directly on the UI thread. Here a failing row skips
                        // the totals refresh, and the outer catch logs it.
                        foreach (PositionReportResponse draft in lstPosition)
                        {
                            if (draft.SchCode == tickM.Scrip)
                            {
                                draft.CurrentNAV = Convert.ToDouble(tickM.NAV);
                                draft.CurrentAmount = draft.CurrentNAV * draft.NetQty;
                                draft.MargeLoss = tickM.LastTradeTime;
                                draft.UnRealisePL = Math.Round(draft.CurrentAmount - draft.NetAmount);
                            }
                        }
                        gridControl.UpdateTotalSummary();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_MKT_PRICE + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The layout file path is built from the client ID, a fixed folder constant and a
        /// per-report file name. The same path is used by mnuSaveLayout and mnuRemoveLayout, so all
        /// three must stay in step.
        /// </summary>
        public void RestoreLayout()
        {
            try
            {
                // There is one layout file per report, named from the layout prefix constant, the
                // report name and a suffix constant. For example, the Order Report file name is
                // that prefix, then "Order Report", then the suffix.
                string fileName = Constants.CONST_CLIENT_LAYOUT + cmbMFReports.SelectedItem.ToString() + Constants.CONST_MF_ORDER_REPORT;
                StringBuilder appConfigBuilder = new StringBuilder().Append(Constants.CLIENT_ID).Append(Constants.CONST_DELETE_FILE_PATH).Append(fileName);

                // With no saved file, nothing is restored and the grid keeps its current column
                // layout.
                if (File.Exists(appConfigBuilder.ToString()))
                {
                    // A file that cannot be read as a layout throws and is logged with the message
                    // only, without the stack trace.
                    gridControl.RestoreLayoutFromXml(appConfigBuilder.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_RESTORE_LAYOUT + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Sends a fund transfer from the MF segment to the NSE segment. An empty amount, or one
        /// equal to the zero-amount constant, is rejected. An amount like "0.00" that differs from
        /// that constant text is not rejected. The customer code is sent as both the account number
        /// and the remarks.
        /// </summary>
        private void BtnMFToNse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The customer ID is split before the amount check, so it is computed even when
                // the amount is rejected.
                string[] arrStr = GetCustomerId().Split(",".ToCharArray());

                // The amount is not parsed here and is sent as typed. The numeric key filter on
                // the text box is what keeps it numeric.
                if (txtMFToNse.Text.ToString().Length <= 0 || txtMFToNse.Text == Constants.CONST_ZERO_AMOUNT)
                {
                    CustomMessageBox.CustomMessageBox.Show
                         (
                             Constants.CONST_INVALID_AMOUNT_MESSAGE,
                             Constants.CONST_AMENDMENT_MF,
                             MessageBoxButton.OK,
                             MessageBoxIcon.Information
                         );
                    txtMFToNse.Focus();
                    return;
                }

                OrderReportHeader MFOrderHeader = new OrderReportHeader();
                MFOrderHeader.SessionID = Constants.SessionID.ToString();
                MFOrderHeader.TransactionCode = Convert.ToString(1143);
                MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1143), Constants.CONST_EXCHANGE_MFUND);
                MFOrderHeader.ChannelID = "101";
                MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.LogIdentifier = "";
                // Unlike the report requests, the header's action name is "FundTransfer" instead
                // of the MF exchange constant.
                MFOrderHeader.ActionName = "FundTransfer";
                FundTransfer fundTransfer = new FundTransfer();
                fundTransfer.OrderReportHeader = MFOrderHeader;
                // Only the first part of GetCustomerId is used, so an empty result sends an empty
                // account number.
                fundTransfer.AccountNO = arrStr[0];
                fundTransfer.Amount = txtMFToNse.Text;
                // The from and to fields set the direction: from the MF segment to the
                // CONST_EXCHANGE_NSE segment here, and the reverse in BtnNseToMF_Click.
                fundTransfer.TransferFrom = Constants.CONST_EXCHANGE_MFUND;
                fundTransfer.TransferTo = Constants.CONST_EXCHANGE_NSE;
                fundTransfer.Remarks = arrStr[0];

                if (OnOrderReportRequest != null)
                {
                    // Transfers do not record ReportData.LastMFRequestID, so on their own they do
                    // not make Get Latest ask for confirmation.
                    OnOrderReportRequest(Constants.TradeRequestTranCode.MFFundTransferRequest,
                        fundTransfer.ToString(),
                        "Transfer");
                }
                // The amount box is cleared whether or not anyone is subscribed to the request
                // event.
                txtMFToNse.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_MF_TO_NSE_BTN_CLICK + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This is the reverse transfer, from NSE to MF, with the same validation and fields. Its
        /// catch block logs under the MF-to-NSE constant.
        /// </summary>
        private void BtnNseToMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string[] arrStr = GetCustomerId().Split(",".ToCharArray());

                // The rejection rule is the same as for the other direction: an empty box, or text
                // exactly equal to the zero-amount constant.
                if (txtNseToMF.Text.ToString().Length <= 0 || txtNseToMF.Text == Constants.CONST_ZERO_AMOUNT)
                {
                    CustomMessageBox.CustomMessageBox.Show
                         (
                             Constants.CONST_INVALID_AMOUNT_MESSAGE,
                             Constants.CONST_AMENDMENT_MF,
                             MessageBoxButton.OK,
                             MessageBoxIcon.Information
                         );
                    txtNseToMF.Focus();
                    return;
                }

                OrderReportHeader MFOrderHeader = new OrderReportHeader();
                MFOrderHeader.SessionID = Constants.SessionID.ToString();
                MFOrderHeader.TransactionCode = Convert.ToString(1143);
                MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1143), Constants.CONST_EXCHANGE_MFUND);
                MFOrderHeader.ChannelID = "101";
                MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                MFOrderHeader.LogIdentifier = "";
                MFOrderHeader.ActionName = "FundTransfer";
                FundTransfer fundTransfer = new FundTransfer();
                fundTransfer.OrderReportHeader = MFOrderHeader;
                fundTransfer.AccountNO = arrStr[0];
                fundTransfer.Amount = txtNseToMF.Text;
                // This reverses the direction: from the CONST_EXCHANGE_NSE segment to the MF
                // segment.
                fundTransfer.TransferFrom = Constants.CONST_EXCHANGE_NSE;
                fundTransfer.TransferTo = Constants.CONST_EXCHANGE_MFUND;
                fundTransfer.Remarks = arrStr[0];

                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.MFFundTransferRequest,
                        fundTransfer.ToString(),
                        "Transfer");
                }
                txtNseToMF.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_MF_TO_NSE_BTN_CLICK + ex.Message + ex.StackTrace);
            }
        }
        #region Buttons Event
        private void btnRedem_Click(object sender, RoutedEventArgs e)
        {
            // A redemption needs a focused data row. Without one the button does nothing.
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // FormMFOrderInfoBuyOrSell does all the work, including raising the events and opening
            // order entry. The returned object is not used.
            var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Redeem, tableView.FocusedRowHandle);
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Index -1 means no report is selected, and nothing is exported.
            if (cmbMFReports.SelectedIndex == -1)
            {
                return;
            }
            #region SaveReportInExcel
            // The report's display name goes into the default file name.
            Export(cmbMFReports.Items[cmbMFReports.SelectedIndex].ToString());
            #endregion
        }
        /// <summary>
        /// Exports the grid to an Excel file. A path that contains the Excel extension constant
        /// after its first character goes through a printable link. Any other path goes through the
        /// table-view exporter. The fallback saves the layout to a stream, hides the totals for the
        /// export, and then restores both, so the on-screen layout and footer are not changed.
        /// </summary>
        private void Export(string pFileName)
        {
            try
            {
                // This best fit changes the on-screen column widths before the dialog opens, and
                // on the Excel-extension path it is not undone.
                tableView.BestFitColumns();
                DirectoryInfo dirInfo = new DirectoryInfo(Constants.CLIENT_ID + Constants.CONST_LOG_FILE_PATH);
                // The folder under the client ID is created if it does not exist. The dialog's
                // starting folder is built from the application path instead.
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                // A Windows Forms dialog is used from WPF. ShowDialog is modal and returns OK only
                // when the user confirms a file name.
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Title = Constants.CONST_EXPORT_HEADING;
                saveFileDialog.InitialDirectory = Constants.ApplicationPath + Constants.CONST_LOG_FILE_PATH;
                // The default file name is the client ID, the export prefix, the report name and
                // the exchange time, with hyphens replacing characters that are not allowed in
                // Windows file names.
                saveFileDialog.FileName = string.Concat(new string[] { Constants.CLIENT_ID, Constants.CONST_EXPORT_FILE_PREFIX, pFileName, " ", Constants.ExchangeTime.ToString("dd-MM-yyyy hh-mm-ss tt") });
                // The filter constant decides which file types the dialog offers, and so which
                // extension the chosen name usually ends with.
                saveFileDialog.Filter = Constants.CONST_EXTENSION_EXCEL_FOR_FILTER;               
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The printable link is created before the branch but is used only in the
                    // first branch.
                    PrintableControlLink link = new PrintableControlLink((TableView)gridControl.View);
                    if (saveFileDialog.FileName.IndexOf(Constants.CONST_EXCEL_EXTENSION) > 0)
                    {
                        link.ExportToXls(saveFileDialog.FileName);
                    }
                    else
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            gridControl.SaveLayoutToStream(stream);
                            // The stream is rewound so that RestoreLayoutFromStream later reads
                            // the saved layout from its start.
                            stream.Seek(0, SeekOrigin.Begin);
                            tableView.ShowTotalSummary = false;
                            tableView.BestFitColumns();
                            // If this export throws, control leaves the using block for the outer
                            // catch. The footer then stays hidden and the saved layout is not
                            // restored.
                            this.tableView.ExportToXls(saveFileDialog.FileName, new XlsExportOptions() { ShowGridLines = true });
                            tableView.ShowTotalSummary = true;
                            gridControl.RestoreLayoutFromStream(stream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_EXPORT_DATA + ex.Message + ex.StackTrace);
            }
        }

        private void btnOrderDet_Click(object sender, RoutedEventArgs e)
        {
            // Without a focused data row the button does nothing.
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // The action depends on the tooltip, which DisplayCmbAndBtns sets for the current
            // report. A null ToolTip throws before the null check is reached.
            string toolTip = btnOrderDet.ToolTip.ToString();
            if (toolTip != null)
            {
                switch (toolTip)
                {
                    // Portfolio and Position give the Details button this tooltip, so it opens a
                    // SIP purchase for the focused holding.
                    case Constants.CONSTANT_CMB_SIP:
                        var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.SIPPurchase, tableView.FocusedRowHandle);
                        break;
                    // On the SIP report the Details button carries this tooltip, and the text is
                    // set before the request so it is in place when the detail panel opens. Alt+N
                    // reaches this handler even while the button is hidden. On the Order Report,
                    // which also sets this tooltip, it requests the SIP history of the focused
                    // order's scheme.
                    case Constants.NAV_DETAIL_INFO:
                        txtAccountDetails.Text = Constants.CONST_NAV_DETAIL_INFO;
                        LastMFSchemewiese();
                        break;
                    // Customer Profile's tooltip. The text is set and the panel hidden before the
                    // nominee request goes out.
                    case Constants.CUSTOMER_TRANSACTION_INFO:
                        txtAccountDetails.Text = Constants.CUSTOMER_TRANSACTION_INFO;
                        bdrSchemeDetials.Visibility = Visibility.Collapsed;
                        bdrNamineeDet.Visibility = Visibility.Collapsed;
                        // The details panel is hidden before the nominee request, so the old
                        // contents stay out of view until ParseMFRepNamineeDetails shows the new
                        // rows.
                        rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                        rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
                        NamineeDetRequest();
                        break;
                }
            }
        }

        private void btnMkt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list is cleared first, so each click sends only the rows visible now.
                lstCusItem.Clear();

                // This flag is set to true here. FormMFOrderInfoBuyOrSell and a Position refresh
                // set it back to false.
                Constants.IsOrderFromMW = true;
                MarketWatchItem cusItem;
                // Walks the visible rows only, so any active filter limits what is added. A row
                // whose scheme-code cell fails is logged and skipped, and does not abort the loop.
                for (int currentRow = 0; currentRow < gridControl.VisibleRowCount; currentRow++)
                {
                    try
                    {
                        cusItem = new MarketWatchItem();
                        cusItem.Exchange = Constants.CONST_EXCHANGE_MFUND;
                        // The scheme code is read from the CONST_SCHEME_CODE column. A row without
                        // a value throws in ToString, and the inner catch skips it.
                        cusItem.ScripCode = gridControl.GetCellValue(currentRow, Constants.CONST_SCHEME_CODE).ToString();
                        lstCusItem.Add(cusItem);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.CreateLog(this, "Row Error in marketData '" + ex.Message + "-" + ex.StackTrace);
                    }
                }
                // With no rows collected, or no subscriber, no event is raised and the list stays
                // as filled.
                if (lstCusItem.Count > 0 && OnAddInMarketWatch != null)
                {
                    // The watch name is the fixed prefix followed by the report name shown in the
                    // combo.
                    OnAddInMarketWatch("trade_tiger_" + cmbMFReports.Text, lstCusItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ADD_MKT_BTN_CLICK + ex.Message + ex.StackTrace);
            }
        }
        private void btnCancelAll_Click(object sender, RoutedEventArgs e)
        {
            // This is the only action handler that checks the visible row count rather than the
            // focused handle. A negative focused handle is left for FormMFOrderInfoBuyOrSell to
            // reject.
            if (gridControl.VisibleRowCount <= 0)
            {
                return;
            }
            string toolTip = btnCancelAll.ToolTip.ToString();
            if (toolTip != null)
            {
                switch (toolTip)
                {
                    // Portfolio and Position set this tooltip, so Cancel All opens a switch order
                    // for the focused holding.
                    case Constants.CONST_BTN_CANCEL_SIP:
                        MFOrderInfo SwitchOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Switch, tableView.FocusedRowHandle);
                        break;
                    // This tooltip leads to an FSIP purchase. A tooltip that matches no case does
                    // nothing.
                    case Constants.CUSTOMER_PROFILE_INFO:
                        MFOrderInfo FSIPOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPPurchase, tableView.FocusedRowHandle);
                        break;
                }
            }
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // This compares the tooltip as an object reference against the constant string. Apart
            // from the cancel paths, this button creates an FSIP purchase.
            if (btnCancel.ToolTip == Constants.CONST_BTN_STP_CANCEL)
            {
                // The report name comes from the combo's Text, not from its SelectedItem.
                string reportName = cmbMFReports.Text.ToString();
                if (reportName != null)
                {
                    switch (reportName)
                    {
                        case "SIP Order Report":
                            {
                                // The SIP type text selects a SIP cancel. Any other text,
                                // including Switch, selects an FSIP cancel.
                                if (cmbSipType.Text == Constants.CONSTANT_CMB_SIP)
                                {
                                    MFOrderInfo SIPOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.SIPCancel, tableView.FocusedRowHandle);
                                }
                                else
                                {
                                    MFOrderInfo SIPOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPCancel, tableView.FocusedRowHandle);
                                }
                            }
                            break;
                        // For orders, FormMFOrderInfoBuyOrSell allows the cancel only when the
                        // status matches CONST_ORDER_STATUS_1.
                        case "Order Report":
                            {
                                MFOrderInfo OrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Cancel, tableView.FocusedRowHandle);
                            }
                            break;
                    }
                }
            }
            else
            {
                // Any tooltip other than the stop-cancel one, such as Switch on Portfolio or
                // Position, arrives here and creates an FSIP purchase.
                MFOrderInfo OrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPPurchase, tableView.FocusedRowHandle);
            }
        }

        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // Portfolio and Position set the purchase tooltip. The SIP and Order reports set the
            // modify tooltip.
            string toolTip = btnModify.ToolTip.ToString();
            if (toolTip != null)
            {
                switch (toolTip)
                {
                    // Opens a purchase for the focused holding. It reads folio units on Portfolio,
                    // and holding units with NAV on Position.
                    case Constants.CONST_BTN_PURCHASE:
                        {
                            MFOrderInfo OrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Purchase, tableView.FocusedRowHandle);
                            break;
                        }

                    case Constants.CONST_BTN_MODIFY_ORDER_SIP:
                        {
                            // The SIP type text decides between a SIP modify and an FSIP modify. A
                            // SIP modify never reaches order entry and only shows a message.
                            if (cmbSipType.Text == Constants.CONSTANT_CMB_SIP)
                            {
                                MFOrderInfo SIPOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.SIPModify, tableView.FocusedRowHandle);
                            }
                            else
                            {
                                MFOrderInfo SIPOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPModify, tableView.FocusedRowHandle);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each filter branch assigns FilterString, which replaces the previous one. When several
        /// combos are set, only the last non-default one takes effect.
        /// </summary>
        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The criteria object is reset first, so a filter from the Position branch does
                // not stay in force under the string filters of other reports.
                gridControl.FilterCriteria = null;

                switch (cmbMFReports.SelectedIndex)
                {
                    case 0:
                        {
                            // The scheme column filter is cleared before the new filter string is
                            // set.
                            gridControl.ClearColumnFilter(Constants.CONST_SCHEME_CODE);
                            if (cmbFilter.Text.Trim() != Constants.CONST_FILTER)
                            {
                                // The combo text is joined into the format string itself, so a
                                // value containing a brace makes string.Format throw; the catch
                                // logs it and no new filter is set. For a scheme code ABC, the
                                // filter is the scheme-code prefix constant, then ABC, then the
                                // single-quote constant.
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_SCHEME_CODE + cmbFilter.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            if (cmbMFsClass.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.ClearColumnFilter("StpEndDate");
                                // The order-type filter replaces any scheme filter set just before
                                // it. The STP end date column filter is cleared first.
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_ORDER_TYPE + cmbMFsClass.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            if (cmbMFSchemes.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_STATUS + cmbMFSchemes.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            break;
                        }
                    case 1:
                        {
                            gridControl.ClearColumnFilter(Constants.CONST_SCHEME_CODE);
                            if (cmbFilter.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_SCHEME_CODE + cmbFilter.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            break;
                        }
                    // The SIP branch clears no column filter first and relies on each FilterString
                    // assignment replacing the earlier one.
                    case 2:
                        {
                            if (cmbFilter.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_SCHEME_CODE + cmbFilter.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            if (cmbMFSchemes.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.FilterString = string.Format(Constants.CONST_FILTER_STATUS + cmbMFSchemes.Text.Trim() + Constants.CONST_SINGLE_QUOTATION);
                            }
                            break;
                        }
                    case 3:
                        {
                            // Only a chosen scheme code is applied. The no-filter entry leaves the
                            // grid unfiltered after the reset above.
                            if (cmbFilter.Text.Trim() != Constants.CONST_FILTER)
                            {
                                gridControl.ClearColumnFilter(Constants.CONST_SCHEME_CODE);
                                // The Position report filters through a criteria object, not a
                                // filter string, so scheme codes are matched as values rather than
                                // parsed as filter text.
                                gridControl.FilterCriteria = new BinaryOperator(Constants.CONST_SCHEME_CODE, cmbFilter.Text.Trim());
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_FILTER_REP + ex.Message + ex.StackTrace);
            }
        }

        private void btnGetLatest_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This is the same locked-terminal check as on a report switch. Nothing is cleared
                // or sent while the terminal is locked.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.Show
                        (
                            Constants.CONST_RESTRICTED_MODE_MESSAGE,
                            Constants.CONST_AMENDMENT_MF,
                            MessageBoxButton.OK,
                            MessageBoxIcon.Information
                        );
                    return;
                }
                // Associate logins skip this check and go straight on.
                if (Constants.LoginUserType == Constants.UserType.Exchange || Constants.LoginUserType == Constants.UserType.Invester)
                {
                    if (Constants.CustomerCode != null)
                    {
                        // For Exchange and Investor logins, a customer code of one character or
                        // fewer stops the request and shows the liquidity-fund message instead. A
                        // null code skips this check altogether.
                        if (Constants.CustomerCode.ToString().Length <= 1)
                        {
                            CustomMessageBox.CustomMessageBox.Show
                                (
                                    Constants.CONST_LIQUIDITY_FUND_MESSAGE,
                                    Constants.CONST_AMENDMENT_MF,
                                    MessageBoxButton.OK,
                                    MessageBoxIcon.Information
                                );
                            return;
                        }
                    }
                }
                // When a request ID has already been recorded, the user is asked to confirm before
                // a new request is sent. Every request path stores its ID in
                // ReportData.LastMFRequestID, so once the first request has gone out, every later
                // Get Latest asks for confirmation.
                if (!string.IsNullOrEmpty(ReportData.LastMFRequestID))
                {
                    // Cancel leaves the lists and the recorded ID unchanged. OK continues with the
                    // request.
                    if (CustomMessageBox.CustomMessageBox.Show
                        (
                            Constants.CONST_OK_TO_SEDN_REQ,
                            Constants.CONST_MF_REQUEST_CAPTION,
                            MessageBoxButton.OKCancel,
                            MessageBoxIcon.Question
                        ) == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
                // This flag is cleared before every request that passes the checks.
                Constants.IsFrmCustDnt = false;

                var MFOrderHeader = new OrderReportHeader();
                MFOrderHeader.SessionID = Constants.SessionID.ToString();
                // The customer ID is split once here and shared by all report cases.
                string[] arrStr = GetCustomerId().Split(",".ToCharArray());
                // The detail panel is hidden before any refresh, so history or nominee rows from
                // an earlier request are not left open.
                bdrSchemeDetials.Visibility = Visibility.Collapsed;
                bdrNamineeDet.Visibility = Visibility.Collapsed;
                rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
                // The case numbers follow the order of the arrReports array in LoadValues. If that
                // array is reordered, this switch and every other SelectedIndex switch must be
                // changed to match.
                switch (cmbMFReports.SelectedIndex)
                {
                    case 0:
                        {
                            // Each case clears its report list before the request goes out,
                            // because the response handlers append rows and never replace them.
                            // Without the clear, a refresh would show every row twice.
                            lstOrderReport.Clear();
                            MFOrderHeader.TransactionCode = Convert.ToString(1620);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1620), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            TS.MutualFund.OrderReport objOrderReport = new TS.MutualFund.OrderReport();
                            objOrderReport.OrderReportHeader = MFOrderHeader;
                            objOrderReport.CustomerCode = arrStr[0];
                            // The order request sends an empty operation type.
                            objOrderReport.OperationType = string.Empty;
                            // From and To are the same exchange date, formatted as day,
                            // abbreviated month and four-digit year. The month abbreviation comes
                            // from the current culture.
                            objOrderReport.FromDate = Constants.ExchangeTime.ToString("dd-MMM-yyyy");
                            objOrderReport.ToDate = Constants.ExchangeTime.ToString("dd-MMM-yyyy");
                            // The ID is recorded before the event is raised, so it stays recorded
                            // even when no one handles the request.
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFOrderReportRequest,
                                    objOrderReport.ToString(),
                                    Constants.CONST_REQ_ORDER_REPORT);
                            }
                            break;
                        }
                    case 1:
                        {
                            lstPortfolio.Clear();
                            // startMonth is compared with ExchangeTime.Month, which runs 1 to 12,
                            // so 3 stands for March. From March on, fromYear is moved to the next
                            // calendar year. For example, an exchange time in April 2024 gives a
                            // fromYear of 2025, and one in February 2024 keeps 2024.
                            int startMonth = 3;
                            // fromMonth holds the start-month constant. It is joined with the
                            // start-day constant and the year below.
                            string fromMonth = Constants.CONST_FY_START_MONTH;
                            int currentMonth = Constants.ExchangeTime.Month;
                            int fromYear = Constants.ExchangeTime.Year;
                            if (currentMonth >= startMonth)
                            {
                                fromYear++;
                            }
                            // ReportFrom is built by plain concatenation: the start-day constant,
                            // then the start-month constant, then the four-digit year. No
                            // separator is added, so any separator the server expects has to come
                            // from the constants themselves.
                            string fromDate = Constants.CONST_FY_START_DAY + fromMonth + fromYear.ToString();
                            MFOrderHeader.TransactionCode = Convert.ToString(1621);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1621), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            TS.MutualFund.Portfolio objProtfolio = new TS.MutualFund.Portfolio();
                            objProtfolio.OrderReportHeader = MFOrderHeader;
                            // This is the only request that sends the second part of GetCustomerId
                            // (the account code) as CustomerCode. Every other report sends the
                            // first part. If GetCustomerId returns an empty string, Split gives a
                            // one-element array and index 1 throws; the outer catch then logs the
                            // error and no request is sent.
                            objProtfolio.CustomerCode = arrStr[1];
                            // Portfolio asks for the all-status operation type.
                            objProtfolio.OperationType = Constants.CONST_STATUS_ALL;
                            objProtfolio.ReportFrom = fromDate;
                            // The MFSP flag follows the text of the selected portfolio type. Only
                            // MFSPPROD_NAME maps to CONST_MESSAGE_ID. Any other text, including
                            // CONST_ALL, maps to CONST_MFSP_FLAG_ALL.
                            string mfType = cmbSipType.SelectedItem.ToString().Trim();
                            // A null selected item throws here, and the outer catch logs it
                            // without sending.
                            switch (mfType)
                            {
                                case Constants.CONST_ALL:
                                    objProtfolio.MFSPFlag = Constants.CONST_MFSP_FLAG_ALL;
                                    break;
                                case Constants.MFSPPROD_NAME:
                                    objProtfolio.MFSPFlag = Constants.CONST_MESSAGE_ID;
                                    break;
                                default:
                                    objProtfolio.MFSPFlag = Constants.CONST_MFSP_FLAG_ALL;
                                    break;
                            }
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFPortfolioRequest,
                                    objProtfolio.ToString(),
                                    Constants.CONST_REQ_PORTFOLIO_REPORT);
                            }
                            break;
                        }
                    case 2:
                        {
                            lstSipOrder.Clear();
                            MFOrderHeader.TransactionCode = Convert.ToString(1622);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1622), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            SIPOrderReport lstSipReq = new SIPOrderReport();
                            lstSipReq.OrderReportHeader = MFOrderHeader;
                            lstSipReq.CustomerCode = arrStr[0];
                            // The Switch entry in the SIP type combo is sent to the server as
                            // CONST_SIP_ADDITION, not as its own display text. If the combo text
                            // matches neither entry, SipType is left unset.
                            if (cmbSipType.Text == Constants.CONSTANT_CMB_SIP)
                            {
                                lstSipReq.SipType = Constants.CONSTANT_CMB_SIP;
                            }
                            else if (cmbSipType.Text == Constants.CONSTANT_CMB_SWITCH)
                            {
                                lstSipReq.SipType = Constants.CONST_SIP_ADDITION;
                            }
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFSIPReportRequest,
                                    lstSipReq.ToString(),
                                    Constants.CONSTANT_CMB_SIP);
                            }
                            break;
                        }
                    case 3:
                        {
                            // A Position refresh resets the market-watch origin flag, which
                            // btnMkt_Click sets and FormMFOrderInfoBuyOrSell also clears.
                            Constants.IsOrderFromMW = false;
                            lstPosition.Clear();
                            MFOrderHeader.TransactionCode = Convert.ToString(1623);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1623), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            PositionReport lstPositionReq = new PositionReport();
                            lstPositionReq.OrderReportHeader = MFOrderHeader;
                            // Position sends only the header and the customer code.
                            lstPositionReq.CustomerCode = arrStr[0];
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFPositionReportRequest,
                                    lstPositionReq.ToString(),
                                    Constants.CONST_REQ_POSITION_REPORT);
                            }
                            break;
                        }
                    case 4:
                        {
                            lstCashStatement.Clear();
                            MFOrderHeader.TransactionCode = Convert.ToString(1625);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1625), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            CashStatement lstCashStatementReq = new CashStatement();
                            // The cash statement and customer profile request types name their
                            // fields Header and CustomerID instead of OrderReportHeader and
                            // CustomerCode.
                            lstCashStatementReq.Header = MFOrderHeader;
                            lstCashStatementReq.CustomerID = arrStr[0];
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFCashStatementRequest,
                                    lstCashStatementReq.ToString(),
                                    Constants.CONST_REQ_CASH_STATEMENT);
                            }
                            break;
                        }
                    case 5:
                        {
                            lstCustomerProfile.Clear();
                            MFOrderHeader.TransactionCode = Convert.ToString(1624);
                            MFOrderHeader.RequestID = Constants.GenerateRequestID(Convert.ToString(1624), Constants.CONST_EXCHANGE_MFUND);
                            MFOrderHeader.ChannelID = "101";
                            MFOrderHeader.MessageID = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.RecordCount = Constants.CONST_MESSAGE_ID;
                            MFOrderHeader.LogIdentifier = "";
                            MFOrderHeader.ActionName = Constants.CONST_EXCHANGE_MFUND;
                            CustomerProfileReport lstCustomerProfileReq = new CustomerProfileReport();
                            lstCustomerProfileReq.Header = MFOrderHeader;
                            lstCustomerProfileReq.CustomerID = arrStr[0];
                            ReportData.LastMFRequestID = MFOrderHeader.RequestID;
                            if (OnOrderReportRequest != null)
                            {
                                OnOrderReportRequest(Constants.TradeRequestTranCode.MFCustomerProfileRequest,
                                    lstCustomerProfileReq.ToString(),
                                    Constants.CONST_REQ_CUSTOMER_PROFILE);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_BTN_GET_LATEST + ex.Message + ex.StackTrace);
            }
        }
        private void mnuSaveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The layout folder is created if needed, but the file is written through the
                // delete-path constant. That works only if both constants point to the same
                // folder.
                string fileName = Constants.CONST_CLIENT_LAYOUT + cmbMFReports.SelectedItem.ToString() + Constants.CONST_MF_ORDER_REPORT;
                DirectoryInfo dirInfo = new DirectoryInfo(Constants.CLIENT_ID + Constants.CONST_LAYOUT_FILE_PATH);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                StringBuilder appConfigBuilder = new StringBuilder().Append(Constants.CLIENT_ID).Append(Constants.CONST_DELETE_FILE_PATH).Append(fileName);

                // Saving overwrites any earlier layout file for the same report. The next
                // RestoreLayout for that report reads it.
                gridControl.SaveLayoutToXml(appConfigBuilder.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SAVE_LAYOUT + ex.Message + ex.StackTrace);
            }
        }

        private void mnuRemoveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                string fileName = Constants.CONST_CLIENT_LAYOUT + cmbMFReports.SelectedItem.ToString() + Constants.CONST_MF_ORDER_REPORT;

                // Nothing happens when the folder or the file is missing. Removing a layout does
                // not reset the grid; the layout takes effect only on the next restore.
                if (new DirectoryInfo(Constants.CLIENT_ID + Constants.CONST_LAYOUT_FILE_PATH).Exists)
                {
                    // File.Exists and File.Delete are given the same path. File.Exists returns
                    // false rather than throwing for a path it cannot check, so only the delete
                    // can fail here.
                    if (File.Exists(Constants.CLIENT_ID + Constants.CONST_DELETE_FILE_PATH + fileName))
                    {
                        File.Delete(Constants.CLIENT_ID + Constants.CONST_DELETE_FILE_PATH + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_REMOVE_LAYOUT_FILE_PATH + ex.Message + ex.StackTrace);
            }
        }
        private void mnuSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The menu item forwards to the button handler with null arguments, so the same checks
            // apply.
            btnSave_Click(null, null);
        }
        private void mnugetlatest_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The same checks as for the button apply: locked terminal, customer code and
            // confirmation.
            btnGetLatest_Click(null, null);
        }
        private void mnuModify_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The right-click menu enables Modify only on the SIP report, and
            // cmbSipType_SelectionChanged hides it when the SIP type is SIP.
            btnModify_Click(null, null);
        }
        /// <summary>
        /// Unlike btnCancel_Click, this handler does not check the tooltip. It dispatches on the
        /// report index, so only the Order Report and SIP Order Report can cancel.
        /// </summary>
        private void mnuCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This is the same focused-row guard that the buttons use.
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // Index 0 is the Order Report and index 2 the SIP Order Report. Any other index does
            // nothing.
            switch (cmbMFReports.SelectedIndex)
            {
                case 0:
                    MFOrderInfo OrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Cancel, tableView.FocusedRowHandle);
                    break;
                case 2:
                    {
                        // As in btnCancel_Click, the SIP type text decides between a SIP cancel
                        // and an FSIP cancel.
                        if (cmbSipType.Text == Constants.CONSTANT_CMB_SIP)
                        {
                            MFOrderInfo OrderInfoSIP = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.SIPCancel, tableView.FocusedRowHandle);
                        }
                        else
                        {
                            MFOrderInfo OrderInfoFSIP = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPCancel, tableView.FocusedRowHandle);
                        }
                    }
                    break;
            }
        }

        private void mnuPurchase_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The Purchase menu item is reused through its tooltip, which gridControl_MouseUp
            // sets: NAV detail for SIP, nominee details for Customer Profile, purchase for
            // Position. On Portfolio it keeps whatever tooltip was set last.
            string toolTip = mnuPurchase.ToolTip.ToString();
            // Unlike the other menu handlers, this one has no focused-row guard.
            // FormMFOrderInfoBuyOrSell and LastMFSchemewiese check the row themselves, and the
            // nominee request does not use a row.
            if (toolTip != null)
            {
                switch (toolTip)
                {
                    case Constants.NAV_DETAIL_INFO:
                        // The detail panel is hidden with the same four steps as elsewhere before
                        // the detail request.
                        bdrSchemeDetials.Visibility = Visibility.Collapsed;
                        bdrNamineeDet.Visibility = Visibility.Collapsed;
                        rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                        rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
                        LastMFSchemewiese();
                        break;
                    case Constants.CUSTOMER_TRANSACTION_INFO:
                        bdrSchemeDetials.Visibility = Visibility.Collapsed;
                        bdrNamineeDet.Visibility = Visibility.Collapsed;
                        rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                        rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
                        NamineeDetRequest();
                        break;
                    case Constants.CONST_BTN_PURCHASE:
                        MFOrderInfo MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Purchase, tableView.FocusedRowHandle);
                        break;
                }
            }
        }

        private void mnuSIP_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The order type is fixed whatever the report. The right-click menu enables this item
            // only for Portfolio and Position.
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.SIPPurchase, tableView.FocusedRowHandle);
        }

        private void mnuFSIP_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // For an FSIP purchase, FormMFOrderInfoBuyOrSell reads holding units and NAV on
            // Position, and folio units on Portfolio.
            var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.FSIPPurchase, tableView.FocusedRowHandle);
        }

        private void mnuSwitch_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // A switch reads the same unit fields as a purchase, chosen by report.
            var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Switch, tableView.FocusedRowHandle);
        }

        private void mnuRedeem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (tableView.FocusedRowHandle < 0 || tableView.DataControl == null)
            {
                return;
            }
            // A redemption reads the same unit fields, so the order entry receives the units held.
            var MFOrderInfo = FormMFOrderInfoBuyOrSell(Constants.MFOrderType.Redeem, tableView.FocusedRowHandle);
        }

        private void mnuAddMarketWatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            // This forwards to the button handler, so only visible rows are added.
            btnMkt_Click(null, null);
        }
        #endregion
        /// <summary>
        /// Builds the order request from the focused grid row and the MF scrip master, then raises
        /// a tick request, raises OnModifyOrder, and opens order entry. It returns null when the
        /// terminal is locked, the row is invalid, a status check fails, or any cell or conversion
        /// throws. Callers ignore the return value.
        /// </summary>
        private MFOrderInfo FormMFOrderInfoBuyOrSell(Constants.MFOrderType pOrderType, int pRowHandler)
        {
            try
            {
                // The details panel is always hidden first, even when the method then returns
                // early.
                bdrSchemeDetials.Visibility = Visibility.Collapsed;
                bdrNamineeDet.Visibility = Visibility.Collapsed;
                rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
                rowDetails.Height = new GridLength(0, GridUnitType.Pixel);

                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.Show
                    (
                        Constants.CONST_RESTRICTED_MODE_MESSAGE,
                        Constants.CONST_AMENDMENT_MF,
                        MessageBoxButton.OK,
                        MessageBoxIcon.Information
                    );
                    return null;
                }
                // A negative handle returns null after the panel has been hidden, for example one
                // from btnCancelAll_Click with no focused row.
                if (pRowHandler < 0)
                {
                    return null;
                }

                MFOrderInfo objMFOrderInfo = new MFOrderInfo();
                #region Convert MF value into App request Header
                // The market-watch flag set by btnMkt_Click is cleared for every order built here,
                // before any cell is read.
                Constants.IsOrderFromMW = false;
                // The scheme code read from the CONST_SCHEME_CODE column is the key into the MF
                // scrip master. If the lookup throws or the master entry is null, the catch logs
                // it and returns null.
                objMFOrderInfo.SchemeCode = gridControl.GetCellValue(pRowHandler, Constants.CONST_SCHEME_CODE).ToString();
                MFMaster scripMaster = MarketData.MFScripmaster[objMFOrderInfo.SchemeCode];
                // The order's scrip code comes from the master's AUC field, not from the grid.
                objMFOrderInfo.ScripCode = scripMaster.AUC;
                objMFOrderInfo.ISIN = scripMaster.ISIN;
                objMFOrderInfo.Group = scripMaster.Group;
                objMFOrderInfo.Exchange = gridControl.GetCellValue(pRowHandler, Constants.CONST_SCHEME_DESC).ToString();
                objMFOrderInfo.MorningStar = scripMaster.MorningStar;
                // The third comma-separated field of MorningStar is used as the plan option. A
                // value with fewer than three fields throws and ends in the catch. SetPlanOption
                // can overwrite this value for the SIP paths.
                objMFOrderInfo.SchemePlanOption = scripMaster.MorningStar.Split(new char[] { ',' })[2];
                string reportName;
                switch (pOrderType)
                {
                    case Constants.MFOrderType.Cancel:
                        {
                            // The status is trimmed and compared case-insensitively below.
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            // Only orders whose status matches CONST_ORDER_STATUS_1
                            // (case-insensitive) can be cancelled. Any other status shows a
                            // message and returns focus to the grid.
                            if (string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_ORDER_STATUS_1, true) != 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Constants.CONST_CANCEL_ORDER_MESSAGE,
                                    Constants.CONST_MF_ORDER_CAPTION, MessageBoxButton.OK, MessageBoxIcon.Information);
                                tableView.Focus();
                                return null;
                            }
                            objMFOrderInfo.OrderType = Constants.MFOrderType.Cancel;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.Cancel;
                            objMFOrderInfo.Amount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "AmountStr").ToString());
                            objMFOrderInfo.Units = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS).ToString());
                            objMFOrderInfo.Exchange = gridControl.GetCellValue(pRowHandler, Constants.CONST_SCHEME_DESC).ToString();
                            objMFOrderInfo.OrderNumber = gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_ORDER_NO).ToString();
                            objMFOrderInfo.StpEndDate = gridControl.GetCellValue(pRowHandler, "StpEndDate").ToString();
                            break;
                        }
                    case Constants.MFOrderType.SIPCancel:
                        {
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            // A SIP or FSIP can be cancelled only in SIP status 1 or SIP status 2.
                            if (string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_2, true) != 0
                                && string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_1, true) != 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Constants.CONST_SIP_CANCEL_MESSAGE,
                                    Constants.CONST_MF_ORDER_CAPTION, MessageBoxButton.OK, MessageBoxIcon.Information);
                                tableView.Focus();
                                return null;
                            }
                            objMFOrderInfo.OrderType = Constants.MFOrderType.SIPCancel;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.SIPCancel;
                            objMFOrderInfo.Amount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "AmountStr").ToString());
                            objMFOrderInfo.InstallmentAmount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_INSTALLMENT_AMOUNT).ToString());
                            // The SIP cancel fills Period, while the FSIP cancel below fills
                            // BalanceInstallments instead. The other SIP fields are read from the
                            // same columns on both paths.
                            objMFOrderInfo.Period = gridControl.GetCellValue(pRowHandler, "SIPInstallments").ToString();
                            objMFOrderInfo.SipInstallments = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_INSTALLMENTS).ToString());
                            objMFOrderInfo.SchemeCode = gridControl.GetCellValue(pRowHandler, "SchemeCode").ToString();
                            objMFOrderInfo.SipStartDate = gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_START_DATE).ToString();
                            objMFOrderInfo.SipDates = gridControl.GetCellValue(pRowHandler, "SIPDate").ToString();
                            objMFOrderInfo.SipEndDate = gridControl.GetCellValue(pRowHandler, "SIPEndDate").ToString();
                            objMFOrderInfo.SipSeq = gridControl.GetCellValue(pRowHandler, "SIPRefNo").ToString();
                            objMFOrderInfo.DividOption = gridControl.GetCellValue(pRowHandler, "Option").ToString();
                            // SetPlanOption runs after DividOption is read. When the option code
                            // is known, it replaces the plan option taken from MorningStar.
                            SetPlanOption(objMFOrderInfo);
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            break;
                        }
                    case Constants.MFOrderType.FSIPCancel:
                        {
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            // The status rule is the same as for the SIP cancel.
                            if (string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_2, true) != 0
                                && string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_1, true) != 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Constants.CONST_SIP_CANCEL_MESSAGE,
                                    Constants.CONST_MF_ORDER_CAPTION, MessageBoxButton.OK, MessageBoxIcon.Information);
                                tableView.Focus();
                                return null;
                            }
                            objMFOrderInfo.OrderType = Constants.MFOrderType.FSIPCancel;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.FSIPCancel;
                            objMFOrderInfo.Amount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "AmountStr").ToString());
                            objMFOrderInfo.InstallmentAmount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_INSTALLMENT_AMOUNT).ToString());
                            objMFOrderInfo.BalanceInstallments = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_BALANCE_INSTALLMENTS).ToString());
                            objMFOrderInfo.SipInstallments = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "SIPInstallments").ToString());
                            objMFOrderInfo.SchemeCode = gridControl.GetCellValue(pRowHandler, "SchemeCode").ToString();
                            objMFOrderInfo.SipStartDate = gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_START_DATE).ToString();
                            objMFOrderInfo.SipDates = gridControl.GetCellValue(pRowHandler, "SIPDate").ToString();
                            objMFOrderInfo.SipEndDate = gridControl.GetCellValue(pRowHandler, "SIPEndDate").ToString();
                            objMFOrderInfo.SipSeq = gridControl.GetCellValue(pRowHandler, "SIPRefNo").ToString();
                            objMFOrderInfo.DividOption = gridControl.GetCellValue(pRowHandler, "Option").ToString();
                            SetPlanOption(objMFOrderInfo);
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            break;
                        }
                    // Only Position and Portfolio fill unit fields here. Any other report sends
                    // only the common fields.
                    case Constants.MFOrderType.FSIPPurchase:
                        {
                            objMFOrderInfo.OrderType = Constants.MFOrderType.FSIPPurchase;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.FSIPPurchase;
                            reportName = cmbMFReports.SelectedItem.ToString();
                            if (reportName == "Position Report")
                            {
                                objMFOrderInfo.HoldingUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS_BALANCE).ToString());
                                objMFOrderInfo.NAV = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "purchaseavgNAVStr").ToString());
                            }
                            else if (reportName == "Portfolio Report")
                            {
                                objMFOrderInfo.FolioUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_FOLIO_UNITS).ToString());
                            }
                            break;
                        }
                    case Constants.MFOrderType.SIPModify:
                        {
                            // SIP modify is never sent. It always shows the message and returns.
                            CustomMessageBox.CustomMessageBox.Show(Constants.CONST_SIP_MODIFY_MESSAGE,
                                Constants.CONST_MF_ORDER_CAPTION, MessageBoxButton.OK, MessageBoxIcon.Information);
                            tableView.Focus();
                            return null;
                        }
                    case Constants.MFOrderType.FSIPModify:
                        {
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            // An FSIP can be modified only in SIP status 2 or SIP status 3.
                            if (string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_2, true) != 0
                                && string.Compare(objMFOrderInfo.RequestStatus.Trim(), Constants.CONST_SIP_STATUS_3, true) != 0)
                            {
                                CustomMessageBox.CustomMessageBox.Show(Constants.CONST_FSIP_MODIFY_MESSAGE,
                                    Constants.CONST_MF_ORDER_CAPTION, MessageBoxButton.OK, MessageBoxIcon.Information);
                                tableView.Focus();
                                return null;
                            }
                            objMFOrderInfo.OrderType = Constants.MFOrderType.FSIPModify;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.FSIPModify;
                            // An FSIP modify reads both Period and BalanceInstallments, combining
                            // the fields of the two cancel paths.
                            objMFOrderInfo.Amount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "AmountStr").ToString());
                            objMFOrderInfo.InstallmentAmount = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_INSTALLMENT_AMOUNT).ToString());
                            objMFOrderInfo.BalanceInstallments = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_BALANCE_INSTALLMENTS).ToString());
                            objMFOrderInfo.Period = gridControl.GetCellValue(pRowHandler, "SIPInstallments").ToString();
                            objMFOrderInfo.SipInstallments = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_INSTALLMENTS).ToString());
                            objMFOrderInfo.SchemeCode = gridControl.GetCellValue(pRowHandler, "SchemeCode").ToString();
                            objMFOrderInfo.SipStartDate = gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_START_DATE).ToString();
                            // The start date is parsed with the current culture, then reformatted
                            // into the SIP date format. A cell that cannot be parsed throws, and
                            // the catch returns null.
                            objMFOrderInfo.SipStartDate = Convert.ToDateTime(objMFOrderInfo.SipStartDate).ToString(Constants.CONST_SIP_DATE_FORMAT);
                            objMFOrderInfo.SipDates = gridControl.GetCellValue(pRowHandler, "SIPDate").ToString();
                            objMFOrderInfo.SipEndDate = gridControl.GetCellValue(pRowHandler, "SIPEndDate").ToString();
                            objMFOrderInfo.SipSeq = gridControl.GetCellValue(pRowHandler, "SIPRefNo").ToString();
                            objMFOrderInfo.DividOption = gridControl.GetCellValue(pRowHandler, "Option").ToString();
                            SetPlanOption(objMFOrderInfo);
                            objMFOrderInfo.RequestStatus = gridControl.GetCellValue(pRowHandler, "OrderStatus").ToString();
                            break;
                        }
                    case Constants.MFOrderType.Purchase:
                        {
                            objMFOrderInfo.OrderType = Constants.MFOrderType.Purchase;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.Purchase;
                            reportName = cmbMFReports.SelectedItem.ToString();
                            // On Portfolio the folio units are read, and on Position the holding
                            // units and average purchase NAV. Other reports fill neither.
                            if (reportName == "Portfolio Report")
                            {
                                objMFOrderInfo.FolioUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_FOLIO_UNITS).ToString());
                            }
                            else if (reportName == "Position Report")
                            {
                                objMFOrderInfo.HoldingUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS_BALANCE).ToString());
                                objMFOrderInfo.NAV = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "purchaseavgNAVStr").ToString());
                            }
                            break;
                        }
                    case Constants.MFOrderType.Redeem:
                        {
                            objMFOrderInfo.OrderType = Constants.MFOrderType.Redeem;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.Redeem;
                            reportName = cmbMFReports.SelectedItem.ToString();
                            if (reportName == "Portfolio Report")
                            {
                                objMFOrderInfo.FolioUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_FOLIO_UNITS).ToString());
                            }
                            else if (reportName == "Position Report")
                            {
                                objMFOrderInfo.HoldingUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS_BALANCE).ToString());
                                objMFOrderInfo.NAV = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "purchaseavgNAVStr").ToString());
                            }
                            break;
                        }
                    case Constants.MFOrderType.SIPPurchase:
                        {
                            objMFOrderInfo.OrderType = Constants.MFOrderType.SIPPurchase;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.SIPPurchase;
                            reportName = cmbMFReports.SelectedItem.ToString();
                            if (reportName == "Position Report")
                            {
                                objMFOrderInfo.HoldingUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS_BALANCE).ToString());
                                // For Position, the SIP purchase takes its NAV from MFDrFolioStr,
                                // while the other order types read purchaseavgNAVStr.
                                objMFOrderInfo.NAV = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "MFDrFolioStr").ToString());
                            }
                            else if (reportName == Constants.CONST_REQ_PORTFOLIO_REPORT)
                            {
                                // This branch compares the report name with
                                // CONST_REQ_PORTFOLIO_REPORT rather than the literal used by the
                                // other order types, so folio units are read only when that
                                // constant's text equals the combo's text.
                                objMFOrderInfo.FolioUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_FOLIO_UNITS).ToString());
                            }
                            break;
                        }
                    case Constants.MFOrderType.Switch:
                        {
                            objMFOrderInfo.OrderType = Constants.MFOrderType.Switch;
                            objMFOrderInfo.TradeType = Constants.MFOrderTradeType.Switch;
                            reportName = cmbMFReports.SelectedItem.ToString();
                            if (reportName == "Portfolio Report")
                            {
                                objMFOrderInfo.FolioUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_FOLIO_UNITS).ToString());
                            }
                            else if (reportName == "Position Report")
                            {
                                objMFOrderInfo.HoldingUnits = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, Constants.CONST_COL_UNITS_BALANCE).ToString());
                                objMFOrderInfo.NAV = Convert.ToDouble(gridControl.GetCellValue(pRowHandler, "purchaseavgNAVStr").ToString());
                            }
                            break;
                        }
                    // None sets no order or trade type. The common fields are still sent through
                    // the events below.
                    case Constants.MFOrderType.None:
                        break;
                }
                #endregion
                // After the switch, each path that did not return raises the tick request, then
                // OnModifyOrder, then opens order entry, in that order.
                RaiseTickRequest(Constants.CONST_EXCHANGE_MFUND, objMFOrderInfo.SchemeCode);
                if (OnModifyOrder != null)
                {
                    OnModifyOrder(objMFOrderInfo);
                }
                // ShowOrderEntry receives the grid's scheme code and the master's scrip code.
                this.ShowOrderEntry(objMFOrderInfo.SchemeCode, objMFOrderInfo.ScripCode);

                // The returned object is the same instance passed to OnModifyOrder, so changes a
                // subscriber makes to it are visible to the caller.
                return objMFOrderInfo;
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ORDER_INFO_6 + exp.Message + exp.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Maps the row's option code to a dividend or growth option and a plan option. Codes 1 and
        /// 2 both give the dividend option, with different plans. Code 3 gives growth with plan 2.
        /// Unknown codes leave both values untouched.
        /// </summary>
        private static void SetPlanOption(MFOrderInfo orderInfo)
        {
            // A null DividOption throws at Trim, before the null check, and the exception reaches
            // the caller's catch. The trimmed value is what gets matched, but an unknown code
            // keeps its original, untrimmed text.
            string option = orderInfo.DividOption.Trim();
            if (option != null)
            {
                switch (option)
                {
                    case Constants.CONST_OPTION_1:
                        orderInfo.DividOption = Constants.CONST_DIVIDEND_OPTION;
                        orderInfo.SchemePlanOption = Constants.CONST_PLAN_OPTION_1;
                        break;
                    case Constants.CONST_OPTION_2:
                        orderInfo.DividOption = Constants.CONST_DIVIDEND_OPTION;
                        orderInfo.SchemePlanOption = Constants.CONST_PLAN_OPTION_2;
                        break;
                    case Constants.CONST_OPTION_3:
                        orderInfo.SchemePlanOption = Constants.CONST_PLAN_OPTION_2;
                        orderInfo.DividOption = Constants.CONST_GROWTH_OPTION;
                        break;
                }
            }
        }

        private void gridControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only the right button reconfigures the menu. Other buttons do nothing here.
            if (e.ChangedButton == MouseButton.Right)
            {
                // A right-click focuses and selects the row under the pointer before the menu
                // opens, so the menu acts on that row rather than the row focused earlier.
                int selectedRowHandle = tableView.GetRowHandleByMouseEventArgs(e);
                // A click outside the data rows gives a negative handle. Focus then stays where it
                // was, while the menu items are still set up for the report.
                if (selectedRowHandle >= 0)
                {
                    tableView.FocusedRowHandle = selectedRowHandle;
                    tableView.SelectRow(selectedRowHandle);
                }
                // This dispatches on the report index. The default case returns and keeps the menu
                // states from the previous right-click.
                switch (cmbMFReports.SelectedIndex)
                {
                    //Order Report
                    case 0:
                        // Orders allow refresh, cancel and adding to a market watch.
                        mnugetlatest.IsEnabled = true;
                        mnuModify.IsEnabled = false;
                        mnuCancel.IsEnabled = true;
                        mnuPurchase.IsEnabled = false;
                        mnuSIP.IsEnabled = false;
                        mnuFSIP.IsEnabled = false;
                        mnuSwitch.IsEnabled = false;
                        mnuRedeem.IsEnabled = false;
                        mnuAddMarketWatch.IsEnabled = true;
                        break;
                    //Portfolio Report
                    case 1:
                        mnugetlatest.IsEnabled = true;
                        // Portfolio enables refresh, the five trading items and market watch, but
                        // not Modify or Cancel.
                        mnuModify.IsEnabled = false;
                        mnuCancel.IsEnabled = false;
                        mnuPurchase.IsEnabled = true;
                        mnuSIP.IsEnabled = true;
                        mnuFSIP.IsEnabled = true;
                        mnuSwitch.IsEnabled = true;
                        mnuRedeem.IsEnabled = true;
                        mnuAddMarketWatch.IsEnabled = true;
                        break;
                    //SIP Order Report
                    case 2:
                        mnugetlatest.IsEnabled = true;
                        // Modify and Cancel are enabled for SIP orders, and the Purchase item
                        // becomes the NAV-detail request.
                        mnuModify.IsEnabled = true;
                        mnuCancel.IsEnabled = true;
                        mnuPurchase.IsEnabled = true;
                        mnuPurchase.ToolTip = Constants.NAV_DETAIL_INFO;
                        mnuSIP.IsEnabled = false;
                        mnuFSIP.IsEnabled = false;
                        mnuSwitch.IsEnabled = false;
                        mnuRedeem.IsEnabled = false;
                        mnuAddMarketWatch.IsEnabled = true;
                        break;
                    //Positon Report
                    case 3:
                        mnugetlatest.IsEnabled = true;
                        mnuModify.IsEnabled = false;
                        mnuCancel.IsEnabled = false;
                        mnuPurchase.IsEnabled = true;
                        // On Position the Purchase item opens a purchase.
                        mnuPurchase.ToolTip = Constants.CONST_BTN_PURCHASE;
                        mnuSIP.IsEnabled = true;
                        mnuFSIP.IsEnabled = true;
                        mnuSwitch.IsEnabled = true;
                        mnuRedeem.IsEnabled = true;
                        mnuAddMarketWatch.IsEnabled = true;
                        break;
                    //Cash Statement Report
                    case 4:
                        // Cash Statement allows refresh only.
                        mnugetlatest.IsEnabled = true;
                        mnuModify.IsEnabled = false;
                        mnuCancel.IsEnabled = false;
                        mnuPurchase.IsEnabled = false;
                        mnuSIP.IsEnabled = false;
                        mnuFSIP.IsEnabled = false;
                        mnuSwitch.IsEnabled = false;
                        mnuRedeem.IsEnabled = false;
                        mnuAddMarketWatch.IsEnabled = false;
                        break;
                    //Customer Profile Report
                    case 5:
                        // Customer Profile allows refresh and the Purchase item, which is turned
                        // into the nominee request.
                        mnugetlatest.IsEnabled = true;
                        mnuModify.IsEnabled = false;
                        mnuCancel.IsEnabled = false;
                        mnuPurchase.IsEnabled = true;
                        mnuPurchase.ToolTip = Constants.CUSTOMER_TRANSACTION_INFO;
                        mnuSIP.IsEnabled = false;
                        mnuFSIP.IsEnabled = false;
                        mnuSwitch.IsEnabled = false;
                        mnuRedeem.IsEnabled = false;
                        mnuAddMarketWatch.IsEnabled = false;
                        break;
                    default:
                        return;
                }
            }
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Shortcuts: Enter refreshes and Escape closes the view. Ctrl+F2 focuses the detail
            // grid and Ctrl+C cancels. Alt+G, V, N and W run Get Latest, Save, Details and Add in
            // Market Watch.
            switch (Keyboard.Modifiers)
            {
                // PreviewKeyDown tunnels, so these shortcuts run before the focused child sees the
                // key, and Enter in a transfer amount box also triggers Get Latest. e.Handled is
                // not set here, so the child still receives the key.
                case ModifierKeys.None:
                    {
                        switch (e.Key)
                        {
                            case Key.Enter:
                                btnGetLatest_Click(null, null);
                                break;
                            case Key.Escape:
                                // Raises a view change with the MF report view constant and false.
                                GeneralEvents.Reference.OnViewChange(this, Constants.CONST_MF_REPORT_VIEW, false);
                                break;
                        }
                        break;
                    }

                case ModifierKeys.Control:
                    // Returns early when the key is reported as a system key, so the Ctrl
                    // shortcuts below are not acted on.
                    if (e.SystemKey == Key.System)
                    {
                        return;
                    }
                    if (e.Key == Key.F2)
                    {
                        // The Focus result is not used. Marking the key handled stops F2 from
                        // reaching the focused child.
                        bool isFocused = tableViewLastMFReport.Focus();
                        e.Handled = true;
                    }
                    // Ctrl+C is not marked handled, so the focused child can still process it
                    // after the cancel runs.
                    if (e.Key == Key.C)
                    {
                        btnCancel_Click(null, null);
                    }
                    break;
                case ModifierKeys.Alt:
                    {
                        // With Alt held, WPF reports the letter in SystemKey rather than Key,
                        // which is why this switch reads SystemKey.
                        switch (e.SystemKey)
                        {
                            case Key.G:
                                btnGetLatest_Click(null, null);
                                break;
                            case Key.V:
                                btnSave_Click(null, null);
                                break;
                            case Key.N:
                                btnOrderDet_Click(null, null);
                                break;
                            case Key.W:
                                btnMkt_Click(null, null);
                                break;
                        }
                        break;
                    }
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the border closes the detail panel with the same four steps used elsewhere.
            bdrSchemeDetials.Visibility = Visibility.Collapsed;
            bdrNamineeDet.Visibility = Visibility.Collapsed;
            rowReport.Height = new GridLength(0.0001, GridUnitType.Star);
            rowDetails.Height = new GridLength(0, GridUnitType.Pixel);
        }

        private void cmbSipType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Switching the SIP type empties the SIP lists at once, because those rows belong
                // to the other type. The user must refresh to load the new type.
                lstSipOrder.Clear();
                lstSipOrderHistory.Clear();
                // SelectedItem is null while DisplayCmbAndBtns empties the combo, so that call
                // clears the lists and returns here.
                if (cmbSipType.SelectedItem == null)
                {
                    return;
                }
                switch (cmbSipType.SelectedItem.ToString())
                {
                    case Constants.CONSTANT_CMB_SIP:
                        // Modify is disabled for plain SIPs because FormMFOrderInfoBuyOrSell
                        // refuses SIP modify.
                        btnModify.IsEnabled = false;
                        // The menu item is hidden as well, to match the disabled button.
                        mnuModify.IsVisible = false;
                        break;
                    default:
                        // Any other type, Switch or a portfolio type, enables Modify again.
                        btnModify.IsEnabled = true;
                        if (mnuModify != null)
                            mnuModify.IsVisible = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_TYPE_SELECTION_CHANGE + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends an Order Report reply and makes it the visible report. The grid is bound to the
        /// order list whatever report the combo shows, so a reply that arrives after a switch
        /// replaces the other report's view.
        /// </summary>
        public void ParseMFOrderReport(List<OrderReportResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    // Responses can arrive on a worker thread. The rows are appended and the grid
                    // rebound on the UI thread while the grid lock is held. The lists are only
                    // appended to, so callers must clear them before each request.
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (OrderReportResponce item in para)
                                    lstOrderReport.Add(item);
                                gridControl.ItemsSource = lstOrderReport;
                                gridControl.RefreshData();
                                // SetMarketWatch chooses the list by the combo's index, so its
                                // scheme codes come from the selected report's list.
                                SetMarketWatch();
                                UpdateFooterValue();
                                ColuumnsDocking(cmbMFReports.SelectedItem.ToString());
                                // The two thread paths sort on different columns: SIPStartDate
                                // here and OrderDate in the same-thread branch.
                                gridControl.Columns["SIPStartDate"].SortOrder = ColumnSortOrder.Descending;
                                // Focusing row 0 gives the action buttons a valid row as soon as
                                // data arrives. Reapplying the filter keeps any filter chosen
                                // before the refresh.
                                tableView.FocusedRowHandle = 0;
                                tableView.SelectRow(0);
                                // The filter is applied from the current combo texts.
                                btnFilter_Click(null, null);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ORDER_REPORT_UPDATE + ex.Message + ex.StackTrace);
                            }
                        }));
                    }
                    else
                    {
                        foreach (OrderReportResponce item in para)
                            lstOrderReport.Add(item);
                        gridControl.ItemsSource = lstOrderReport;
                        gridControl.RefreshData();
                        SetMarketWatch();
                        UpdateFooterValue();
                        ColuumnsDocking(cmbMFReports.SelectedItem.ToString());
                        gridControl.Columns["OrderDate"].SortOrder = ColumnSortOrder.Descending;
                        tableView.FocusedRowHandle = 0;
                        tableView.SelectRow(0);
                        btnFilter_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_ORDER_REPORT + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a SIP reply. Before each row is added, its status is normalised and its group is
        /// filled from the scrip master.
        /// </summary>
        public void ParseMFSIPOrderReport(List<SIPOrderReportResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (SIPOrderReportResponce res in para)
                                {
                                    try
                                    {
                                        // A null RequestStatus throws at Trim, so that row is
                                        // logged and left out.
                                        string status = res.RequestStatus.Trim();
                                        if (status != null)
                                        {
                                            // "Not Triggered" and "In Process" are both shown as
                                            // pending, so that the pending entry in the scheme
                                            // filter matches them.
                                            if ((status == "Not Triggered") || (status == "In Process"))
                                            {
                                                res.RequestStatus = Constants.CONST_STATUS_PENDING;
                                            }
                                        }
                                        if (!string.IsNullOrEmpty(res.SchCode))
                                        {
                                            // The row's group is filled from the scrip master when
                                            // one is found. A failing row is logged and skipped,
                                            // so the other rows still load.
                                            if (!string.IsNullOrEmpty(MarketData.MFScripmaster[res.SchCode].Group))
                                            {
                                                res.Group = MarketData.MFScripmaster[res.SchCode].Group;
                                            }
                                        }
                                        // The row is added only after its status and group are
                                        // set. A failure before this point drops the row.
                                        lstSipOrder.Add(res);
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_ORDER_REPORT_UPDATE + ex.Message + ex.StackTrace);
                                    }
                                }
                                gridControl.ItemsSource = lstSipOrder;
                                gridControl.RefreshData();
                                SetMarketWatch();
                                UpdateFooterValue();
                                gridControl.Columns["SIPStartDate"].SortOrder = ColumnSortOrder.Descending;
                                tableView.FocusedRowHandle = 0;
                                tableView.SelectRow(0);
                                // Unlike the order reply, pinning here uses the combo's Text.
                                ColuumnsDocking(cmbMFReports.Text);
                                btnFilter_Click(null, null);
                                // An empty result, after filtering, raises a no-records
                                // confirmation. Only the cross-thread path does this.
                                if (gridControl.VisibleRowCount <= 0)
                                {
                                    RaiseOrderTradeConfirmation(Constants.CONST_SIP_NO_RECORDS);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_ORDER_REPORT_UPDATE + ex.Message + ex.StackTrace);
                            }
                        }));
                    }
                    else
                    {
                        // The same handling runs directly on the UI thread. Here row failures are
                        // logged with a null sender and a row-specific log constant.
                        foreach (SIPOrderReportResponce res in para)
                        {
                            try
                            {
                                string status = res.RequestStatus.Trim();
                                if (status != null)
                                {
                                    if ((status == "Not Triggered") || (status == "In Process"))
                                    {
                                        res.RequestStatus = Constants.CONST_STATUS_PENDING;
                                    }
                                }
                                if (!string.IsNullOrEmpty(res.SchCode))
                                {
                                    if (!string.IsNullOrEmpty(MarketData.MFScripmaster[res.SchCode].Group))
                                    {
                                        res.Group = MarketData.MFScripmaster[res.SchCode].Group;
                                    }
                                }
                                lstSipOrder.Add(res);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(null, Constants.CONST_SIP_ORDER_ROW + ex.Message + "-" + ex.StackTrace);
                            }
                        }
                        gridControl.ItemsSource = lstSipOrder;
                        gridControl.RefreshData();
                        SetMarketWatch();
                        UpdateFooterValue();
                        gridControl.Columns["SIPStartDate"].SortOrder = ColumnSortOrder.Descending;
                        tableView.FocusedRowHandle = 0;
                        tableView.SelectRow(0);
                        ColuumnsDocking(cmbMFReports.Text);
                        btnFilter_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_ORDER_REPORT + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a Portfolio reply. Unlike the order and SIP replies, it also restores the saved
        /// layout before the totals and pinning.
        /// </summary>
        public void ParseMFPortfolioReport(List<PortfolioResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (PortfolioResponce res in para)
                                {
                                    lstPortfolio.Add(res);
                                }
                                gridControl.ItemsSource = lstPortfolio;
                                gridControl.RefreshData();
                                SetMarketWatch();
                                RestoreLayout();
                                UpdateFooterValue();
                                ColuumnsDocking(cmbMFReports.Text);
                                // Sorts the rows in descending order by NAVDateStr, using that
                                // column's own value comparison.
                                gridControl.Columns["NAVDateStr"].SortOrder = ColumnSortOrder.Descending;
                                tableView.FocusedRowHandle = 0;
                                tableView.SelectRow(0);
                                btnFilter_Click(null, null);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_PORT_FOLIO_REPORT + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        foreach (PortfolioResponce res in para)
                        {
                            lstPortfolio.Add(res);
                        }
                        gridControl.ItemsSource = lstPortfolio;
                        gridControl.RefreshData();
                        SetMarketWatch();
                        RestoreLayout();
                        UpdateFooterValue();
                        ColuumnsDocking(cmbMFReports.Text);
                        gridControl.Columns["NAVDateStr"].SortOrder = ColumnSortOrder.Descending;
                        tableView.FocusedRowHandle = 0;
                        tableView.SelectRow(0);
                        btnFilter_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_PORT_FOLIO_REPORT + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a Position reply and collects one market-watch item per row. A scheme that
        /// appears in several rows is added once for each row.
        /// </summary>
        public void ParseMFRepPositionReport(List<PositionReportResponse> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                // The list is cleared first, so the batch sent afterwards holds
                                // only the schemes of this reply.
                                lstMFMarketWatch.Clear();
                                foreach (PositionReportResponse res in para)
                                {
                                    // The NAV from the response is saved as the previous NAV
                                    // before any tick changes it. Only the cross-thread path does
                                    // this.
                                    res.PreviousNAV = res.CurrentNAV;
                                    lstPosition.Add(res);
                                    cusItem = new MarketWatchItem();
                                    cusItem.Exchange = Constants.CONST_EXCHANGE_MFUND;
                                    cusItem.ScripCode = res.SchCode;
                                    lstMFMarketWatch.Add(cusItem);
                                }
                                gridControl.ItemsSource = lstPosition;
                                gridControl.RefreshData();
                                SetMarketWatch();
                                RestoreLayout();
                                UpdateFooterValue();
                                ColuumnsDocking(cmbMFReports.Text);
                                tableView.FocusedRowHandle = 0;
                                tableView.SelectRow(0);
                                btnFilter_Click(null, null);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CASHSTMT_RES + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        lstMFMarketWatch.Clear();
                        foreach (PositionReportResponse res in para)
                        {
                            lstPosition.Add(res);
                            cusItem = new MarketWatchItem();
                            cusItem.Exchange = Constants.CONST_EXCHANGE_MFUND;
                            cusItem.ScripCode = res.SchCode;
                            lstMFMarketWatch.Add(cusItem);
                        }
                        gridControl.ItemsSource = lstPosition;
                        gridControl.RefreshData();
                        SetMarketWatch();
                        RestoreLayout();
                        UpdateFooterValue();
                        ColuumnsDocking(cmbMFReports.Text);
                        tableView.FocusedRowHandle = 0;
                        tableView.SelectRow(0);
                        btnFilter_Click(null, null);
                    }
                }
                // After loading, every position's scheme is sent as one market-watch batch so that
                // ticks start flowing into UpdatePrice. This runs outside the lock and
                // outside the dispatcher call.
                if (OnMultipleScripAdded != null)
                {
                    OnMultipleScripAdded(this, Constants.CONST_EXCHANGE_MFUND, lstMFMarketWatch);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CASHSTMT_RES + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a Cash Statement reply. No scheme filter, pinning or filter reapply runs, and
        /// UpdateFooterValue clears the footer because this report has no totals.
        /// </summary>
        public void ParseMFCashStatementResponce(List<CashStatementResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (CashStatementResponce res in para)
                                {
                                    lstCashStatement.Add(res);
                                }
                                gridControl.ItemsSource = lstCashStatement;
                                gridControl.RefreshData();
                                UpdateFooterValue();
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CASHSTMT_RES_UPDATE + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        foreach (CashStatementResponce res in para)
                        {
                            lstCashStatement.Add(res);
                        }
                        gridControl.ItemsSource = lstCashStatement;
                        gridControl.RefreshData();
                        UpdateFooterValue();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CASHSTMT_RES + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs the same steps for a Customer Profile reply: append, rebind and clear the footer.
        /// </summary>
        public void ParseMFRepCustomerProfileResponce(List<CustomerProfileResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (CustomerProfileResponce res in para)
                                {
                                    lstCustomerProfile.Add(res);
                                }
                                gridControl.ItemsSource = lstCustomerProfile;
                                gridControl.RefreshData();
                                UpdateFooterValue();
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CUSTOMER_PROFILE_RES + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        foreach (CustomerProfileResponce res in para)
                        {
                            lstCustomerProfile.Add(res);
                        }
                        gridControl.ItemsSource = lstCustomerProfile;
                        gridControl.RefreshData();
                        UpdateFooterValue();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_CUSTOMER_PROFILE_RES + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a SIP history reply to the detail list. The main grid's rows are not touched.
        /// </summary>
        public void ParseMFSIPOrderHistory(List<SIPOrderHistoryResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                // LastMFSchemewiese cleared this list before the request, so one
                                // reply fills it. A second reply to the same request would be
                                // appended to the first.
                                foreach (SIPOrderHistoryResponce res in para)
                                {
                                    lstSipOrderHistory.Add(res);
                                }
                                // The details panel opens with a 70:30 split only when history
                                // rows exist. An empty reply leaves it hidden.
                                if (lstSipOrderHistory.Count > 0)
                                {
                                    bdrSchemeDetials.Visibility = Visibility.Visible;
                                    bdrNamineeDet.Visibility = Visibility.Visible;
                                    rowReport.Height = new GridLength(70, GridUnitType.Star);
                                    rowDetails.Height = new GridLength(30, GridUnitType.Star);
                                    gridLastMFReport.ItemsSource = lstSipOrderHistory;
                                    gridLastMFReport.RefreshData();
                                    UpdateFooterValue();
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_HISTORY_RES + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        foreach (SIPOrderHistoryResponce res in para)
                        {
                            lstSipOrderHistory.Add(res);
                        }
                        if (lstSipOrderHistory.Count > 0)
                        {
                            bdrSchemeDetials.Visibility = Visibility.Visible;
                            bdrNamineeDet.Visibility = Visibility.Visible;
                            rowReport.Height = new GridLength(70, GridUnitType.Star);
                            rowDetails.Height = new GridLength(30, GridUnitType.Star);
                            gridLastMFReport.ItemsSource = lstSipOrderHistory;
                            gridLastMFReport.RefreshData();
                            UpdateFooterValue();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_SIP_HISTORY_RES + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Appends a nominee reply. NamineeDetRequest cleared the list before the request.
        /// </summary>
        public void ParseMFRepNamineeDetails(List<NamineeDetailsResponce> para)
        {
            try
            {
                lock (gridControl)
                {
                    if (gridControl.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        gridControl.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                foreach (NamineeDetailsResponce res in para)
                                {
                                    lstNamineeDetails.Add(res);
                                }
                                // The panel opens only when rows exist. An empty reply leaves it
                                // hidden.
                                if (lstNamineeDetails.Count > 0)
                                {
                                    bdrSchemeDetials.Visibility = Visibility.Visible;
                                    bdrNamineeDet.Visibility = Visibility.Visible;
                                    rowReport.Height = new GridLength(70, GridUnitType.Star);
                                    rowDetails.Height = new GridLength(30, GridUnitType.Star);
                                    // The nominee rows are shown in the same detail grid as the
                                    // SIP history. Each response replaces that grid's source.
                                    gridLastMFReport.ItemsSource = lstNamineeDetails;
                                    gridLastMFReport.RefreshData();
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.CreateLog(this, Constants.CONST_NOMINEE_RES + ex.Message);
                            }
                        }));
                    }
                    else
                    {
                        foreach (NamineeDetailsResponce res in para)
                        {
                            lstNamineeDetails.Add(res);
                        }
                        if (lstNamineeDetails.Count > 0)
                        {
                            bdrSchemeDetials.Visibility = Visibility.Visible;
                            bdrNamineeDet.Visibility = Visibility.Visible;
                            rowReport.Height = new GridLength(70, GridUnitType.Star);
                            rowDetails.Height = new GridLength(30, GridUnitType.Star);
                            gridLastMFReport.ItemsSource = lstNamineeDetails;
                            gridLastMFReport.RefreshData();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.CreateLog(this, Constants.CONST_NOMINEE_RES + ex.Message + ex.StackTrace);
            }
        }

        private void TxtNseToMF_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Decimal-only key filtering keeps the transfer amounts numeric before they are sent
            // as text.
            GraphSettings.ControlExtensions.IsNumericKey(txtNseToMF, e, true);
        }
        /// <summary>
        /// Applies the same key filter, with the same flag, to the amount box for transfers from
        /// the MF segment.
        /// </summary>
        private void TxtMFToNse_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GraphSettings.ControlExtensions.IsNumericKey(txtMFToNse, e, true);
        }
    }
}
