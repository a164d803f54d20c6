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
using System.Text;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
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

        private void cmbOrderTradeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // The background colour follows the side, with index 0 being buy. It is applied
                // before the null check on the trade type combo, so it updates even while that
                // combo does not yet exist.
                if (cmbBuyORSell.SelectedIndex == 0)
                {  
                    SetColor(uidColor: CommonFunctions.GetBrush(Constants.BuyBackground));
                }
                else
                {
                    SetColor(uidColor: CommonFunctions.GetBrush(Constants.SellBackground));
                }
                if (cmbOrderTradeType == null)
                    return;
                // Trade type indexes 1 and 3 relabel the price fields. A buy shows the bid-side
                // label in the sell colour, and a sell shows the offer-side label in the buy
                // colour, which is the opposite of the form background.
                if (cmbOrderTradeType.SelectedIndex == 1 || cmbOrderTradeType.SelectedIndex == 3)
                {
                    if (cmbBuyORSell.SelectedIndex == 0)
                    {
                        lblPrice.Text = "- BkBook";
                        lblTrigPrice.Text = "- BkBook";
                        lblTrigPrice.Foreground = CommonFunctions.GetBrush(Constants.SellBackground);
                        lblPrice.Foreground = CommonFunctions.GetBrush(Constants.SellBackground);
                    }
                    else
                    {
                        lblPrice.Text = "- OfBook";
                        lblTrigPrice.Text = "- OfBook";
                        lblTrigPrice.Foreground = CommonFunctions.GetBrush(Constants.BuyBackground);
                        lblPrice.Foreground = CommonFunctions.GetBrush(Constants.BuyBackground);
                    }
                }

                // These calls run after labels and colours are set. The sell option and limit
                // price checks read the new trade type.
                SetSellOptionState();
                ValidateLimitPrice();
                // Scrip data is re-requested only when the change comes from the open dropdown,
                // not from a programmatic selection.
                if (IsTradeTypeDropDownOpen())
                {
                    OnScripChanged(null, cmbExchange.Text.Trim(), GetValidityText());
                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("cmbOrderTradeType_SelectionChanged", ex.Message, ex.ToString()));
            }
        }

        private void SetSellOptionState()
        {
            try
            {
                if (cmbExchange == null || cmbExchange.SelectedItem == null) return;
                switch (cmbExchange.SelectedItem.ToString())
                {
                    case Constants.NSECM:
                    case Exchanges.BSECM:
                        // The sell option appears only for cash-segment sells of the sell-option
                        // product type. In every other case it is collapsed and unchecked, so a
                        // hidden box never carries a checked state.
                        if (cmbBuyORSell.SelectedIndex == 1 && string.Equals(Convert.ToString(cmbProdType.SelectedItem), Constants.SellOptionProductType))
                        {
                            // With a Date validity and trade type index 1 or 3 the option stays
                            // visible but disabled. Otherwise it is enabled only for normal
                            // orders, and for other order types the previous enabled state is
                            // kept.
                            if (cmbValidity.SelectedItem.ToString() == OrderValidity.Date && (cmbOrderTradeType.SelectedIndex == 1 || cmbOrderTradeType.SelectedIndex == 3))
                            {
                                chkSellOption.IsEnabled = false;
                            }
                            else if (_orderInfo.OrderType == Constants.OrderType.Normal)
                            {
                                chkSellOption.IsEnabled = true;
                            }
                            chkSellOption.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            chkSellOption.Visibility = Visibility.Collapsed;
                            chkSellOption.IsChecked = false;
                        }
                        break;
                    // Non-cash segments never offer the sell option. Exchanges not listed here
                    // leave it unchanged.
                    case Constants.NSECD:
                    case Constants.Exchanges.NSEFO:
                    case Constants.Exchanges.MCX:
                    case Exchanges.MCXSX_COM:
                    case Constants.Exchanges.NCDEX:
                    case Exchanges.NCDEX_COMMODITY:
                    case Constants.Exchanges.MCXSX:
                    case Exchanges.NSECD_CURR:
                        chkSellOption.Visibility = Visibility.Collapsed;
                        chkSellOption.IsChecked = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("SetSellOptionState", ex.Message, ex.ToString()));
            }
        }

        public void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Normal orders clear through the limit-order reset. All other order types use the
                // general control reset.
                if (_orderInfo.OrderType == Constants.OrderType.Normal)
                {
                    clearLimitOrder();
                }
                else
                {
                    clearControlValues();

                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents(Log_Clear, ex.ToString()));
            }
        }

        /// <summary>
        /// Load Limit and Market order
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loading does nothing while the terminal is locked.
                if (Constants.IsTerminalLocked)
                {
                    return;
                }

                // More than one working order for the connected client blocks loading. The user is
                // told, and the last-retrieved marker is reset before returning.
                if (new OrderCollectionHelperList().GetWorkingOrders(_dataEngine.ConnectedClientCode).Count > 1)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.OrdLmtationLRtrvMsg,
                        Constants.NewOderLoad, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    new OrderCollectionHelperList().ResetLastRetrieved(_dataEngine.ConnectedClientCode);
                    return;
                }
                OrderInfo _LmtMktOrderInfo = _dataEngine.GetWorkingOrder();
                if (_LmtMktOrderInfo != null)
                {
                    // A loaded working order is always forced to the normal type, whatever GTD/GTT
                    // value it carried.
                    _LmtMktOrderInfo.GTD_GTT = Constants.OrderType.Normal;
                    LoadNewOrder(_LmtMktOrderInfo);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Constants.ProvideorderMsg, 
                        Constants.LoadOrderTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, 
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents(Constants.Log_Load, ex.Message, ex.ToString()));
            }
        }

        private void txtPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // This throws when no exchange is selected. The catch logs that case instead of
                // propagating it.
                var exchage = cmbExchange.SelectedValue.ToString();
                switch (exchage)
                {
                    case Constants.NSECD:
                        decimal price = nmbPrice.Value;
                        decimal tickSize = nmbPrice.Increment;
                        bool isTickValid = ErrorPriceMissValidation(price, tickSize);
                        break;
                    case Constants.NSECM:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            // The master key is the file name followed by the scrip name. The
                            // price check is skipped when the scrip is empty or not found.
                            CashScripMaster CashScrip = (CashScripMaster)Connector.GetMasterData(Constants.MasterFileNames.NSECashScrip, Constants.MasterFileNames.NSECashScrip + ScripName.Text);
                            if (CashScrip != null)
                            {
                                bool IsPriceValid = ErrorPriceMissValidation(nmbPrice.Value, CashScrip.TickSize);
                            }
                        }
                        break;
                    case Exchanges.BSECM:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CashScripMaster CashScrip = (CashScripMaster)Connector.GetMasterData(Constants.MasterFileNames.BSECashScrip, Constants.MasterFileNames.BSECashScrip + ScripName.Text);
                            if (CashScrip != null)
                            {
                                bool IsPriceValid = ErrorPriceMissValidation(nmbPrice.Value, CashScrip.TickSize);
                            }
                        }
                        break;
                }

                _Qty = 0;
            }

            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtPrice_LostFocus", ex.Message, "", ex.ToString()));
            }
        }

        private void txtPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The quantity is captured as the price box gains focus, and LostFocus resets it
                // to zero. Anything reading _Qty in between sees the quantity as it stood when
                // price editing began.
                _Qty = Convert.ToInt32(nmbQuantityToBuyOrSell.Value);
                nmbPrice.SelectAll();
                switch (cmbExchange.SelectedItem.ToString())
                {
                    case Constants.NSECM:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CashScripMaster CashScrip = (CashScripMaster)Connector.GetMasterData(Constants.MasterFileNames.NSECashScrip, Constants.MasterFileNames.NSECashScrip + ScripName.Text);
                            if (CashScrip != null)
                            {
                                // Cash scrip tick sizes are used exactly as stored, with no
                                // scaling, unlike the commodity and currency masters.
                                nmbPrice.Increment = CashScrip.TickSize;
                            }
                        }
                        break;
                    case Exchanges.BSECM:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CashScripMaster CashScrip = (CashScripMaster)Connector.GetMasterData(Constants.MasterFileNames.BSECashScrip, Constants.MasterFileNames.BSECashScrip + ScripName.Text);
                            if (CashScrip != null)
                            {
                                nmbPrice.Increment = CashScrip.TickSize;
                            }
                        }
                        break;
                    case Constants.NSECD:
                        // Derivative segments use a fixed step of 0.05 rather than a per-scrip
                        // master lookup.
                        nmbPrice.Increment = 0.05m;
                        break;
                    case Constants.Exchanges.NSEFO:
                        nmbPrice.Increment = 0.05m;
                        break;
                    case Exchanges.MCXSX_COM:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CommScripMaster CommScrip = (CommScripMaster)Connector.GetMasterData(Constants.MasterFileNames.MCXCommScrip, Constants.MasterFileNames.MCXCommScrip + ScripName.Text);
                            if (CommScrip != null)
                            {
                                // Commodity master tick sizes are divided by 100 to get the price
                                // step. For example, a stored tick of 5 gives an increment of
                                // 0.05.
                                nmbPrice.Increment = decimal.Parse(CommScrip.PriceTick.ToString()) / new decimal(100);
                            }
                        }
                        break;
                    case Exchanges.NCDEX_COMMODITY:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CommScripMaster CommScrip = (CommScripMaster)Connector.GetMasterData(Constants.MasterFileNames.NCDEXCommScrip, Constants.MasterFileNames.NCDEXCommScrip + ScripName.Text);
                            if (CommScrip != null)
                            {
                                // This uses the same divide-by-100 scaling as the MCX commodity
                                // case, taken from the NCDEX master.
                                nmbPrice.Increment = decimal.Parse(CommScrip.PriceTick.ToString()) / new decimal(100);
                            }
                        }
                        break;
                    case Constants.Exchanges.MCXSX:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CurrScrip = (CurrencyScripMaster)Connector.GetMasterData(Constants.MasterFileNames.MCXSXCurrencyScrip, Constants.MasterFileNames.MCXSXCurrencyScrip + ScripName.Text);
                            if (CurrScrip != null)
                            {

                                // Currency master tick sizes are divided by 10000. For example, a
                                // stored tick of 25 gives an increment of 0.0025.
                                nmbPrice.Increment = decimal.Parse(CurrScrip.TickSize.ToString()) / new decimal(10000);
                            }
                        }
                        break;
                    case Exchanges.NSECD_CURR:
                        if (!string.IsNullOrEmpty(ScripName.Text))
                        {
                            CurrScrip = (CurrencyScripMaster)Connector.GetMasterData(Constants.MasterFileNames.NSECurrencyScrip, Constants.MasterFileNames.NSECurrencyScrip + ScripName.Text);
                            if (CurrScrip != null)
                            {
                                // This uses the same divide-by-10000 scaling as the MCX currency
                                // case, taken from the NSE currency master.
                                nmbPrice.Increment = decimal.Parse(CurrScrip.TickSize.ToString()) / new decimal(10000);
                            }
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtPrice_GotFocus", ex.ToString()));
            }
        }

        private void txtPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IsPlaceOrderEnableonSpace_DEL(e);
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtPrice_PreviewKeyDown", ex.Message, "", ex.ToString()));
            }
        }

        private void txtPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                UpdateErrorMsg(nmbPrice.Text, nmbPrice);
                if (e.Key != Key.Tab)
                {
                    switch (_orderInfo.Status)
                    {
                        //Queued and requested for simply modification.
                        case Constants.NewOrderStatus.Queued:
                        case Constants.NewOrderStatus.Requested:
                            // For queued or requested orders, NSE orders only recheck the
                            // disclosed quantity. Other exchanges run the full control validation
                            // first. Tab is excluded so that moving focus does not revalidate.
                            if (!string.IsNullOrEmpty(_orderInfo.Exchange) && _orderInfo.Exchange == Constants.NSEExchangeCode)
                            {
                                DiscQtyErrorValidation();
                            }
                            else
                            {
                                validatingControl();
                                DiscQtyErrorValidation();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtPrice_KeyUp", ex.ToString()));
            }
        }

        private void txtDiscQty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IsPlaceOrderEnableonSpace_DEL(e);
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtDiscQty_PreviewKeyDown", ex.Message, "", ex.ToString()));
            }
        }

        private void txtDiscQty_PreviewDrop(object sender, DragEventArgs e)
        {
            // The drop is checked as a paste into the disclosed quantity field, and is cancelled
            // when that check fails.
            if (!CommonFunctions.IsPasting(KeyboardCaptions.NM_DisclosedQty, Convert.ToString(e.Data.GetData(DataFormats.Text))))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        private void txtTrigPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IsPlaceOrderEnableonSpace_DEL(e);

                // MCXSX and NSE currency trigger prices use the plain key filter. All other
                // exchanges go through the integer-with-decimal filter.
                if (cmbExchange.SelectedItem.ToString() != Constants.Exchanges.MCXSX)
                {
                    if (cmbExchange.SelectedItem.ToString() != Exchanges.NSECD_CURR)
                    {
                        PreviewKeyDown_IntWithDecNoValiadtion(nmbTrigPrice, e);
                    }
                    else
                    {
                        PreviewKeyDown_NoValiadtion(nmbTrigPrice, e);
                    }
                }
                else
                {
                     PreviewKeyDown_NoValiadtion(nmbTrigPrice, e);
                }
            }
            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("txtTrigPrice_PreviewKeyDown", ex.Message, "", ex.ToString()));
            }
        }
    }
}
