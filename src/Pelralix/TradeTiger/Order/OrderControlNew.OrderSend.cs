/*
 * Works out the derived figures on the order entry screen and checks the order before it is sent.
 * FilterTriggerPrice and FilterTargetStoploss read CurrentOrder and its bracket-order fields, use
 * ar.ltp when no price is set, and write text results into CurrentOrder.OrderDetail.
 * UpdateValidityDate picks the date range and default validity date for each exchange; for MCX it
 * either fills bd through GetMyGTD and GetDispatchGTD on the dispatcher thread, or sends a request
 * through SendGTDRequest. OrderSend checks the client's status and chkMTF, then runs
 * SetPendingOrder, UpdateData (which only shows circuit-band warnings) and SendOrderMessage, in
 * that order. Each method catches its own exceptions and reports them to
 * GeneralEvents.Reference.OnProcessFailure instead of throwing them.
 */
using System;
using System.Windows.Controls;
using Pelralix.TradeTiger.OrderServices;
using System.ComponentModel;
using System.Windows;
using System.Globalization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Text;
using System.Windows.Threading;
using System.Threading;
using Exchange = Pelralix.TradeTiger.Global.Exchange;
using OrderType = Pelralix.TradeTiger.Global.OrderType;
using OrderValidity = Pelralix.TradeTiger.Global.OrderValidity;
using BuySellType = Pelralix.TradeTiger.Global.BuySellType;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControlNew.xaml
    /// </summary>
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        #region "Order Control events"
        /// <summary>
        /// Builds an OrderPrice from the current order and passes it to
        /// OrderPrice.GetTriggerPricePercentage. The result goes into OrderDetail.TriggerPercentage
        /// as text and, unless the order is AMO, into CurrentOrder.TriggerPrice.
        /// </summary>
        private void FilterTriggerPrice()
        {
            try
            {
                OrderPrice orderPrice = new OrderPrice();
                orderPrice.FilterPrice = CurrentOrder.FilterPrice;
                orderPrice.LimitPrice = CurrentOrder.OrderPrice;

                IBracketOrder bracketOrder = CurrentOrder as IBracketOrder;
                if (bracketOrder != null)
                {
                    // A buy takes the stop-loss from StopLossTrigger and a sell takes it from
                    // TargetSLTrigger; a null value on either side becomes 0. Target is copied the
                    // same way for both sides.
                    if (CurrentOrder.BuySell == BuySellType.Buy)
                    {
                        orderPrice.StopLossTrigger = bracketOrder.StopLossTrigger ?? 0;
                        orderPrice.Target = bracketOrder.Target;
                    }
                    else
                    {
                        orderPrice.StopLossTrigger = bracketOrder.TargetSLTrigger.GetValueOrDefault();
                        orderPrice.Target = bracketOrder.Target;
                    }
                }
                // A FilterPrice of zero makes the calculation use ar.ltp as its reference price.
                if (CurrentOrder.FilterPrice == 0)
                {
                    orderPrice.Price = ar.ltp;
                }
                else
                {
                    orderPrice.Price = CurrentOrder.FilterPrice;
                }
                orderPrice.Quantity = Convert.ToDecimal(CurrentOrder.OrderDetail.Quantity);
                decimal triggerPriceValue = 0;
                // The percentage is computed only when both the reference price and Target are
                // nonzero. Otherwise triggerPriceValue stays 0, so TriggerPercentage becomes "0"
                // and, for a non-AMO order, TriggerPrice is reset to 0. For example, a bracket
                // order with Target 0 ends with TriggerPercentage "0".
                if (orderPrice.Price != 0 && orderPrice.Target != 0)
                {
                    triggerPriceValue = OrderPrice.GetTriggerPricePercentage(orderPrice);
                }

                if (CurrentOrder.OrderDetail != null)
                {
                    orderPrice.Quantity = CurrentOrder.OrderDetail.Quantity;
                    // Convert.ToString formats the decimal with the current culture, so the
                    // decimal separator in the stored text follows the machine's settings.
                    CurrentOrder.OrderDetail.TriggerPercentage = Convert.ToString(triggerPriceValue);
                }

                // For an AMO order, TriggerPrice keeps the value it already had; only the
                // percentage text is updated.
                if (CurrentOrder.OrderType != OrderType.AMO)
                {
                    CurrentOrder.TriggerPrice = triggerPriceValue;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("FilterTriggerPrice- Error:", ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works out a risk-reward text by calling OrderPrice.GetPLP for profit as (base, target)
        /// and for loss as (stop-loss, base), then dividing loss by profit. The base price is
        /// FilterPrice if it is nonzero, else OrderPrice if it is nonzero, else ar.ltp. An order
        /// that is not a bracket order leaves both values at 0.
        /// </summary>
        private void FilterTargetStoploss()
        {
            try
            {
                decimal profitValue = 0, lossValue = 0;
                IBracketOrder bracketOrder = CurrentOrder as IBracketOrder;
                if (bracketOrder != null)
                {
                    // The base-price order is the same for profit and loss. A Target of 0 or less
                    // leaves profitValue at 0, whichever base would have been used.
                    if (CurrentOrder.FilterPrice != 0)
                    {
                        if (bracketOrder.Target > 0)
                        {
                            profitValue = OrderPrice.GetPLP(CurrentOrder.FilterPrice, bracketOrder.Target);
                        }
                    }
                    else if (CurrentOrder.OrderPrice != 0)
                    {
                        if (bracketOrder.Target > 0)
                        {
                            profitValue = OrderPrice.GetPLP(CurrentOrder.OrderPrice, bracketOrder.Target);
                        }
                    }
                    else if (bracketOrder.Target > 0)
                    {
                        profitValue = OrderPrice.GetPLP(ar.ltp, bracketOrder.Target);
                    }
                    decimal stoplossValue = 0;
                    // The stop-loss side is chosen the same way as in FilterTriggerPrice:
                    // StopLossTrigger for a buy and TargetSLTrigger for a sell, with null treated
                    // as 0.
                    if (CurrentOrder.BuySell == BuySellType.Buy)
                    {
                        stoplossValue = bracketOrder.StopLossTrigger.GetValueOrDefault();
                    }
                    else
                    {
                        stoplossValue = bracketOrder.TargetSLTrigger.GetValueOrDefault();
                    }
                    if (CurrentOrder.FilterPrice != 0)
                    {
                        if (stoplossValue > 0)
                        {
                            lossValue = OrderPrice.GetPLP(stoplossValue, CurrentOrder.FilterPrice);
                        }
                    }
                    else if (CurrentOrder.OrderPrice != 0)
                    {
                        if (stoplossValue > 0)
                        {
                            lossValue = OrderPrice.GetPLP(stoplossValue, CurrentOrder.OrderPrice);
                        }
                    }
                    else if (stoplossValue > 0)
                    {
                        lossValue = OrderPrice.GetPLP(stoplossValue, ar.ltp);
                    }
                }

                if (CurrentOrder.OrderDetail != null)
                {
                    // This zero check prevents a division by zero and gives "0" when either side
                    // is missing. Otherwise, for example, a loss of 1.5 and a profit of 4.5 give
                    // Math.Round(0.333…, 2) = 0.33, stored as "0.33".
                    if (lossValue == 0 || profitValue == 0)
                    {
                        CurrentOrder.OrderDetail.RiskRewardRatio = "0";
                    }
                    else
                    {
                        CurrentOrder.OrderDetail.RiskRewardRatio = Convert.ToString(Math.Round(lossValue / profitValue, 2));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("FilterTargetStoploss- Error:", ex.Message + "Stack:" + ex.StackTrace);

            }
        }
        private void UpdateValidity()
        {

        }
        /// <summary>
        /// Sets the DtPicker range and the default CurrentOrder.ValidityDate for the order's
        /// exchange. currenttime holds only the exchange date, so its TimeOfDay is midnight.
        /// </summary>
        private void UpdateValidityDate()
        {
            try
            {
                string myvalidity = string.Empty;
                DateTime currenttime = new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day);

                switch (CurrentOrder.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                        // For NSE and BSE GTD orders, the earliest date is the next exchange day.
                        // An AMO order with a non-empty OrderID starts from today instead. With
                        // exchange day D and EQMYGTDMaxDays of 30, a non-AMO order gets D+1 to
                        // D+30 and an AMO order gets D+1 to D+31.
                        if (CurrentOrder.Validity == OrderValidity.GTD)
                        {
                            DateTime tempdate = currenttime.AddDays(1);
                            if (CurrentOrder.OrderType == OrderType.AMO)
                            {
                                if (!string.IsNullOrEmpty(CurrentOrder.OrderID)) tempdate = currenttime;
                            }
                            DateTime res = new DateTime(tempdate.Year, tempdate.Month, tempdate.Day, 0, 0, 0);

                            DtPicker.MinValue = res;

                            if (CurrentOrder.OrderType == OrderType.AMO)
                            {
                                DtPicker.MaxValue = res.AddDays(Constants.EQMYGTDMaxDays);
                            }
                            else
                            {
                                DtPicker.MaxValue = res.AddDays(Constants.EQMYGTDMaxDays - 1);
                            }

                            // The default date is written only when bq is zero and OrderID is
                            // empty or "0". The break leaves an existing ValidityDate untouched.
                            // The date is stored with DateTime.ToString, so its format follows the
                            // current culture.
                            if (bq == 0)
                            {
                                if (!string.IsNullOrEmpty(CurrentOrder.OrderID))
                                {
                                    if (CurrentOrder.OrderID != "0") break;
                                }
                                CurrentOrder.ValidityDate = DtPicker.MaxValue.HasValue ? DtPicker.MaxValue.Value.ToString() : tempdate.ToString();
                            }
                        }
                        else
                        {
                            CurrentOrder.ValidityDate = string.Empty;
                        }
                        break;
                    // For NCDEX GTC orders, the earliest date is the next day, and that day is
                    // also the default when bq is zero or OrderID is empty. The latest date comes
                    // from the second space-separated token of ValidityDays, read as dd/MM/yyyy
                    // with DtPicker.MaskCulture. If there is no second token, MaxValue is left
                    // unchanged.
                    case Exchange.NCDEX:
                        if (CurrentOrder.Validity == OrderValidity.GTC)
                        {

                            DtPicker.MinValue = currenttime.AddDays(1);
                            if (bq == 0 || string.IsNullOrEmpty(CurrentOrder.OrderID))
                            {
                                CurrentOrder.ValidityDate = (currenttime.AddDays(1)).ToString();
                            }
                            string[] lastDays = CurrentOrder.ValidityDays.Split(' ');
                            if (lastDays.Length > 1)
                            {
                                DateTime lastDate = DateTime.ParseExact(lastDays[1], "dd/MM/yyyy", DtPicker.MaskCulture);
                                // currenttime.TimeOfDay is midnight, so adding it leaves lastDate
                                // unchanged.
                                DtPicker.MaxValue = lastDate.Add(currenttime.TimeOfDay);
                            }
                        }
                        else
                        {
                            CurrentOrder.ValidityDate = string.Empty;
                        }
                        break;

                    // For MCX, only GTD and GTC validities are handled; any other validity leaves
                    // the picker and ValidityDate as they were.
                    case Exchange.MCX:
                        if (CurrentOrder.Validity != OrderValidity.GTD && CurrentOrder.Validity != OrderValidity.GTC)
                        {
                            break;
                        }

                        // Splits ValidityDays on the text "GTD " and takes the second piece as the
                        // date string passed to GetMyGTD.
                        string[] splitvalidity = CurrentOrder.ValidityDays.Split(new String[] { "GTD " }, StringSplitOptions.RemoveEmptyEntries);
                        if (splitvalidity.Length != 0)
                        {
                            myvalidity = splitvalidity[1];
                        }
                        else
                            myvalidity = string.Empty;

                        // GTDDates[0] acts as a cutoff. While the exchange date is on or before
                        // it, the date list is built locally. After it, a pipe-delimited key=value
                        // request ending in END is sent through SendGTDRequest instead.
                        if (Constants.ExchangeTime.Date <= Convert.ToDateTime(Constants.GTDDates[0]))
                        {
                            GetMyGTD(myvalidity);
                        }
                        else
                        {
                            StringBuilder request = new StringBuilder();
                            request.Append("OrderPlaceLog").Append("|");
                            request.Append("SessionID=").Append(Constants.SessionID).Append("|");
                            request.Append("Version=").Append(1003).Append("|");
                            request.Append("TransactionType=O").Append("|");
                            request.Append("MSGType=MCXFOGTD").Append("|");
                            request.Append("Status=2").Append("|");
                            request.Append("OrderType=Limit").Append("|");
                            request.Append("AdviceID=0").Append("|");
                            request.Append("FilterPrice=0").Append("|");
                            request.Append("Segment=MCX").Append("|");
                            request.Append("END");
                            SendGTDRequest(request.ToString());
                        }
                        break;
                    // For NFO, when IsFOMyGTDEnabledInServer is set, the validity date is the
                    // earlier of the contract expiry and the exchange date plus 180 days. The
                    // expiry is the second token of Expiry, read as dd/MM/yyyy with
                    // CurrentUICulture. For example, an expiry 40 days away gives 40 days, and one
                    // 200 days away is capped at 180. With no usable expiry, expiryDate stays at
                    // FromDate, so both picker bounds become the exchange date.
                    case Exchange.NFO:
                        if (Constants.IsFOMyGTDEnabledInServer)
                        {
                            DateTime FromDate = Constants.ExchangeTime.Date;
                            DateTime newtime = Constants.ExchangeTime.Date;
                            DateTime ToDate = newtime.AddDays(180);
                            DateTime expiryDate = FromDate;
                            string[] split = string.IsNullOrEmpty(CurrentOrder.Expiry) ? null : CurrentOrder.Expiry.Split(' ');
                            if (split != null && split.Length > 1)
                            {
                                newtime = DateTime.ParseExact(split[1], "dd/MM/yyyy", CultureInfo.CurrentUICulture);
                                expiryDate = newtime.Add(FromDate.TimeOfDay);
                            }
                            // Comparing Ticks picks the earlier of the two dates. The new DateTime
                            // has DateTimeKind.Unspecified.
                            DateTime validityDate = new DateTime(Math.Min(expiryDate.Ticks, ToDate.Ticks));
                            if (bq == 0 || string.IsNullOrEmpty(CurrentOrder.OrderID))
                            {
                                CurrentOrder.ValidityDate = validityDate.ToString();
                            }

                            DtPicker.MinValue = FromDate;
                            DtPicker.MaxValue = validityDate;
                        }
                        else
                        {
                            CurrentOrder.ValidityDate = string.Empty;
                        }
                        break;

                    // Currency segments leave the picker and ValidityDate unchanged.
                    case Exchange.NSE_CURR:
                    case Exchange.BSE_CURR:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("UpdateValidity - Error:", ex.Message + "Stack:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Runs GetDispatchGTD(e) on the control's dispatcher thread. From another thread the call
        /// is queued with BeginInvoke, so this method returns before bd is rebuilt; on the
        /// dispatcher thread it runs at once.
        /// </summary>
        private void GetMyGTD(string e)
        {
            try
            {
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => GetDispatchGTD(e)));
                }
                else
                {
                    GetDispatchGTD(e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("GetMyGTD - Error:", ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// for get dispatcher changes
        /// </summary>
        private void GetMyGTD()
        {
            try
            {
                // Uses the same thread check as the overload with a parameter. The parameterless
                // GetDispatchGTD reads its date from CurrentOrder.ValidityDays when it runs, not
                // when it is queued.
                if (Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(GetDispatchGTD));
                }
                else
                {
                    GetDispatchGTD();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("GetMyGTD - Error:", ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// An empty e returns early and leaves bd as it was. Otherwise bd is cleared and refilled
        /// from GTDDates entries 1 to 7 (entry 0 is the cutoff used by UpdateValidityDate). Each
        /// entry is split as day/month/year and kept if it falls on or after e's date, so an entry
        /// equal to e is included. Then cv.Items is refreshed.
        /// </summary>
        private void GetDispatchGTD(string e)
        {
            try
            {
                if (string.IsNullOrEmpty(e)) return;
                bd.Clear();
                for (int i = 1; i <= 7; i++)
                {
                    string[] arrDate = Constants.GTDDates[i].Split('/');
                    DateTime newtime = new DateTime(int.Parse(arrDate[2]), int.Parse(arrDate[1]), int.Parse(arrDate[0]));
                    DateTime fdate = newtime.Date;
                    // e is parsed with DateTime.Parse in the current culture on every pass. If
                    // parsing fails, the exception is caught, bd keeps only the entries added so
                    // far and cv is not refreshed.
                    DateTime date = DateTime.Parse(e);
                    if (fdate >= date.Date)
                    {
                        bd.Add(newtime.ToString("dd/MM/yyyy"));
                    }
                }
                cv.Items.Refresh();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure(this, "OrderControlNew- Error:" + ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does the same as GetDispatchGTD(string), but takes the date string from the second "GTD
        /// "-separated piece of CurrentOrder.ValidityDays, as in the MCX case of
        /// UpdateValidityDate.
        /// </summary>
        private void GetDispatchGTD()
        {
            try
            {
                string DisplayQty = null;
                string[] DisclosedSplit = CurrentOrder.ValidityDays.Split(new String[] { "GTD " }, StringSplitOptions.RemoveEmptyEntries);

                if (DisclosedSplit.Length != 0)
                {
                    DisplayQty = DisclosedSplit[1];
                }
                else
                {
                    DisplayQty = string.Empty;
                }

                if (string.IsNullOrEmpty(DisplayQty)) return;

                bd.Clear();
                for (int i = 1; i <= 7; i++)
                {
                    string[] arrDate = Constants.GTDDates[i].Split('/');
                    DateTime newtime = new DateTime(int.Parse(arrDate[2]), int.Parse(arrDate[1]), int.Parse(arrDate[0]));
                    DateTime fdate = newtime.Date;
                    DateTime date = DateTime.Parse(DisplayQty);
                    if (fdate >= date.Date)
                    {
                        bd.Add(newtime.ToString("dd/MM/yyyy"));
                    }
                }
                cv.Items.Refresh();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure(this, "OrderControlNew- Error:" + ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Checks run in order. A pending FATCA status only shows a message, and the order goes on
        /// whatever the user chooses. An invalid KYC status with bq zero raises OnShowKYCMsg and
        /// stops. A false chkMTF sends nothing.
        /// </summary>
        private void OrderSend()
        {
            try
            {
                if (FatcaSelfData.IsFatcaPending(CurrentOrder.ClientCode))
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(WebLinks.FatcaMsg, Constants.MessageCaption, null);
                }

                if (!FatcaSelfData.GetKYCStatus(CurrentOrder.ClientCode, false, TTModules.OrderEntry).IsValid && bq == 0)
                {
                    // The null check means nothing happens when no handler is subscribed.
                    if (OnShowKYCMsg != null)
                        OnShowKYCMsg(CurrentOrder.ClientCode);

                    return;
                }

                if (chkMTF())
                {
                    // From the shown use, Item1 decides whether the order may go ahead, Item2 is
                    // an optional message and Item3 is an optional element to focus afterwards.
                    Tuple<bool, string, UIElement> CheckResult = MTFEmailStatus();

                    if (CheckResult.Item1 == false)
                    {
                        if (CheckResult.Item2 != null)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(CheckResult.Item2, "TradeTiger Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);

                            if (CheckResult.Item3 != null)
                            {
                                CheckResult.Item3.Focus();

                            }
                        }
                        else if (CheckResult.Item3 != null)
                        {
                            CheckResult.Item3.Focus();

                        }
                    }
                    else
                    {
                        // These three calls run in sequence on the calling thread. UpdateData only
                        // shows warnings, so its result never stops SendOrderMessage.
                        SetPendingOrder();
                        UpdateData();
                        SendOrderMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("OrderSend- Error:", ex.Message + "Stack:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows informational circuit-band warnings for cash and F&amp;O exchanges and changes no
        /// order fields. Market orders are skipped. Each message says the order will still be
        /// placed, and the code does not act on the box's result.
        /// </summary>
        private void UpdateData()
        {
            try
            {
                if (CurrentOrder.OrderType == OrderType.Market)
                {
                    return;
                }

                if (CommonUtils.IsCashExchange(CurrentOrder.Exchange) || CommonUtils.IsFOExchange(CurrentOrder.Exchange))
                {
                    // The price check needs a positive FilterPrice and both band limits above
                    // zero, and the bounds are inclusive. For example, with a band of 100–110, a
                    // FilterPrice of 112 shows the warning and a FilterPrice of 110 does not.
                    if (CurrentOrder.FilterPrice > 0 && ar != null)
                    {
                        if (ar.LowerCircuit > 0 && ar.UpperCircuit > 0)
                        {
                            if (CurrentOrder.FilterPrice < ar.LowerCircuit || CurrentOrder.FilterPrice > ar.UpperCircuit)
                            {
                                string message = string.Concat("Circuit Limit Breached", Environment.NewLine, "The Price is not between the Lower Band & Upper Band for the Scrip ", ar.LowerCircuit.ToString(), "-", ar.UpperCircuit.ToString(), ". The order would be placed as is.");
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(message, "TradeTiger Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            }
                        }
                    }

                    IBracketOrder bracketOrder = CurrentOrder as IBracketOrder;
                    // A cash-exchange GTD order returns here, so its target and stop-loss are not
                    // checked.
                    if (CurrentOrder.Validity == OrderValidity.GTD && CommonUtils.IsCashExchange(CurrentOrder.Exchange))
                    {
                        return;
                    }

                    // The target check needs only a positive LowerCircuit and a bracket order. A
                    // Target of zero falls below any positive LowerCircuit and also shows the
                    // warning.
                    if (ar.LowerCircuit > 0 && bracketOrder != null)
                    {
                        if (bracketOrder.Target < ar.LowerCircuit || bracketOrder.Target > ar.UpperCircuit)
                        {
                            string message = string.Concat("Circuit Limit Breached", Environment.NewLine, "The Target is not between the Lower Band & Upper Band for the Scrip ", ar.LowerCircuit.ToString(), "-", ar.UpperCircuit.ToString(), ". The order would be placed as is.");
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(message, "TradeTiger Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        }
                    }

                    // A buy checks StopLossTrigger and a sell checks TargetSLTrigger. When the
                    // trigger is null, the lifted comparison with zero is false, so the check is
                    // skipped. Only values strictly outside the inclusive band show the warning.
                    if (CurrentOrder.BuySell == BuySellType.Buy)
                    {
                        if (bracketOrder != null && bracketOrder.StopLossTrigger > 0 && ar.LowerCircuit > 0)
                        {
                            if (!(bracketOrder.StopLossTrigger >= ar.LowerCircuit && bracketOrder.StopLossTrigger <= ar.UpperCircuit))
                            {
                                string message = string.Concat("Circuit Limit Breached", Environment.NewLine, "The Stoploss Trigger is not between the Lower Band & Upper Band for the Scrip ", ar.LowerCircuit.ToString(), "-", ar.UpperCircuit.ToString(), ". The order would be placed as is.");
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(message, "TradeTiger Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                            }
                        }
                    }
                    else if (bracketOrder != null && bracketOrder.TargetSLTrigger > 0 && ar.LowerCircuit > 0)
                    {
                        if (!(bracketOrder.TargetSLTrigger >= ar.LowerCircuit && bracketOrder.TargetSLTrigger <= ar.UpperCircuit))
                        {
                            // This sell-side message does not include the band values, unlike the
                            // buy-side message.
                            string message = string.Concat("Circuit Limit Breached", Environment.NewLine, "The Stoploss Trigger is not between the Lower Band & Upper Band for the Scrip. The order would be placed as is.");
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(message, "TradeTiger Message", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnProcessFailure("UpdateData- Error:", ex.Message + "Stack:" + ex.StackTrace);
            }
        }
        #endregion
    }
}
