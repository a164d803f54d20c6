/*
 * Handles the decimal text boxes, the product-type choice and the advance-order layout of the
 * order control. On LostFocus, kn, kd and kf are set to "0.00" when empty, and their value is
 * passed to Validation along with a tick taken from the selected exchange. On KeyUp, kd and kf are
 * cut to two characters after Constants.Dot. The Raise helpers forward to the control's events and
 * do nothing when no handler is attached. SetAdvanceOrderOptions, HideForNoBuySell and
 * ShowBookProfitBookLoss toggle the same elements (jk, jl, ju, jv, kb, kk) and set gw.TradeType,
 * so changing one layout means checking the others; most handlers catch and log exceptions rather
 * than let them escape.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl
    {
        #region Events

        /// <summary>
        /// Runs when the element loses focus. It fills kn with "0.00" when empty, so
        /// Convert.ToDecimal below is never given an empty string, and then checks the value
        /// against the exchange's tick.
        /// </summary>
        private void txthide_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (kn.Text.IsNullOrEmpty())
                    kn.Text = "0.00";

                // The tick size comes from the exchange: NSEFO uses the fixed
                // ConstFilters.PriceInterval, while NCDEX and MCX use the scrip's
                // PriceTick. Any other exchange is not tick-checked.
                switch (cmbExchange.SelectedValue.ToString())
                {
                    case Econstants.ExNSEFO:
                        // Convert.ToDecimal parses with the current culture. A text that does not
                        // parse throws, the catch below logs it, and hy is then not reset.
                        Validation(Convert.ToDecimal(kn.Text), Convert.ToDecimal(Constants.ConstFilters.PriceInterval));
                        break;

                    case Econstants.ExNCDEX:
                        {
                            if (!ja.Text.IsNullOrEmpty())
                            {
                                // The lookup key is the NCDEX exchange code followed by ja's text,
                                // and the same code is the first argument. A null result skips the
                                // check. A result that is not a CashScripMaster makes the cast
                                // throw into the catch.
                                CashScripMaster ncdexScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeNCDEX, Econstants.ExCodeNCDEX + ja.Text);
                                if (ncdexScripInfo != null)
                                    Validation(Convert.ToDecimal(kn.Text), ncdexScripInfo.PriceTick);
                            }
                            break;
                        }
                    case Econstants.ExMCX:
                        if (!ja.Text.IsNullOrEmpty())
                        {
                            // This is the same lookup as the NCDEX branch, keyed by the MCX code.
                            // When ja is empty or no scrip is found, kn keeps its text unchecked.
                            CashScripMaster mcxScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeMCX, Econstants.ExCodeMCX + ja.Text);
                            if (mcxScripInfo != null)
                                Validation(Convert.ToDecimal(kn.Text), mcxScripInfo.PriceTick);
                        }
                        break;

                }
                // hy is reset to 0 only when every step above finished without throwing, because
                // an exception jumps past this line.
                hy = 0;

            }
            catch (Exception exception)
            {
                // The log entry joins Messages.Message160, the stack trace and the exception
                // message. The exception is not rethrown, so the focus change completes normally.
                RaiseOnLogger(this, Messages.Message160 + exception.StackTrace.ToString() + " : " + exception.Message.ToString());
            }

        }


        /// <summary>
        /// Function for Raise On Trade Confirmation ShowTradeConfirmationMessage
        /// </summary>
        /// <param name="orderStatus">order status message</param>
        /// <param name="brushes">Message color</param>
        private void RaiseOnTradeConfirmation(string orderStatus, Brush brushes)
        {
            // The event fires only when at least one handler is attached. With none, the status
            // text and brush are dropped.
            if (OnOrderTradeConfirmation != null)
                OnOrderTradeConfirmation(orderStatus, brushes);
        }

        /// <summary>
        /// Function for Raise On Req price
        /// </summary>
        /// <param name="exchange">updated Exchange value</param>
        private void RaiseOnReqPrice(string exchange)
        {
            // Passes this control as sender along with the exchange string. Nothing happens when
            // no handler is attached.
            if (OnReqForOrder != null)
                OnReqForOrder(this, exchange);
        }

        /// <summary>
        /// Function for raising the action event for the scrip selected in the exchange
        /// </summary>
        /// <param name="exchange">exchange string</param>
        /// <param name="scripKey">the scrip key</param>
        private void RaiseOrderAction(string exchange, string scripKey)
        {
            // Builds a scrip key from the selected exchange item's text and the text box that
            // matches the exchange, then raises OnAction with an OrderEventArgs tagged "Order".
            try
            {
                // An empty exchange string returns without raising anything. A null one throws on
                // Length, and the catch logs it.
                if (exchange.Length > 0)
                {
                    switch (exchange)
                    {
                        // NSEFO uses jb, NSECDS uses jc and every other exchange uses ja. The box
                        // that applies must be non-empty or the method returns silently. In each
                        // case the value passed in as scripKey is overwritten by the built key.
                        case Econstants.ExNSEFO:
                            if (jb.Text.IsNullOrEmpty())
                                return;
                            // Example: an exchange item whose text is "NSEFO" and a jb text of
                            // "1234" give the key "NSEFO1234".
                            scripKey = cmbExchange.SelectedItem.ToString() + jb.Text;
                            break;

                        case Econstants.ExNSECDS:
                            if (jc.Text.IsNullOrEmpty())
                                return;
                            scripKey = cmbExchange.SelectedItem.ToString() + jc.Text;
                            break;

                        default:
                            if (ja.Text.IsNullOrEmpty())
                                return;
                            scripKey = cmbExchange.SelectedItem.ToString() + ja.Text;
                            break;
                    }
                }
                else
                    return;

                // Only reached after one of the three cases has set scripKey. The exchange stored
                // in OrderEventArgs is the argument, not the selected item.
                OrderEventArgs orderEventArgs = new OrderEventArgs(exchange, scripKey, "Order");
                RaiseOnAction(this, orderEventArgs);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// On tick Func
        /// </summary>
        /// <param name="exchange">exchange string</param>
        /// <param name="scripCode"> the scripcode</param>
        private void RaiseOnReqPriceToCurrentValue(object sender, string exchange, string scripCode)
        {
            try
            {
                // gw.ScripKey is updated only when a handler is attached, so without subscribers
                // it keeps its earlier value. The key is the exchange string followed by
                // scripCode.
                if (OnTickReqForOrder != null)
                {
                    gw.ScripKey = exchange + scripCode;
                    OnTickReqForOrder(this, exchange, gw.ScripKey);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, ex.ToString());
            }
        }

        /// <summary>
        /// Function for Raise  On Loadscript
        /// </summary>
        /// <param name="symbol">updated symbol</param>
        private void RaiseOnLoadscript(object sender, string symbol)
        {
            // Unlike the other Raise helpers except RaiseOnAction, this one forwards the caller's
            // sender rather than this control.
            if (OnLoadScripForOrder != null)
                OnLoadScripForOrder(sender, symbol);
        }

        private void RaiseOnAction(object sender, OrderEventArgs e)
        {
            // OnAction receives the sender and arguments unchanged. RaiseOrderAction, the caller
            // here, passes this control as sender.
            if (OnAction != null)
                OnAction(sender, e);
        }

        private void tbBktLink_Click(object sender, RoutedEventArgs e)
        {
            // Asks the host to open Constants.LinkName.Explanation with the ContentFrame browser
            // option. Without a handler the click does nothing.
            if (OnOpenLink != null)
                OnOpenLink(Constants.LinkName.Explanation, Constants.BrowserOption.ContentFrame);
        }
        private void cmbProductType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The selected product type is matched by its text, so the case labels must match
                // the item strings exactly.
                string selectedProductTypeForOrder = Utility.ToStringOrEmpty(jn.SelectedItem);
                switch (selectedProductTypeForOrder)
                {
                    case "Delivery":
                        // Delivery enables jq, hides the advance options through
                        // SetAdvanceOrderOptions(false) and collapses kz. The null checks let this
                        // run while jq or kz is still unassigned.
                        if (jq != null)
                            jq.IsEnabled = true;
                        SetAdvanceOrderOptions(false);
                        if (kz != null)
                            kz.Visibility = Visibility.Collapsed;
                        break;

                    case "Intraday":
                        {
                            // For Intraday on NSE, BSE, NSEIDX or NSEFO, jq is only reset to its
                            // first item and disabled. The advance options and kz are left as they
                            // are.
                            string selectedScripExchange = cmbExchange.SelectedItem.ToString();
                            if (selectedScripExchange == "NSE" || selectedScripExchange == "BSE" || selectedScripExchange == "NSEIDX" || selectedScripExchange == "NSEFO")
                            {
                                jq.SelectedIndex = 0;
                                jq.IsEnabled = false;
                            }
                            else
                            {
                                // Every other exchange also resets and disables jq, then hides the
                                // advance options and shows kz.
                                if (jq != null)
                                {
                                    jq.SelectedIndex = 0;
                                    jq.IsEnabled = false;
                                }
                                SetAdvanceOrderOptions(false);
                                kz.Visibility = Visibility.Visible;
                            }
                            break;
                        }
                    default:
                        // Any other product-type text only hides the advance options. jq's enabled
                        // state and kz's visibility are kept.
                        SetAdvanceOrderOptions(false);
                        break;
                }

            }
            catch (Exception o)
            {
                RaiseOnLogger(this, o.ToString());
            }
        }



        /// <summary>
        /// AdvancedOrder Note Toggle Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbNoteLink_Click(object sender, RoutedEventArgs e)
        {

            // Shows Message153 when jq's selected item text is "Bracket". Otherwise it shows
            // Message246, with two Environment.NewLine values filled into its format placeholders.
            if (jq.Items[jq.SelectedIndex].ToString().Equals("Bracket"))
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult customMessageBox = CustomMessageBox.CustomMessageBox.Show(Messages.Message153, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }
            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBox = CustomMessageBox.CustomMessageBox.Show(string.Format(Messages.Message246, Environment.NewLine, Environment.NewLine) + string.Empty, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
        }

        /// <summary>
        /// AdvancedOrder Note For TSL Toggle Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbNoteTslLink_Click(object sender, RoutedEventArgs e)
        {
            // Shows Message245 with an OK button and the information icon, whatever the current
            // selection.
            CustomMessageBox.CustomMessageBox.MessageBoxResult customMessageBoxResult = CustomMessageBox.CustomMessageBox.Show(Messages.Message245, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

        }

        /// <summary>
        /// Follows the same flow as the kn handler, applied to kd. An empty box becomes "0.00", and
        /// the value is checked against the NSEFO interval or the PriceTick of the NCDEX or MCX
        /// scrip. Unlike the kn handler, this one does not touch hy.
        /// </summary>
        private void txtTrailingPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (kd.Text.IsNullOrEmpty())
                    kd.Text = "0.00";


                switch (cmbExchange.SelectedValue.ToString())
                {
                    case Econstants.ExNSEFO:
                        {
                            Validation(Convert.ToDecimal(kd.Text), Convert.ToDecimal(Constants.ConstFilters.PriceInterval));
                            break;
                        }

                    case Econstants.ExNCDEX:
                        {
                            if (!ja.Text.IsNullOrEmpty())
                            {
                                CashScripMaster ncdexScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeNCDEX, Econstants.ExCodeNCDEX + ja.Text);
                                if (ncdexScripInfo != null)
                                    Validation(Convert.ToDecimal(kd.Text), ncdexScripInfo.PriceTick);
                            }
                            break;
                        }
                    case Econstants.ExMCX:
                        {
                            if (!ja.Text.IsNullOrEmpty())
                            {
                                CashScripMaster mcxScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeMCX, Econstants.ExCodeMCX + ja.Text);
                                if (mcxScripInfo != null)
                                    Validation(Convert.ToDecimal(kd.Text), mcxScripInfo.PriceTick);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Logged with Messages.Message332 as a prefix, followed by the stack trace and the
                // message.
                RaiseOnLogger(this, Messages.Message332 + ex.StackTrace.ToString() + " : " + ex.Message.ToString());

            }
        }

        private void txtTrailingPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // PreviewKeyDown tunnels before the box handles the key, so the validator sees kd
                // and the key event before the text changes.
                Pelralix.Chat.Validator.PriceValidator(kd, e);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtBookExitPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // kf gets the same defaulting and per-exchange tick check as kn and kd. Failures
                // are logged with the full exception text only.
                if (kf.Text.IsNullOrEmpty())
                    kf.Text = "0.00";


                switch (cmbExchange.SelectedValue.ToString())
                {
                    case Econstants.ExNSEFO:
                        {
                            Validation(Convert.ToDecimal(kf.Text), Convert.ToDecimal(Constants.ConstFilters.PriceInterval));
                            break;
                        }

                    case Econstants.ExNCDEX:
                        {
                            if (!ja.Text.IsNullOrEmpty())
                            {
                                CashScripMaster ncdexScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeNCDEX, Econstants.ExCodeNCDEX + ja.Text);
                                if (ncdexScripInfo != null)
                                    Validation(Convert.ToDecimal(kf.Text), ncdexScripInfo.PriceTick);
                            }
                            break;
                        }
                    case Econstants.ExMCX:
                        {
                            if (!ja.Text.IsNullOrEmpty())
                            {
                                CashScripMaster mcxScripInfo = (CashScripMaster)MarketData.FetchScrip(Econstants.ExCodeMCX, Econstants.ExCodeMCX + ja.Text);
                                if (mcxScripInfo != null)
                                    Validation(Convert.ToDecimal(kf.Text), mcxScripInfo.PriceTick);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtBookExitPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The same pre-key validation as for kd, applied to kf.
                Pelralix.Chat.Validator.PriceValidator(kf, e);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtBookExitPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Truncates the text to two characters after the first Constants.Dot. Example:
                // with the separator at index 2 of a seven-character text, 7 - 2 = 5 > 2, so
                // Substring(0, 5) keeps the separator and two characters. With one character after
                // it, 4 - 2 = 2 and the text stays.
                if (!kf.Text.IsNullOrEmpty())
                {
                    if (kf.Text.IndexOf(Constants.Dot) >= 0)
                    {
                        if ((kf.Text.Length - kf.Text.IndexOf(Constants.Dot) > 2))
                        {
                            kf.Text = kf.Text.Substring(0, kf.Text.IndexOf(Constants.Dot) + 3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                RaiseOnLogger(this, ex.ToString());
            }
        }

        private void txtTrailingPrice_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // The same two-place truncation for kd. An empty box, or text with no separator,
                // is left alone, and characters past the cut are discarded, not rounded.
                if (!kd.Text.IsNullOrEmpty())
                {
                    if (kd.Text.IndexOf(Constants.Dot) >= 0)
                    {
                        if ((kd.Text.Length - kd.Text.IndexOf(Constants.Dot) > 2))
                        {
                            kd.Text = kd.Text.Substring(0, kd.Text.IndexOf(Constants.Dot) + 3);

                        }
                    }
                }
            }
            catch (Exception ex)
            {

                RaiseOnLogger(this, ex.ToString());
            }

        }
        #endregion

        #region Private functions

        /// <summary>
        /// Function for showing the advance order options for the selected exchange
        /// </summary>
        private void ShowAdvanceOrderOptions()
        {
            try
            {
                // The selected exchange text is parsed into Constants.ExCode. The options appear
                // only when the user type allows that code and UserInfo.IsAdvanceOrderEnabled is
                // also set. Example: an Online user on a code parsed as MCX, with
                // IsFnOAdvanceOrderMCX true and IsAdvanceOrderEnabled false, gets
                // SetAdvanceOrderOptions(false).
                if (IsAdvancedOrderEnabled(Utility.ParseEnumValue<Constants.ExCode>(cmbExchange.SelectedItem.ToString(), false)) && UserInfo.IsAdvanceOrderEnabled)
                {
                    // Inside this branch the repeated check yields the same true result, so the
                    // call passes true.
                    SetAdvanceOrderOptions(IsAdvancedOrderEnabled(Utility.ParseEnumValue<Constants.ExCode>(cmbExchange.SelectedItem.ToString(), false)));
                }
                else
                {
                    SetAdvanceOrderOptions(false);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, string.Format("ShowAdvanceOrderOptions : {0} : {1}", ex.StackTrace, ex.Message));
            }
        }

        /// <summary>
        /// Function for Enable And Disable the advance order options
        /// </summary>
        private void SetAdvanceOrderOptions(bool isEnabled)
        {
            try
            {
                // Enabling only collapses jk and shows jl. It does not restore ju, jv or kk, which
                // keep whatever state the last layout gave them.
                if (isEnabled)
                {
                    jk.Visibility = Visibility.Collapsed;
                    jl.Visibility = Visibility.Visible;
                }
                else
                {
                    // Disabling shows ju and jv, collapses kk, jk and jl, and returns jl to its
                    // first item, so a later enable starts from index 0.
                    ju.Visibility = Visibility.Visible;
                    jv.Visibility = Visibility.Visible;
                    kk.Visibility = Visibility.Collapsed;
                    jl.SelectedIndex = 0;
                    jk.Visibility = Visibility.Collapsed;
                    jl.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, string.Format("SetAdvanceOrderOptions : {0} : {1}", ex.StackTrace, ex.Message));
            }
        }

        #endregion



        /// <summary>
        /// Returns true only when the user type is Online, FranchiseeFnO or ParticipantFnO, the
        /// exchange text is NSEFO or exMCXsx, and the matching UserInfo flag is set. Every other
        /// user type or exchange returns false. For ParticipantFnO the flag is read only once
        /// dicUserOption contains its key, so a missing key gives false. An exception is logged
        /// with Message452 and false is returned.
        /// </summary>
        public bool IsAdvancedOrderControlSize()
        {
            bool isAdvancedControlSize = false;
            try
            {
                switch (Constants.MyUser)
                {
                    case Constants.User.Online:

                        switch (Utility.ToStringOrEmpty(cmbExchange.SelectedItem))
                        {
                                case Econstants.ExNSEFO:
                                if (UserInfo.IsFnOAdvanceOrderNSE)
                                {
                                    isAdvancedControlSize = true;
                                }
                                else
                                    isAdvancedControlSize = false;
                                break;
                            case Econstants.exMCXsx:
                                if (UserInfo.IsFnOAdvanceOrderMCX)
                                {
                                    isAdvancedControlSize = true;
                                }
                                else
                                    isAdvancedControlSize = false;
                                break;
                        }
                        break;
                    case Constants.User.FranchiseeFnO:
                        switch (Utility.ToStringOrEmpty(cmbExchange.SelectedItem))
                        {
                           case Econstants.ExNSEFO:
                                if (UserInfo.IsFranFnOAdvanceOrderNSE)
                                {
                                    isAdvancedControlSize = true;
                                }
                                else
                                    isAdvancedControlSize = false;
                                break;
                            case Econstants.exMCXsx:
                                if (UserInfo.IsFranFnOAdvanceOrderMCX)
                                {
                                    isAdvancedControlSize = true;
                                }
                                else
                                    isAdvancedControlSize = false;
                                break;
                        }
                        break;
                    case Constants.User.ParticipantFnO:
                        switch (Utility.ToStringOrEmpty(cmbExchange.SelectedItem))
                        {
                               case Econstants.ExNSEFO:
                                if (UserInfo.dicUserOption.ContainsKey(Constants.PartIsFnOAdvanceOrderNSE))
                                {
                                    if(UserInfo.IsPartFnOAdvanceOrderNSE)
                                        isAdvancedControlSize = true;
                                    else
                                        isAdvancedControlSize = false;
                                    
                                }
                                break;
                            case Econstants.exMCXsx:
                                if (UserInfo.dicUserOption.ContainsKey(Constants.PartIsFnOAdvanceOrderMCX))
                                {
                                    if (UserInfo.IsPartFnOAdvanceOrderMCX)
                                        isAdvancedControlSize = true;
                                    else
                                        isAdvancedControlSize = false;

                                }
                                break;
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LoggError(Messages.Message452, ex);

            }
            return isAdvancedControlSize;
        }

        /// <summary>
        /// Uses the same user-type split as IsAdvancedOrderControlSize, but keyed by the parsed
        /// ExCode NSE or MCX instead of the exchange text. For ParticipantFnO the flags are read
        /// without a dicUserOption key check. Any other code or user type gives false, and an
        /// exception is logged with Message453 before false is returned.
        /// </summary>
        private static bool IsAdvancedOrderEnabled(Constants.ExCode exCode)
        {
            bool returnAdvanceOrder = false;
            try
            {
                switch (Constants.MyUser)
                {
                    case Constants.User.Online:
                        switch (exCode)
                        {
                            case Constants.ExCode.NSE:
                                if (UserInfo.IsFnOAdvanceOrderNSE)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;
                            case Constants.ExCode.MCX:
                                if (UserInfo.IsFnOAdvanceOrderMCX)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;

                        }
                        break;
                    case Constants.User.FranchiseeFnO:

                        switch (exCode)
                        {
                            case Constants.ExCode.NSE:
                                if (UserInfo.IsFranFnOAdvanceOrderNSE)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;
                            case Constants.ExCode.MCX:
                                if (UserInfo.IsFranFnOAdvanceOrderMCX)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;

                        }
                        break;
                    case Constants.User.ParticipantFnO:
                        switch (exCode)
                        {
                            case Constants.ExCode.NSE:
                                if (UserInfo.IsPartFnOAdvanceOrderNSE)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;
                            case Constants.ExCode.MCX:
                                if (UserInfo.IsPartFnOAdvanceOrderMCX)
                                {
                                    returnAdvanceOrder = true;
                                }
                                else returnAdvanceOrder = false;
                                break;

                        }
                        break;



                }

            }
            catch (Exception exception)
            {

                GeneralEvents.Reference.LoggError(Messages.Message453, exception);
            }

           return returnAdvanceOrder;
        }

        /// <summary>
        /// Function for showing the bracket options for an exit order
        /// </summary>
        private void HideForNoBuySell()
        {
            try 
            {
                // A Normal order type enables kk. Other order types leave kk's enabled state as it
                // was.
                if (gw.OrderType == Constants.OrderType.Normal)
                {
                    kk.IsEnabled = true;
                }
                // Outside the three halt statuses, jl at index 3 changes the status to
                // SqOffToHalt, and any other index forces jl to index 1. In a halt status neither
                // jl nor gw.Status changes.
                if (gw.Status != Constants.NewOrderStatus.BuyToHalt
                    && gw.Status != Constants.NewOrderStatus.SellToHalt
                    && gw.Status != Constants.NewOrderStatus.Halt)
                {
                    if (jl.SelectedIndex == 3)
                    {
                        gw.Status = Constants.NewOrderStatus.SqOffToHalt;
                    }
                    else
                    {
                        jl.SelectedIndex = 1;
                    }
                }

                // The bracket layout hides ju, jv and kb and shows kk, the reverse of the kb and
                // kk visibility that ShowBookProfitBookLoss sets.
                gw.TradeType = Constants.OrderTradeType.Bracket;
                ju.Visibility = Visibility.Collapsed;
                jv.Visibility = Visibility.Collapsed;
                kb.Visibility = Visibility.Collapsed;
                kk.Visibility = Visibility.Visible;

                // Only index 0 of iz gives the green "Online-TV : " labels. Any other index,
                // including -1 when nothing is selected, gives the red "Allowed-TV : " ones.
                if (iz.SelectedIndex == 0)
                {
                    km.Foreground = Brushes.Green;
                    kl.Foreground = Brushes.Green;
                    kl.Text = "Online-TV : ";
                    km.Text = "Online-TV : ";

                }
                else
                {
                    km.Foreground = Brushes.Red;
                    kl.Foreground = Brushes.Red;
                    kl.Text = "Allowed-TV : ";
                    km.Text = "Allowed-TV : ";

                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, "HideForNoBuySell : " + ex.StackTrace + " : " + ex.Message);

            }
        }

        /// <summary>
        /// Function for showing the book profit and book loss options
        /// </summary>
        private void ShowBookProfitBookLoss()
        {
            try
            {
                // IsChecked is a nullable bool, so both false and the indeterminate null are
                // turned into true.
                if (jk.IsChecked != true)
                {
                    jk.IsChecked = true;
                }
                // This layout shows kb and collapses ju, jv, kk and jl. It then enables jk and
                // records BookProfitBookLoss in gw.TradeType.
                ju.Visibility = Visibility.Collapsed;
                jv.Visibility = Visibility.Collapsed;
                kb.Visibility = Visibility.Visible;
                kk.Visibility = Visibility.Collapsed;
                jl.Visibility = Visibility.Collapsed;
                jk.IsEnabled = true;
                gw.TradeType = Constants.OrderTradeType.BookProfitBookLoss;
            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, "HideForNoBuySell : " + ex.StackTrace + " : " + ex.Message);
            }
        }

       }
}
