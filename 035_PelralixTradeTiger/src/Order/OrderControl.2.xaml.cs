using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;


namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        private void cmbValidity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Both an exchange and a validity must be chosen. This handler can fire while the
                // combos are still being filled.
                if (cmbExchange.SelectedValue == null || cmbValidity.SelectedItem == null) return;
                string _cmbSelectedExchange = string.Empty;
                // The time label and any previous error are reset on every change. Only the Date
                // branch shows the label again.
                timeLbl.Visibility = Visibility.Collapsed;
                HideControlError();
              
                    string _MobTrade = cmbExchange.SelectedValue.ToString();
                    switch (_MobTrade)
                    {
                        case Constants.NSECM:
                        case Exchanges.BSECM:
                            if (cmbValidity.SelectedItem.ToString() == OrderValidity.Date)
                            {
                                dtpExpiryDate.Visibility = Visibility.Visible;
                                // For a Date validity on the cash exchanges, the expiry window
                                // runs from the next exchange day to 30 days out. The editor
                                // starts at the earliest allowed date.
                                dtpExpiryDate.MinValue = Constants.ExchangeTime.AddDays(1);
                                dtpExpiryDate.MaxValue = Constants.ExchangeTime.AddDays(30);
                                dtpExpiryDate.EditValue = dtpExpiryDate.MinValue;
                                timeLbl.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                dtpExpiryDate.Visibility = Visibility.Collapsed;
                            }
                            break;
                        case Exchanges.MCXSX_COM:
                            // The NCDEX-only GTD dropdown is hidden whenever the MCX commodity
                            // exchange is chosen.
                            cmbGoodTilldayORSpeDate.Visibility = Visibility.Collapsed;
                            switch (cmbValidity.SelectedIndex)
                            {
                                // MCX commodity validity is chosen by position in the list, so
                                // reordering the combo items changes behaviour. Index 1 is the
                                // dated validity, while 0, 2 and 3 hide the date picker.
                                case 1:
                                    dtpExpiryDate.Visibility = Visibility.Visible;
                                    dtpExpiryDate.MinValue = Constants.ExchangeTime.AddDays(1);
                                    dtpExpiryDate.EditValue = Constants.ExchangeTime.AddDays(1);
                                    string[] mcxValidity = GetValidityText().Split(' ');
                                    if (mcxValidity.Length > 1)
                                    {
                                        // The second space-separated token of the validity text is
                                        // parsed with the GTD date format in the picker's mask
                                        // culture. That date, plus the current exchange time of
                                        // day, becomes the upper bound. If the text has no second
                                        // token, MaxValue keeps whatever an earlier selection left
                                        // there.
                                        DateTime lastDate = DateTime.ParseExact(mcxValidity[1], Constants.GTDDateFormat, dtpExpiryDate.MaskCulture);
                                        dtpExpiryDate.MaxValue = lastDate.Add(Constants.ExchangeTime.TimeOfDay);
                                    }
                                    break;
                                case 0:
                                case 2:
                                case 3:
                                    dtpExpiryDate.Visibility = Visibility.Collapsed;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case Exchanges.NCDEX_COMMODITY:
                            // The date picker is hidden and the GTD dropdown is enabled before the
                            // index switch. The branches below only narrow its visibility.
                            dtpExpiryDate.Visibility = Visibility.Collapsed;
                            cmbGoodTilldayORSpeDate.IsEnabled = true;
                            cmbGoodTilldayORSpeDate.Visibility = Visibility.Visible;
                            switch (cmbValidity.SelectedIndex)
                            {
                                // NCDEX index 1 shows the good-till dates dropdown instead of a
                                // date picker. Indexes 0, 2 and 3 hide that dropdown again.
                                case 1:
                                    cmbGoodTilldayORSpeDate.Visibility = Visibility.Visible;
                                    // The validity text is split on the separator characters with
                                    // empty entries dropped. Only the second piece is used as the
                                    // GTD selection key, and an empty key is passed when there is
                                    // none.
                                    string[] ncdexValidity = GetValidityText().Split(Constants.ValiditySeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (ncdexValidity.Length > 1)
                                    {
                                        _cmbSelectedExchange = ncdexValidity[1];
                                    }
                                    else
                                    {
                                        _cmbSelectedExchange = string.Empty;
                                    }
                                    // A request goes out only when the exchange date differs from
                                    // the first cached GTD date. When they match, the cached list
                                    // is reused to fill the dropdown without a round trip.
                                    if (Constants.ExchangeTime.Date == Convert.ToDateTime(Constants.GTDDates[0]))
                                    {
                                        FillGoodTillDates(_cmbSelectedExchange);
                                    }
                                    else
                                    {
                                        // The request is built as a header, then the session id,
                                        // the message code and seven fixed fields. Each part is
                                        // followed by the request separator and the whole ends
                                        // with the terminator. The receiver depends on this field
                                        // order, so keep it unchanged.
                                        StringBuilder gtdRequest = new StringBuilder();
                                        gtdRequest.Append(Constants.GTDRequestHeader).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.SessionIdField).Append(Constants.SessionID).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.MessageCodeField).Append(1003).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField1).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField2).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField3).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField4).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField5).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField6).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField7).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.RequestTerminator);
                                        SendGTDRequest(gtdRequest.ToString());
                                    }
                                    break;
                                case 0:
                                case 2:
                                case 3:
                                    cmbGoodTilldayORSpeDate.Visibility = Visibility.Collapsed;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;

                    }
            }

            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("cmbValidity_SelectionChanged", ex.Message, "", ex.ToString()));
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




        private void btnPlace_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Escape are swallowed on the Place and Clear buttons, so neither key
            // triggers a click or reaches handlers further up.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }

        private void btnClear_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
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

        private void txtDiscQty_KeyUp(object sender, KeyEventArgs e)
        {

        }
        //Select the total text
        private void txtDiscQty_GotFocus(object sender, RoutedEventArgs e)
        {
            nmbDisclosedQuantityToBuyOrSell.SelectAll();
        }

        //Validation for paste in textbox
        private void txtDiscQty_PreviewDrop(object sender, DragEventArgs e)
        {
            // The drop is checked as a paste into the disclosed quantity field, and Handled is set
            // to false when that check fails.
            if (!CommonFunctions.IsPasting(KeyboardCaptions.NM_DisclosedQty, Convert.ToString(e.Data.GetData(DataFormats.Text))))
            {
                e.Handled = false;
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
