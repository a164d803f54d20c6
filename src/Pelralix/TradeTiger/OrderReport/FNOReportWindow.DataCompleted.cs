/*
 * Refreshes a report window's grid when that report's data finishes loading, and rebuilds the
 * grid's default filters from the current view model. DataCompleted is the entry point. It ignores
 * completions for other reports, rebinds the grid through LoadCurrentView, and then calls
 * LoadGridByDefault or LoadAdviserReport according to ReportName. LoadGridByDefault and
 * RestoreAdminGridLayout turn view-model selections (product type, order status, exchange list,
 * order type, scrip name) into DevExpress filter criteria. The remaining handlers save layouts,
 * react to the customer combo box, scroll or focus the grid, and expand its rows.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow : UserControl
    {
        /// <summary>
        /// Only Old_PrivilegeConfig saves the gcPrivilegeConfig layout; every other report saves
        /// gcReports. The grid layout is saved with ReportName before the privilege layout is
        /// written with the LOSS_BUY_SELL_OPEN_LAYOUT action. Any exception is logged and not
        /// rethrown, so a failed save leaves the caller running.
        /// </summary>
        void OnLayoutChange()
        {
            try
            {
                GridControl gc;
                if (ReportName == ReportsName.Old_PrivilegeConfig)
                {
                    gc = gcPrivilegeConfig;
                }
                else
                {
                    gc = gcReports;
                }
                GeneralController.SaveGridLayout(gc, ReportName);
                WritePrivileageLayout(Constants.eUserAction.LOSS_BUY_SELL_OPEN_LAYOUT);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[OnLayoutChange]ex.Message=" + ex.Message + " => ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Searches the visual tree depth-first and checks each child's Name before it descends
        /// into that child, so the first match in that order wins. If the matching element is not a
        /// T, the as cast gives null and the method returns null without searching further. It also
        /// returns null when the parent has no children.
        /// </summary>
        public T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            //find the controls using there name ,not their type.

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                string controlName = child.GetValue(FrameworkElement.NameProperty) as string;
                if (controlName == name)
                {
                    return child as T;
                }
                T result = FindVisualChildByName<T>(child, name);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when exchange is "BC" or "NC" and scripName is a key of that
        /// exchange's reverse scrip master. A miss on either of those two exchanges shows a message
        /// box before returning false. Any other exchange value returns false with no message, and
        /// an exception is logged and also gives false.
        /// </summary>
        public static bool IsAval(string exchange, string scripName)
        {
            try
            {
                switch (exchange)
                {
                    case "BC":
                        if (MarketData.ReverseBCScripMaster.ContainsKey(scripName))
                        {
                            return true;
                        }
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("This script is not supported in KPF.");
                        break;

                    case "NC":
                        if (MarketData.ReverseNCScripMaster.ContainsKey(scripName))
                        {
                            return true;
                        }
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("This script is not supported in KPF.");
                        break;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[IsAval]", ex);
                return false;
            }
        }

        /// <summary>
        /// Resets PressedKey to empty on a mouse press, the same reset the LostFocus handler below
        /// performs.
        /// </summary>
        void cmbCustomerList_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }

        private void cmbCustomerList_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbCustomerList.PressedKey = string.Empty;
        }

        /// <summary>
        /// A null selection, as when the list is cleared, does nothing. Otherwise
        /// ShowSeparateReportsWnd decides between loading a separate customer report and updating
        /// the windows' customer. In both cases this window's dg controls are cleared afterwards.
        /// </summary>
        void cmbCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cmbCustomerList.SelectedItem != null)
                {
                    if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                    {
                        GeneralController.LoadCustomerReport(MainWindow.Reference, ReportName);
                    }
                    else
                    {
                        GeneralController.UpdateWindowsCustomer(MainWindow.Reference, ReportName);
                    }
                    GeneralController.CleardgControls(this);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception in cmbCustomerList_SelectionChanged:", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the grid's default filter for the current report. Turnover and UlMargin build
        /// criteria from their view model. Old_PrivilegeConfig hands off to RestoreAdminGridLayout.
        /// Every other report only clears the filter. If the view model is not the expected type,
        /// the method returns early.
        /// </summary>
        void LoadGridByDefault()
        {
            try
            {
                TurnOverVM objTurnOverVM;
                UlMarginVM objUlMarginVM;
                var enumReportName = ReportName;
                switch (enumReportName)
                {
                    case ReportsName.Old_PrivilegeConfig:

                        // The table view is fetched before the filters are restored, and the group
                        // panel is hidden only when a view was found.
                        privileageConfigTV = GetTableViewCustomer();
                        RestoreAdminGridLayout(gcPrivilegeConfig);
                        if (privileageConfigTV != null)
                        {
                            privileageConfigTV.ShowGroupPanel = false;
                        }
                        break;

                    case ReportsName.Turnover:

                        // For Turnover, the type check comes before the filter reset below, so a
                        // view model of another type leaves the grid's current filter in place.
                        objTurnOverVM = derivativesOrderVM as TurnOverVM;
                        if (objTurnOverVM == null)
                            return;

                        // Column header texts are copied into the view model only when they are
                        // non-blank, so an empty header keeps the view model's previous value.
                        if (Constants.IsBO)
                        {
                            MainWindow.Reference.TrunOverSummaryByDate = false;

                            string strDateHeader = GetColumnHeaderText(gcReports, "golblDateHeader");

                            if (!string.IsNullOrWhiteSpace(strDateHeader))
                            {
                                objTurnOverVM.BseTurnOverColumnHeader = strDateHeader;
                            }

                            string strSummaryDateHeader = GetColumnHeaderText(gcReports, "golblSummaryDateHeader");

                            if (!string.IsNullOrWhiteSpace(strSummaryDateHeader))
                            {
                                objTurnOverVM.BseSummaryColumnHeader = strSummaryDateHeader;
                            }
                        }

                        //We are not applying any filter when data load completely.because NSE/BSE combined in one grid.
                        gcReports.FilterString = null;
                        // With ProductType.Text X, the format gives the criterion [Product
                        // Type]="X". The comparison with "All" is case-sensitive.
                        if (objTurnOverVM.ProductType != null)
                        {
                            if (!string.IsNullOrWhiteSpace(objTurnOverVM.ProductType.Text))
                            {
                                if (objTurnOverVM.ProductType.Text != "All")
                                {
                                    //Whenever data load on page then we apply by default filter as per selected "Product Type" & Product Name (other that ALL)
                                    gcReports.FilterCriteria = CriteriaOperator.Parse(string.Format("[Product Type]={0}{1}{0}", '"', objTurnOverVM.ProductType.Text));
                                }
                            }
                        }
                        //Apply filter on TurnOver
                        if (!string.IsNullOrWhiteSpace(objTurnOverVM.ExchangeRelatedLabelInGridViz))
                        {
                            // Unlike the product check, this one compares with upper-case "ALL".
                            // It is exact, so "All" here would still be split and used as an
                            // exchange name.
                            if (objTurnOverVM.ExchangeRelatedLabelInGridViz != "ALL")
                            {
                                // For example, "NSE BSE" splits into two entries and becomes
                                // Contains(Exchange,"NSE") Or Contains(Exchange,"BSE"), so a row
                                // matches if its Exchange contains either name.
                                string[] lstExchanges = objTurnOverVM.ExchangeRelatedLabelInGridViz.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                GroupOperator groupOperator = new GroupOperator();
                                groupOperator.OperatorType = GroupOperatorType.Or;
                                foreach (string strExchange in lstExchanges)
                                {
                                    groupOperator.Operands.Add(new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Exchange"), new OperandValue(strExchange)));
                                }
                                if (lstExchanges.Length > 0)
                                {
                                    // This is joined by And with any product type filter set
                                    // above, so when both apply both stay on the grid.
                                    gcReports.FilterCriteria = CriteriaOperator.And(gcReports.FilterCriteria, groupOperator);
                                }
                            }
                        }

                        // CollapseAllDetails is called only when the grid has grouping.
                        if (gcReports.GroupCount > 0)
                        {
                            gcReports.CollapseAllDetails(); //We collepse group rows whenever data load on page
                        }
                        break;

                    // For UlMargin the filter is cleared before the type check, so a view model of
                    // another type leaves the grid unfiltered.
                    case ReportsName.UlMargin:
                        //We are not applying any filter when data load completely.because NSE/BSE combined in one grid.
                        gcReports.FilterString = null;
                        objUlMarginVM = derivativesOrderVM as UlMarginVM;
                        if (objUlMarginVM == null)
                            return;

                        // Here the Text of ExchangeRelatedLabelInGrid, not a ProductType property,
                        // supplies the [Product Type] value.
                        if (objUlMarginVM.ExchangeRelatedLabelInGrid != null)
                        {
                            if (!string.IsNullOrWhiteSpace(objUlMarginVM.ExchangeRelatedLabelInGrid.Text))
                            {
                                if (objUlMarginVM.ExchangeRelatedLabelInGrid.Text != "All")
                                {
                                    //Whenever data load on page then we apply by default filter as per selected "Product Type" & Product Name (other that ALL)
                                    gcReports.FilterCriteria = CriteriaOperator.Parse(string.Format("[Product Type]={0}{1}{0}", '"', objUlMarginVM.ExchangeRelatedLabelInGrid.Text));
                                }
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(objUlMarginVM.ExchangeRelatedLabelInGridViz))
                        {
                            if (objUlMarginVM.ExchangeRelatedLabelInGridViz != "ALL")
                            {
                                // The split works the same as for Turnover: each space-separated
                                // name becomes one Contains test, and the tests are joined by Or.
                                string[] lstExchanges = objUlMarginVM.ExchangeRelatedLabelInGridViz.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                GroupOperator groupOperator = new GroupOperator();
                                groupOperator.OperatorType = GroupOperatorType.Or;
                                foreach (string strExchange in lstExchanges)
                                {
                                    groupOperator.Operands.Add(new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Exchange"), new OperandValue(strExchange)));
                                }
                                if (lstExchanges.Length > 0)
                                {
                                    // This replaces the product filter set earlier in this
                                    // case.
                                    gcReports.FilterCriteria = groupOperator;
                                }
                            }
                        }
                        break;
                    // Statement_of_Account and MarginStatement reach this case from DataCompleted,
                    // so their grids end with no filter.
                    default:

                        //We are not applying any filter when data load completely.because NSE/BSE combined in one grid.
                        gcReports.FilterString = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("In FNOReportWindow[LoadGridByDefault]. ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a chain of filters on the given grid from an NFOrderVM. Product type, order
        /// status, exchange list and order type are joined by And in that order. A non-empty scrip
        /// name then replaces the whole chain. When the view model is not an NFOrderVM, the grid
        /// keeps only the cleared filter.
        /// </summary>
        private void RestoreAdminGridLayout(GridControl gc)
        {
            try
            {
                gc.FilterString = null;
                NFOrderVM objNFOrderVM = derivativesOrderVM as NFOrderVM;
                if (objNFOrderVM == null)
                {
                    return;
                }
                //Apply filter as per selected "Product Type" (other than ALL)
                if (objNFOrderVM.ProductType != null)
                {
                    if (objNFOrderVM.ProductType.Text != null)
                    {
                        if (objNFOrderVM.ProductType.Text != "All")
                        {
                            gc.FilterCriteria = CriteriaOperator.Parse(string.Format("[Product Type]={0}{1}{0}", '"', objNFOrderVM.ProductType.Text));
                        }
                    }
                }

                //Apply filter as per selected order status
                if (objNFOrderVM.OrderStatus != "All")
                {
                    string statusFilter = string.Empty;
                    // The status is mapped without regard to case, so "partially executed" becomes
                    // "Partly Executed". Any value not listed passes through unchanged.
                    switch (objNFOrderVM.OrderStatus.ToUpper())
                    {
                        case "EXECUTED":
                            statusFilter = "Executed";
                            break;
                        case "PENDING":
                            statusFilter = "Pending";
                            break;
                        case "CANCELLED":
                            statusFilter = "Cancelled";
                            break;
                        case "REJECTED":
                            statusFilter = "Rejected";
                            break;
                        case "PARTIALLY EXECUTED":
                            statusFilter = "Partly Executed";
                            break;
                        default:
                            statusFilter = objNFOrderVM.OrderStatus;
                            break;
                    }
                    // statusFilter can be blank only when OrderStatus itself is blank and falls
                    // through to the default case.
                    if (!string.IsNullOrWhiteSpace(statusFilter))
                    {
                        // This is joined by And with the product type filter.
                        gc.FilterCriteria = CriteriaOperator.And(gc.FilterCriteria, CriteriaOperator.Parse(string.Format("[Order Status]={0}{1}{0}", '"', statusFilter)));
                    }
                }

                //Apply filter on exchanges
                if (!string.IsNullOrWhiteSpace(objNFOrderVM.ExchangeRelatedLabelInGridViz))
                {
                    if (objNFOrderVM.ExchangeRelatedLabelInGridViz != "ALL")
                    {
                        string[] lstExchanges = objNFOrderVM.ExchangeRelatedLabelInGridViz.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Each space-separated exchange name adds one Contains test on Exchange,
                        // and the tests are joined by Or.
                        GroupOperator groupOperator = new GroupOperator();
                        groupOperator.OperatorType = GroupOperatorType.Or;
                        foreach (string strExchange in lstExchanges)
                        {
                            groupOperator.Operands.Add(new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Exchange"), new OperandValue(strExchange)));
                        }
                        if (lstExchanges.Length > 0)
                        {
                            // This is joined by And with any product or status filter set above.
                            gc.FilterCriteria = CriteriaOperator.And(gc.FilterCriteria, groupOperator);
                        }
                    }
                }

                //Apply filter as per selected order type
                if (objNFOrderVM.OrderType != "All")
                {
                    string orderTypeFilter = string.Empty;
                    // Unlike the status switch, this match is case-sensitive: "SL-M" maps to "Stop
                    // Loss Market", but "lmt" passes through as "lmt".
                    switch (objNFOrderVM.OrderType)
                    {
                        case "LMT":
                            orderTypeFilter = "Limit";
                            break;
                        case "MKT":
                            orderTypeFilter = "Market";
                            break;
                        case "SL-M":
                            orderTypeFilter = "Stop Loss Market";
                            break;
                        default:
                            orderTypeFilter = objNFOrderVM.OrderType;
                            break;
                    }
                    if (!string.IsNullOrWhiteSpace(orderTypeFilter))
                    {
                        // This is joined by And with any earlier product, status or exchange filter.
                        gc.FilterCriteria = CriteriaOperator.And(gc.FilterCriteria, CriteriaOperator.Parse(string.Format("[Order Type]={0}{1}{0}", '"', orderTypeFilter)));
                    }
                }

                if (objNFOrderVM.ScripName != null)
                {
                    if (!string.IsNullOrWhiteSpace(objNFOrderVM.ScripName))
                    {
                        // This assignment replaces every criterion built above, so a set scrip
                        // name leaves the scrip-name equality as the only filter on the grid.
                        gc.FilterCriteria = CriteriaOperator.Parse(string.Format("[Scrip Name]={0}{1}{0}", '"', objNFOrderVM.ScripName));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("In FNOReportWindow[RestoreAdminGridLayout]. ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The key goes to mzSearch's preview handler first. A function key is converted from its
        /// WPF Key name to a WinForms Keys value through Enum.Parse on the name, which throws if
        /// the name has no match. That exception is caught and logged. Return triggers a customer
        /// search.
        /// </summary>
        void cmbCustomerList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                mzSearch.XComboBox_PreviewKeyDown(cmbCustomerList, e, false);

                if (mzSearch.IsFunctionKey(e))
                {
                    var key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                    var ret = GeneralController.protectedKeys.Contains(GeneralEvents.Reference, this, key);
                }

                if (e.Key == Key.Return)
                {
                    OnChangeUser(ReportOptions.Search_Customer);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("In FNOReportWindow[mzSearch]. ex=", ex.ToString());
            }
        }

        /// <summary>
        /// Acts only for an admin user with advance orders enabled and a subscriber to
        /// OnInsideRptCustChanged. SelectedItem is typed object, so != compares references with
        /// loggedInAdmin. The as cast stores null as windowsOwnerUser when the item is not an
        /// AdminUserInfo, and the event is raised with ReportName in either case.
        /// </summary>
        void LoadWindowsCustomerComboBox()
        {
            try
            {
                if (UserInfo.UserId == Constants.User.ADMIN)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && OnInsideRptCustChanged != null)
                    {
                        if (cmbCustomerList.SelectedItem != null)
                        {
                            if (GeneralController.loggedInAdmin != cmbCustomerList.SelectedItem)
                            {
                                GeneralController.windowsOwnerUser = cmbCustomerList.SelectedItem as AdminUserInfo;
                                GeneralEvents.SafeInvoke(OnInsideRptCustChanged, ReportName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("In FNOReportWindow[LoadWindowsCustomerComboBox]. ex=", ex.ToString());
            }
        }

        /// <summary>
        /// Every open window receives each completion. Top_Gainer and PRO_Adviser2 windows first
        /// handle Login_LCT_Error by raising OnFundTrasfer with Balance for Top_Gainer and Holding
        /// for PRO_Adviser2, then stop there.
        /// </summary>
        public void DataCompleted(ReportsName reportCompleted)
        {
            try
            {
                //For handeling only login certain time error so we atted this reportname
                if (this.ReportName == ReportsName.Top_Gainer || this.ReportName == ReportsName.PRO_Adviser2)
                {
                    if (reportCompleted == ReportsName.Login_LCT_Error)
                    {
                        if (OnFundTrasfer != null)
                        {
                            GeneralEvents.SafeInvoke(OnFundTrasfer, (this.CustomerCode), ((this.ReportName == ReportsName.Top_Gainer) ? FundTransferType.Balance : FundTransferType.Holding));
                        }
                        return;
                    }
                }


                // From here on only a completion for this window's own report does anything.
                if (reportCompleted != this.ReportName)
                {
                    return;
                }
                switch (this.ReportName)
                {
                    case ReportsName.Old_PrivilegeConfig:

                        // Dispatcher.Invoke runs UpdateExpandAllCustomers synchronously on the
                        // grid's thread before the row count is read. An empty grid shows the
                        // invalid-client notification and skips the expand and filter steps.
                        gcPrivilegeConfig.Dispatcher.Invoke(new Action(UpdateExpandAllCustomers));
                        this.SetOrderGridInitialFocus();
                        if (GetAdminGridcount() <= 0)
                        {
                            NotificationManager.Instance.PublishNotification(MainWindow.Reference, "Invalid Client Code. Please try again", BrushColor.Red);
                            return;
                        }

                        GridControl objGridPriviliage = gcPrivilegeConfig;

                        // isLoading is passed by ref, and SetGridLoaded runs only when
                        // SetGridLoading set it to true. The finally block keeps that pairing even
                        // if a later step throws.
                        bool isLoading = false;
                        try
                        {
                            GeneralController.SetGridLoading(objGridPriviliage, ref isLoading);

                            // Group rows are expanded first, then saved expanded rows are
                            // restored, then the default filters are applied.
                            this.ExpandAllGrouprows();
                            gcPrivilegeConfig.Dispatcher.Invoke(new Action(RestoreExpandedRows));
                            LoadGridByDefault();

                            // IsLoginReconncet is cleared only after the handler runs, so the
                            // details update fires once per reconnect. Without a subscriber the
                            // flag stays set.
                            if (Constants.IsLoginReconncet && OnUpdateDetailsReport != null)
                            {
                                OnUpdateDetailsReport();
                                Constants.IsLoginReconncet = false;
                            }
                        }
                        finally
                        {
                            if (isLoading)
                            {
                                GeneralController.SetGridLoaded(objGridPriviliage);
                            }
                        }
                        break;

                    case ReportsName.Turnover:
                        // ItemsSource is set to null before LoadCurrentView(false) so the grid
                        // binds afresh. WriteGeneric then warns about an empty grid, and an open
                        // separate Turnover window is closed.
                        gcReports.ItemsSource = null;
                        LoadCurrentView(false);
                        this.SetOrderGridInitialFocus();
                        LoadGridByDefault();
                        WriteGeneric();

                        if (GeneralController.IsWindowOpen(MainWindow.Reference, ReportsName.Turnover))
                        {
                            GeneralController.CloseWindow(MainWindow.Reference, ReportsName.Turnover, false);
                        }

                        break;

                    // These three reports share the same rebind and filter steps, with
                    // LoadGridByDefault choosing the filter per report.
                    case ReportsName.UlMargin:

                    case ReportsName.Statement_of_Account:

                    case ReportsName.MarginStatement:

                        gcReports.ItemsSource = null;
                        LoadCurrentView(false);
                        LoadGridByDefault();
                        break;

                    case ReportsName.PRO_Adviser2:

                    case ReportsName.Top_Gainer:

                        // Adviser reports rebind and then load their adviser data instead of
                        // default filters.
                        gcReports.ItemsSource = null;
                        LoadCurrentView(false);
                        LoadAdviserReport();
                        break;

                    default:
                        gcReports.ItemsSource = null;
                        LoadCurrentView(false);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[DataCompleted]ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        public void SetOrderGridInitialFocus()
        {
        }

        /// <summary>
        /// Scrolls the privilege-config view to its top for Old_PrivilegeConfig, and the other
        /// reports' view for every other report.
        /// </summary>
        void ResetGridScroll()
        {
            try
            {
                if (this.ReportName == ReportsName.Old_PrivilegeConfig)
                {
                    SetTopScroll(tvPrivilegeConfig, 0.0);
                }
                else
                {
                    SetTopScroll(gvOtherReports, 0.0);
                }   
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[ResetGridScroll]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only publishes the invalid-client notification when the grid count is zero or less.
        /// </summary>
        void WriteGeneric()
        {
            try
            {                
                if (GetAdminGridcount() <= 0)
                {
                    NotificationManager.Instance.PublishNotification(MainWindow.Reference, "Invalid Client Code. Please try again", BrushColor.Red);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[WriteGeneric]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A non-empty searchKey runs the reload in order: show loading, clear old data, refresh
        /// the grid, bind new data, load adviser data, update the summary. Clearing before binding
        /// keeps stale rows out of the new data. An empty or null key clears the report instead.
        /// </summary>
        void ReloadReport()
        {
            try
            {
                if (!string.IsNullOrEmpty(searchKey))
                {
                    ShowGridLoading(gcReports, false);
                    ClearReportData();
                    RefreshGrid(gcReports);
                    BindReportData();
                    LoadAdviserReport();
                    UpdateSummary();
                }
                else
                {
                    ClearReport();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[ReloadReport]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only Old_PrivilegeConfig, Turnover and UlMargin react, and other reports return without
        /// change. For Turnover the employee branch finds no view in UpdateCustomerPriviliageView
        /// and does nothing, so only the filter rebuild takes effect.
        /// </summary>
        public void RefreshOrderGrid(OrderGroup orderGroup = OrderGroup.NotSet)
        {
            try
            {
                switch (ReportName)
                {
                    case ReportsName.Old_PrivilegeConfig:
                        if (UserInfo.UserId == Constants.User.EMPLOYEE)
                        {
                            UpdateCustomerPriviliageView();
                        }
                        break;

                    case ReportsName.Turnover:
                        if (UserInfo.UserId == Constants.User.EMPLOYEE)
                        {
                            UpdateCustomerPriviliageView();
                        }

                        LoadGridByDefault();   //We are calling LoadGridByDefault() to apply filter.

                        break;

                    case ReportsName.UlMargin:

                        LoadGridByDefault();   //We are calling LoadGridByDefault() to apply filter.
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[RefreshOrderGrid]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A view is found only for Old_PrivilegeConfig. Pending edits are committed while a report
        /// is active, and then the view scrolls to and focuses row 0.
        /// </summary>
        void UpdateCustomerPriviliageView()
        {
            try
            {
                TableView gvTableView = null;
                if (ReportName == ReportsName.Old_PrivilegeConfig)
                {
                    gvTableView = tvPrivilegeConfig;
                }

                if (gvTableView != null)
                {
                    if (GeneralController.Instance.isRptActive == true)
                    {
                        gvTableView.CommitEditing();
                    }
                    gvTableView.TopRowIndex = 0;
                    gvTableView.FocusedRowIndex = 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[UpdateCustomerPriviliageView]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        public void ExpandDefaultRows()
        {
            try
            {
                // Expanding the default rows of gcPrivilegeConfig is left entirely to
                // GeneralController.
                GeneralController.ExpandDefaultRowsOperation(this, this.gcPrivilegeConfig);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[ExpandDefaultRows]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

        public void ExpandRows(GridControl grid)
        {
            try
            {
                bool isLoading=false;
                // The whole loop runs synchronously on the grid's UI thread. SetGridLoaded is
                // called when SetGridLoading set isLoading.
                grid.Dispatcher.Invoke(new System.Action(() =>
                {
                    try
                    {
                        GeneralController.SetGridLoading(grid, ref isLoading);
                        // VisibleRowCount is read again on each pass, and each index from zero up
                        // to that count is expanded in turn.
                        for (int i = 0; i < grid.VisibleRowCount; i++)
                        {
                            grid.ExpandMasterDetailHierarchy(i, true);
                        }
                    }
                    finally
                    {
                        if (isLoading)
                        {
                            GeneralController.SetGridLoaded(grid);
                        }
                    }
                }));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("FNOReportWindow[ExpandDefaultRows]" + "ex.Message=", ex.Message + " => " + ex.StackTrace);
            }
        }

    }
}
