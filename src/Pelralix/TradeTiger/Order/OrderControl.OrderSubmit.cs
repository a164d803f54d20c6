/*
 * Copies the order-entry controls onto gw, checks the order and places it once the user confirms.
 * ValidateOrder runs SetOrderDetails and then GetOrderMode. It then chooses the scrip and expiry
 * fields by exchange code and fills in prices, quantities and defaults. GetOrderMode sets the
 * price fields for the MTF, MIS or normal trade type and keeps the reference price in hv.
 * PlaceOrderCommand reads gw and hv, may show a surveillance prompt, then the confirmation dialog,
 * and calls PlaceOrder only when the user accepts. Each method catches its own exceptions and
 * passes the message and stack trace to OnValidatedError, so gw can be left only partly filled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using System.ComponentModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
using System.Windows.Threading;
using Pelralix.TradeTiger.ReportServices;
using System.Windows.Forms.Integration;
namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        #region Private methods

        /// <summary>
        /// SetOrderDetails must run before GetOrderMode, which branches on gw.OrderTradeType. Later
        /// steps here can overwrite fields that GetOrderMode set, such as PartialMarketOrderPrice
        /// in the MTF case.
        /// </summary>
        private void ValidateOrder()
        {
            DateTime dtExpiry;

            try
            {
                SetOrderDetails();
                GetOrderMode();
                gw.Exchange = cmbExchange.SelectedItem.ToString();
                gw.PartialOrderQty = CheckPartialQty();
                // Convert.ToDecimal turns a null EditValue into 0, so an empty price also takes
                // the DEPTH path. A non-numeric value throws, and the catch below reports it.
                if (Convert.ToDecimal(jg.EditValue) == 0)
                {
                    jg.EditValue = LocalResorces.GetNoErrorString(43450);
                    gw.OrderPriceType = Constants.OrderPriceType.DEPTH;
                }
                else
                    gw.OrderPriceType = Constants.OrderPriceType.QUICK;

                // The exchange code is compared against resource strings. If no branch matches,
                // Scrip and the expiry fields keep their earlier values.
                string exchangeCode = gw.ExchangeCode;
                if (exchangeCode == LocalResorces.GetNoErrorString(37216) || exchangeCode == LocalResorces.GetNoErrorString(37223))
                {
                    gw.Scrip = ja.EditValue;
                    gw.ExpiryDate1 = jn.Text;
                    gw.ExpiryDate2 = jq.Text;
                    gw.ExpiryDate = jq.Text;
                    // The day is not zero-padded and the month name comes from the current culture
                    // in upper case. For example, day 5 of month 3 under an English culture gives
                    // "5", SLASH_WITH_SPACE, "MARCH", SLASH_WITH_SPACE, then the year.
                    if (js.Text == string.Empty)
                    {
                        gw.OrderDate = Constants.ENTER;
                    }
                    else
                    {
                        gw.OrderDate = js.DateTime.Day.ToString() + Constants.SLASH_WITH_SPACE +
                                       DateTimeFormatInfo.CurrentInfo.GetMonthName(js.DateTime.Month).ToUpperInvariant() + Constants.SLASH_WITH_SPACE +
                                       js.DateTime.Year.ToString();
                    }
                }
                else if (exchangeCode == LocalResorces.GetNoErrorString(2582))
                {
                    gw.Scrip = jb.EditValue;
                    gw.ExpiryDate2 = jq.Text;
                }
                else if (exchangeCode == LocalResorces.GetNoErrorString(779))
                {
                    gw.Scrip = jc.EditValue;
                    gw.ExpiryDate2 = jq.Text;
                }
                else if (exchangeCode == LocalResorces.GetNoErrorString(37230) || exchangeCode == LocalResorces.GetNoErrorString(37237))
                {
                    gw.Scrip = ja.EditValue;
                    gw.ExpiryDate = jq.Text;
                    gw.ExpiryDate2 = jq.Text;
                    // The Validity match ignores case. When it fails, OrderDate becomes ENTER and
                    // ValiditySeconds is left unchanged.
                    if (string.Compare(gw.Validity, LocalResorces.GetNoErrorString(2188), true) == 0)
                    {
                        // This test reads cmbExchange.SelectedValue, while the branch itself was
                        // chosen from gw.ExchangeCode.
                        if (cmbExchange.SelectedValue.ToString() == LocalResorces.GetNoErrorString(37230))
                        {
                            gw.OrderDate = js.DateTime.Day.ToString() + Constants.SLASH_WITH_SPACE +
                                           DateTimeFormatInfo.CurrentInfo.GetMonthName(js.DateTime.Month).ToUpperInvariant() + Constants.SLASH_WITH_SPACE +
                                           js.DateTime.Year.ToString();
                            // Counts seconds from midnight of Constants.ExchangeTime to
                            // js.DateTime, including js's time of day.
                            gw.ValiditySeconds = js.DateTime.Subtract(Constants.ExchangeTime.Date).TotalSeconds;
                        }
                        else
                        {
                            // Reads jt.Text as day/month/year: part 0 is the day, part 1 the month
                            // and part 2 the year. Fewer than three parts, or non-numeric parts,
                            // throw and are reported by the catch below.
                            string[] DateAndTime = jt.Text.Split(new char[] { '/' });
                            dtExpiry = new DateTime(Convert.ToInt32(DateAndTime[2]), Convert.ToInt32(DateAndTime[1]), Convert.ToInt32(DateAndTime[0]));
                            // The "00" format zero-pads the day and month, unlike the other
                            // OrderDate branches. Because both dates are at midnight,
                            // ValiditySeconds is a whole number of days, for example 172800 for
                            // two days.
                            gw.OrderDate = dtExpiry.Day.ToString("00") + Constants.SLASH_WITH_SPACE +
                                           dtExpiry.Month.ToString("00") + Constants.SLASH_WITH_SPACE +
                                           dtExpiry.Year.ToString();
                            gw.ValiditySeconds = dtExpiry.Subtract(Constants.ExchangeTime.Date).TotalSeconds;
                        }
                    }
                    else
                    {
                        gw.OrderDate = Constants.ENTER;
                    }
                }
                else if (exchangeCode == LocalResorces.GetNoErrorString(2273))
                {
                    gw.Scrip = ja.EditValue;
                    gw.ExpiryDate2 = jq.Text;
                }
                else if (exchangeCode == LocalResorces.GetNoErrorString(1664))
                {
                    gw.Scrip = ja.EditValue;
                    gw.ExpiryDate2 = jq.Text;
                }

                // The lookup uses the exchange code derived from the combo's displayed item,
                // together with gw.Symbol.
                gw.ScripMaster = ScripBook.GetScripMaster(TradingData.GetExchangeCode(cmbExchange.SelectedItem.ToString()), gw.Symbol);
                gw.LimitMarketPrice = jg.EditValue;
                gw.LimitPriceBasedOn = jj.EditValue;
                gw.MinimumQuantity = Convert.ToInt32(jf.EditValue);
                // Calling ToString on je.Value throws if Value is null, and the catch below
                // reports it.
                gw.DisclosedQuantity = Convert.ToInt32(je.Value.ToString());
                // Empty market-protection fields get ENTER, except the fourth, which gets
                // string.Empty.
                if (string.IsNullOrEmpty(gw.MarketProtection1)) gw.MarketProtection1 = Constants.ENTER;
                if (string.IsNullOrEmpty(gw.MarketProtection2)) gw.MarketProtection2 = Constants.ENTER;
                if (string.IsNullOrEmpty(gw.MarketProtection3)) gw.MarketProtection3 = Constants.ENTER;
                if (string.IsNullOrEmpty(gw.MarketProtection4)) gw.MarketProtection4 = string.Empty;
                // IsChecked is a nullable bool, so an unchecked or indeterminate box both go to
                // the else branch. With kc at index 0, hs rounded to 2 places becomes hv, and the
                // price is hs minus jj. For example, hs 101.256 and jj 100 give 1.26. The double
                // conversion drops trailing zeros, so 1.50 becomes "1.5". Otherwise hv comes from
                // kd, and PartialMarketOrderPrice keeps the value GetOrderMode set.
                if (jk.IsChecked == true && gw.OrderTradeType == Constants.OrderTradeType.MTF)
                {
                    if (kc.SelectedIndex == 0)
                    {
                        hv = Math.Round(Convert.ToDecimal(hs.ToString()), 2);
                        gw.PartialMarketOrderPrice = Convert.ToString(Convert.ToDouble(Math.Round(Convert.ToDecimal(hs.ToString()) - Convert.ToDecimal(jj.EditValue), 2)));
                    }
                    else
                    {
                        hv = Convert.ToDecimal(kd.Text);
                    }
                }
                else
                {
                    gw.PartialMarketOrderPrice = Constants.ENTER;
                }
            }
            catch (Exception ex)
            {
                // The report joins a resource prefix, the exception message, a resource separator
                // and the stack trace.
                OnValidatedError(this, string.Concat(LocalResorces.GetNoErrorString(47774), ex.Message, LocalResorces.GetNoErrorString(489), ex.StackTrace));
            }
        }

        /// <summary>
        /// Any trade type other than MTF or MIS is forced to NORMAL with its price fields cleared.
        /// </summary>
        private void GetOrderMode()
        {
            try
            {
                if (gw.OrderTradeType == Constants.OrderTradeType.MTF)
                {
                    if (iz.SelectedIndex == 0)
                    {
                        // With kc at index 0, hw is set and IssueExchangeOrder is called with
                        // GetOrderMessage, so this call happens while the order is still being
                        // validated.
                        if (kc.SelectedIndex == 0)
                        {
                            hw = true;
                            IssueExchangeOrder(null, TradingData.GetExchangeCode(cmbExchange.Text), GetOrderMessage());
                        }
                        else
                        {
                            gw.PartialMarketOrderPrice = Convert.ToString(Convert.ToDouble(Math.Round(Convert.ToDecimal(jj.EditValue) - Convert.ToDecimal(kd.Text), 2)));
                        }
                    }
                    else if (kc.SelectedIndex == 0)
                    {
                        hw = true;
                        IssueExchangeOrder(null, TradingData.GetExchangeCode(cmbExchange.Text), GetOrderMessage());
                    }
                    else
                    {
                        gw.PartialMarketOrderPrice = Convert.ToString(Convert.ToDouble(Math.Round(Convert.ToDecimal(kd.Text) - Convert.ToDecimal(jj.EditValue), 2)));
                    }
                    // MTF clears target, stop loss, trigger and spread to ENTER and takes
                    // LimitPrice from kf.
                    gw.LimitPrice = kf.Text;
                    gw.TargetPrice = Constants.ENTER;
                    gw.StopLossPrice = Constants.ENTER;
                    gw.TriggerPrice = Constants.ENTER;
                    gw.StopLossSpread = Constants.ENTER;
                    gw.ProductCode = LocalResorces.GetNoErrorString(47835);
                    gw.OrderTradeType = Constants.OrderTradeType.MTF;
                }
                else if (gw.OrderTradeType == Constants.OrderTradeType.MIS)
                {
                    gw.LimitPrice = Constants.ENTER;
                    gw.PartialMarketOrderPrice = Constants.ENTER;
                    // A stop-loss spread is computed only when jl is at index 3. The reference
                    // price is chosen in this order: ks when kr is at index 1; jj if positive; jg
                    // if positive; otherwise hs. The jj and jg checks both require jg.IsEnabled.
                    if (jl.SelectedIndex == 3)
                    {
                        // With iz at index 0 the spread is the reference minus the trigger ko;
                        // otherwise it is the trigger minus the reference. For example, jj 0, an
                        // enabled jg of 105 and ko 100 give spread "5" and hv 105.
                        if (iz.SelectedIndex == 0)
                        {
                            if (kr.SelectedIndex == 1)
                            {
                                gw.StopLossSpread = (Convert.ToDecimal(ks.Text) - Convert.ToDecimal(ko.Text)).ToString();
                                hv = Convert.ToDecimal(ks.Text);
                            }
                            else if (jj.Value > 0 && jg.IsEnabled)
                            {
                                gw.StopLossSpread = (jj.Value - Convert.ToDecimal(ko.Text)).ToString();
                                hv = jj.Value;
                            }
                            else if (jg.Value > 0 && jg.IsEnabled)
                            {
                                gw.StopLossSpread = (jg.Value - Convert.ToDecimal(ko.Text)).ToString();
                                hv = jg.Value;
                            }
                            else
                            {
                                gw.StopLossSpread = (hs - Convert.ToDecimal(ko.Text)).ToString();
                                hv = hs;
                            }
                        }
                        else if (kr.SelectedIndex == 1)
                        {
                            gw.StopLossSpread = (Convert.ToDecimal(ko.Text) - Convert.ToDecimal(ks.Text)).ToString();
                            hv = Convert.ToDecimal(ks.Text);
                        }
                        else if (jj.Value > 0 && jg.IsEnabled)
                        {
                            gw.StopLossSpread = (Convert.ToDecimal(ko.Text) - jj.Value).ToString();
                            hv = jj.Value;
                        }
                        else if (jg.Value > 0 && jg.IsEnabled)
                        {
                            gw.StopLossSpread = (Convert.ToDecimal(ko.Text) - jg.Value).ToString();
                            hv = jg.Value;
                        }
                        else
                        {
                            gw.StopLossSpread = (Convert.ToDecimal(ko.Text) - hs).ToString();
                            hv = hs;
                        }
                    }
                    else
                    {
                        gw.StopLossSpread = Constants.ENTER;
                    }
                    // Index 0 maps kn to target and kp to stop loss, index 1 swaps them, and any
                    // other index leaves both unchanged.
                    switch (iz.SelectedIndex)
                    {
                        case 0:
                            gw.TargetPrice = kn.Text;
                            gw.StopLossPrice = kp.Text;
                            gw.TriggerPrice = ko.Text;
                            break;
                        case 1:
                            gw.TargetPrice = kp.Text;
                            gw.StopLossPrice = kn.Text;
                            gw.TriggerPrice = ko.Text;
                            break;
                    }
                    gw.ProductCode = LocalResorces.GetNoErrorString(47872);
                    gw.TrailingStopLoss = iv.Text;
                    gw.TrailingTarget = iu.Text;
                    // RiskCode is set only when the selected item is a RiskData; otherwise it
                    // keeps its earlier value.
                    if (it.SelectedItem != null)
                    {
                        RiskData riskData = it.SelectedItem as RiskData;
                        if (riskData != null)
                        {
                            gw.RiskCode = riskData.RiskCode;
                        }
                    }
                }
                else
                {
                    gw.PartialMarketOrderPrice = Constants.ENTER;
                    gw.LimitPrice = Constants.ENTER;
                    gw.TargetPrice = Constants.ENTER;
                    gw.StopLossPrice = Constants.ENTER;
                    gw.TriggerPrice = Constants.ENTER;
                    gw.StopLossSpread = Constants.ENTER;
                    gw.ProductCode = LocalResorces.GetNoErrorString(47887);
                    gw.OrderTradeType = Constants.OrderTradeType.NORMAL;
                }
            }
            catch (Exception ex)
            {
                OnValidatedError(this, string.Concat(LocalResorces.GetNoErrorString(47900), ex.Message, LocalResorces.GetNoErrorString(489), ex.StackTrace));
            }
        }

        /// <summary>
        /// Sends MessageOrderConfirmed through il only when a handler is attached.
        /// </summary>
        private void OnConfirmation()
        {
            if (il != null)
                il(Constants.MessageOrderConfirmed);
        }


        private void PlaceOrderCommand()
        {
            try
            {
                // When the terminal is locked, the handler gets the confirmed message but nothing
                // is prepared or placed.
                if (Constants.IsTerminalLocked)
                {
                    OnConfirmation();
                    return;
                }
                // The result starts as OK, so orders that get no prompt go straight on to
                // confirmation.
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.OK;
                CashScripMaster _scripInfo = null;
                // Scrip information is fetched only for the same two exchange codes as the first
                // ValidateOrder branch. The explicit cast throws if the lookup returns another
                // type, and the catch below reports it.
                if (gw.ExchangeCode == LocalResorces.GetNoErrorString(37216) || gw.ExchangeCode == LocalResorces.GetNoErrorString(37223))
                {
                    _scripInfo = (CashScripMaster)(ScripBook.GetScripInformation(gw.ExchangeCode, gw.ScripCode));
                }
                if (_scripInfo != null)
                {
                    // The prompt appears only when the surveillance indicator matches and the
                    // order type is one of the five listed. Any answer other than OK skips the
                    // rest.
                    if (_scripInfo.SurveillanceIndicator == LocalResorces.GetNoErrorString(48187))
                    {
                        if (gw.OrderType == Constants.OrderType.Standard || gw.OrderType == Constants.OrderType.QuickMarket ||
                            gw.OrderType == Constants.OrderType.BestLimit || gw.OrderType == Constants.OrderType.Limit ||
                            gw.OrderType == Constants.OrderType.StopLoss)
                        {
                            messageResult = CustomMessageBox.CustomMessageBox.Show(string.Concat(LocalResorces.GetNoErrorString(48192), Environment.NewLine, LocalResorces.GetNoErrorString(48275)), LocalResorces.GetNoErrorString(3997),
                                           CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                                           CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                    }
                }
                if (messageResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    // PrepareOrder and OnConfirmationInit run before PopulateInfo. PopulateInfo
                    // receives hv before it is zeroed for jl index 0 or 1, while FillInfo receives
                    // the zeroed value.
                    PrepareOrder();
                    OnConfirmationInit(this);
                    orderConfirmationWindow.PopulateInfo(gw.OrderTradeType, gw.RequiredMargin, gw.AvailableLimit, hv);

                    if (jl.SelectedIndex <= 1)
                    {
                        hv = 0;
                    }
                    OrderConfirmationWindow _orderConfirmationWindow = orderConfirmationWindow;
                    Constants.OrderTradeType orderType1 = gw.OrderTradeType;
                    string exchange = gw.ExchangeCode;
                    Constants.OrderTradeType buySell = gw.OrderTradeType;
                    string statement = buySell.ToString();
                    string scripdescription = gw.Symbol;
                    // MarketPrice and Price are ints, so both are passed as integer strings.
                    int marketPrice1 = gw.MarketPrice;
                    string testExpection1 = marketPrice1.ToString();
                    marketPrice1 = gw.Price;
                    string testExpection2 = marketPrice1.ToString();
                    Constants.OrderPriceType priceType = gw.OrderPriceType;
                    // The PAN and DP account are joined with a resource separator into one field.
                    _orderConfirmationWindow.FillInfo(new OrderConfirmationInfo(orderType1, exchange, statement, scripdescription, testExpection1, testExpection2, priceType.ToString(),
                        gw.AONRecordMode, gw.OpenRecordMode, hv, gw.Quantity, gw.PendingQty, gw.AONBasket, gw.MOBasket,
                        string.Concat(gw.PlaceOrderPan, LocalResorces.GetNoErrorString(10551), gw.DPAccount), gw.ScripCode,
                        gw.RequiredMargin, gw.IsBasket, gw.AvailableLimit, gw.BasketRawSource));
                    // ShowDialog returns a nullable bool, and only true places the order and
                    // resets IgniteQty and ho.
                    Nullable<bool> IClickStatus = orderConfirmationWindow.ShowDialog();
                    if (IClickStatus == true)
                    {
                        PlaceOrder();
                        Constants.IgniteQty = 0;
                        ho = Constants.ENTER;
                    }
                    else if (Constants.DicOrderHistory.ContainsKey(gt.Split('|')[3].Split('=')[1]))
                    {
                        bool status = Constants.DicOrderHistory.Remove(gt.Split('|')[3].Split('=')[1]);
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses the same message layout as the other handlers, with its own resource
                // prefix.
                OnValidatedError(this, string.Concat(LocalResorces.GetNoErrorString(48425), ex.Message, LocalResorces.GetNoErrorString(489), ex.StackTrace));
            }
        }

        #endregion
    }
}
