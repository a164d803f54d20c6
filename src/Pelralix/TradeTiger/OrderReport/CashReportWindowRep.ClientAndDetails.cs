/*
 * Fills and reads the per-user state of a cash report window: which DP client ids a list shows,
 * which login id and client code go with the current user, and which report and controls are
 * active. The user type in UserInfo.UserId drives most branches, and Customer, Dealer and
 * SubDealer each take their own path. A Dealer with advance order both allowed and enabled reads
 * the AdminUserInfo in it.SelectedItem instead of the fixed dealer constants. Several methods
 * prepare shared DataTables on ReportServices.RequestUtilityNew.ObjRequestUtilityNew so they are
 * non-null before use. Most methods catch any exception, log it through
 * GeneralEvents.Reference.LogError and return a default instead of rethrowing.
 */
namespace Pelralix.TradeTiger.OrderReport {
    using System;
    using System.Data;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;

    public partial class CashReportWindowRep
    {
        /// <summary>
        /// Rebuilds the items of hx from up to five fixed id slots chosen by user type. Dealers
        /// without advance order and subdealers use Constants.DPClientId1 to 5, and customers use
        /// Constants.CustomerDPId1 to 5. Any other user, including a dealer with advance order
        /// enabled, ends with an empty list. Slots are added in order 1 to 5, skipping null, empty
        /// or already present values. It touches a WPF control, so it must run on the thread that
        /// owns hx; UpdateDPClientId is the entry that ensures this.
        /// </summary>
        private void FillDPClientIds()
        {
            try
            {
                // Clearing first makes each call a full refill rather than an append; the Contains
                // checks below only stop duplicates within this one fill.
                hx.Items.Clear();
                // Read once so every branch below tests the same user type.
                Constants.User userType = UserInfo.UserId;

                // Example: a Dealer with IsAdvanceOrderEnabled false takes this branch; the same
                // Dealer with it true matches neither branch, so the list stays empty.
                if ((userType == Constants.User.Dealer && !Constants.UserSettings.IsAdvanceOrderEnabled) || userType == Constants.User.SubDealer)
                {
                    // Contains compares by equality, so if slot 2 holds the same id as slot 1 only
                    // one item is added.
                    if (!string.IsNullOrEmpty(Constants.DPClientId1) && !hx.Items.Contains(Constants.DPClientId1.ToString()) && Constants.DPClientId1.ToString() != "")
                    {
                        hx.Items.Add(Constants.DPClientId1);
                    }
                    if (!string.IsNullOrEmpty(Constants.DPClientId2) && !hx.Items.Contains(Constants.DPClientId2.ToString()) && Constants.DPClientId2.ToString() != "")
                    {
                        hx.Items.Add(Constants.DPClientId2);
                    }
                    if (!string.IsNullOrEmpty(Constants.DPClientId3) && !hx.Items.Contains(Constants.DPClientId3.ToString()) && Constants.DPClientId3.ToString() != "")
                    {
                        hx.Items.Add(Constants.DPClientId3);
                    }
                    if (!string.IsNullOrEmpty(Constants.DPClientId4) && !hx.Items.Contains(Constants.DPClientId4.ToString()) && Constants.DPClientId4.ToString() != "")
                    {
                        hx.Items.Add(Constants.DPClientId4);
                    }
                    if (!string.IsNullOrEmpty(Constants.DPClientId5) && !hx.Items.Contains(Constants.DPClientId5.ToString()) && Constants.DPClientId5.ToString() != "")
                    {
                        hx.Items.Add(Constants.DPClientId5);
                    }
                }
                else if (userType == Constants.User.Customer)
                {
                    // The same rule applies to customers.
                    if (!string.IsNullOrEmpty(Constants.CustomerDPId1) && !hx.Items.Contains(Constants.CustomerDPId1) && Constants.CustomerDPId1.ToString() != "")
                    {
                        hx.Items.Add(Constants.CustomerDPId1);
                    }
                    if (!string.IsNullOrEmpty(Constants.CustomerDPId2) && !hx.Items.Contains(Constants.CustomerDPId2) && Constants.CustomerDPId2.ToString() != "")
                    {
                        hx.Items.Add(Constants.CustomerDPId2);
                    }
                    if (!string.IsNullOrEmpty(Constants.CustomerDPId3) && !hx.Items.Contains(Constants.CustomerDPId3) && Constants.CustomerDPId3.ToString() != "")
                    {
                        hx.Items.Add(Constants.CustomerDPId3);
                    }
                    if (!string.IsNullOrEmpty(Constants.CustomerDPId4) && !hx.Items.Contains(Constants.CustomerDPId4) && Constants.CustomerDPId4.ToString() != "")
                    {
                        hx.Items.Add(Constants.CustomerDPId4);
                    }
                    if (!string.IsNullOrEmpty(Constants.CustomerDPId5) && !hx.Items.Contains(Constants.CustomerDPId5) && Constants.CustomerDPId5.ToString() != "")
                    {
                        hx.Items.Add(Constants.CustomerDPId5);
                    }
                }

                // Moves the selection to the first added id, whatever was selected before the
                // refill.
                hx.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // The error is only logged, so the list may be left with just the slots added
                // before the failure.
                GeneralEvents.Reference.LogError("" + ex.ToString());
            }
        }

        /// <summary>
        /// Public refresh of the DP id list that can be called from any thread. A caller off the
        /// dispatcher thread of hx has the fill marshalled onto it, and a caller already on it runs
        /// FillDPClientIds directly.
        /// </summary>
        public void UpdateDPClientId()
        {
            try
            {
                if (hx.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Invoke is synchronous, so the calling thread blocks until the fill has
                    // finished on the UI thread.
                    hx.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { FillDPClientIds(); }));
                }
                else
                {
                    FillDPClientIds();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the login id for the current user type: the customer's own id, the dealer id for
        /// subdealers and plain dealers, or the LoginID of the AdminUserInfo chosen in it for a
        /// dealer with advance order allowed and enabled. Unknown user types get an empty string.
        /// </summary>
        private string GetLoginId()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Customer:
                        return Constants.CustomerLoginId;
                    case Constants.User.Dealer:
                        // Advance order needs both the global flag and the user setting; if either
                        // is false the dealer's own id is used.
                        if (Constants.IsAdvanceOrderAllowed && Constants.UserSettings.IsAdvanceOrderEnabled)
                        {
                            // With no selection, or an item that is not an AdminUserInfo, the
                            // as-cast yields null, the next line throws, and the catch returns an
                            // empty string after logging.
                            AdminUserInfo selectedUser = it.SelectedItem as AdminUserInfo;
                            return selectedUser.LoginID;
                        }
                        return Constants.DealerLoginId;
                    case Constants.User.SubDealer:
                        return Constants.DealerLoginId;
                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same branch conditions as GetLoginId but returns client codes, so for a given
        /// state both methods describe the same user. For a Customer it returns CustomerCode, for a
        /// dealer in advance order mode the selected CustomerID, otherwise DealerCode or an empty
        /// string.
        /// </summary>
        private string GetClientCode()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Customer:
                        return Constants.CustomerCode;
                    case Constants.User.Dealer:
                        if (Constants.IsAdvanceOrderAllowed && Constants.UserSettings.IsAdvanceOrderEnabled)
                        {
                            AdminUserInfo selectedUser = it.SelectedItem as AdminUserInfo;
                            return selectedUser.CustomerID;
                        }
                        return Constants.DealerCode;
                    case Constants.User.SubDealer:
                        return Constants.DealerCode;
                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Looks up the order id stored in he for a request id. An unknown request id and a logged
        /// error both return an empty string, so callers cannot tell the two apart.
        /// </summary>
        public string GetOrderID(string ReqID)
        {
            try
            {
                if (he.ContainsKey(ReqID))
                {
                    return he[ReqID];
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes the rows of dtReportDetails while its columns stay, so it can be refilled with
        /// the same schema.
        /// </summary>
        private void ClearReportDetails()
        {
            try
            {
                dtReportDetails.Rows.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as ClearReportDetails, for dtReportTrade: rows go, columns stay.
        /// </summary>
        private void ClearReportTrades()
        {
            try
            {
                dtReportTrade.Rows.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the columns of the shared dtBktDetails table from the public properties of
        /// BracketOrderDetail, one column per property named after it. The table is created first
        /// when it is null. A column is added only when no column of that name exists, so repeated
        /// calls leave the schema unchanged instead of adding duplicates.
        /// </summary>
        public void BraketOrderDetails()
        {
            try
            {
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails == null)
                {
                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails = new DataTable("");
                }

                // Column order follows GetProperties, whose order .NET does not guarantee, so code
                // reading this table should look columns up by name.
                for (int i = 0; i < typeof(BracketOrderDetail).GetProperties().Length; i++)
                {
                    DataColumn column = new DataColumn(typeof(BracketOrderDetail).GetProperties()[i].Name, Type.GetType(""));
                    string typeName = typeof(BracketOrderDetail).GetProperties()[i].PropertyType.Name;
                    if (typeName != null)
                    {
                        if (typeName == "")
                        {
                            column.DataType = Type.GetType("");
                        }
                        else if (typeName == "")
                        {
                            column.DataType = Type.GetType("");
                        }
                        else if (typeName == "")
                        {
                            column.DataType = Type.GetType("");
                        }
                        else if (typeName == "")
                        {
                            column.DataType = Type.GetType("");
                        }
                    }

                    // Locking on the table instance makes the exists-check and Add one step for
                    // any code locking the same table, so two callers cannot both add one column.
                    lock (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails)
                    {
                        if (!ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails.Columns.Contains(typeof(BracketOrderDetail).GetProperties()[i].Name))
                        {
                            ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails.Columns.Add(column);
                        }
                    }

                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails.PrimaryKey = new DataColumn[] { ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails.Columns[""] };
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Ensures the shared trail details table exists. Both record counters are reset to zero on
        /// each call, even when the table already existed, while any rows in dtTrlDetails are kept.
        /// </summary>
        public void GetTrailDetail()
        {
            try
            {
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails == null)
                {
                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails = new DataTable("");
                }
                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.recordcount = 0;
                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.totalCrntRecdCountNCTrailDet = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only creates dtNewOrderDetails when it is null; an existing table keeps its rows and
        /// columns.
        /// </summary>
        public void GetOrderDetailNew()
        {
            try
            {
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails == null)
                {
                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails = new DataTable("");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs when the report choice in hk changes: it sets fn to false, stores the new index in
        /// gu and sets the title from the selected name. On a locked terminal it resets the view
        /// and may stop there. Otherwise it empties dicReportsFromLayout and then runs the load
        /// steps below in a fixed order.
        /// </summary>
        [Modifications("2014-01-10", "isGetLatest Flag set false Bcoze is not getlatest click", "2.4.0.7")]
        private void cmbReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                fn = false;
                gu = hk.SelectedIndex;
                SetReportTitle(hk.SelectedItem.ToString());
                // On a locked terminal the view is reset first, and the method returns before
                // loading anything when dicReportsFromLayout has the checked key or fq returns
                // false.
                if (Constants.IsTerminalLocked)
                {
                    ResetReportView();
                    if (Constants.dicReportsFromLayout.ContainsKey(""))
                    {
                        return;
                    }
                    if (!fq(""))
                    {
                        return;
                    }
                }
                else if (Constants.dicReportsFromLayout.Count > 0)
                {
                    // With the terminal unlocked, entries in dicReportsFromLayout are removed
                    // before the new report loads.
                    Constants.dicReportsFromLayout.Clear();
                }

                // Columns are chosen by index, while grid columns, buttons and data are chosen by
                // the selected name.
                LoadReportColumns(hk.SelectedIndex);
                // SaveLayout runs before the grid columns change and LoadLayout after the data and
                // report are loaded, so the layout is saved and then reapplied around the rebuild.
                SaveLayout(gridControl);
                SetGridColumns(hk.SelectedItem.ToString());
                SetButtonVisibility(hk.SelectedItem.ToString());
                LoadReportData(hk.SelectedItem.ToString());
                LoadReport(hk.SelectedIndex);
                LoadLayout(gridControl);
                // Set last, so it changes only when all steps above succeed; an exception leaves
                // the previous report name stored.
                Constants.SelectedOldCashReport = hk.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Public way to run the same handler as Alt+G, with null sender and arguments.
        /// </summary>
        public void GetLatestReport()
        {
            Get_Latest_Embedded(null, null);
        }

        /// <summary>
        /// On a new choice in it, the CustomerID of the selected AdminUserInfo is applied, and
        /// reports are refreshed only when a report is also chosen in hk. The direct cast throws
        /// for an item of another type, and that is caught and logged.
        /// </summary>
        private void cmbCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (it.SelectedItem != null)
                {
                    SetSelectedCustomer(((AdminUserInfo)it.SelectedItem).CustomerID);
                    if (hk.SelectedItem != null)
                    {
                        ReportDataManager.Instance.RefreshReports();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the report window, chosen by the exact modifier state.
        /// Keyboard.Modifiers must equal a single value, so for example Alt+Shift+G matches no case
        /// and does nothing here. Alt combinations arrive in WPF as Key.System, which is why the
        /// Alt branch reads e.SystemKey instead of e.Key.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Alt:
                        // Constants.IsNewOrderControl picks between two order calls: this path
                        // passes OrderType or OrderInvoke values alone, the other passes a
                        // Constants.OrderType, a string, the focused grid row and false.
                        if (Constants.IsNewOrderControl)
                        {
                            switch (e.SystemKey)
                            {
                                case Key.G:
                                    Get_Latest_Embedded(null, null);
                                    break;
                                case Key.M:
                                    ProcessOrder(OrderType.Modify);
                                    break;
                                case Key.S:
                                    if (hk.SelectedItem.ToString() == "")
                                    {
                                        ProcessOrder(OrderInvoke.Convert);
                                    }
                                    else
                                    {
                                        ProcessOrder(OrderInvoke.SquareOff);
                                    }
                                    break;
                                case Key.C:
                                    ProcessOrder(OrderType.Cancel);
                                    break;
                                case Key.V:
                                    btnViewDetails_Click(null, null);
                                    break;
                                case Key.D:
                                    // Unlike the path below, Alt+D here reprices only when
                                    // hr.Content matches a fixed string, and Alt+A launches only
                                    // when hq's content text matches one.
                                    if (hr.Content == (object)"")
                                    {
                                        btnReprice_Click(null, null);
                                    }
                                    break;
                                case Key.N:
                                    btnNewOrder_Click(null, null);
                                    break;
                                case Key.W:
                                    btnWatch_Click(null, null);
                                    break;
                                case Key.A:
                                    if (hq.Content.ToString() == "")
                                    {
                                        ProcessOrder(OrderInvoke.Launch);
                                    }
                                    break;
                                case Key.Q:
                                    btnQuickOrder_Click(null, null);
                                    break;
                                case Key.E:
                                    btnExport_Click(null, null);
                                    break;
                                case Key.L:
                                    btnLog_Click(null, null);
                                    break;
                                case Key.T:
                                    btnTrades_Click(null, null);
                                    break;
                                case Key.R:
                                    // In this path Alt+R re-orders for any selected report, with
                                    // no argument.
                                    ReOrder();
                                    break;
                            }
                        }
                        else
                        {
                            // Here the same letters map to mostly the same actions, but Alt+D and
                            // Alt+A run without the content checks, and Alt+R re-orders only for
                            // one report name.
                            switch (e.SystemKey)
                            {
                                case Key.G:
                                    Get_Latest_Embedded(null, null);
                                    break;
                                case Key.M:
                                    // Each ProcessOrder call in this path, and ReOrder, acts on
                                    // gvCash.FocusedRow, the row that has focus at the time of the
                                    // key.
                                    ProcessOrder(Constants.OrderType.Modify, "", gvCash.FocusedRow, false);
                                    break;
                                case Key.S:
                                    if (hk.SelectedItem.ToString() == "")
                                    {
                                        ProcessOrder(Constants.OrderType.Convert, "", gvCash.FocusedRow, false);
                                    }
                                    else
                                    {
                                        ProcessOrder(Constants.OrderType.SquareOff, "", gvCash.FocusedRow, false);
                                    }
                                    break;
                                case Key.C:
                                    ProcessOrder(Constants.OrderType.Cancel, "", gvCash.FocusedRow, false);
                                    break;
                                case Key.V:
                                    btnViewDetails_Click(null, null);
                                    break;
                                case Key.D:
                                    btnReprice_Click(null, null);
                                    break;
                                case Key.N:
                                    btnNewOrder_Click(null, null);
                                    break;
                                case Key.W:
                                    btnWatch_Click(null, null);
                                    break;
                                case Key.A:
                                    ProcessOrder(Constants.OrderType.Launch, "", gvCash.FocusedRow, false);
                                    break;
                                case Key.Q:
                                    btnQuickOrder_Click(null, null);
                                    break;
                                case Key.E:
                                    btnExport_Click(null, null);
                                    break;
                                case Key.L:
                                    btnLog_Click(null, null);
                                    break;
                                case Key.T:
                                    btnTrades_Click(null, null);
                                    break;
                                case Key.R:
                                    if (hk.SelectedItem.ToString() == "")
                                    {
                                        ReOrder(gvCash.FocusedRow);
                                    }
                                    break;
                            }
                        }
                        break;
                    case ModifierKeys.Shift:
                        // Shift+F1 and Shift+F2 both move focus to gvCash and mark the key
                        // handled.
                        if (e.SystemKey != Key.System)
                        {
                            if (e.Key == Key.F2)
                            {
                                gvCash.Focus();
                                e.Handled = true;
                            }
                            else if (e.Key == Key.F1)
                            {
                                gvCash.Focus();
                                e.Handled = true;
                            }
                        }
                        break;
                    case ModifierKeys.Control:
                        // Control+F2 focuses jw and Control+E focuses gvCash, both marked handled;
                        // Control+C calls btnCopy_Click but leaves the event unhandled, so it
                        // keeps routing.
                        if (e.SystemKey != Key.System)
                        {
                            if (e.Key == Key.F2)
                            {
                                jw.Focus();
                                e.Handled = true;
                            }
                            if (e.Key == Key.E)
                            {
                                gvCash.Focus();
                                e.Handled = true;
                            }
                            if (e.Key == Key.C)
                            {
                                btnCopy_Click(null, null);
                            }
                        }
                        break;
                    // Escape closes this window through GeneralEvents. Plus, minus, F1 and F2 are
                    // only marked handled, and doing that in a Preview handler stops them reaching
                    // the controls below.
                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            case Key.Escape:
                                GeneralEvents.Reference.CloseWindow(this, "", false);
                                break;
                            case Key.Add:
                            case Key.F1:
                            case Key.OemPlus:
                                e.Handled = true;
                                break;
                            case Key.Subtract:
                            case Key.F2:
                            case Key.OemMinus:
                                e.Handled = true;
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.ToString());
            }
        }

        /// <summary>
        /// Collapses ju and jt and shrinks two rows: jc keeps a tiny star share of 0.0001 rather
        /// than zero, and jd is set to zero pixels.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ju.Visibility = Visibility.Collapsed;
            jt.Visibility = Visibility.Collapsed;
            jc.Height = new GridLength(0.0001, GridUnitType.Star);
            jd.Height = new GridLength(0d, GridUnitType.Pixel);
        }

        /// <summary>
        /// Invokes gd only when it is not null, so with nothing assigned the key press does
        /// nothing.
        /// </summary>
        private void tBHClick_KeyDown(object sender, KeyEventArgs e)
        {
            if (gd != null)
            {
                gd("", Constants.BrowserOption.Default, string.Empty);
            }
        }

        /// <summary>
        /// Sends the capital gain link with the id from GetLoginId, so for a dealer in advance
        /// order mode the selected customer's login id is passed.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (gd != null)
            {
                gd(Pelralix.TradeTiger.Links.WebLinks.capitalGainRpts, Constants.BrowserOption.Default, GetLoginId());
            }
        }

        private void txtTransferAmt_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Sets the visibility of ir, ho and ic and the content of jh by user type. Customers never
        /// see ir, and see ic instead of ho only when dynamic reports are both allowed and enabled.
        /// Dealers always see ho and see ir only with advance order allowed and enabled, while
        /// subdealers see ho only. Any other user type changes nothing.
        /// </summary>
        public void ControlVisiblity()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Customer:
                        ir.Visibility = Visibility.Collapsed;
                        if (Constants.IsDynamicRepAllowed && Constants.UserSettings.DynamicRep)
                        {
                            ho.Visibility = Visibility.Collapsed;
                            ic.Visibility = Visibility.Visible;
                            jh.Content = "";
                        }
                        else
                        {
                            ho.Visibility = Visibility.Visible;
                            ic.Visibility = Visibility.Collapsed;
                            jh.Content = "";
                        }
                        break;
                    case Constants.User.Dealer:
                        jh.Content = "";
                        ho.Visibility = Visibility.Visible;
                        ic.Visibility = Visibility.Collapsed;
                        if (Constants.IsAdvanceOrderAllowed && Constants.UserSettings.IsAdvanceOrderEnabled)
                        {
                            ir.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            ir.Visibility = Visibility.Collapsed;
                        }
                        break;
                    case Constants.User.SubDealer:
                        ir.Visibility = Visibility.Collapsed;
                        ho.Visibility = Visibility.Visible;
                        ic.Visibility = Visibility.Collapsed;
                        jh.Content = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("" + ex.ToString());
            }
        }
    }
}
