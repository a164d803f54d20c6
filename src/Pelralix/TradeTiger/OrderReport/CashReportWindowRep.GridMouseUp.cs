/*
 * Handles a mouse-button release on the cash report grid of CashReportWindowRep, and what it does
 * depends on the selection index of hk. A left release on index 2 reads the GROUP_BY_DAY cell of
 * the focused row. Depending on that value it either moves hk to another index, or it clears the
 * last request ID, shows a bill request and, when settings and preferences allow, places a cash
 * advance order. On indexes 1 and 3 a left release copies a cell into jz and shows or collapses id
 * from the row's Order_Status and the user's OrderRights. A right release first focuses the row
 * under the pointer, resets jh, jq, js and jr, and then rebuilds the labels, Alt shortcuts, tags
 * and enabled flags of the elements ji to jp for the current index; any exception is written to
 * ErrorLog instead of propagating.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;


    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl, IComponentConnector
    {
        /// <summary>
        /// Mouse up event 
        /// </summary>
        private void gridcontrol_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The whole handler runs inside one try block. An exception from a cell lookup or from
            // any called service is logged at the end and the handler returns normally, so
            // property changes made before the throw stay in place.
            try
            {
                // An empty grid stops both the left and the right path here, so no focused-row
                // lookup is made and every element keeps the state the previous release gave it.
                if (gridControl.VisibleRowCount <= 0)
                {
                    // Returning here also skips the row focusing of the right-button path, since
                    // there is no row to focus.
                    return;
                }
                // Only the left and right buttons do anything; a release of any other button
                // matches neither branch and has no effect.
                if (e.ChangedButton == MouseButton.Left)
                {
                    // The left-button action depends on hk.SelectedIndex. Indexes 2, 3 and 1 are
                    // handled, and any other index does nothing on a left release.
                    switch (hk.SelectedIndex)
                    {
                        // Index 2 is the only left-click case that can change hk.SelectedIndex or
                        // send requests through TelnetDataProcessor.
                        case 2:
                            // The value read here belongs to the row the grid has focused when the
                            // button comes up. The same cell is read again on the next line and
                            // compared against seven fixed day codes.
                            if (Convert.ToString(gridControl.GetFocusedRowCellValue("GROUP_BY_DAY")) == null)
                            {
                                return;
                            }
                            string day = Convert.ToString(gridControl.GetFocusedRowCellValue("GROUP_BY_DAY"));
                            // Worked case: a focused row whose GROUP_BY_DAY is "SUN" sets hk to
                            // index 9 and then calls UIElementEx.LostContains on this control with
                            // two null arguments; "MON" does the same with index 8.
                            switch (day)
                            {
                                case "SUN":
                                    // SUN and MON call LostContains unconditionally, unlike WED,
                                    // THU and FRI below, which can skip it.
                                    hk.SelectedIndex = 9;
                                    UIElementEx.LostContains(this, null, null);
                                    break;
                                case "MON":
                                    hk.SelectedIndex = 8;
                                    UIElementEx.LostContains(this, null, null);
                                    break;
                                case "TUE":
                                    // TUE, SAT and NEST share three steps: they clear
                                    // ReportData.LastNseFnoRequestID, call
                                    // TelnetDataProcessor.ShowBillRequest with UIManager.Instance
                                    // and a string, and may then place an advance order. None of
                                    // them changes hk.
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    // TUE passes its own string here, while SAT and NEST both pass
                                    // "SAT". The third argument is null in all three cases.
                                    TelnetDataProcessor.ShowBillRequest(UIManager.Instance, "Estampa", null);
                                    // Because the checks are nested,
                                    // UserPreferences.AllowTradeFromBook is consulted only when
                                    // IsAdvanceOrderEnabled is true in UserSettings. Both must be
                                    // true for the order call.
                                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                    {
                                        if (UserPreferences.AllowTradeFromBook())
                                        {
                                            // The order goes out for
                                            // SessionInfo.Current.DepositoryUserId with the result
                                            // of RequiredString on it.SelectedValue. This break
                                            // leaves the day switch just as the break below would.
                                            TelnetDataProcessor.CashAdvanceOrder(SessionInfo.Current.DepositoryUserId, it.SelectedValue.RequiredString());
                                            break;
                                        }
                                    }
                                    // When either setting is off, only the request ID is cleared
                                    // and the bill request shown.
                                    break;
                                case "WED":
                                    // WED and THU both move hk to index 1. The index is set before
                                    // the check below, so it changes even when LostContains is
                                    // skipped.
                                    hk.SelectedIndex = 1;
                                    // LostContains is skipped only when ThePoint reports the
                                    // online report as selected, UserSettings.DynamicRep is on and
                                    // UserInfo.UserId equals Constants.User.BRANCH. For example, a
                                    // branch user with dynamic reports on the online report gets
                                    // the new index without the call.
                                    if (ThePoint.IsOnlineReportSelected() && (Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserId == Constants.User.BRANCH))
                                    {
                                        break;
                                    }
                                    UIElementEx.LostContains(this, null, null);
                                    break;
                                case "THU":
                                    // Same steps and condition as WED.
                                    hk.SelectedIndex = 1;
                                    if (ThePoint.IsOnlineReportSelected() && (Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserId == Constants.User.BRANCH))
                                    {
                                        break;
                                    }
                                    UIElementEx.LostContains(this, null, null);
                                    break;
                                case "FRI":
                                    // FRI moves hk to index 3 instead of 1, with the same skip
                                    // condition for LostContains.
                                    hk.SelectedIndex = 3;
                                    if (ThePoint.IsOnlineReportSelected() && (Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserId == Constants.User.BRANCH))
                                    {
                                        break;
                                    }
                                    UIElementEx.LostContains(this, null, null);
                                    break;
                                case "SAT":
                                    // SAT repeats the TUE steps, passing "SAT" to ShowBillRequest.
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    TelnetDataProcessor.ShowBillRequest(UIManager.Instance, "SAT", null);
                                    // Written as one && condition, this behaves the same as the
                                    // nested ifs in TUE and NEST, because && stops before
                                    // AllowTradeFromBook when advance orders are off.
                                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && UserPreferences.AllowTradeFromBook())
                                    {
                                        TelnetDataProcessor.CashAdvanceOrder(SessionInfo.Current.DepositoryUserId, it.SelectedValue.RequiredString());
                                        break;
                                    }
                                    break;
                                case "NEST":
                                    // NEST passes the same string as SAT, so the two produce
                                    // identical calls.
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    TelnetDataProcessor.ShowBillRequest(UIManager.Instance, "SAT", null);
                                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                    {
                                        if (UserPreferences.AllowTradeFromBook())
                                        {
                                            TelnetDataProcessor.CashAdvanceOrder(SessionInfo.Current.DepositoryUserId, it.SelectedValue.RequiredString());
                                            break;
                                        }
                                    }
                                    break;
                                // Any other day value, including an empty one, leaves hk, the
                                // request ID and id untouched.
                                default:
                                    break;
                            }
                            break;
                        // Index 3 copies the LTT cell into jz and then decides id's visibility
                        // from order rights.
                        case 3:
                            // The LTT cell is read through gvCash.FocusedRowHandle and copied into
                            // jz.Text before the rights check, so the text updates even when id
                            // ends up collapsed.
                            jz.Text = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "LTT"));
                            // With OrderRights disabled, id is always collapsed. With it enabled,
                            // the outcome depends on the logged-in user ID and on the row's
                            // Order_Status.
                            if (OrderRights.IsEnabled())
                            {
                                switch (UserInfo.UserId)
                                {
                                    // An ADMIN user leaves id with whatever visibility it already
                                    // had.
                                    case Constants.User.ADMIN:
                                        break;
                                    case Constants.User.BRANCH:
                                        // For BRANCH, a "NEW" status is decided by
                                        // OrderRights.BranchNew and "AMO-PENDING" by
                                        // OrderRights.BranchAmo. A true result shows id, a false
                                        // one collapses it, and any other status leaves id
                                        // unchanged.
                                        string gp = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (gp == null)
                                        {
                                            break;
                                        }
                                        // Worked case: a branch user on a row whose Order_Status
                                        // is "AMO-PENDING" fails the NEW test, reaches BranchAmo,
                                        // and id is collapsed if BranchAmo returns false.
                                        if (!(gp == "NEW"))
                                        {
                                            if (gp == "AMO-PENDING")
                                            {
                                                if (OrderRights.BranchAmo())
                                                {
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.BranchNew())
                                        {
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    case Constants.User.CLIENT:
                                        // CLIENT follows the same status rules, using ClientNew
                                        // for "NEW" and ClientAmo for "AMO-PENDING".
                                        string ps = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (ps == null)
                                        {
                                            break;
                                        }
                                        if (!(ps == "NEW"))
                                        {
                                            if (ps == "AMO-PENDING")
                                            {
                                                if (OrderRights.ClientAmo())
                                                {
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.ClientNew())
                                        {
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    default:
                                        // ADMIN, BRANCH and CLIENT have their own cases, so this
                                        // test picks out SUPER among the remaining user IDs. Any
                                        // other user ID leaves id unchanged.
                                        if (UserInfo.UserId == Constants.User.SUPER)
                                        {
                                            // SUPER uses SuperNew for "NEW" rows and SuperAmo for
                                            // "AMO-PENDING" rows, with the same outcomes: show,
                                            // collapse, or leave unchanged.
                                            string pa = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                            if (pa == null)
                                            {
                                                break;
                                            }
                                            if (!(pa == "NEW"))
                                            {
                                                if (pa == "AMO-PENDING")
                                                {
                                                    if (OrderRights.SuperAmo())
                                                    {
                                                        id.Visibility = Visibility.Visible;
                                                        break;
                                                    }
                                                    id.Visibility = Visibility.Collapsed;
                                                    break;
                                                }
                                                break;
                                            }
                                            if (OrderRights.SuperNew())
                                            {
                                                id.Visibility = Visibility.Visible;
                                                break;
                                            }
                                            id.Visibility = Visibility.Collapsed;
                                            break;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // Collapsing here keeps id hidden whenever OrderRights is off,
                                // whatever the row or user.
                                id.Visibility = Visibility.Collapsed;
                            }
                            break;
                        // Index 1 repeats the index 3 logic step for step; only the source cell
                        // for jz differs.
                        case 1:
                            // Here jz.Text takes the ORDER_TYPE cell of the focused row instead of
                            // LTT.
                            jz.Text = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "ORDER_TYPE"));
                            if (OrderRights.IsEnabled())
                            {
                                switch (UserInfo.UserId)
                                {
                                    // ADMIN again leaves id as it was.
                                    case Constants.User.ADMIN:
                                        break;
                                    case Constants.User.BRANCH:
                                        // BRANCH uses BranchNew and BranchAmo, exactly as in index
                                        // 3.
                                        string @do = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (@do == null)
                                        {
                                            break;
                                        }
                                        if (!(@do == "NEW"))
                                        {
                                            if (@do == "AMO-PENDING")
                                            {
                                                if (OrderRights.BranchAmo())
                                                {
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.BranchNew())
                                        {
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    case Constants.User.CLIENT:
                                        // CLIENT uses ClientNew and ClientAmo, exactly as in index
                                        // 3.
                                        string dp = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (dp == null)
                                        {
                                            break;
                                        }
                                        if (!(dp == "NEW"))
                                        {
                                            if (dp == "AMO-PENDING")
                                            {
                                                if (OrderRights.ClientAmo())
                                                {
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.ClientNew())
                                        {
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    default:
                                        // SUPER is matched here among user IDs not caught above;
                                        // other IDs leave id unchanged.
                                        if (UserInfo.UserId == Constants.User.SUPER)
                                        {
                                            string ss = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                            if (ss == null)
                                            {
                                                break;
                                            }
                                            if (!(ss == "NEW"))
                                            {
                                                if (ss == "AMO-PENDING")
                                                {
                                                    if (OrderRights.SuperAmo())
                                                    {
                                                        id.Visibility = Visibility.Visible;
                                                        break;
                                                    }
                                                    id.Visibility = Visibility.Collapsed;
                                                    break;
                                                }
                                                break;
                                            }
                                            if (OrderRights.SuperNew())
                                            {
                                                id.Visibility = Visibility.Visible;
                                                break;
                                            }
                                            id.Visibility = Visibility.Collapsed;
                                            break;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // As in index 3, rights being off always hides id.
                                id.Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    int xa;
                    // GetRowHandleByMouseEventArgs returns the handle of the row under the
                    // pointer. Only a non-negative handle is focused and selected; otherwise the
                    // previous focus stays and the checks below read that row.
                    xa = gvCash.GetRowHandleByMouseEventArgs(e);
                    if (xa >= 0)
                    {
                        // Focusing comes before the switch because every status and cell check
                        // below reads the focused row, and this makes them refer to the row that
                        // was right-clicked.
                        gvCash.FocusedRowHandle = xa;
                        gvCash.SelectRow(xa);
                    }
                    // These four resets run on every right release. jq, js and jr start disabled,
                    // and only the cases that need them turn them back on: jq in case 0, js and jr
                    // in case 3.
                    jh.Content = CashMenuText.Title;
                    jq.IsEnabled = false;
                    js.IsEnabled = false;
                    jr.IsEnabled = false;
                    // Each index rewrites the labels, Alt shortcuts, tags and enabled flags of ji
                    // to jp. Any value a case does not write keeps what an earlier right release
                    // left.
                    switch (hk.SelectedIndex)
                    {
                        case 0:
                            // The client title is used only when ThePoint reports the online
                            // report, DynamicRep is on and UserInfo.UserType is CLIENT; otherwise
                            // the plain title is written again. This tests UserType, while the
                            // left-click skip test uses UserId.
                            if (ThePoint.IsOnlineReportSelected() && Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserType == Constants.UserType.CLIENT)
                            {
                                jh.Content = CashMenuText.ClientTitle;
                            }
                            else
                            {
                                jh.Content = CashMenuText.Title;
                            }
                            // By C# precedence this reads as (ORDER_TIME present and trimmed to
                            // "NA") or (REQUEST_NO present and, trimmed, equal to the REJECTED
                            // status text). Only rows that pass this test can enable jq.
                            if (gridControl.GetFocusedRowCellValue("ORDER_TIME") != null && Convert.ToString(gridControl.GetFocusedRowCellValue("ORDER_TIME")).Trim() == "NA" || gridControl.GetFocusedRowCellValue("REQUEST_NO") != null && Convert.ToString(gridControl.GetFocusedRowCellValue("REQUEST_NO")).Trim() == Convert.ToString((object)Constants.OrderStatus.REJECTED).Trim())
                            {
                                // jq is then enabled only when STATUS trims to the COMPLETED
                                // status text or to "Settled". For example, ORDER_TIME "NA" with
                                // STATUS "Settled" enables it, while ORDER_TIME "NA" with any
                                // other status, or a row failing the first test, leaves it
                                // disabled.
                                if (Convert.ToString(gridControl.GetFocusedRowCellValue("STATUS")).Trim() == Convert.ToString((object)Constants.OrderStatus.COMPLETED).Trim() || Convert.ToString(gridControl.GetFocusedRowCellValue("STATUS")).Trim() == "Settled")
                                {
                                    jq.IsEnabled = true;
                                }
                                else
                                {
                                    jq.IsEnabled = false;
                                }
                            }
                            else
                            {
                                jq.IsEnabled = false;
                            }
                            // Case 0 gives ji, jj and jk the Alt+M, Alt+C and Alt+N labels and
                            // gestures, and below gives jl the Alt+D label.
                            ji.Content = CashMenuText.AltMItem;
                            ji.KeyGesture = new KeyGesture(Key.M, ModifierKeys.Alt);
                            jj.Content = CashMenuText.AltCItem;
                            jj.KeyGesture = new KeyGesture(Key.C, ModifierKeys.Alt);
                            jk.Content = CashMenuText.AltNItem;
                            jk.KeyGesture = new KeyGesture(Key.N, ModifierKeys.Alt);
                            ji.IsEnabled = true;
                            jj.IsEnabled = true;
                            // jj.Tag is set true here and in case 1, and false in cases 2 and 3.
                            jj.Tag = true;
                            jk.IsEnabled = true;
                            // Index 0 enables every element from ji to jp with no rights check.
                            jl.IsEnabled = true;
                            jl.Content = CashMenuText.AltDItem;
                            jl.KeyGesture = new KeyGesture(Key.D, ModifierKeys.Alt);
                            jm.IsEnabled = true;
                            jn.IsEnabled = true;
                            jo.IsEnabled = true;
                            jp.IsEnabled = true;
                            break;
                        case 1:
                            // The title rule is the same as in case 0.
                            if (ThePoint.IsOnlineReportSelected() && Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserType == Constants.UserType.CLIENT)
                            {
                                jh.Content = CashMenuText.ClientTitle;
                            }
                            else
                            {
                                jh.Content = CashMenuText.Title;
                            }
                            // Index 1 relabels ji, jj and jk with Alt+A, Alt+S and Alt+Q and
                            // enables all three.
                            ji.Content = CashMenuText.AltAItem;
                            ji.KeyGesture = new KeyGesture(Key.A, ModifierKeys.Alt);
                            jj.Content = CashMenuText.AltSItem;
                            jj.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
                            jk.Content = CashMenuText.AltQItem;
                            jk.KeyGesture = new KeyGesture(Key.Q, ModifierKeys.Alt);
                            ji.IsEnabled = true;
                            jj.IsEnabled = true;
                            jj.Tag = true;
                            jj.IsEnabled = true;
                            jk.IsEnabled = true;
                            // jl starts disabled and is re-enabled with the Alt+R label only when
                            // a rights check below passes. An ADMIN user, an unmatched status, or
                            // a user other than BRANCH, CLIENT or SUPER leaves jl disabled with
                            // its previous label.
                            jl.IsEnabled = false;
                            // Unlike the left-button path, there is no else branch here, so when
                            // OrderRights is off jl stays disabled and id keeps its current
                            // visibility.
                            if (OrderRights.IsEnabled())
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.ADMIN:
                                        break;
                                    case Constants.User.BRANCH:
                                        // For BRANCH the status rules match the left-button path.
                                        // A passing right both enables jl with the Alt+R label and
                                        // shows id; a failing one disables jl and collapses id.
                                        string fa = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (fa == null)
                                        {
                                            break;
                                        }
                                        if (!(fa == "NEW"))
                                        {
                                            if (fa == "AMO-PENDING")
                                            {
                                                if (OrderRights.BranchAmo())
                                                {
                                                    jl.IsEnabled = true;
                                                    jl.Content = CashMenuText.AltRItem;
                                                    jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                jl.IsEnabled = false;
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.BranchNew())
                                        {
                                            jl.IsEnabled = true;
                                            jl.Content = CashMenuText.AltRItem;
                                            jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        jl.IsEnabled = false;
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    case Constants.User.CLIENT:
                                        // CLIENT applies the same rule using ClientNew and
                                        // ClientAmo.
                                        string yq = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (yq == null)
                                        {
                                            break;
                                        }
                                        if (!(yq == "NEW"))
                                        {
                                            if (yq == "AMO-PENDING")
                                            {
                                                if (OrderRights.ClientAmo())
                                                {
                                                    jl.IsEnabled = true;
                                                    jl.Content = CashMenuText.AltRItem;
                                                    jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                jl.IsEnabled = false;
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.ClientNew())
                                        {
                                            jl.IsEnabled = true;
                                            jl.Content = CashMenuText.AltRItem;
                                            jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        jl.IsEnabled = false;
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    default:
                                        // SUPER is matched here among user IDs not caught earlier,
                                        // using SuperNew and SuperAmo.
                                        if (UserInfo.UserId == Constants.User.SUPER)
                                        {
                                            string cx = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                            if (cx == null)
                                            {
                                                break;
                                            }
                                            if (!(cx == "NEW"))
                                            {
                                                if (cx == "AMO-PENDING")
                                                {
                                                    if (OrderRights.SuperAmo())
                                                    {
                                                        jl.IsEnabled = true;
                                                        jl.Content = CashMenuText.AltRItem;
                                                        jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                        id.Visibility = Visibility.Visible;
                                                        break;
                                                    }
                                                    jl.IsEnabled = false;
                                                    id.Visibility = Visibility.Collapsed;
                                                    break;
                                                }
                                                break;
                                            }
                                            if (OrderRights.SuperNew())
                                            {
                                                jl.IsEnabled = true;
                                                jl.Content = CashMenuText.AltRItem;
                                                jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                id.Visibility = Visibility.Visible;
                                                break;
                                            }
                                            jl.IsEnabled = false;
                                            id.Visibility = Visibility.Collapsed;
                                            break;
                                        }
                                        break;
                                }
                            }
                            // After the rights check, jn is the only one of jm to jp that index 1
                            // enables.
                            jm.IsEnabled = false;
                            jn.IsEnabled = true;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 2:
                            // The title rule is the same as in case 0.
                            if (ThePoint.IsOnlineReportSelected() && Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserType == Constants.UserType.CLIENT)
                            {
                                jh.Content = CashMenuText.ClientTitle;
                            }
                            else
                            {
                                jh.Content = CashMenuText.Title;
                            }
                            // Index 2 enables only ji, with the Alt+E label and gesture, and sets
                            // jj.Tag false. Every other element is disabled, and jj and jk keep
                            // whatever labels a previous release gave them.
                            ji.IsEnabled = true;
                            ji.Content = CashMenuText.AltEItem;
                            ji.KeyGesture = new KeyGesture(Key.E, ModifierKeys.Alt);
                            jj.Tag = false;
                            jk.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 3:
                            // The title rule is the same as in case 0.
                            if (ThePoint.IsOnlineReportSelected() && Global.UserSettings.GetInstance().DynamicRep && UserInfo.UserType == Constants.UserType.CLIENT)
                            {
                                jh.Content = CashMenuText.ClientTitle;
                            }
                            else
                            {
                                jh.Content = CashMenuText.Title;
                            }
                            // Index 3 gives ji the Alt+S gesture with the AltSSecondItem text and
                            // sets ji.Tag true. No other case writes ji.Tag, so it stays true
                            // after any index 3 release.
                            ji.IsEnabled = true;
                            ji.Content = CashMenuText.AltSSecondItem;
                            ji.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);
                            ji.Tag = true;
                            // jj gets a false tag and is disabled along with jk. jl then goes
                            // through the same rights check as in index 1.
                            jj.Tag = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            // As in index 1, OrderRights being off leaves jl disabled and id
                            // untouched.
                            if (OrderRights.IsEnabled())
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.ADMIN:
                                        break;
                                    case Constants.User.BRANCH:
                                        // BRANCH uses BranchNew and BranchAmo to decide jl and id
                                        // together.
                                        string iv = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (iv == null)
                                        {
                                            break;
                                        }
                                        if (!(iv == "NEW"))
                                        {
                                            if (iv == "AMO-PENDING")
                                            {
                                                if (OrderRights.BranchAmo())
                                                {
                                                    jl.IsEnabled = true;
                                                    jl.Content = CashMenuText.AltRItem;
                                                    jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                jl.IsEnabled = false;
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.BranchNew())
                                        {
                                            jl.IsEnabled = true;
                                            jl.Content = CashMenuText.AltRItem;
                                            jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        jl.IsEnabled = false;
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    case Constants.User.CLIENT:
                                        // CLIENT uses ClientNew and ClientAmo to decide jl and id
                                        // together.
                                        string kt = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                        if (kt == null)
                                        {
                                            break;
                                        }
                                        if (!(kt == "NEW"))
                                        {
                                            if (kt == "AMO-PENDING")
                                            {
                                                if (OrderRights.ClientAmo())
                                                {
                                                    jl.IsEnabled = true;
                                                    jl.Content = CashMenuText.AltRItem;
                                                    jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                    id.Visibility = Visibility.Visible;
                                                    break;
                                                }
                                                jl.IsEnabled = false;
                                                id.Visibility = Visibility.Collapsed;
                                                break;
                                            }
                                            break;
                                        }
                                        if (OrderRights.ClientNew())
                                        {
                                            jl.IsEnabled = true;
                                            jl.Content = CashMenuText.AltRItem;
                                            jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                            id.Visibility = Visibility.Visible;
                                            break;
                                        }
                                        jl.IsEnabled = false;
                                        id.Visibility = Visibility.Collapsed;
                                        break;
                                    default:
                                        // SUPER uses SuperNew and SuperAmo; other user IDs leave
                                        // jl disabled.
                                        if (UserInfo.UserId == Constants.User.SUPER)
                                        {
                                            string dc = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Order_Status"));
                                            if (dc == null)
                                            {
                                                break;
                                            }
                                            if (!(dc == "NEW"))
                                            {
                                                if (dc == "AMO-PENDING")
                                                {
                                                    if (OrderRights.SuperAmo())
                                                    {
                                                        jl.IsEnabled = true;
                                                        jl.Content = CashMenuText.AltRItem;
                                                        jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                        id.Visibility = Visibility.Visible;
                                                        break;
                                                    }
                                                    jl.IsEnabled = false;
                                                    id.Visibility = Visibility.Collapsed;
                                                    break;
                                                }
                                                break;
                                            }
                                            if (OrderRights.SuperNew())
                                            {
                                                jl.IsEnabled = true;
                                                jl.Content = CashMenuText.AltRItem;
                                                jl.KeyGesture = new KeyGesture(Key.R, ModifierKeys.Alt);
                                                id.Visibility = Visibility.Visible;
                                                break;
                                            }
                                            jl.IsEnabled = false;
                                            id.Visibility = Visibility.Collapsed;
                                            break;
                                        }
                                        break;
                                }
                            }
                            // Index 3 is the only case that enables jr. It also enables jn and
                            // disables jm, jo and jp.
                            jm.IsEnabled = false;
                            jn.IsEnabled = true;
                            jr.IsEnabled = true;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            // js is enabled only for the BRANCH user ID; for any other user it
                            // stays disabled from the reset at the top.
                            if (UserInfo.UserId == Constants.User.BRANCH)
                            {
                                js.IsEnabled = true;
                            }
                            break;
                        case 4:
                            // Indexes 4 to 9 each disable ji to jp. With jq, js and jr already
                            // reset, nothing is enabled and jh keeps the plain title.
                            ji.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 5:
                            ji.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 6:
                            ji.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 7:
                            ji.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        case 8:
                        // Indexes 8 and 9 share one body, with the same effect as 4 to 7.
                        case 9:
                            ji.IsEnabled = false;
                            jj.IsEnabled = false;
                            jk.IsEnabled = false;
                            jl.IsEnabled = false;
                            jm.IsEnabled = false;
                            jn.IsEnabled = false;
                            jo.IsEnabled = false;
                            jp.IsEnabled = false;
                            break;
                        // Any other index changes nothing after the reset, so ji to jp keep the
                        // enabled state the previous right release gave them.
                        default:
                            break;
                    }
                    // This runs after the switch and so overrides case 3: an ADMIN user type never
                    // gets jr enabled. It tests UserType, not the UserId used by the rights
                    // checks.
                    if (UserInfo.UserType == Constants.UserType.ADMIN)
                    {
                        jr.IsEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log entry is the CashMenuText.MouseUpError prefix followed by the
                // exception's full text, including the stack trace. The exception is not rethrown.
                ErrorLog.Write(this, CashMenuText.MouseUpError + Convert.ToString(ex));
            }
        }
    }
}
