/*
 * Keeps eight sorted lists of segment keys, one per exchange, binds the right list to one of three
 * lookup editors when an exchange is chosen, fills order identity fields by user type, and moves
 * keyboard focus through the order form. SetExchange builds a list from a dictionary's keys.
 * SetExchangesAccordingToSegment later reads that list, writes the exchange and segment codes onto
 * gw, and binds the list through SetItemSourceForLookupEdit, so a list that SetExchange has not
 * filled leaves the editor disabled instead of bound. SetOrderInfoControlParams sets branch,
 * trader, user, group and customer fields on gw from UserManager, ClientManager or the cmbPBCustID
 * text, and falls back to PrepareAndSetClientManagerParams for the logged-in user's own values.
 * Most methods catch every exception and pass method name, message and stack trace to
 * ExceptionMessage instead of rethrowing.
 */
#region NameSpaces
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Threading;
#endregion

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
       #region ComboBox Methods
        /// <summary>
        /// Chooses which of ja, jb and jc is shown for the exchange and binds it to that exchange's
        /// stored list. Several codes are aliases and gw always gets the first code of each pair:
        /// CSCAP uses hc like C1FO, CSCAS uses hd like C2FO, and NCOMDEX uses he like NCDX. For
        /// example, passing EXCHANGE_CSCAS sets gw.ExchangeCode to EXCHANGE_C2FO and binds hd to
        /// ja. A null or unmatched exchange only applies the visibility reset.
        /// </summary>
        private void SetExchangesAccordingToSegment(string exchange)
        {
            try
            {
                // The reset runs before the switch so that each call starts with only ja visible;
                // without it, an earlier NSEFO or BSEFO selection would leave jb or jc showing
                // after the user switches to a cash, currency or commodity exchange.
                jb.Visibility = Visibility.Collapsed;
                jc.Visibility = Visibility.Collapsed;
                ja.Visibility = Visibility.Visible;

                if (exchange != null)
                {
                    switch (exchange)
                    {
                        #region EQ
                        case Constants.EXCHANGE_NSE:
                            gw.ExchangeCode = Constants.EXCHANGE_NSE;
                            gw.SegmentCode = Constants.SEGMENT_EQUITY;
                            // When gy holds no entries, DisableControl is called and the break
                            // skips binding, so ja keeps whatever ItemsSource it had before; gw's
                            // codes are still updated above.
                            if (gy.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_NSE);
                                break;
                            }

                            SetItemSourceForLookupEdit(ja, gy);
                            break;

                        case Constants.EXCHANGE_BSE:
                            gw.ExchangeCode = Constants.EXCHANGE_BSE;
                            gw.SegmentCode = Constants.SEGMENT_EQUITY;
                            if (gz.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_BSE);
                                break;
                            }

                            SetItemSourceForLookupEdit(ja, gz);
                            break;
                        #endregion

                        #region FO
                        case Constants.EXCHANGE_NSEFO:
                            // NSEFO is the only case that binds jb, so it swaps visibility to jb
                            // and hides ja again; the reset above already hid jc.
                            jb.Visibility = Visibility.Visible;
                            ja.Visibility = Visibility.Collapsed;
                            gw.ExchangeCode = Constants.EXCHANGE_NSEFO;
                            gw.SegmentCode = Constants.SEGMENT_DERIVATIVE;
                            if (ha.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_NSEFO);
                                break;
                            }

                            SetItemSourceForLookupEdit(jb, ha);
                            break;

                        case Constants.EXCHANGE_BSEFO:
                            // BSEFO mirrors the NSEFO branch with jc and hb; jb stays hidden from
                            // the reset.
                            jc.Visibility = Visibility.Visible;
                            ja.Visibility = Visibility.Collapsed;
                            gw.ExchangeCode = Constants.EXCHANGE_BSEFO;
                            gw.SegmentCode = Constants.SEGMENT_DERIVATIVE;
                            if (hb.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_BSEFO);
                                break;
                            }

                            SetItemSourceForLookupEdit(jc, hb);
                            break;
                        #endregion

                        #region CM
                        // Both codes share hc and the same visible editor ja, and gw records
                        // EXCHANGE_C1FO whichever of the two was passed in.
                        case Constants.EXCHANGE_C1FO:
                        case Constants.EXCHANGE_CSCAP:
                            gw.ExchangeCode = Constants.EXCHANGE_C1FO;
                            gw.SegmentCode = Constants.SEGMENT_CURRENCY;
                            if (hc.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_C1FO);
                                break;
                            }

                            SetItemSourceForLookupEdit(ja, hc);
                            break;

                        // As with the C1FO pair, CSCAS is folded into C2FO for gw and both use hd.
                        case Constants.EXCHANGE_C2FO:
                        case Constants.EXCHANGE_CSCAS:
                            gw.ExchangeCode = Constants.EXCHANGE_C2FO;
                            gw.SegmentCode = Constants.SEGMENT_CURRENCY;
                            if (hd.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_C2FO);
                                break;
                            }

                            SetItemSourceForLookupEdit(ja, hd);
                            break;
                        #endregion

                        #region Commodity
                        // NCOMDEX is stored on gw as EXCHANGE_NCDX and reads the same he list that
                        // SetExchange fills.
                        case Constants.EXCHANGE_NCDX:
                        case Constants.EXCHANGE_NCOMDEX:
                            gw.ExchangeCode = Constants.EXCHANGE_NCDX;
                            gw.SegmentCode = Constants.SEGMENT_COMMODITY;
                            if (he.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_NCDX);
                                break;
                            }

                            SetItemSourceForLookupEdit(ja, he);
                            break;

                        case Constants.EXCHANGE_ICEX:
                            gw.ExchangeCode = Constants.EXCHANGE_ICEX;
                            gw.SegmentCode = Constants.SEGMENT_COMMODITY;
                            // Written as if/else rather than an early break, but the outcome
                            // matches the other cases: DisableControl on an empty hf, binding
                            // otherwise.
                            if (hf.Count < 1)
                            {
                                DisableControl(null, Constants.EXCHANGE_ICEX);
                            }
                            else
                            {
                                SetItemSourceForLookupEdit(ja, hf);
                            }
                            break;
                        #endregion
                    }
                }
            }

            catch (Exception ex)
            {
                // Because the exception is reported and swallowed, the caller keeps whatever state
                // was already set; for example, gw.ExchangeCode may be updated while the editor
                // binding never happened.
                ExceptionMessage(this, Constants.M_NULLAT + MethodBase.GetCurrentMethod().Name + Constants.M_MESSAGE_B_AT + ex.Message + Constants.M_STACK_TRACE_AT + ex.StackTrace);
            }

        }

        /// <summary>
        /// Rebuilds the list for one exchange from the dictionary's keys; the values are never
        /// read. A null or empty dictionary leaves the existing list as it was, and an exchange
        /// with no case changes nothing.
        /// </summary>
        internal void SetExchange(string exchange,Dictionary<string, string> segmentData)
        {
            try
            {

                switch (exchange)
                {
                    #region EQ
                    case Constants.EXCHANGE_NSE:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            // The current list object is emptied and then the field is pointed at
                            // a newly built list, so after this case the field holds a different
                            // instance from the one previously bound.
                            gy.Clear();
                            // Locking on the dictionary instance only serializes this key
                            // enumeration with other code that locks the same object; writers that
                            // do not take this lock are not held off.
                            lock (segmentData)
                            {
                                // Only keys whose lowercase form contains the lowercased
                                // EXCHANGE_NSE value are kept, matched anywhere in the key, then
                                // sorted with the default string comparer. The BSE and NCDX cases
                                // filter the same way with their own codes.
                                gy = segmentData.Keys.Where(i => i.ToLower().Contains(Constants.EXCHANGE_NSE.ToLower())).OrderBy(i => i).ToList();
                            }
                        }
                        break;

                    case Constants.EXCHANGE_BSE:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            gz.Clear();
                            lock (segmentData)
                            {
                                gz = segmentData.Keys.Where(i => i.ToLower().Contains(Constants.EXCHANGE_BSE.ToLower())).OrderBy(i => i).ToList();
                            }
                        }
                        break;
                    #endregion

                    #region FO
                    case Constants.EXCHANGE_NSEFO:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            ha.Clear();
                            lock (segmentData)
                            {
                                // No filter is applied here, so every key in the dictionary ends
                                // up in ha; the BSEFO, C1FO, C2FO and ICEX cases do the same.
                                ha = segmentData.Keys.OrderBy(i => i).ToList();
                            }
                        }

                        break;

                    case Constants.EXCHANGE_BSEFO:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            hb.Clear();
                            lock (segmentData)
                            {
                                hb = segmentData.Keys.OrderBy(i => i).ToList();
                            }
                        }
                        break;
                    #endregion
                    
                    #region CM
                    case Constants.EXCHANGE_C1FO:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            hc.Clear();
                            lock (segmentData)
                            {
                                hc = segmentData.Keys.OrderBy(i => i).ToList();
                            }
                        }
                        break;

                    case Constants.EXCHANGE_C2FO:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            hd.Clear();
                            lock (segmentData)
                            {
                                hd = segmentData.Keys.OrderBy(i => i).ToList();
                            }
                        }
                        break;
                    #endregion

                    #region Commodity
                    case Constants.EXCHANGE_NCDX:
                    // Either code fills he, and the filter always uses EXCHANGE_NCDX, so the
                    // result does not depend on which of the two codes was passed.
                    case Constants.EXCHANGE_NCOMEOL:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            he.Clear();
                            lock (segmentData)
                            {
                                // Sorting happens after filtering, so he is ordered among the
                                // matching keys only.
                                he = segmentData.Keys.Where(i => i.ToLower().Contains(Constants.EXCHANGE_NCDX.ToLower())).OrderBy(i => i).ToList();
                            }
                        }

                        break;

                    case Constants.EXCHANGE_ICEX:
                        if (segmentData != null && segmentData.Count > 0)
                        {

                            hf.Clear();
                            lock (segmentData)
                            {
                                hf = segmentData.Keys.OrderBy(i => i).ToList();
                            }
                        }
                        break;
                    #endregion
                }
            }


            catch (Exception ex)
            {
                ExceptionMessage(this, Constants.M_NULLAT + MethodBase.GetCurrentMethod().Name + Constants.M_MESSAGE_B_AT + ex.Message + Constants.M_STACK_TRACE_AT + ex.StackTrace);
            }
        }

        #endregion

        #region Helper Functions
        /// <summary>
        /// Focus is requested only when keyboard focus is not already in je or one of its child
        /// elements, so an existing caret position or selection inside je is kept.
        /// </summary>
        internal void FocusQuantity()
        {
            if (!je.IsKeyboardFocusWithin)
                je.Focus();
        }

        /// <summary>
        /// Fills gw's branch, trader, user, group and customer fields according to the logged-in
        /// user type. Partners use partner-specific UserManager values, branch users use their own
        /// values, and clients depend on whether advance orders are enabled and on the order type.
        /// Any other user type gets empty fields, and the same branches also decide whether
        /// cmbPBCustID can be edited.
        /// </summary>
        private void SetOrderInfoControlParams()
        {

            try
            {
                Constants.User userType = UserManager.GetUserType();
                if (userType == Constants.User.PARTNER)
                {
                    // The branch code is the partner branch number, branch head and SB tag joined
                    // with no separator.
                    gw.BranchCode = string.Concat(UserManager.GetPartnerBranchNo(), UserManager.GetBranchHead(), UserManager.GetSBTag());
                    gw.TraderID = UserManager.GetPartnerTraderID();
                    gw.UserID = UserManager.GetPartnerUserID();
                    gw.GroupID = UserManager.GetPartnerGroupID();
                    gw.CustomerID = cmbPBCustID.SelectedItem.ToString();
                }
                else if (userType == Constants.User.CLIENT)
                {
                    // Both checks must pass before the client may pick a manager in cmbPBCustID;
                    // otherwise the client's own UserManager values are used and the combo is
                    // disabled below.
                    if (BasePage.IsAppUserDetailsAvailable() && BasePage.AppUserDetails().IsAdvanceOrderEnabled)
                    {
                        if (gw.OrderType == Constants.OrderType.NEW)
                        {
                            
                            if (cmbPBCustID.Text != null)
                            {
                                // The text must have at least three dash-separated parts. For
                                // example, "B1-T2-U3-X" splits into four parts, so B1, T2 and U3
                                // become branch, trader and user, and the whole text is kept in
                                // hn. "B1-T2" gives only two parts and changes nothing, and
                                // neither does text without a dash.
                                if (cmbPBCustID.Text.Contains('-'))
                                {
                                    string[] CustID = cmbPBCustID.Text.Split('-');
                                    if (CustID.Length > 2)
                                    {
                                        gw.BranchCode = CustID[0];
                                        gw.TraderID = CustID[1];
                                        gw.UserID = CustID[2];
                                        hn = cmbPBCustID.Text;
                                    }
                                }
                            }

                        }
                        else
                        {
                            // For orders that are not NEW, the manager details come from the
                            // client's stored record, and cmbPBCustID's text is rebuilt from that
                            // record so the display matches what goes into gw.
                            if (gw.CustomerID != null && gw.CustomerID.Trim().Length > 0)
                            {
                                AdminUserInfo clientUserInfo = ClientManager.GetClientRmDetailsByClient(gw.CustomerID);
                                if (clientUserInfo != null)
                                {
                                    cmbPBCustID.Text = Helper.HelpFunctions.GetClientManagerInfoString(clientUserInfo);
                                    gw.BranchCode = clientUserInfo.BranchCode;
                                    gw.TraderID = clientUserInfo.TraderId;
                                    gw.UserID = clientUserInfo.UserId;
                                   
                                }
                                else
                                {
                                    // If no record is found, the text and fields are cleared
                                    // rather than left holding values from an earlier order.
                                    cmbPBCustID.Text = string.Empty;
                                    gw.BranchCode = string.Empty;
                                    gw.TraderID = string.Empty;
                                    gw.UserID = string.Empty;
                                }
                            }
                            else
                            {
                                // Without a customer ID there is no record to look up, so the
                                // logged-in user's own values are used instead.
                                this.PrepareAndSetClientManagerParams();
                            }
                        }

                        // This line is reached on both the NEW path and the non-NEW path, so
                        // advance-order clients can always change the manager selection.
                        cmbPBCustID.IsEnabled = true;
                    }
                    else
                    {
                       
                        this.PrepareAndSetClientManagerParams();
                        cmbPBCustID.IsEnabled = false;
                    }
                }
                else if (userType == Constants.User.BRANCH)
                {
                    // Branch users keep cmbPBCustID's current enabled state; only the client paths
                    // change it.
                    this.PrepareAndSetClientManagerParams();
                }
                else
                {
                    // Only the text and three fields are cleared here; GroupID and CustomerID keep
                    // their earlier values.
                    cmbPBCustID.Text = string.Empty;
                    gw.BranchCode = string.Empty;
                    gw.TraderID = string.Empty;
                    gw.UserID = string.Empty;
                }

            }

            catch (Exception ex)
            {
                ExceptionMessage(this, string.Concat(Constants.M_NULLAT, MethodBase.GetCurrentMethod().Name, Constants.M_MESSAGE_B_AT, ex.Message, Constants.M_STACK_TRACE_AT, ex.StackTrace));
            }
        }

        /// <summary>
        /// Copies the logged-in user's branch, trader, user and group IDs onto gw. CustomerID is
        /// replaced only when cmbPBCustID has a selected item; with no selection, the earlier
        /// CustomerID stays.
        /// </summary>
        private void PrepareAndSetClientManagerParams()
        {
            try
            {
                gw.BranchCode = UserManager.GetBranchNo();
                gw.TraderID = UserManager.GetTraderID();
                gw.UserID = UserManager.GetUserID();
                gw.GroupID = UserManager.GetGroupID();

                if (cmbPBCustID.SelectedItem != null)
                {
                    gw.CustomerID = cmbPBCustID.SelectedItem.ToString();
                }
            }

            catch (Exception ex)
            {
              
                ExceptionMessage(this, Constants.M_NULLAT + MethodBase.GetCurrentMethod().Name + Constants.M_MESSAGE_B_AT + ex.Message + Constants.M_STACK_TRACE_AT + ex.StackTrace);
            }
        }


        //Set ItemSource for LookupEdit
        private void SetItemSourceForLookupEdit(LookUpEdit obj, IEnumerable source)
        {
            // Off the UI thread, the binding is queued with Dispatcher.BeginInvoke and this method
            // returns before it runs. An exception thrown inside the queued delegate is therefore
            // raised on the dispatcher and is not caught by the catch below. On the UI thread, the
            // same steps run at once.
            try
            {
                if (obj.Dispatcher.CheckAccess() == false)
                {
                    obj.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        obj.ItemsSource = source;

                        // The grid is configured only when the editor has one: editing is turned
                        // off and the first column is set to 200 device-independent units. gs is
                        // left pointing at the most recently configured grid.
                        if (obj.GetGridControl() != null)
                        {
                            gs = obj.GetGridControl();
                            gs.View.AllowEditing = false;
                            gs.Columns[0].Width = 200d;
                        }
                    }));
                }
                else
                {
                    obj.ItemsSource = source;
                    if (obj.GetGridControl() != null)
                    {
                        gs = obj.GetGridControl();
                        gs.View.AllowEditing = false;
                        gs.Columns[0].Width = 200d;
                    }
                }
            }

            catch (Exception ex)
            {
                ExceptionMessage(this, Constants.M_NULLAT + MethodBase.GetCurrentMethod().Name + Constants.M_MESSAGE_B_AT + ex.Message + Constants.M_STACK_TRACE_AT + ex.StackTrace);
            }
        }

        //Set Focus For Adavance Order
        public void SetAdvOrderFocus()
        {
            // Index 0 focuses ka itself, index 1 leaves focus where it is, and index 2 may recolor
            // km and kl before focusing kn with its text selected. Any other index does nothing.
            switch (ka.SelectedIndex)
            {
                case 0:
                    ka.Focus();
                    break;

                case 1:
                    break;

                case 2:
                    {
                        // Recoloring happens only for ADVANCE orders: green for BUY and BUYLORDER,
                        // red for SELL, SELLMORDER and SELLCONDORDER, and other trade types keep
                        // their current brushes. kn is focused at index 2 for every order type.
                        if (gw.OrderType == Constants.OrderType.ADVANCE)
                        {
                            if (gw.TradeType == Constants.OrderTradeType.BUY || gw.TradeType == Constants.OrderTradeType.BUYLORDER)
                            {
                                km.Foreground = Brushes.Green;
                                kl.Foreground = Brushes.Green;
                            }
                            else if (gw.TradeType == Constants.OrderTradeType.SELL || gw.TradeType == Constants.OrderTradeType.SELLMORDER || gw.TradeType == Constants.OrderTradeType.SELLCONDORDER)
                            {
                                km.Foreground = Brushes.Red;
                                kl.Foreground = Brushes.Red;
                            }
                        }
                        kn.Focus();
                        kn.SelectAll();
                        break;
                    }
            }
        }

        //Focus To Control
        public void FocusScripOrQty()
        {
            try
            {
                // For the two derivative exchanges, focus goes to their own editor (jb or jc)
                // while it is empty, otherwise to je. For the exchanges grouped below, an empty ja
                // is focused first. Exchange names with no case leave focus unchanged.
                string exchname = cmbExchange.SelectedItem.ToString();
                if (exchname != null)
                {
                    switch (exchname)
                    {
                        #region NSEFO
                        case Constants.EXCHANGE_NSEFO:
                            if (string.IsNullOrEmpty(jb.Text))
                            {
                                jb.Focus();
                                jb.SelectAll();
                            }
                            else
                            {
                                je.Focus();
                                je.SelectAll();
                            }
                            break;
                        #endregion

                        #region BSEFO
                        case Constants.EXCHANGE_BSEFO:
                            if (string.IsNullOrEmpty(jc.Text))
                            {
                                jc.Focus();
                                jc.SelectAll();
                            }
                            else
                            {
                                je.Focus();
                                je.SelectAll();
                            }
                            break;
                        #endregion

                        #region Other Exchanges
                        case Constants.EXCHANGE_NSE:
                        case Constants.EXCHANGE_BSE:
                        case Constants.EXCHANGE_C1FO:
                        case Constants.EXCHANGE_CSCAP:
                        case Constants.EXCHANGE_C2FO:
                        case Constants.EXCHANGE_CSCAS:
                        case Constants.EXCHANGE_NCDX:
                        case Constants.EXCHANGE_MCDX:
                        case Constants.EXCHANGE_ICEX:
                        case Constants.EXCHANGE_NSEIX:
                            if (string.IsNullOrEmpty(ja.Text))
                            {
                                ja.Focus();
                                ja.SelectAll();
                            }
                            else if (gw.OrderStatus == Constants.NewOrderStatus.MODIFY)
                            {
                                decimal qty = je.Value;
                                // The decimal is compared as text with Constants.ZERO; when it
                                // matches, focus returns to je without selecting its text.
                                if (qty.ToString() == Constants.ZERO)
                                {
                                    je.Focus();
                                }
                                else if (jg.IsEnabled)
                                {
                                    jg.Focus();
                                    jg.SelectAll();
                                }
                                else
                                {
                                    kn.Focus();
                                    kn.SelectAll();
                                }
                            }
                            else
                            {
                                je.Focus();
                                je.SelectAll();
                            }
                            break;
                        #endregion
                    }
                }
            }

            catch (Exception ex)
            {
                // Any exception here, including one raised while reading the selected exchange, is
                // reported and focus is left as it was.
                ExceptionMessage(this, Constants.M_NULLAT + MethodBase.GetCurrentMethod().Name + Constants.M_MESSAGE_B_AT + ex.Message + Constants.M_STACK_TRACE_AT + ex.StackTrace);
            }

        }

        #endregion

    }
}
