/*
 * Handles keyboard, focus, drag-drop and edit-value events for the order entry control, and
 * records span margin results for the current order. The lost-focus handlers parse the typed price
 * and pass it to ValidatePriceRange with a reference price picked per exchange. The quantity key
 * handler turns digit keys 1 to 3 with exact modifier sets into shortcut names.
 * ProcessQuantityShortcuts matches those names against the configured shortcut settings and adds a
 * cash quantity or a multiple of the lot size to Order.Quantity. Several preview handlers mark
 * plus and minus keys as handled, and KeyEventSEBI switches the order side from the keyboard.
 * UpdateSpanValue stores a margin result in bj under a key built from the order, then fills margin
 * fields on the order's tick detail.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf;
using DataModel = Pelralix.TradeTiger.DataModel;
using DevExpress.Xpf.Editors.Helpers;
using MessageBoxDialog = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew
    {
        /// <summary>
        /// The price check runs only when av is false. For NSE and BSE the entered text is checked
        /// against ar.BestSellPrice, or against the scrip master's SellPrice when ar is null or its
        /// best sell price is 0. For NFO it is checked against GlobalData.SpanRaisedPrice. Any
        /// other exchange does nothing. Exceptions are logged and not rethrown.
        /// </summary>
        private void txtBox_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!av)
                {
                    // The as-cast gives null when the sender is not a TextBox. Each branch checks
                    // for null before reading Text.
                    TextBox textBox = sender as TextBox;
                    switch (Order.Exchange)
                    {
                        case Exchange.NSE:
                            // With no scrip on the order, the token lookup is skipped and nothing
                            // is validated.
                            if (!string.IsNullOrEmpty(Order.Scrip))
                            {
                                // If the scrip found for the token is not a CashScripMaster, the
                                // explicit cast throws and the catch below logs it.
                                var scripData = (CashScripMaster)TickByTickData.ScripMaster.FindScripByCmdToken(Order.TickDetail.ScripToken);
                                if (scripData != null && textBox != null)
                                {
                                    var enteredprice = Utility.ConvertToDecimal(textBox.Text);
                                    // Example: if ar.BestSellPrice is 0 and the scrip's SellPrice
                                    // is 250.50, the entered price is checked against 250.50. If
                                    // ar.BestSellPrice is 251, it is checked against 251.
                                    var checkPrice = (ar == null || ar.BestSellPrice == 0) ? scripData.SellPrice : ar.BestSellPrice;
                                    var retValue = this.ValidatePriceRange(enteredprice, checkPrice);
                                }
                            }
                            break;
                        case Exchange.BSE:
                            if (!string.IsNullOrEmpty(Order.Scrip))
                            {
                                var scripData = (CashScripMaster)TickByTickData.ScripMaster.FindScripByCmdToken(Order.TickDetail.ScripToken);
                                if (scripData != null && textBox != null)
                                {
                                    var enteredprice = Utility.ConvertToDecimal(textBox.Text);
                                    var checkPrice = (ar == null || ar.BestSellPrice == 0) ? scripData.SellPrice : ar.BestSellPrice;
                                    var retValue = this.ValidatePriceRange(enteredprice, checkPrice);
                                }
                            }
                            break;
                        case Exchange.NFO:
                            if (textBox != null)
                            {
                                // For NFO no scrip lookup is made. The reference price is
                                // GlobalData.SpanRaisedPrice passed through the same conversion as
                                // the entered text.
                                bool retValue = ValidatePriceRange(Utility.ConvertToDecimal(textBox.Text), Utility.ConvertToDecimal(GlobalData.SpanRaisedPrice));
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
            catch (Exception _excep)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, _excep, "Exception in txtBox_LostFocus");
            }
        }


        /// <summary>
        /// Same price check as txtBox_LostFocus, but for a DevExpress TextEdit. A non-TextEdit
        /// sender or an empty editor returns at once, so empty text never reaches ConvertToDecimal
        /// or ValidatePriceRange.
        /// </summary>
        private void txtEditBox_LostFocus(object sender, RoutedEventArgs e)
        {

            try
            {
                if (!av)
                {
                    DevExpress.Xpf.Editors.TextEdit textboxText = sender as DevExpress.Xpf.Editors.TextEdit;
                    if (textboxText == null || string.IsNullOrEmpty(textboxText.Text))
                    {
                        return;
                    }

                    switch (Order.Exchange)
                    {
                        case Exchange.NSE:
                            if (!string.IsNullOrEmpty(Order.Scrip))
                            {
                                var scripData = (CashScripMaster)TickByTickData.ScripMaster.FindScripByCmdToken(Order.TickDetail.ScripToken);
                                if (scripData != null)
                                {
                                    var enteredprice = Utility.ConvertToDecimal(textboxText.Text);
                                    var checkPrice = (ar == null || ar.BestSellPrice == 0) ? scripData.SellPrice : ar.BestSellPrice;
                                    var retValue = this.ValidatePriceRange(enteredprice, checkPrice);
                                }
                            }
                            break;
                        case Exchange.BSE:
                            if (!string.IsNullOrEmpty(Order.Scrip))
                            {
                                var scripData = (CashScripMaster)TickByTickData.ScripMaster.FindScripByCmdToken(Order.TickDetail.ScripToken);
                                if (scripData != null)
                                {
                                    var enteredprice = Utility.ConvertToDecimal(textboxText.Text);
                                    var checkPrice = (ar == null || ar.BestSellPrice == 0) ? scripData.SellPrice : ar.BestSellPrice;
                                    var retValue = this.ValidatePriceRange(enteredprice, checkPrice);
                                }
                            }
                            break;
                        case Exchange.NFO:
                            // Unlike the cash branches, the NFO branch runs even when the order
                            // has no scrip.
                            bool retVal = ValidatePriceRange(Utility.ConvertToDecimal(textboxText.Text), Utility.ConvertToDecimal(GlobalData.SpanRaisedPrice));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception _excep)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, _excep, "Exception in txtBox_LostFocus");
            }
        }

        /// <summary>
        /// Maps the top-row keys D1, D2 and D3 to a shortcut name chosen by the held modifiers.
        /// Ctrl+Alt+Shift gives "OrderValue", Ctrl+Shift gives "OrderValueCtrl" and Ctrl+Alt gives
        /// "OrderValueAlt". Alt+Shift gives "OrderValueShift", Ctrl alone gives "OrderValce" and
        /// Shift alone gives "OrderValse". Numpad digits are not tested. Each of the six blocks
        /// tests the key again, but the modifier sets differ, so one keystroke calls
        /// ProcessQuantityShortcuts at most once.
        /// </summary>
        private void spQty_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.D1)
                {
                    // Keyboard.Modifiers is compared with ==, so the held set must match exactly.
                    // Ctrl+Alt+Shift+1 matches only this block, not the Ctrl+Shift or Ctrl+Alt
                    // blocks below.
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValue", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValue", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValue", 3);
                    }
                }

                // Ctrl+Shift without Alt. Same digit-to-number mapping as the block above.
                if (e.Key == Key.D1)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueCtrl", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueCtrl", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueCtrl", 3);
                    }
                }

                if (e.Key == Key.D1)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
                    {
                        ProcessQuantityShortcuts("OrderValueAlt", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
                    {
                        ProcessQuantityShortcuts("OrderValueAlt", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
                    {
                        ProcessQuantityShortcuts("OrderValueAlt", 3);
                    }
                }

                if (e.Key == Key.D1)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueShift", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueShift", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Alt | ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValueShift", 3);
                    }
                }

                // Ctrl alone. The name passed is "OrderValce", used as it stands. It only adds a
                // quantity if a configured OrderKey setting holds exactly this text.
                if (e.Key == Key.D1)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control))
                    {
                        ProcessQuantityShortcuts("OrderValce", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control))
                    {
                        ProcessQuantityShortcuts("OrderValce", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Control))
                    {
                        ProcessQuantityShortcuts("OrderValce", 3);
                    }
                }

                if (e.Key == Key.D1)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValse", 1);
                    }
                }
                else if (e.Key == Key.D2)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValse", 2);
                    }
                }
                else if (e.Key == Key.D3)
                {
                    if (Keyboard.Modifiers == (ModifierKeys.Shift))
                    {
                        ProcessQuantityShortcuts("OrderValse", 3);
                    }
                }

                // These two calls run on every key press, shortcut or not. As a result, plus and
                // minus keys are always marked handled for the quantity control.
                HandleQuantityKeyDown(e);
                HandlePlus_Minus(e);
            }
            catch (Exception exception)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, exception, "Exception in spQty_KeyDown");
            }
        }

        /// <summary>
        /// Adds a configured amount to Order.Quantity when sKeys equals the configured shortcut
        /// name for digit num. The amount adds to the current quantity, so pressing the same
        /// shortcut twice adds it twice. Exceptions are logged and the quantity keeps whatever was
        /// assigned before the failure.
        /// </summary>
        public void ProcessQuantityShortcuts(string sKeys, int num)
        {
            try
            {
                // An empty quantity editor first resets Order.Quantity and the editor value to 0,
                // so the shortcut amount starts from zero instead of a stale quantity.
                if (string.IsNullOrEmpty(ce.Text))
                {
                    this.Order.Quantity = 0;
                    this.ce.EditValue = (decimal?)(0);
                    this.ce.Value = 1M;
                }

                // Only num 1, 2, 3 and 5 can change the quantity. spQty_KeyDown passes only 1 to
                // 3. Any other number leaves the quantity as it is, apart from the reset above.
                switch (num)
                {
                    case 0:
                        if (sKeys.Equals("OrderValce") && (num == 0))
                        {
                            this.Order.Quantity = 0;
                        }
                        break;
                    case 1:
                        // The shortcut name from the key handler must equal the configured
                        // OrderKey1 setting. Settings therefore decide which modifier combination
                        // is active for digit 1.
                        if (Global.ShorCutsSettings.Reference.OrderKey1 == sKeys)
                        {
                            if (Order.Exchange == Exchange.NSE || Order.Exchange == Exchange.BSE)
                            {
                                // For NSE and BSE, digit 1 adds the configured cash quantity after
                                // passing it through CalculationManager.GetQuintityAsNearestLot.
                                // Digits 2 and 3 below add their cash quantities as configured.
                                this.Order.Quantity = this.Order.Quantity + (CalculationManager.GetQuintityAsNearestLot(Global.ShorCutsSettings.Reference.OrderCashQty1));
                            }
                            else
                            {
                                // For other exchanges the configured lot count is multiplied by
                                // the lot size and truncated to int. Example: 2 lots × 50 adds
                                // 100. 1.5 lots × 25 = 37.5 adds 37.
                                this.Order.Quantity = this.Order.Quantity + (int)(Global.ShorCutsSettings.Reference.OrderDerLot1 * Convert.ToDecimal(this.LotSize));
                            }
                        }
                        break;
                    case 2:
                        if (Global.ShorCutsSettings.Reference.OrderKey2 == sKeys)
                        {
                            if (Order.Exchange == Exchange.NSE || Order.Exchange == Exchange.BSE)
                            {
                                this.Order.Quantity = this.Order.Quantity + Global.ShorCutsSettings.Reference.OrderCashQty2;
                            }
                            else
                            {
                                this.Order.Quantity = this.Order.Quantity + (int)(Global.ShorCutsSettings.Reference.OrderDerLot2 * Convert.ToDecimal(this.LotSize));
                            }
                        }
                        break;
                    case 3:
                        if (Global.ShorCutsSettings.Reference.OrderKey3 == sKeys)
                        {
                            if (Order.Exchange == Exchange.NSE || Order.Exchange == Exchange.BSE)
                            {
                                this.Order.Quantity = this.Order.Quantity + Global.ShorCutsSettings.Reference.OrderCashQty3;
                            }
                            else
                            {
                                this.Order.Quantity = this.Order.Quantity + (int)(Global.ShorCutsSettings.Reference.OrderDerLot3 * Convert.ToDecimal(this.LotSize));
                            }
                        }
                        break;
                    // num 5 reads the same OrderKey3, OrderCashQty3 and OrderDerLot3 settings as
                    // num 3.
                    case 5:
                        if (Global.ShorCutsSettings.Reference.OrderKey3 == sKeys)
                        {
                            if (Order.Exchange == Exchange.NSE || Order.Exchange == Exchange.BSE)
                            {
                                this.Order.Quantity = this.Order.Quantity + Global.ShorCutsSettings.Reference.OrderCashQty3;
                            }
                            else
                            {
                                this.Order.Quantity = this.Order.Quantity + (int)(Global.ShorCutsSettings.Reference.OrderDerLot3 * Convert.ToDecimal(this.LotSize));
                            }
                        }
                        break;
                }
            }
            catch (Exception _excep)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, _excep, "Exception in ProcessQuantityShortcuts");
            }
        }

        /// <summary>
        /// Marks main-keyboard and numpad plus and minus as handled so later handlers on the route
        /// skip them. Every other key passes through. The method touches only the event arguments.
        /// </summary>
        private static void HandlePlus_Minus(KeyEventArgs e)
        {
            Key key = e.Key;
            if (key == Key.OemPlus || key == Key.Add || key == Key.OemMinus || key == Key.Subtract)
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Only Buy changes the order: it sets the Buy side, the NRML product type and clears
        /// MarketCbrStatus. Every other trade type leaves the order unchanged.
        /// </summary>
        private void HandleKeyEvent(OrderTradeType orderTradeType)
        {
            try
            {
                switch (orderTradeType)
                {
                    case OrderTradeType.Buy:
                        Order.BuySell = BuySellType.Buy;
                        Order.ProductType = ProductType.NRML;
                        Order.MarketCbrStatus = false;
                        break;
                    case OrderTradeType.Sell:
                        break;
                    case OrderTradeType.StopLossOrderBuy:
                        break;
                    case OrderTradeType.StopLossOrderSell:
                        break;
                    case OrderTradeType.SquareOff:
                        break;
                    case OrderTradeType.ShortSell:
                        break;
                    case OrderTradeType.ExitPosition:
                        break;
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, this, "Exception in HandleKeyEvent : " + exp.Message + Environment.NewLine + exp.StackTrace);
            }
        }

        /// <summary>
        /// Does nothing unless both cc and cb are enabled. Numpad plus, main-keyboard plus and F1
        /// set the order to Buy. Numpad minus, main-keyboard minus and F2 set it to Sell. These
        /// keys are not marked handled here, so they keep routing to the control. A caller that
        /// wants to swallow them must do so itself, as spDisQty_PreviewKeyDown does.
        /// </summary>
        private void KeyEventSEBI(KeyEventArgs e)
        {
            try
            {
                if (!this.cc.IsEnabled || !this.cb.IsEnabled)
                    return;

                switch (e.Key)
                {
                    case Key.Add:
                    case Key.F1:
                    case Key.OemPlus:
                        Order.BuySell = BuySellType.Buy;
                        break;
                    case Key.Subtract:
                    case Key.F2:
                    case Key.OemMinus:
                        Order.BuySell = BuySellType.Sell;
                        break;
                    case Key.Separator:
                        break;
                    case Key.Decimal:
                        break;
                    case Key.Divide:
                        break;
                }

                // With exactly Ctrl held, Ctrl+E is marked handled so no later handler on the
                // route acts on it.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.SystemKey != Key.System)
                    {
                        if (!this.cc.IsEnabled || !this.cb.IsEnabled)
                            return;

                        if (e.Key == Key.E)
                            e.Handled = true;
                    }
                }

            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, exp, "Exception in KeyEventSEBI");
            }
        }

        /// <summary>
        /// The side switch runs first, then plus and minus are swallowed. The key still changes Buy
        /// or Sell before this field's editor can be reached.
        /// </summary>
        private void spDisQty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            KeyEventSEBI(e);
            HandlePlus_Minus(e);
        }

        /// <summary>
        /// After the side switch, ch processes the key by exchange. CDX uses
        /// CurrencyValueOnKeyDown, and every other exchange, including NSE, BSE and NFO, uses
        /// EditValueOnKeyDown. Plus and minus are not swallowed here.
        /// </summary>
        private void spTrigPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                KeyEventSEBI(e);
                if (ExchangeHelper.IsNSE(Order.Exchange) || ExchangeHelper.IsBSE(Order.Exchange))
                {
                    ch.EditValueOnKeyDown(e);
                }
                else if (ExchangeHelper.IsNFO(Order.Exchange))
                {
                    ch.EditValueOnKeyDown(e);
                }
                else if (ExchangeHelper.IsCDX(Order.Exchange))
                {
                    ch.CurrencyValueOnKeyDown(e);
                }
                else
                {
                    ch.EditValueOnKeyDown(e);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, exp, "Exception in spTrigPrice_PreviewKeyDown");
            }
        }

        /// <summary>
        /// Same key filter as HandlePlus_Minus, written inline. Plus and minus never reach this
        /// check box.
        /// </summary>
        private void chkSAM_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            if (key == Key.OemPlus || key == Key.Add || key == Key.OemMinus || key == Key.Subtract)
            {
                e.Handled = true;
            }
        }

        private void spDisQty_PreviewDrop(object sender, DragEventArgs e)
        {
            // The drop is cancelled when the dropped text fails the numeric check. The cast
            // assumes the drag data is a DataObject.
            if (!ControlValidationHelper.CommonHelper.TextBoxValidation("Numeric", (e.Data as System.Windows.DataObject).GetText()))
            {
                // Setting Effects to None and marking the event handled stops the rejected text
                // from being inserted.
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        private void cmbLookUpEditScrip_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// For bracket orders, when at is false, the target price is recalculated before the
        /// stop-loss price. ValidateBracketPrices then runs on every edit, for bracket orders or
        /// not.
        /// </summary>
        private void txtBProfit_EditValueChanged_1(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (Order.IsBracketOrder)
            {
                if (!at)
                {
                    CalculateTargetPrice();
                    CalculateStopLossPrice();
                }
            }
            ValidateBracketPrices();
        }

        private void cmbLookUpEditScripNF_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void cmbLookUpEditScrip_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // When au is true, the change is ignored completely, including
            // OnScripSelectionChanged.
            if (au)
            {
                return;
            }

            // OnScripSelectionChanged runs before the allowed-scrip check. It also runs for a
            // value that is then rejected below.
            OnScripSelectionChanged(sender);
            // Convert.ToString on a null NewValue returns an empty string, so clearing the
            // selection skips the check.
            string scrip = Convert.ToString(e.NewValue);
            if (!string.IsNullOrEmpty(scrip))
            {
                if (!ScripHelper.IsScripAllowed(Order.Exchange, scrip))
                {
                    // A scrip not allowed for the order's exchange shows a warning. The order
                    // price, the scrip code and an are then cleared, so nothing from the rejected
                    // scrip remains.
                    MessageBoxDialog.Show("Selected scrip is not valid.", "Alert", MessageBoxDialog.MessageBoxButton.OK, MessageBoxDialog.MessageBoxIcon.Warning, MessageBoxDialog.SetButtonFocus.First);
                    Order.OrderPrice = 0;
                    Order.ScripCode = string.Empty;
                    an = string.Empty;
                }
            }
        }

        /// <summary>
        /// NFO returns cmbLookUpEditScripNF and BFO returns cmbLookUpEditScripBF. Every other
        /// exchange returns cd. If an exception is thrown, it is logged and null is returned, so
        /// callers must allow for null.
        /// </summary>
        private DevExpress.Xpf.Grid.LookUp.LookUpEdit GetScripLookUpEdit(Exchange exchange)
        {
            try
            {
                if (exchange == Exchange.NFO)
                {
                    return cmbLookUpEditScripNF;
                }
                if (exchange == Exchange.BFO)
                {
                    return cmbLookUpEditScripBF;
                }
                return cd;
            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, "Exception in GetScripLookUpEdit", exp.Message + Environment.NewLine + exp.StackTrace);
                return null;
            }
        }

        private void cmbTSLStatergy_KeyDown(object sender, KeyEventArgs e)
        {
            KeyEventSEBI(e);
        }

        /// <summary>
        /// Only for market orders are numpad Add and Subtract swallowed. Main-keyboard plus and
        /// minus still pass, and nothing happens while Order is null.
        /// </summary>
        private void cmbValiditity_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Order != null)
            {
                if (Order.OrderType == OrderType.Market)
                {
                    if (e.Key == Key.Add || e.Key == Key.Subtract)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the result through SpanCalculateMarging first, using ResultSpecificSpanRules as
        /// the option-type part of the key. It then updates the tick detail, but only if the detail
        /// implements IDerivativeMarginCalc. NRML orders get OtherMargin, TotalMargin and
        /// MarginNew. MIS orders get only ExtremeLoss. Other product types are left unchanged.
        /// </summary>
        public void UpdateSpanValue(SpanCalcResult spanCalcResult)
        {
            try
            {
                this.SpanCalculateMarging(spanCalcResult.ResultSpecificSpanRules, spanCalcResult);

                var ldTemp = Order.TickDetail as IDerivativeMarginCalc;

                if (ldTemp != null)
                {
                    if (Order.ProductType == ProductType.NRML)
                    {
                        ldTemp.OtherMargin = Convert.ToDecimal(spanCalcResult.SpanOtherMargin);
                        // TotalMargin is the per-lot margin times Order.Quantity divided by
                        // GetLot(), rounded with Math.Round.
                        ldTemp.TotalMargin = Math.Round(ldTemp.Margin * (this.Order.Quantity / this.GetLot()));
                        var undAssVAR = string.IsNullOrEmpty(this.ExpsOrDelRate) ? 0M : Convert.ToDecimal(this.ExpsOrDelRate);
                        // A zero margin gives MarginNew 0 instead of dividing by zero.
                        if (ldTemp.Margin == 0)
                        {
                            ldTemp.MarginNew = 0;
                        }
                        else
                        {
                            // With ExpsOrDelRate "1500" and Margin 400, 1500 / 400 = 3.75
                            // truncates to 3. An empty rate gives null.
                            ldTemp.MarginNew = !string.IsNullOrEmpty(this.ExpsOrDelRate) ? (int)(undAssVAR / ldTemp.Margin) : (int?)null;
                        }
                    }
                    else if (Order.ProductType == ProductType.MIS)
                    {
                        ldTemp.ExtremeLoss = Convert.ToDecimal(spanCalcResult.SpanOtherMargin);
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, exp, "Exception in UpdateSpanValue");
            }
        }

        /// <summary>
        /// Chooses the customer segment used in the span margin key. For User2, derivative
        /// authorization with advance orders enabled, or a non-zero bq, returns Order.Market (empty
        /// when Order is null). Otherwise User2 gets AuthorizationAdvOrd. User3 always gets
        /// AuthorizationAdvOrd, and any other user gets GetCustSegForAdvOrd. An exception is logged
        /// and returns an empty string.
        /// </summary>
        private string getAdditionalCustSegment()
        {
            try
            {
                User getUser = GlobalData.GetMyUser();
                switch (getUser)
                {
                    case User.User2:
                        {
                            if ((GlobalData.IsAuthorizedToUser_Derivative() && Global.UserSettings.Reference.IsAdvanceOrderEnabled) || bq != 0)
                            {
                                return (Order == null ? string.Empty : Order.Market);
                            }
                            return GlobalData.AuthorizationAdvOrd();
                        }
                    case User.User3:
                        {
                            return GlobalData.AuthorizationAdvOrd();
                        }
                    default:
                        {
                            return GlobalData.GetCustSegForAdvOrd();
                        }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, "Exception in getAdditionalCustSegment", exp.Message + Environment.NewLine + exp.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// An empty segment returns before anything is stored. This also happens when
        /// getAdditionalCustSegment failed. Otherwise the key is built from the order's instrument,
        /// segment, exchange, product type and scrip, with the Strike argument stored as
        /// OptionType.
        /// </summary>
        private void SpanCalculateMarging(string Strike, IDerivativeMarginCalc ldTemp)
        {
            try
            {
                string custSegment = getAdditionalCustSegment();
                if (string.IsNullOrEmpty(custSegment))
                {
                    return;
                }

                SpanMarginKey marginKey = new SpanMarginKey();

                marginKey.InstrumentName = Order.InstrumentName;
                marginKey.CustomerSegment = custSegment;
                marginKey.Exchange = Order.Exchange;
                marginKey.ProductType = Order.ProductType;
                marginKey.ScripName = Order.Scrip;
                marginKey.OptionType = Strike;

                // An existing entry is kept and only its MarginDetail is replaced. A missing key
                // gets a new SpanMarginEntry first. Either way, the entry for this key holds the
                // latest margin detail.
                if (bj.ContainsKey(marginKey))
                    bj[marginKey].MarginDetail = ldTemp;
                else
                {
                    bj.Add(marginKey, new SpanMarginEntry());
                    bj[marginKey].MarginDetail = ldTemp;
                }

            }
            catch (Exception exp)
            {
                Logger.Logger.LogWrite(GeneralEvents.Reference, exp, "Exception in SpanCalculateMarging");
            }
        }
    }
}
