/*
 * Works out the margin text shown for an order, fits the validity date picker to the exchange,
 * binds advance-order price boxes to the order model and shows or hides the depository and PB
 * client pickers for the current user type. SetBracketOrderMarginText handles derivative trailing
 * stop-loss and cover orders, getting per-lot margin data from InitializeDerivativeMarginInfo.
 * InitializeCashMarginInfo fills a cash margin model and hands the square-off part to
 * SetCashMarginParameters. Most results land in ModifyOrderText, or SC_NA when there is no
 * square-off price. Each method catches its own exceptions and traces them, so a failure leaves
 * state partly set instead of throwing to the caller.
 */
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        #region Private/Protected Functions

        /// <summary>
        /// Initializes the derivative margin information.
        /// </summary>
        /// <returns>IDerivativeMarginCalc.</returns>
        private IDerivativeMarginCalc InitializeDerivativeMarginInfo()
        {
            // Stays null if no margin data can be built or if any step throws, so callers must
            // check for null.
            IDerivativeMarginCalc marginDataDModel = null;

            try
            {
                // A null result means no margin section exists yet, so span data is requested.
                // Otherwise the existing section's span result is copied onto the session's margin
                // data.
                var markMargin = GetMarginCalcSectionVm(null);
                if (markMargin == null)
                {
                    #region Get Span Data

                    string strAccountDetail = "M" + MktWatchHelper.TryGetAccDtlForViewChart(string.Empty, string.Empty);
                    string str_PBCode = PBHelper.GetPB(strAccountDetail, DerivativeOrderDataModel);
                    // The span request is raised only when a handler is attached and a PB code was
                    // found. Otherwise the method returns null.
                    if (eventSpanRequest != null)
                    {
                        if (!string.IsNullOrEmpty(str_PBCode))
                        {
                            // Margin parameters are written into the model's own section before
                            // the request is raised. That same section object is what gets
                            // returned.
                            SetDerivativeMarginParameters(strAccountDetail, DerivativeOrderDataModel.MarginCalcSection as IDerivativeMarginCalc);
                            eventSpanRequest(str_PBCode);

                            // The cast yields null if MarginCalcSection does not implement
                            // IDerivativeMarginCalc.
                            marginDataDModel = DerivativeOrderDataModel.MarginCalcSection as IDerivativeMarginCalc;
                        }
                    }
                    #endregion
                }
                else
                {
                    SpanCalcResult spanResultData = ReportPosition.GetSpanRequestData(markMargin);
                    IDerivativeMarginCalc orderMarginCalc = SessionManager.GetDerivativeMarginData(markMargin);

                    if (orderMarginCalc != null)
                    {
                        // Span values are copied only when both the span result and the model's
                        // section exist. Otherwise the session margin data is returned as it
                        // stands.
                        if (spanResultData != null && DerivativeOrderDataModel.MarginCalcSection != null)
                        {
                            #region SetSpanValues

                            orderMarginCalc.ValuePerLot = Convert.ToDecimal(spanResultData.lngValuePerLot);
                            // Required margin is value per lot times the lot count, Quantity /
                            // QuantityMultiplyer. For example, 5000 per lot with quantity 75 and
                            // multiplier 25 gives 3 lots, so 15000. If both operands are integers
                            // the division truncates first, and a zero multiplier throws and is
                            // traced.
                            orderMarginCalc.RequiredMargin = Convert.ToDecimal(Convert.ToDecimal(spanResultData.lngValuePerLot) * Convert.ToDecimal(DerivativeOrderDataModel.Quantity / this.QuantityMultiplyer));

                            // Non-numeric price text makes Convert.ToDecimal throw. Since the
                            // result is not yet assigned, the method then returns null.
                            decimal Price = string.IsNullOrEmpty(OrderPriceText) ? 0 : Convert.ToDecimal(OrderPriceText);
                            if (Price > 0 && orderMarginCalc.ValuePerLot > 0)
                            {
                                // Convert.ToInt32 rounds the decimal to the nearest whole number,
                                // with ties going to even. A price of 250 against 100 per lot
                                // gives 2.5, which becomes 2.
                                orderMarginCalc.TradedLot = string.IsNullOrEmpty(OrderPriceText) ? (int?)null : Convert.ToInt32(Price / orderMarginCalc.ValuePerLot);
                            }
                            else
                            {
                                // A zero price or zero value per lot gives 0 lots instead of
                                // dividing by zero.
                                orderMarginCalc.TradedLot = new int?(0);
                            }
                            #endregion
                        }
                        marginDataDModel = orderMarginCalc;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured InitializeDerivativeMarginInfo()", ex.Message + " " + ex.StackTrace);
            }
            return marginDataDModel;
        }

        /// <summary>
        /// Initialize  Cash Margin Calcualtion ICashMarginCalc.
        /// </summary>
        /// <param name="model"></param>
        private void InitializeCashMarginInfo(ICashMarginCalc model)
        {
            try
            {
                // A null model returns at once and changes nothing.
                if (model == null)
                    return;

                // A zero quantity counts as 1 so the market value is not zero. For a modified
                // order, pending quantity is added: quantity 0 with pending "40" gives 41.
                // Non-numeric pending text throws and is traced.
                int Quantity = 0;
                if (DerivativeOrderDataModel.CurrentStatus == OrderCurrentStatus.Modified)
                    Quantity = (DerivativeOrderDataModel.Quantity == 0 ? 1 : DerivativeOrderDataModel.Quantity) + (string.IsNullOrEmpty(DerivativeOrderDataModel.PendingQuantity) ? 0 : Convert.ToInt32(DerivativeOrderDataModel.PendingQuantity));
                else
                    Quantity = DerivativeOrderDataModel.Quantity == 0 ? 1 : DerivativeOrderDataModel.Quantity;

                // Spice is the effective price. For a stop-loss modify it is the new stop-loss
                // price, otherwise the order price. Either one falls back to tickDetails' last
                // price when zero, or to 0 when there is no tick.
                decimal Spice = 0;
                bool isStopLoss = false;
                if (DerivativeOrderDataModel.CurrentStatus == OrderCurrentStatus.StoplossModify)
                {
                    Spice = Convert.ToDecimal(DerivativeOrderDataModel.StopLossNewPrice) == 0 ? tickDetails == null ? 0 : tickDetails.LastPrice : Convert.ToDecimal(DerivativeOrderDataModel.StopLossNewPrice);
                    isStopLoss = true;
                }
                else
                {
                    Spice = DerivativeOrderDataModel.Price == 0 ? tickDetails == null ? 0 : tickDetails.LastPrice : DerivativeOrderDataModel.Price;
                }

                // Market value is quantity times effective price, for example 10 × 250 = 2500.
                model.RelevantMarketPrice = Convert.ToDecimal(Quantity) * Spice;

                // Only bracket orders supply a square-off price. Any other model gets 0 and falls
                // into the SC_NA branch.
                var orderSlice = DerivativeOrderDataModel as IBracketOrder;
                decimal price = orderSlice == null ? 0 : orderSlice.SqrOffPrice;
                decimal tempAmount = 0;

                if (price > 0)
                {
                    if (DerivativeOrderDataModel.BranchSideName == BuySellType.Buy && isStopLoss)
                    {
                        // On a buy stop-loss whose square-off is above the effective price, margin
                        // is only the percentage of market value, with no square-off part. For
                        // example, 2500 at 20 percent gives 500.
                        if (price > Spice)
                        {
                            tempAmount = model.RelevantMarketPrice * (model.MarginPerShare / 100);
                            model.MarginAmmount = tempAmount;
                            // Brokerage is market value divided by AMount, and is set to 0 when
                            // AMount is zero to avoid dividing by zero.
                            model.BrokerageAmmount = model.AMount == 0 ? 0 : (model.RelevantMarketPrice / model.AMount);
                            this.ModifyOrderText = model.AMount.ToString("0.00");
                            // Returning here skips SetCashMarginParameters, so no stop-loss amount
                            // is added.
                            return;
                        }
                        SetCashMarginParameters(model, Quantity, Spice, price, tempAmount);
                    }
                    else if (DerivativeOrderDataModel.BranchSideName == BuySellType.Sell && isStopLoss)
                    {
                        // Mirror of the buy case: on a sell stop-loss with square-off below the
                        // effective price, only the percentage margin applies.
                        if (price < Spice)
                        {
                            tempAmount = model.RelevantMarketPrice * (model.MarginPerShare / 100);
                            model.MarginAmmount = tempAmount;
                            model.BrokerageAmmount = model.AMount == 0 ? 0 : (model.RelevantMarketPrice / model.AMount);
                            this.ModifyOrderText = model.AMount.ToString("0.00");
                            return;
                        }
                        SetCashMarginParameters(model, Quantity, Spice, price, tempAmount);
                    }
                    else
                    {
                        // Orders that are not stop-loss always get the square-off component.
                        SetCashMarginParameters(model, Quantity, Spice, price, tempAmount);
                    }
                }
                else
                {
                    // With no square-off price, both amounts are zeroed and the text shows SC_NA.
                    model.MarginAmmount = 0;
                    model.BrokerageAmmount = 0;
                    this.ModifyOrderText = SCLocalization.SC_NA;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured InitializeCashMarginInfo()", ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Margin is the percentage of market value plus the smaller of the real square-off loss
        /// and the quoted stop-loss percentage. For example, quantity 10, price 250 and square-off
        /// 240 give a loss of 100. A 2 percent quote gives 250 × 2 / 100 × 10 = 50, so 50 is added.
        /// With 20 percent margin per share, the total is 500 + 50 = 550.
        /// </summary>
        private void SetCashMarginParameters(ICashMarginCalc model, int Quantity, decimal Spice, decimal price, decimal marginAmount)
        {
            try
            {
                decimal tempAmount = Spice - price;
                // Math.Abs makes the square-off loss positive whichever side of the price the
                // square-off lies.
                decimal relevantSquareOffPrice = Convert.ToDecimal(Quantity) * Math.Abs(tempAmount);
                decimal quotedStopLossValue = ((Spice * model.StopLossStQuotedValueInPercent) / 100) * Convert.ToDecimal(Quantity);
                decimal lst = Math.Min(relevantSquareOffPrice, quotedStopLossValue);

                marginAmount = model.RelevantMarketPrice * (model.MarginPerShare / 100);
                model.MarginAmmount = marginAmount + lst;
                model.BrokerageAmmount = model.AMount == 0 ? 0 : (model.RelevantMarketPrice / model.AMount);

                // The text shows AMount to two decimals, not the MarginAmmount just computed.
                this.ModifyOrderText = model.AMount.ToString("0.00");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured InitializeCashMarginInfo()", ex.Message + " " + ex.StackTrace);
            }
        }

        private bool GetOrderCheckedValue()
        {
            bool? isChecked = IsOrderChecked;
            // A null IsOrderChecked reads as false.
            return isChecked.GetValueOrDefault();
        }

        private void EnableDisableValidty()
        {
            #region Enable/Disable Validty
            try
            {
                // Conditional orders keep their validity settings untouched.
                if (DerivativeOrderDataModel.OrderType == OrderType.Conditional)
                {
                    return;
                }

                string updateOrderDate = string.Empty;

                // The exchange's current day at midnight, with the time of day dropped.
                DateTime date = new DateTime(Constants.ExchangeTime.Year, Constants.ExchangeTime.Month, Constants.ExchangeTime.Day);

                Exchange selectedExchange = DerivativeOrderDataModel.Exchange;

                switch (selectedExchange)
                {
                    case Exchange.MCX:

                        if (DerivativeOrderDataModel.ExpityOrderType == OrderValidity.GTD)
                        {
                            // The earliest pickable time is one minute past midnight of the
                            // exchange day.
                            DtPicker.MinValue = date.AddMinutes(1);
                            // The second space-separated token must be a time in HH:mm:ss. Empty
                            // entries are kept, so it must directly follow the first space. A
                            // badly formed time makes ParseExact throw, which is traced.
                            string[] strarr = DerivativeOrderDataModel.OrderValidityData.Split(new char[] { ' ' });
                            if (strarr.Length > 1)
                            {
                                DateTime timetoset = DateTime.ParseExact(strarr[1], "HH:mm:ss", DtPicker.MaskCulture);
                                // The latest pickable time is the exchange day plus the parsed
                                // time. For example, "… 23:30:00" allows up to 23:30 that day.
                                DtPicker.MaxValue = date.Add(timetoset.TimeOfDay);
                            }
                        }

                        break;
                    case Exchange.NCDEX:
                        if ((DerivativeOrderDataModel.ExpityOrderType == OrderValidity.GTD) || (DerivativeOrderDataModel.ExpityOrderType == OrderValidity.Day))
                        {
                            // Here empty entries are dropped, so repeated spaces do not shift the
                            // token position.
                            string[] strArray = DerivativeOrderDataModel.OrderValidityData.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (strArray.Length > 1)
                            {
                                updateOrderDate = strArray[1];
                            }
                            else
                            {
                                updateOrderDate = string.Empty;
                            }

                            // GTDDates must hold at least one entry, or the index throws and is
                            // traced. When the exchange day is the first GTD date, validation runs
                            // on the extracted date text; otherwise a settings row is written.
                            if (Constants.ExchangeTime.Date == Constants.GTDDates[0].Date)
                            {
                                this.OrderValidationviaUpdateOrderDate(updateOrderDate);
                            }
                            else
                            {
                                // Builds a REPLACE INTO statement for the current session with ID
                                // 1003, empty period and value, the three enable flags set to '1',
                                // and validity 'GTD'. ExecuteQuery then runs it.
                                StringBuilder qry = new StringBuilder();
                                qry.Append("REPLACE INTO OrderPreSessionVsMarketPeriod").Append(" ");
                                qry.Append("(SessionId, OrderPreSessionVsID, OrderPreSessionVsMarketPeriod, Value, EnableDisableValue, GTDDateEnable, GTDTimeEnable, OrderValidity) VALUES (").Append(Pelralix.TradeTiger.Global.Constants.SessionID).Append(" ");
                                qry.Append(",").Append(1003).Append(" ");
                                qry.Append(",''").Append(" ");
                                qry.Append(",''").Append(" ");
                                qry.Append(",'1'").Append(" ");
                                qry.Append(",'1'").Append(" ");
                                qry.Append(",'1'").Append(" ");
                                qry.Append(",'GTD'").Append(" ");
                                qry.Append(")").Append(" ");
                                qry.Append(";");
                                ExecuteQuery(qry.ToString());
                            }
                        }
                        break;
                    // NSEFUT, NSECUR and NSEINT change nothing here.
                    case Exchange.NSEFUT:
                        break;
                    case Exchange.NSECUR:
                        break;
                    case Exchange.NSEINT:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured EnableDisableValidty()", ex.Message + " " + ex.StackTrace);
            }
            #endregion
        }

        /// <summary>
        /// invoke Advance Order .
        /// </summary>
        private void InvokeAdvanceOrder()
        {
            try
            {
                // Only conditional orders go on, and stop-loss advance orders or a nonzero
                // isGTCWhenSquare also exit below.
                if (DerivativeOrderDataModel.OrderType != OrderType.Conditional)
                {
                    return;
                }

                if (DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.StopLoss || isGTCWhenSquare != 0)
                    return;

                // Remarks are touched only for a Syndicate user with session pre-order on, advance
                // orders on and an NSE invoke. Then Global.Settings.IsPreOrderEnabled, a separate
                // flag from the session check, decides between the chart date text and an empty
                // remark.
                if ((Constants.CurrentUser == Constants.User.Syndicate) && (SessionManager.IsPreOrderEnabled()))
                {
                    if ((Global.Settings.IsAdvanceOrderEnabled) && (this.OrderInvoke == OrderInvoke.NSE))
                    {
                        if (Global.Settings.IsPreOrderEnabled)
                        {
                            DerivativeOrderDataModel.Remarks = strOrderPreSessionVsChartDate;
                        }
                        else
                        {
                            DerivativeOrderDataModel.Remarks = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured InvokeAdvanceOrder()", ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Binds the Text of the control named settingPropertyName to the model property at
        /// propertyName. The source is updated on every change. Normal advance orders get no
        /// binding.
        /// </summary>
        private void CreateBindingOrderDataModel(string propertyName, string settingPropertyName)
        {
            #region CreateBindingOrderDataModel
            try
            {
                if (DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.Normal)
                    return;
                else
                {
                    var binding = new System.Windows.Data.Binding();

                    binding.Path = new PropertyPath(propertyName);
                    binding.Source = DerivativeOrderDataModel;
                    binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                    // Trailing stop-loss orders, and trailing bracket orders, use a DevExpress
                    // TextEdit. All other cases look for a plain WPF TextBox under the same name.
                    if ((DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.TrailingStopLoss) || ((DerivativeOrderDataModel.ProductType == ProductType.Bracket) && (DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.Trailing)))
                    {
                        var mouseWheelTextBox = this.GetUIElement<TextEdit>(settingPropertyName);
                        if (mouseWheelTextBox != null)
                        {
                            // The square-off box on NSECUR and NSEINT uses the integer tick
                            // converter. Every other box uses the double tick converter.
                            if (((settingPropertyName == "TxtSqOffValue") && ((DerivativeOrderDataModel.Exchange == Exchange.NSECUR) || (DerivativeOrderDataModel.Exchange == Exchange.NSEINT))))
                            {
                                binding.Converter = new DecimalIntTickConverter();
                            }
                            else
                            {
                                binding.Converter = new DecimalDoubleTickConverter();
                            }
                            // Any earlier binding on Text is removed before the new one is
                            // attached.
                            BindingOperations.ClearBinding(mouseWheelTextBox, TextEdit.TextProperty);
                            mouseWheelTextBox.SetBinding(TextEdit.TextProperty, binding);
                        }
                        else
                        {
                            // A control that is not found is only traced, and the model stays
                            // unbound.
                            GeneralEvents.Reference.OnTraceEvent(this, "mouseWheelTextBox not found ::" + propertyName + "..." + settingPropertyName);
                        }
                    }
                    else
                    {
                        var orderEntryUITextBox = this.GetUIElement<TextBox>(settingPropertyName);
                        if (orderEntryUITextBox != null)
                        {
                            binding.Converter = new DecimalDoubleTickConverter();
                            BindingOperations.ClearBinding(orderEntryUITextBox, TextBox.TextProperty);
                            orderEntryUITextBox.SetBinding(TextBox.TextProperty, binding);
                        }
                        else
                        {
                            GeneralEvents.Reference.OnTraceEvent(this, "OrderEntryUITextBox not found ::" + propertyName + "..." + settingPropertyName);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured CreateBindingOrderDataModel()", ex.Message + " " + ex.StackTrace);
            }
            #endregion
        }

        /// <summary>
        /// Shows the margin text of a bracket or trailing order.
        /// </summary>
        private void SetBracketOrderMarginText()
        {
            try
            {
                // The derivative path covers only trailing stop-loss and cover orders on a
                // derivative segment.
                bool isDerivativeAdvanceOrder = ExchangeHelper.IsDerivativeSegment(DerivativeOrderDataModel.Exchange)
                    && (DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.TrailingStopLoss || DerivativeOrderDataModel.AdvanceOrderType == AdvOrderType.Cover);

                if (isDerivativeAdvanceOrder)
                {
                    IDerivativeMarginCalc marginCalc = InitializeDerivativeMarginInfo();
                    // With no margin data, ModifyOrderText keeps its previous value.
                    if (marginCalc == null)
                        return;

                    var bracketOrder = DerivativeOrderDataModel as IBracketOrder;
                    if (bracketOrder != null && bracketOrder.SqrOffPrice > 0)
                    {
                        decimal orderPrice = 0;
                        decimal marginPerLot = marginCalc.MarginPerLot;
                        bool isStopLoss = false;
                        // Stop-loss orders use the new stop-loss price with no fallback to the
                        // last price, unlike the cash path. Other orders fall back to
                        // CurrentTickDetail's last price when the price is zero.
                        if (DerivativeOrderDataModel.CurrentStatus == OrderCurrentStatus.StoplossModify || DerivativeOrderDataModel.IsStopLoss)
                        {
                            orderPrice = Convert.ToDecimal(DerivativeOrderDataModel.StopLossNewPrice);
                            isStopLoss = true;
                        }
                        else
                        {
                            orderPrice = DerivativeOrderDataModel.Price == 0 ? CurrentTickDetail.LastPrice : DerivativeOrderDataModel.Price;
                        }

                        string instrumentType = DerivativeOrderDataModel.InstrumentType;
                        // IndexOf >= 0 matches the code anywhere in the type string, including
                        // at its start.
                        bool isOption = instrumentType.IndexOf("OPTIDX") >= 0
                            || instrumentType.IndexOf("OPTSTK") >= 0
                            || instrumentType.IndexOf("OPTCUR") >= 0
                            || instrumentType.IndexOf("OPTFUT") >= 0;

                        decimal squareOffPrice = bracketOrder.SqrOffPrice;
                        // PendingQuantity is converted directly, so it must hold a number. A null
                        // or empty value counts as 0, while any non-numeric text throws and is traced.
                        int totalQuantity = DerivativeOrderDataModel.Quantity + (string.IsNullOrEmpty(DerivativeOrderDataModel.PendingQuantity) ? 0 : Convert.ToInt32(DerivativeOrderDataModel.PendingQuantity));

                        if (isOption)
                        {
                            if (DerivativeOrderDataModel.BranchSideName == BuySellType.Buy)
                            {
                                decimal difference = orderPrice - squareOffPrice;
                                // The buy risk is the price drop to square-off, clamped at 0,
                                // capped by square-off times the buy risk factor, then multiplied
                                // by total quantity. For example, price 100, square-off 90 and
                                // factor 0.5 give min(10, 45) = 10, and 50 units make 500.
                                decimal buyMargin = Math.Min(difference <= 0 ? 0 : difference, squareOffPrice * MarginHelper.GetBuyRiskFactor(squareOffPrice)) * Convert.ToDecimal(totalQuantity);
                                // The buy margin is then capped at 10 per lot of Quantity, rounded
                                // to two places. Quantity 50 with lot 25 gives 20, so the text
                                // shows 20.00. tickDetails is read here without a null check, so a
                                // missing tick or zero lot size throws and is traced.
                                buyMargin = Math.Min(Math.Round(10 * (Convert.ToDecimal(DerivativeOrderDataModel.Quantity) / tickDetails.MarketLot), 2), buyMargin);
                                this.ModifyOrderText = buyMargin.ToString("0.00");
                            }
                            else
                            {
                                decimal difference = squareOffPrice - orderPrice;
                                // The sell risk mirrors the buy risk: the rise to square-off,
                                // clamped at 0 and capped by the sell risk factor, times total
                                // quantity.
                                decimal sellMargin = Math.Min(difference <= 0 ? 0 : difference, squareOffPrice * MarginHelper.GetSellRiskFactor(squareOffPrice)) * Convert.ToDecimal(totalQuantity);
                                // MarginRate is taken per 10000, so a rate of 5 means 0.0005 of
                                // per-lot margin times lot count. Without a tick, the lot count
                                // factor is 1.
                                decimal brokerage = (CurrentTickDetail.MarginRate / 10000) * (marginPerLot * (tickDetails == null ? 1 : Convert.ToDecimal(totalQuantity) / tickDetails.MarketLot));
                                decimal total = sellMargin + brokerage;
                                this.ModifyOrderText = total.ToString("0.00");
                            }
                        }
                        else
                        {
                            try
                            {
                                // The lot count is rounded to the nearest whole number, with ties
                                // going to even. Without a tick it is taken as 1.
                                int numberOfLots = tickDetails == null ? 1 : Convert.ToInt32(Convert.ToDecimal(totalQuantity) / tickDetails.MarketLot);
                                decimal brokerage = 0;
                                decimal stopLossAmount = 0;
                                decimal priceDifference = Convert.ToDecimal(totalQuantity) * Math.Abs(squareOffPrice - orderPrice);

                                // For a stop-loss, a square-off beyond the order price on the
                                // protective side (above for buy, below for sell) adds no loss.
                                // Otherwise the full price gap times quantity counts.
                                if (isStopLoss)
                                {
                                    if (DerivativeOrderDataModel.BranchSideName == BuySellType.Buy)
                                    {
                                        stopLossAmount = squareOffPrice > orderPrice ? 0 : priceDifference;
                                    }
                                    else
                                    {
                                        stopLossAmount = squareOffPrice < orderPrice ? 0 : priceDifference;
                                    }
                                }
                                else
                                {
                                    stopLossAmount = priceDifference;
                                }

                                decimal spanMargin = marginPerLot * Convert.ToDecimal(numberOfLots);
                                decimal turnover = orderPrice * Convert.ToDecimal(totalQuantity);
                                // When span margin is zero, both brokerage and turnover charge
                                // stay zero, so the total is min(loss, 0) = 0 for any non-negative
                                // loss.
                                if (spanMargin != 0)
                                {
                                    brokerage = (CurrentTickDetail.MarginRate / 10000) * spanMargin;
                                }

                                decimal turnoverCharge = 0;
                                if (spanMargin != 0)
                                {
                                    turnoverCharge = (CurrentTickDetail.TurnoverRate / 10000) * turnover;
                                }

                                // For example, a loss of 1000, turnover 100000 at rate 3 (charge
                                // 30) and span 50000 at rate 5 (brokerage 25) give 30 + 25 = 55.
                                decimal total = Math.Min(stopLossAmount, turnoverCharge) + brokerage;
                                this.ModifyOrderText = total.ToString("0.00");
                            }
                            catch (Exception ex)
                            {
                                // Futures failures are traced under their own message, separate
                                // from the outer handler.
                                GeneralEvents.Reference.OnTraceEvent("Error occured SetBracketOrderMarginText() future margin", ex.Message + " " + ex.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        this.ModifyOrderText = SCLocalization.SC_NA;
                    }
                }
                else if (!ExchangeHelper.IsCashSegment(DerivativeOrderDataModel.Exchange) || DerivativeOrderDataModel.ProductType != ProductType.Bracket)
                {
                    this.ModifyOrderText = SCLocalization.SC_NA;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured SetBracketOrderMarginText()", ex.Message + " " + ex.StackTrace);
            }
        }


        private void HideSessionCombobox(Exchange SelectedExchange)
        {
            #region Hide Session Combobox
            try
            {
                // All three controls are collapsed first, so only the branch below that matches
                // the current user can show them again.
                this.cbDpID.Visibility = Visibility.Collapsed; //Depository Combo
                this.cmbDpClientId.Visibility = Visibility.Collapsed;

                lblTextDpClientId.Visibility = Visibility.Collapsed;

                switch (Constants.CurrentUser)
                {
                    // ChannelB and ChannelD users see the DP combo only on NSE or BSE.
                    case Constants.User.ChannelB:
                    case Constants.User.ChannelD:
                        {
                            if ((SelectedExchange == Exchange.NSE) || (SelectedExchange == Exchange.BSE))
                            {
                                this.cbDpID.Visibility = Visibility.Visible;
                                this.lblTextDpClientId.Visibility = Visibility.Visible;
                                this.lblTextDpClientId.Text = "Norm Dp ID";
                            }
                            break;
                        }
                    case Constants.User.Syndicate:
                        {
                            // With pre-order and advance orders both enabled, or a nonzero
                            // isGTCWhenSquare, the PB client picker is shown instead of the DP
                            // combo.
                            if ((SessionManager.IsPreOrderEnabled() && Global.Settings.IsAdvanceOrderEnabled) || isGTCWhenSquare != 0)
                            {
                                if (Constants.lstPB.Count == 0)
                                {
                                    // The PB list is loaded through the event only when it is
                                    // empty.
                                    eventLoadPBClientList();
                                }

                                if (cmbDpClientId.ItemsSource == null)
                                {
                                    // ItemsSource is assigned only while unset, so the combo keeps
                                    // pointing at the shared list.
                                    cmbDpClientId.ItemsSource = Constants.lstPB;
                                }

                                this.cmbDpClientId.Visibility = Visibility.Visible;
                                // Selects the first PB client in the combo's item view.
                                cmbDpClientId.Items.MoveCurrentToFirst();
                                this.lblTextDpClientId.Visibility = Visibility.Visible;
                                this.lblTextDpClientId.Text = "PB Client ID";
                            }
                            else
                            {
                                if (Constants.lstDpIDNormal.Count == 0)
                                {
                                    // The normal DP list is loaded only when empty and is shown
                                    // only for NSE or BSE.
                                    SessionManager.LoadDpIDNormal();
                                }

                                if (cbDpID.ItemsSource == null)
                                {
                                    cbDpID.ItemsSource = Constants.lstDpIDNormal;
                                }

                                if ((SelectedExchange == Exchange.NSE) || (SelectedExchange == Exchange.BSE))
                                {
                                    this.cbDpID.Visibility = Visibility.Visible;
                                    this.lblTextDpClientId.Visibility = Visibility.Visible;
                                    this.lblTextDpClientId.Text = "Norm Dp ID";
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnTraceEvent("Error occured HideSessionCombobox()", ex.Message + " " + ex.StackTrace);
            }
            #endregion
        }
        #endregion
    }
}
