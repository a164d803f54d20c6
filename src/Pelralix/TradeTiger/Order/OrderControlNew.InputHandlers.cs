/*
 * Reacts to edits, key presses and focus changes on the order entry form and keeps the bound
 * CurrentOrder in step with them. Most price and profit or loss edit handlers share one pattern:
 * when the order is being modified and at is clear, they call OnDataChange and then SetOrderPrice,
 * and then revalidate through ValidateControlValue. ClearOrderControl empties the order's entry
 * fields, drops cached preview entries through ResetPreview and zeroes the advanced order legs
 * through SetProfitNLoss, with aw raised while it runs. Key handlers map keys to buy or sell side,
 * product type and advanced order type, and several text handlers cut input that runs more than
 * two characters past the HODB.A(2005) marker. Most handlers catch their own exceptions and show
 * or log them instead of letting them escape.
 */
namespace Pelralix.TradeTiger.Order
{
    using A;
    using DevExpress.Xpf.Editors;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Applies the update colouring first and then the change colouring. If the first call
        /// throws, the second is skipped and the error is shown, not rethrown, so callers such as
        /// GetRiskMarginAmount carry on after a colouring failure.
        /// </summary>
        private void SetForeColor()
        {
            try
            {
                this.SetUpdateColor();
                this.SetChangeColor();
            }
            catch (Exception exception)
            {
                // Every shown message in this file uses the same body: the exception message, the
                // HODB.A(489) separator and then the stack trace, under a title that differs per
                // handler.
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28328), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Edits the text of a WinForms NumericUpDown or a DevExpress SpinEdit for an on-screen
        /// button. The HODB.A(2005) button type removes a character, and three other button types
        /// append their trimmed text. A null or unmatched button type leaves the text unchanged.
        /// Because the method is static, it reads no control state and works only on the object it
        /// is given.
        /// </summary>
        private static void SetSpinEditText(string btnType, object txtBox)
        {
            try
            {
                // The as cast gives null for anything that is not a NumericUpDown, and that null
                // is what sends control to the SpinEdit branch.
                System.Windows.Forms.NumericUpDown down = txtBox as System.Windows.Forms.NumericUpDown;
                SpinEdit edit;
                if (down != null)
                {
                    if (btnType != null)
                    {
                        if (btnType == HODB.A(2005))
                        {
                            // Finds the first '.' in the text and removes that one character. If
                            // the text holds no '.', Remove receives -1 and throws, and the catch
                            // below only logs it, so the text stays as it was.
                            int index = down.Text.IndexOf('.');
                            down.Text = down.Text.Remove(index, 1);
                        }
                        else if ((btnType == HODB.A(12950)) || (btnType == HODB.A(28357)) || (btnType == HODB.A(679)))
                        {
                            down.Text = down.Text + btnType.Trim();
                        }
                    }
                }
                else
                {
                    // The SpinEdit branch handles only the three append types; the removal button
                    // type has no effect on a SpinEdit.
                    edit = txtBox as SpinEdit;
                    if (((btnType != null) && ((btnType == HODB.A(12950)) || (btnType == HODB.A(28357)) || (btnType == HODB.A(679)))) && (edit != null))
                    {
                        edit.Text = edit.Text + btnType.Trim();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors here are only logged, so a failed button press gives the user no message
                // box.
                Logger.Logger.Log(GeneralEvents.Reference, HODB.A(28360), exception);
            }
        }

        /// <summary>
        /// Reacts to a change of scrip on the current order. It does nothing when there is no
        /// order, when the order's ScripCode is empty, or when ScripCode equals ao. Otherwise it
        /// copies ScripCode into ao, refreshes colours with au raised, reapplies the advanced order
        /// type and resets validity to DAY. Example: with ao empty and ScripCode "X", the quantity
        /// is kept; a later switch to "Y" zeroes the quantity; a repeat call while the code is
        /// still "Y" changes nothing.
        /// </summary>
        private void GetRiskMarginAmount(object Scrip)
        {
            try
            {
                if (this.CurrentOrder == null)
                {
                    return;
                }
                // flag records whether ao was empty before this call, meaning no scrip had been
                // taken yet. That first pick keeps any quantity already entered.
                bool flag = false;
                if (string.IsNullOrEmpty(this.ao))
                {
                    flag = true;
                }
                if (!string.IsNullOrEmpty(this.CurrentOrder.ScripCode) && (this.CurrentOrder.ScripCode != this.ao))
                {
                    this.ao = this.CurrentOrder.ScripCode;
                    this.au = true;
                    // A switch between two real scrips clears the quantity, so a quantity typed
                    // for the old scrip is not carried over to the new one.
                    if (!flag)
                    {
                        this.CurrentOrder.Quantity = 0;
                    }
                    // au is raised only around SetForeColor. Because SetForeColor catches its own
                    // exceptions, a colouring failure does not leave au set.
                    this.SetForeColor();
                    this.au = false;
                    this.OnAdvOrderTypeChange();
                    // Validity goes back to DAY after OnAdvOrderTypeChange, so this value wins
                    // over whatever that call set.
                    this.CurrentOrder.Validity = OrderValidity.DAY;
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28429), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// CurrentOrder is read with no null check, so an unbound control throws here and the error
        /// is shown. Validation runs on every change; the OnDataChange and SetOrderPrice pair runs
        /// only for a modify order while at is clear.
        /// </summary>
        private void txtBProfit_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.CurrentOrder.IsModify)
                {
                    if (!this.at)
                    {
                        this.OnDataChange();
                        this.SetOrderPrice();
                    }
                }
                this.ValidateControlValue();
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28498), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Tab is ignored so that moving focus out of the field does not count as an edit. For a
        /// modify order with at clear, a rejected order only gets its price recomputed. Any other
        /// status is first flagged through OnDataChange and then repriced.
        /// </summary>
        private void spOrderPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Tab)
                {
                    return;
                }
                if (this.CurrentOrder.IsModify && !this.at)
                {
                    if (this.CurrentOrder.CurrentStatus == OrderCurrentStatus.Rejected)
                    {
                        this.SetOrderPrice();
                        return;
                    }
                    this.OnDataChange();
                    this.SetOrderPrice();
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28543), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Follows the same steps as spOrderPrice_KeyUp, but it does not consult at, so the trigger
        /// price reacts to key releases even while at is set.
        /// </summary>
        private void spTrigPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Tab)
                {
                    return;
                }
                if (this.CurrentOrder.IsModify)
                {
                    if (this.CurrentOrder.CurrentStatus == OrderCurrentStatus.Rejected)
                    {
                        this.SetOrderPrice();
                        return;
                    }
                    this.OnDataChange();
                    this.SetOrderPrice();
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28580), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Does nothing while the terminal is locked. Otherwise it sets the invoke type back to
        /// CallByNormal, even when no order is bound. With an order bound, it clears the
        /// identifiers, quantities, prices and status text. It leaves exchange, scrip, side and
        /// product type untouched, and ResetPreview builds its cache keys from those fields. The
        /// finally block clears aw on every path, including the locked early return.
        /// </summary>
        public void ClearOrderControl()
        {
            try
            {
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
                {
                    return;
                }
                this.OrderInvokeType = OrderInvoke.CallByNormal;
                if (this.CurrentOrder != null)
                {
                    // aw stays set while the fields below are zeroed, and it is cleared in
                    // finally, not before the return, so it drops even when a step throws.
                    this.aw = true;
                    this.ResetPreview();
                    this.CurrentOrder.Remarks = string.Empty;
                    this.CurrentOrder.ExchangeOrderNo = string.Empty;
                    this.CurrentOrder.OrderNo = string.Empty;
                    this.CurrentOrder.Quantity = 0;
                    this.CurrentOrder.Premium = 0M;
                    this.CurrentOrder.DisclosedQty = 0;
                    this.CurrentOrder.TriggerPrice = 0M;
                    // The chained assignment empties Message first and then gives Status the same
                    // empty string.
                    this.CurrentOrder.Status = this.CurrentOrder.Message = string.Empty;
                    this.CurrentOrder.IsAfterMarket = false;
                    // SetProfitNLoss runs after the main fields are cleared, and it zeroes the leg
                    // values of whichever advanced order type is still selected.
                    this.SetProfitNLoss();
                    return;
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28615), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
            finally
            {
                this.aw = false;
            }
        }

        /// <summary>
        /// Drops the cached preview for the current scrip. Equity exchanges use a CashMarginScrip
        /// key built from current exchange, exchange and scrip code. Currency exchanges first zero
        /// the order's own margin and charges and then use an RMDB key that also carries side and
        /// product type. Any other exchange changes nothing.
        /// </summary>
        private void ResetPreview()
        {
            try
            {
                if ((this.CurrentOrder.Exchange == Exchange.NSE_EQUITY) || (this.CurrentOrder.Exchange == Exchange.BSE_EQUITY))
                {
                    CashMarginScrip key = new CashMarginScrip();
                    key.CurrentExchange = this.GetCurrentExchange();
                    key.Exchange = this.CurrentOrder.Exchange;
                    key.ScripCode = this.CurrentOrder.ScripCode;
                    // The entry is cleared before it is removed from bk, so anything else still
                    // holding that entry also sees it empty.
                    if (this.bk.ContainsKey(key))
                    {
                        this.bk[key].Clear();
                        this.bk.Remove(key);
                    }
                }
                else if ((this.CurrentOrder.Exchange == Exchange.NSE_CURRENCY) || (this.CurrentOrder.Exchange == Exchange.BSE_CURRENCY))
                {
                    this.CurrentOrder.MarginCalc.TotalMargin = 0M;
                    this.CurrentOrder.MarginCalc.Charges = 0M;
                    // Only a derivative margin calculation has a lot quantity; for any other
                    // calculation object the cast gives null and this step is skipped.
                    IDerivativeMarginCalc calc = this.CurrentOrder.MarginCalc as IDerivativeMarginCalc;
                    if (calc != null)
                    {
                        calc.LotQuantity = 0;
                    }
                    RMDB key = new RMDB();
                    key.BuySell = this.CurrentOrder.BuySell;
                    key.CurrentExchange = this.GetCurrentExchange();
                    key.Exchange = this.CurrentOrder.Exchange;
                    key.ProductType = this.CurrentOrder.ProductType;
                    key.ScripCode = this.CurrentOrder.ScripCode;
                    // A new RMDB key finds the cached entry only if all five fields set above
                    // match those used when the entry was stored; a mismatch leaves the entry in
                    // bj.
                    if (this.bj.ContainsKey(key))
                    {
                        this.bj.Remove(key);
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28650), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Zeroes the leg values that belong to the selected advanced order type. SL and BO zero
        /// square-off, target and stop loss, BOCO also zeroes the trailing stop loss, and TSL
        /// zeroes its three trailing fields. An order type that is not listed, or an order object
        /// that does not implement the matching interface, is left as it is.
        /// </summary>
        private void SetProfitNLoss()
        {
            try
            {
                if ((this.CurrentOrder.AdvOrderType == AdvOrderType.SL) || (this.CurrentOrder.AdvOrderType == AdvOrderType.BO))
                {
                    IBracketOrder bracketOrder = this.CurrentOrder as IBracketOrder;
                    if (bracketOrder != null)
                    {
                        bracketOrder.SquareOffValue = 0M;
                        bracketOrder.TargetPrice = 0M;
                        bracketOrder.StopLossPrice = 0M;
                        // For the BracketForward product, one leg is set to null based on the
                        // side. A buy keeps target 0 and sets stop loss to null; a sell sets
                        // target to null and keeps stop loss 0.
                        if (this.CurrentOrder.ProductType == ProductType.BracketForward)
                        {
                            if (this.CurrentOrder.BuySell == BuySellType.BUY)
                            {
                                bracketOrder.TargetPrice = 0M;
                                bracketOrder.StopLossPrice = null;
                            }
                            else
                            {
                                bracketOrder.TargetPrice = null;
                                bracketOrder.StopLossPrice = 0M;
                            }
                        }
                    }
                }
                if (this.CurrentOrder.AdvOrderType == AdvOrderType.BOCO)
                {
                    IBracketTSLOrder bracketTslOrder = this.CurrentOrder as IBracketTSLOrder;
                    if (bracketTslOrder != null)
                    {
                        bracketTslOrder.SquareOffValue = 0M;
                        bracketTslOrder.TrailingStopLoss = 0M;
                        bracketTslOrder.TargetPrice = 0M;
                        bracketTslOrder.StopLossPrice = 0M;
                    }
                }
                if (this.CurrentOrder.AdvOrderType == AdvOrderType.TSL)
                {
                    ITSLOrder tslOrder = this.CurrentOrder as ITSLOrder;
                    if (tslOrder != null)
                    {
                        tslOrder.TrailingStopLoss = 0M;
                        tslOrder.StopLossValue = 0M;
                        tslOrder.TrailingTrigger = 0M;
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28693), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Selects the whole text on focus, so the first key typed replaces the old value instead
        /// of adding to it.
        /// </summary>
        private void txtBProfit_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox box = sender as TextBox;
                if (box != null)
                {
                    box.SelectAll();
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28724), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Works only on MCX orders. When quantity and the scrip premium are both positive, cj
        /// shows their product. Example: quantity 10 and premium 25.5M give a decimal 255.0, shown
        /// as "255.0". A zero or negative value on either side puts the fixed HODB.A(159) text in
        /// cj.
        /// </summary>
        private void GetUpdatedMargin()
        {
            try
            {
                if (this.CurrentOrder.Exchange != Exchange.MCX)
                {
                    return;
                }
                if ((this.CurrentOrder.Quantity > 0) && (this.Scrip.Premium > 0M))
                {
                    this.cj.Text = (this.CurrentOrder.Quantity * this.Scrip.Premium).ToString();
                }
                else
                {
                    this.cj.Text = HODB.A(159);
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28767), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// The margin text is refreshed before validation, so ValidateControlValue sees the new
        /// quantity's figure. Neither call has a handler here, so an exception from either one
        /// leaves this method.
        /// </summary>
        private void spQty_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            this.GetUpdatedMargin();
            this.ValidateControlValue();
        }

        private void SelectPreviewMarginAndChargesGridLine(AdvOrderType prvOrder, bool advOrder, Exchange Exchange)
        {
        }

        private void cmbLookUpEditScrip_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
        }

        private void cmbLookUpEditScripNF_ProcessNewValue(DependencyObject sender, ProcessNewValueEventArgs e)
        {
        }

        private void cmbAdvOrderType_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ordCtrl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Selects the whole spin edit text on focus, so typing replaces the old price; there is no
        /// try block here.
        /// </summary>
        private void spOrderPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            SpinEdit edit = sender as SpinEdit;
            if (edit != null)
            {
                edit.SelectAll();
            }
        }

        private void cmbPBDetails_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// SetLastOrderValues runs after every key in the scrip editor, whether or not the key
        /// matched a shortcut.
        /// </summary>
        private void cmbLookUpEditScrip_KeyDown(object sender, KeyEventArgs e)
        {
            this.SetOrderShortCuts(e);
            this.SetLastOrderValues();
        }

        /// <summary>
        /// Turns keys into order actions only while both cc and cb are enabled. With no modifier
        /// held, plus and F1 choose BUY, and minus and F2 choose SELL. With Control held, Ctrl+E is
        /// marked handled so it goes no further, and system keys are ignored.
        /// </summary>
        private void SetOrderShortCuts(KeyEventArgs e)
        {
            if (!this.cc.IsEnabled || !this.cb.IsEnabled)
            {
                return;
            }
            try
            {
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    switch (e.Key)
                    {
                        case Key.Add:
                        case Key.OemPlus:
                        {
                            // Keyboard focus sits on an inner part of a templated editor, so
                            // TemplatedParent is compared to find which editor owns it. When the
                            // focus is in cmbLookUpEditScripNF or cd, plus moves focus to
                            // cmbLookUpEditScripBF instead of changing the side.
                            FrameworkElement element = Keyboard.FocusedElement as FrameworkElement;
                            if ((((element != null) && (element.TemplatedParent == this.cmbLookUpEditScripNF)) || ((element != null) && (element.TemplatedParent == this.cmbLookUpEditScripNF))) || ((element != null) && (element.TemplatedParent == this.cd)))
                            {
                                this.cmbLookUpEditScripBF.Focus();
                                return;
                            }
                            this.CurrentOrder.BuySell = BuySellType.BUY;
                            break;
                        }
                        case Key.Subtract:
                        case Key.OemMinus:
                        {
                            // Uses the same focus test as the plus keys: inside those editors,
                            // minus moves focus to cmbLookUpEditScripBF and leaves the side
                            // unchanged.
                            FrameworkElement element2 = Keyboard.FocusedElement as FrameworkElement;
                            if ((((element2 != null) && (element2.TemplatedParent == this.cmbLookUpEditScripNF)) || ((element2 != null) && (element2.TemplatedParent == this.cmbLookUpEditScripNF))) || ((element2 != null) && (element2.TemplatedParent == this.cd)))
                            {
                                this.cmbLookUpEditScripBF.Focus();
                                return;
                            }
                            this.CurrentOrder.BuySell = BuySellType.SELL;
                            break;
                        }
                        case Key.F1:
                            this.CurrentOrder.BuySell = BuySellType.BUY;
                            break;

                        case Key.F2:
                            this.CurrentOrder.BuySell = BuySellType.SELL;
                            break;
                    }
                }
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.SystemKey == Key.System)
                    {
                        return;
                    }
                    if (!this.cc.IsEnabled || !this.cb.IsEnabled)
                    {
                        return;
                    }
                    if (e.Key == Key.E)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(28812));
            }
        }

        /// <summary>
        /// Decides whether a key press may go on to change the advanced order type. The items of cl
        /// are filtered by SetAdvOrderType.Matches for this key. Matching items that equal the
        /// current type are passed over with Handled false. The first match that differs decides
        /// the result: disabled sets Handled true and enabled sets Handled false. Example: matches
        /// [current type, disabled item] end with the key handled. With no matches, Handled is left
        /// as it was.
        /// </summary>
        private void cmbAdvOrderType_KeyDown(object sender, KeyEventArgs e)
        {
            SetAdvOrderType type = new SetAdvOrderType {
                keyArgs = e
            };
            try
            {
                IEnumerable<ComboBoxItem> source = Enumerable.Where(Enumerable.AsEnumerable(Enumerable.Cast<ComboBoxItem>(this.cl.Items)), new Func<ComboBoxItem, bool>(type.Matches));
                int num = 0;
                IEnumerator<ComboBoxItem> enumerator = source.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ComboBoxItem current = enumerator.Current;
                        if (num > 0)
                        {
                            break;
                        }
                        if (((AdvOrderType) current.Tag) == this.CurrentOrder.AdvOrderType)
                        {
                            // num is lowered here and raised again at the end of the loop, so it
                            // stays 0 and the loop moves on to the next match instead of stopping.
                            if (num == 0)
                            {
                                type.keyArgs.Handled = false;
                                num--;
                            }
                            else
                            {
                                type.keyArgs.Handled = true;
                            }
                        }
                        else if (!current.IsEnabled)
                        {
                            type.keyArgs.Handled = true;
                        }
                        else
                        {
                            type.keyArgs.Handled = false;
                        }
                        num++;
                    }
                }
                finally
                {
                    // The enumerator is disposed by hand in finally, which does the same work a
                    // foreach would do.
                    if (enumerator != null)
                    {
                        enumerator.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(28812));
            }
        }

        /// <summary>
        /// Cuts a TextBox value to end three characters after the HODB.A(2005) marker. Example:
        /// with a 6-character text and the marker at index 2, 6 − 2 = 4 &gt; 2, so the text is cut
        /// to its first 5 characters. A 4-character text with the marker at 2 gives 2, which is not
        /// above 2, so it stays. The non-short-circuit &amp; checks both sides, and when no marker
        /// is present the left side is false, so nothing changes.
        /// </summary>
        private void txtSLoss_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox box = sender as TextBox;
                if ((box != null) && ((box.Text.IndexOf(HODB.A(2005)) >= 0) & ((box.Text.Length - box.Text.IndexOf(HODB.A(2005))) > 2)))
                {
                    box.Text = box.Text.Substring(0, box.Text.IndexOf(HODB.A(2005)) + 3);
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(28817));
            }
        }

        /// <summary>
        /// Marks the right-button release as handled, so the text box's own handling of that
        /// release does not run.
        /// </summary>
        private void txtBProfit_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// On the first focus only, with bf as the latch, opens and at once closes the cs drop-down
        /// so that its item containers are generated. cmbProductType_KeyDown reads those containers
        /// through ItemContainerGenerator, which gives no container for items that have not been
        /// generated. Focus is then moved to cs on every call.
        /// </summary>
        private void cmbProductType_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!this.bf)
                {
                    this.cs.IsDropDownOpen = true;
                    this.cs.IsDropDownOpen = false;
                    this.bf = true;
                }
                this.cs.Focus();
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28846), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Runs the same modify-mode steps as the other profit handlers. It skips validation when
        /// the sender's Name equals HODB.A(3092). The direct cast to TextEdit throws for any other
        /// sender type, and the catch below then shows the error.
        /// </summary>
        private void txtBProfit_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (this.CurrentOrder.IsModify)
                {
                    if (!this.at)
                    {
                        this.OnDataChange();
                        this.SetOrderPrice();
                    }
                }
                if (((TextEdit) sender).Name != HODB.A(3092))
                {
                    this.ValidateControlValue();
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28498), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Applies the same trimming after the marker as txtSLoss_KeyUp, but for DevExpress
        /// TextEdit senders. A null sender or empty text returns at once.
        /// </summary>
        private void txtBProfit_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                TextEdit edit = sender as TextEdit;
                if ((edit == null) || string.IsNullOrEmpty(edit.Text))
                {
                    return;
                }
                if ((edit.Text.IndexOf(HODB.A(2005)) >= 0) & ((edit.Text.Length - edit.Text.IndexOf(HODB.A(2005))) > 2))
                {
                    edit.Text = edit.Text.Substring(0, edit.Text.IndexOf(HODB.A(2005)) + 3);
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(28817));
            }
        }

        /// <summary>
        /// Passes the key to the KeyDowns extension for filtering; a failure is only logged, with
        /// no message text.
        /// </summary>
        private void txtBProfit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextEdit edit = sender as TextEdit;
                if (edit != null)
                {
                    edit.KeyDowns(e);
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, null, exception);
            }
        }

        /// <summary>
        /// Follows the same modify-mode pattern as the profit handlers and runs validation on every
        /// change, with no exception by sender name.
        /// </summary>
        private void txtSLoss_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                if (this.CurrentOrder.IsModify)
                {
                    if (!this.at)
                    {
                        this.OnDataChange();
                        this.SetOrderPrice();
                    }
                }
                this.ValidateControlValue();
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28498), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Uses the same KeyDowns delegation as txtBProfit_PreviewKeyDown.
        /// </summary>
        private void txtSLoss_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextEdit edit = sender as TextEdit;
                if (edit != null)
                {
                    edit.KeyDowns(e);
                }
            }
            catch (Exception exception)
            {
                Logger.Logger.Log(GeneralEvents.Reference, null, exception);
            }
        }

        /// <summary>
        /// Selects all on focus, so the first key typed replaces the stop loss value.
        /// </summary>
        private void txtSLoss_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextEdit edit = sender as TextEdit;
                if (edit != null)
                {
                    edit.SelectAll();
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28724), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Same trimming as txtBProfit_KeyUp: at most the first index + 3 characters are kept once
        /// the marker is present.
        /// </summary>
        private void txtSLoss_KeyUp_1(object sender, KeyEventArgs e)
        {
            try
            {
                TextEdit edit = sender as TextEdit;
                if ((edit == null) || string.IsNullOrEmpty(edit.Text))
                {
                    return;
                }
                if ((edit.Text.IndexOf(HODB.A(2005)) >= 0) & ((edit.Text.Length - edit.Text.IndexOf(HODB.A(2005))) > 2))
                {
                    edit.Text = edit.Text.Substring(0, edit.Text.IndexOf(HODB.A(2005)) + 3);
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(28817));
            }
        }

        /// <summary>
        /// Selects a product type from a key press. The key's enum name, such as "B" for Key.B, is
        /// compared with the start of each item's Tag text, and the match is case-sensitive. The
        /// first enabled item that matches and is not the current selection is parsed back into
        /// ProductType, ignoring case, and applied. Each loop pass before that point marks the key
        /// handled unless it is Tab or Return, so a match on the first item leaves Handled false,
        /// while a later match still leaves the key handled.
        /// </summary>
        private void cmbProductType_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                ComboBoxItem selectedItem = (ComboBoxItem) this.cs.ItemContainerGenerator.ContainerFromItem(this.CurrentOrder.ProductType);
                string str = e.Key.ToString();
                for (int i = 0; i < this.cs.Items.Count; i++)
                {
                    // If a container has not been generated yet, ContainerFromItem gives null and
                    // reading its Tag throws; the error is then shown to the user.
                    // cmbProductType_GotFocus opens the drop-down once so that the containers
                    // exist.
                    ComboBoxItem item2 = (ComboBoxItem) this.cs.ItemContainerGenerator.ContainerFromItem((ProductType) this.cs.Items[i]);
                    if (item2.Tag.ToString().StartsWith(str))
                    {
                        if (item2.IsEnabled && (item2 != selectedItem))
                        {
                            this.CurrentOrder.ProductType = (ProductType) Enum.Parse(typeof(ProductType), item2.Tag.ToString(), true);
                            return;
                        }
                    }
                    if (e.Key != Key.Tab)
                    {
                        if (e.Key != Key.Return)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, HODB.A(28923), string.Concat(exception.Message, HODB.A(489), exception.StackTrace));
            }
        }

        /// <summary>
        /// Returns true after a warning when margin plus charges comes to zero, and false
        /// otherwise. Example: margin 100 and charges −100 add up to 0, so the result is true even
        /// though neither value is zero. Any exception also returns true, so a caller cannot tell a
        /// failure from the zero-sum case.
        /// </summary>
        private bool CheckChargesNMarginValues(decimal MarginAmount, decimal ChargeAmount)
        {
            try
            {
                if ((MarginAmount + ChargeAmount) == 0M)
                {
                    CustomMessageBox.Show(HODB.A(15292), HODB.A(28998), CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.SetButtonFocus.None);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                WPFMessageBox.Show(GeneralEvents.Reference, exception, HODB.A(29031));
                return true;
            }
        }
    }
}
