using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl,INotifyPropertyChanged,IComponentConnector
    {
        #region functions

        private void UpdatePriceBands()
        {
            try
            {
                string text = Convert.ToString(this.cmbExchange.SelectedItem);
                // Each exchange group gets its own product type list and controls which date
                // pickers are shown. The list is cleared before it is rebuilt, so items are never
                // duplicated across calls.
                if (text == Strings.Get(37216) || text == Strings.Get(37223))
                {
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(44018));
                    // The extra product type is offered only for new orders that are not of trade
                    // type SQF.
                    if (this.gw.TradeType != Constants.OrderTradeType.SQF && this.gw.NewOrderStatus == Constants.NewOrderStatus.New)
                    {
                        this.jq.Items.Add(Strings.Get(51945));
                    }
                    this.jq.SelectedIndex = 0;
                    // For a CF order, the earlier product type and GTD date are restored after the
                    // default selection.
                    if (this.gw.OrderType == Constants.OrderType.CF)
                    {
                        this.jq.SelectedItem = this.gw.ProductType;
                        if (this.gw.ProductType == Strings.Get(44018) && !string.IsNullOrEmpty(this.gw.GTDDate))
                        {
                            if (this.gw.GTDDate != Strings.Get(159))
                            {
                                this.js.Visibility = Visibility.Visible;
                                this.js.EditValue = Convert.ToDateTime(this.gw.GTDDate);
                                DateTime date = Convert.ToDateTime(this.gw.GTDDate);
                                // A stored GTD date on or before today's exchange date becomes the
                                // minimum itself, so the picker can still show it. A later date
                                // sets the minimum to the day of exchange time plus one second.
                                if (date.Date <= Constants.ExchangeTime.Date)
                                {
                                    this.js.MinValue = Convert.ToDateTime(this.gw.GTDDate);
                                }
                                else
                                {
                                    date = Constants.ExchangeTime.AddSeconds(1.0);
                                    this.js.MinValue = date.Date;
                                }
                                this.js.MaxValue = Constants.ExchangeTime.AddSeconds(30.0);
                            }
                        }
                    }
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                }
                else if (text == Strings.Get(2273) || text == Strings.Get(1664))
                {
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jq.SelectedIndex = 0;
                }
                else if (text == Strings.Get(779))
                {
                    // For this exchange, the product type and date controls are all hidden.
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jp.Visibility = Visibility.Collapsed;
                    this.jq.Visibility = Visibility.Collapsed;
                }
                else if (text == Strings.Get(2582))
                {
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jq.SelectedIndex = 0;
                }
                else if (text == Strings.Get(37230) || text == Strings.Get(1962))
                {
                    this.jq.IsEnabled = true;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(2188));
                    this.jq.Items.Add(Strings.Get(52844));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.SelectedIndex = 0;
                    // Each early return leaves the default selection in place when there is not
                    // enough stored data to restore a GTD date.
                    if (this.gw.OrderType != Constants.OrderType.CF)
                    {
                        return;
                    }
                    this.jq.SelectedItem = this.gw.ProductType;
                    if (!(this.gw.ProductType == Strings.Get(2188)))
                    {
                        return;
                    }
                    if (string.IsNullOrEmpty(this.gw.GTDDate))
                    {
                        return;
                    }
                    if (string.IsNullOrEmpty(this.gw.InstrumentName))
                    {
                        return;
                    }
                    if (!(this.gw.GTDDate != Strings.Get(159)))
                    {
                        return;
                    }
                    // The minimum allowed GTD date is one second past the current exchange time.
                    this.js.MinValue = Constants.ExchangeTime.AddSeconds(1.0);
                    string[] array = this.gw.InstrumentName.Split(new char[]
                    {
                        ' '
                    });
                    // The second space-separated token of the instrument name is read as the
                    // latest allowed GTD date. If the name has a single token, MaxValue keeps its
                    // earlier value. If the token does not match the format, ParseExact throws and
                    // the outer catch reports it.
                    if (array.Length > 1)
                    {
                        this.js.MaxValue = DateTime.ParseExact(array[1], Strings.Get(8109), CultureInfo.InvariantCulture);
                    }
                    this.js.EditValue = Convert.ToDateTime(this.gw.GTDDate);
                }
                else if (text == Strings.Get(2598) || text == Strings.Get(37237))
                {
                    this.jq.IsEnabled = true;
                    this.jp.Visibility = Visibility.Visible;
                    this.jq.Visibility = Visibility.Visible;
                    this.jq.Items.Clear();
                    this.jq.Items.Add(Strings.Get(52837));
                    this.jq.Items.Add(Strings.Get(2188));
                    this.jq.Items.Add(Strings.Get(52844));
                    this.jq.Items.Add(Strings.Get(51945));
                    this.jt.Visibility = Visibility.Collapsed;
                    this.js.Visibility = Visibility.Collapsed;
                    this.jq.SelectedIndex = 0;
                    if (this.gw.OrderType != Constants.OrderType.CF)
                    {
                        return;
                    }
                    this.jq.SelectedItem = this.gw.ProductType;
                    if (!(this.gw.ProductType == Strings.Get(2188)))
                    {
                        return;
                    }
                    // The GTD date is cut at the first separator character, its date part is split
                    // on '-', and the three pieces are rejoined in reverse order. For example,
                    // "A-B-C" becomes "C", separator, "B", separator, "A". A date part with fewer
                    // than three pieces throws here, and the outer catch only reports it.
                    string text2 = this.gw.GTDDate.Split(Strings.Get(1887).ToCharArray())[0];
                    this.jt.SelectedItem = string.Concat(new string[]
                    {
                        text2.Split(new char[]
                        {
                            '-'
                        })[2],
                        Strings.Get(33242),
                        text2.Split(new char[]
                        {
                            '-'
                        })[1],
                        Strings.Get(33242),
                        text2.Split(new char[]
                        {
                            '-'
                        })[0]
                    });
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through RaiseOnLogger rather than thrown. A failure
                // partway through can leave the list and pickers partly updated.
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(52851), ex.Message, ex.StackTrace));
            }
        }

        public void UpdateBSKeysPress(int ordertype)
        {
            // A disabled side selector ignores the request. Only 0 (buy) and 1 (sell) change the
            // selection, and any other value is ignored.
            bool flag = !this.iz.IsEnabled;
            if (!flag)
            {
                switch (ordertype)
                {
                    case 0:
                        this.iz.SelectedIndex = 0;
                        break;
                    case 1:
                        this.iz.SelectedIndex = 1;
                        break;
                }
            }
        }
        
		private void HandleKeyDown(KeyEventArgs e)
        {
            // Hotkeys are ignored while the exchange or side selector is disabled. This keeps a
            // locked order, such as one being modified, from changing side.
            if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.F1:
                case Key.Add:
                case Key.OemPlus:
                    this.iz.SelectedIndex = 0;
                    break;
                case Key.F2:
                case Key.Subtract:
                case Key.OemMinus:
                    this.iz.SelectedIndex = 1;
                    break;
            }
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (e.Key != Key.System)
                {
                    if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
                    {
                        return;
                    }
                    if (e.Key == Key.E)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// <para>Method to handle changes in order from outside after user inputs are over</para>
        /// </summary>
        /// <param name="orderBook">OrderInfo object returned by OrderWindow to save order to database </param>
        public void OrderHandle(OrderInfo orderBook)
        {
            try
            {
                this.saveToDataBase(orderBook);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(52946), ex.Message, ex.StackTrace));
            }
        }

        public void OrderHandle(List<OrderInfo> orderBook, Constants.OrderType orderType)
        {
            try
            {
                switch (orderType)
                {
                    case Constants.OrderType.MF:
                        this.AMFModify(orderBook);
                        break;
                    case Constants.OrderType.MF1:
                        this.saveToDataBase(orderBook);
                        break;
                    case Constants.OrderType.CF:
                        // The orders are saved only when IsOrderAllowed passes, and each order is
                        // saved separately.
                        if (this.IsOrderAllowed())
                            orderBook.ForEach(new System.Action<OrderInfo>(this.saveToDataBaseAMFSCO));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                string text = string.Concat(Strings.Get(53012), ex.Message, ex.StackTrace);
                GeneralEvents.Reference.WriteToBlotter(Strings.Get(52985), text);
            }
            finally
            {
                // hu is cleared in finally even when the switch throws or matches no case. This
                // re-opens the panel for ButtonsOrderDetails after an outside change.
                this.hu = false;
            }
        }


        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
	            // hw works as a one-shot flag. The first tick after it is set only records its LTP
	            // into hs and clears the flag, and later ticks go through the normal price update.
	            if (this.hw)
	            {
	                float ltp = tick.LTP;
	                // The float is turned into text and parsed back as a decimal using the current
	                // culture. A parse failure lands in the catch below.
	                this.hs = decimal.Parse(ltp.ToString());
	                this.hw = false;
	            }
	            else
	            {
	                this.updatemarketprice(tick);
	            }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, e.ToString());
            }
        }

        public void UpdateNCDEXGTDDates(string[] inData)
        {
            try
            {
                // The data is read from offset 8, so inData must hold at least 16 entries. With
                // fewer, the IndexOutOfRangeException is caught and reported, and the GTDDates
                // slots written before it stay changed.
                int num = 8;
                // Slot 0 is always today's exchange time in the configured format. Only slots 1 to
                // 7 come from the incoming data.
                Constants.GTDDates[0] = Constants.ExchangeTime.ToString(Strings.Get(53077));
                Constants.GTDDates[1] = inData[num + 1];
                Constants.GTDDates[2] = inData[num + 2];
                Constants.GTDDates[3] = inData[num + 3];
                Constants.GTDDates[4] = inData[num + 4];
                Constants.GTDDates[5] = inData[num + 5];
                Constants.GTDDates[6] = inData[num + 6];
                Constants.GTDDates[7] = inData[num + 7];
                // The exchange date mapping is rebuilt only after all eight GTD slots are set.
                this.AdjustExDateMapping();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(53098), ex.Message, ex.StackTrace));
            }
        }

        public void SetFocusQty()
        {
            this.SetFocusToQty();
        }

        private void HandlePreviewKeydown(KeyEventArgs e)
        {
            if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
            {
                return;
            }
            try
            {
                // Side hotkeys act only with no modifier, so Ctrl or Shift combinations are not
                // taken as buy or sell.
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    switch (e.Key)
                    {
                        case Key.Add:
                        case Key.OemPlus:
                            {
                                FrameworkElement frameworkElement = Keyboard.FocusedElement as FrameworkElement;
                                // Plus and minus go into the text fields whose template parent is
                                // ja or jb. Only outside those fields do they switch the side
                                // between buy and sell.
                                if (frameworkElement != null && (frameworkElement.TemplatedParent == this.jb || frameworkElement.TemplatedParent == this.ja))
                                {
                                    return;
                                }
                                this.iz.SelectedIndex = 0;
                                this.SetTradeType(Constants.OrderTradeType.Buy);
                                break;
                            }
                        case Key.Subtract:
                        case Key.OemMinus:
                            {
                                FrameworkElement frameworkElement2 = Keyboard.FocusedElement as FrameworkElement;
                                if (frameworkElement2 != null && (frameworkElement2.TemplatedParent == this.jb || frameworkElement2.TemplatedParent == this.ja))
                                {
                                    return;
                                }
                                this.iz.SelectedIndex = 1;
                                this.SetTradeType(Constants.OrderTradeType.Sell);
                                break;
                            }
                        case Key.F1:
                            this.iz.SelectedIndex = 0;
                            this.SetTradeType(Constants.OrderTradeType.Buy);
                            break;
                        case Key.F2:
                            this.iz.SelectedIndex = 1;
                            this.SetTradeType(Constants.OrderTradeType.Sell);
                            break;
                        default:
                            break;
                    }
                }
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.Key != Key.System)
                    {
                        if (!this.cmbExchange.IsEnabled || !this.iz.IsEnabled)
                        {
                            return;
                        }
                        // Ctrl+E is marked handled here, so it is not passed on to other handlers.
                        if (e.Key == Key.E)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToBlotter(ex, Strings.Get(28812));
            }
        }
        public void btnAdvTslPlace_Click(object sender, RoutedEventArgs e)
        {
            // Null sender and event arguments are passed, so btnTslPlace_Click must not rely on
            // either.
            this.btnTslPlace_Click(null, null);
        }

        public void btnAdvTslClear_Click(object sender, RoutedEventArgs e)
        {
            this.ClearOrderDetails();
        }
        public void btnAdvPlace_Click(object sender, RoutedEventArgs e)
        {
            // SEBI_POA users must pass trading account validation before hl is set and the order
            // flow starts.
            if (Constants.LoginUserType == Constants.UserType.SEBI_POA)
            {
                bool flag = !this.ValidateTradingAccount();
                if (!flag)
                {
                    this.hl = true;
                    this.ButtonsOrderDetails();
                }
            }
            else
            {
                this.hl = true;
                this.ButtonsOrderDetails();
            }
        }

        private void btnAdvClear_Click(object sender, RoutedEventArgs e)
        {
            // An OF order clears its AMO fields. Any other status clears the standard order
            // fields.
            if (this.gw.OrderType == Constants.OrderType.OF)
            {
                this.ClearAMODetails();
            }
            else
            {
                this.ClearOrderDetails();
            }
        }

        private void txtTrig_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ko.SelectAll();
            // Convert.ToInt32 throws if the quantity value is not numeric. This handler has no
            // catch.
            this.hy = Convert.ToInt32(this.je.EditValue);
        }

        private void txtTrig_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.ko.validateFloatingEntries(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtTrig_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.ko.Text);
                if (flag)
                {
                    // A match needs the separator with at least two characters after it. The text
                    // is then cut to the separator plus two characters, so input is limited to two
                    // decimal places. For example, with the separator at index 2, the first 5
                    // characters are kept.
                    bool flag2 = this.ko.Text.IndexOf(Strings.Get(2005)) >= 0 & this.ko.Text.Length - this.ko.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.ko.Text = this.ko.Text.Substring(0, this.ko.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtTrig_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty field is filled with the default text before Convert.ToDecimal runs,
                // because an empty string would throw there.
                bool flag = string.IsNullOrEmpty(this.ko.Text);
                if (flag)
                {
                    this.ko.Text = Strings.Get(159);
                }
                string exchange = Convert.ToString(this.cmbExchange.SelectedValue);
                if (exchange != null)
                {
                    // The exchange selected here has no scrip lookup and is checked against a
                    // fixed tick size.
                    if (!(exchange == Strings.Get(2582)))
                    {
                        if (!(exchange == Strings.Get(37216)))
                        {
                            if (exchange == Strings.Get(37223))
                            {
                                bool flag2 = !string.IsNullOrEmpty(this.ja.Text);
                                if (flag2)
                                {
                                    // The tick size comes from the scrip master of the selected
                                    // script. If there is no script text or the scrip is not
                                    // found, the tick check is skipped.
                                    CashScripMaster cashScripMaster = (CashScripMaster)Scrip.GetScrip(Strings.Get(74), Scrip.GetScripCode(Strings.Get(74), this.ja.Text));
                                    bool flag3 = cashScripMaster == null;
                                    if (!flag3)
                                    {
                                        this.Validation(Convert.ToDecimal(this.ko.Text), cashScripMaster.TickSize);
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool flag4 = string.IsNullOrEmpty(this.ja.Text);
                            if (!flag4)
                            {
                                CashScripMaster cashScripMaster2 = (CashScripMaster)Scrip.GetScrip(Strings.Get(184), Scrip.GetScripCode(Strings.Get(184), this.ja.Text));
                                bool flag5 = cashScripMaster2 == null;
                                if (!flag5)
                                {
                                    this.Validation(Convert.ToDecimal(this.ko.Text), cashScripMaster2.TickSize);
                                }
                            }
                        }
                    }
                    else
                    {
                        this.Validation(Convert.ToDecimal(this.ko.Text), Convert.ToDecimal(Strings.Get(15355)));
                    }
                }
                // hy holds the quantity captured on focus only while the trigger field is being
                // edited, and it is reset when focus leaves.
                this.hy = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(53236), ex.Message, Strings.Get(489), ex.StackTrace));
            }
        }

        private void txtTrig_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // TextChanged can fire while the XAML is still loading, before the control is
                // ready. The IsInitialized check skips that case.
                bool isInitialized = this.ko.IsInitialized; 
                if (isInitialized)
                {
                    bool flag = !string.IsNullOrEmpty(this.gw.Mode);
                    if (flag)
                    {
                        // Quote requests and value updates are skipped in this mode, so filling in
                        // the fields for it does not trigger requests.
                        bool flag2 = this.gw.Mode == Strings.Get(44942);
                        if (flag2)
                        {
                            return;
                        }
                    }
                    this.SendQuoteRequest();
                    this.UpdateOrderValue();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }
       
        private void txthide_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                bool isInitialized = this.kn.IsInitialized; 
                if (isInitialized)
                {
                    bool flag = !string.IsNullOrEmpty(this.gw.Mode);
                    // This uses the same mode check as the trigger field.
                    if (flag)
                    {
                        bool flag2 = this.gw.Mode == Strings.Get(44942);
                        if (flag2)
                        {
                            return;
                        }
                    }
                    this.SendQuoteRequest();
                    this.UpdateOrderValue();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtLhide_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.kp.validateFloatingEntries(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtLhide_GotFocus(object sender, RoutedEventArgs e)
        {
            this.kp.SelectAll();
        }

        private void txtLhide_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.kp.Text);
                if (flag)
                {
                    // This uses the same two-decimal cut as the trigger field, applied to kp.
                    bool flag2 = this.kp.Text.IndexOf(Strings.Get(2005)) >= 0 & this.kp.Text.Length - this.kp.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.kp.Text = this.kp.Text.Substring(0, this.kp.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtLhide_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                bool flag = string.IsNullOrEmpty(this.kp.Text);
                if (flag)
                {
                    this.kp.Text = Strings.Get(159);
                }
                string exchange = Convert.ToString(this.cmbExchange.SelectedValue);
                if (exchange != null)
                {
                    if (!(exchange == Strings.Get(2582)))
                    {
                        if (!(exchange == Strings.Get(37216)))
                        {
                            if (exchange == Strings.Get(37223))
                            {
                                bool flag2 = !string.IsNullOrEmpty(this.ja.Text);
                                if (flag2)
                                {
                                    CashScripMaster cashScripMaster = (CashScripMaster)Scrip.GetScrip(Strings.Get(74), Scrip.GetScripCode(Strings.Get(74), this.ja.Text));
                                    bool flag3 = cashScripMaster == null;
                                    if (!flag3)
                                    {
                                        this.Validation(Convert.ToDecimal(this.kp.Text), cashScripMaster.TickSize);
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool flag4 = string.IsNullOrEmpty(this.ja.Text);
                            if (!flag4)
                            {
                                CashScripMaster cashScripMaster2 = (CashScripMaster)Scrip.GetScrip(Strings.Get(184), Scrip.GetScripCode(Strings.Get(184), this.ja.Text));
                                bool flag5 = cashScripMaster2 == null;
                                if (!flag5)
                                {
                                    this.Validation(Convert.ToDecimal(this.kp.Text), cashScripMaster2.TickSize);
                                }
                            }
                        }
                    }
                    else
                    {
                        this.Validation(Convert.ToDecimal(this.kp.Text), Convert.ToDecimal(Strings.Get(15355)));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(53307), ex.Message, Strings.Get(489), ex.StackTrace));
            }
        }

        private void txthide_GotFocus(object sender, RoutedEventArgs e)
        {
            this.kn.SelectAll();
            this.hy = Convert.ToInt32(this.je.EditValue);
        }

        private void txthide_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                this.kn.validateFloatingEntries(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txthide_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(this.kn.Text);
                if (flag)
                {
                    // This uses the same two-decimal cut as the trigger field, applied to kn.
                    bool flag2 = this.kn.Text.IndexOf(Strings.Get(2005)) >= 0 & this.kn.Text.Length - this.kn.Text.IndexOf(Strings.Get(2005)) > 2;
                    if (flag2)
                    {
                        this.kn.Text = this.kn.Text.Substring(0, this.kn.Text.IndexOf(Strings.Get(2005)) + 3);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, ex.ToString());
			}
		}

        #endregion
    }
}
