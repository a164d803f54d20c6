/*
 * Reacts to a new plan choice in the plan combo box by setting the bound order's product type and
 * validity and, for orders that auto-calculate, refreshing their risk figures. The selection
 * handler stores the order from DataContext and the hosting order control from Parent in two
 * fields. Both calculation helpers read those fields, so they only work once the handler has run.
 * The risk percentage is updated first, then the target-to-loss ratio, and exceptions in either
 * helper are caught and logged rather than passed to the UI.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for UCPlan.xaml
    /// </summary>
    public partial class UCPlan : UserControl
    {
        /// <summary>
        /// Read again from DataContext on every selection change, and null until the first one.
        /// </summary>
        private OrderServices.IOrder order;
        /// <summary>
        /// Cast from Parent on every selection change, so this control must sit directly inside an
        /// OrderControlNew or the cast throws.
        /// </summary>
        private OrderControlNew orderControl;
        public UCPlan()
        {
            InitializeComponent();
        }

        private void cmbIgnitePlanType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            order = (OrderServices.IOrder)this.DataContext;

            orderControl = (OrderControlNew)this.Parent;

            if (orderControl.OnReset) return; // if reset is going to set values to the control, no need to tigger this event

            // Only a newly selected item matters; a change that only removes items does nothing.
            if (e.AddedItems.Count > 0)
            {
                // The first added item is read as a RiskData, and its TradingStyle chooses the
                // product settings below.
                string type = ((RiskData)((object[])e.AddedItems)[0]).TradingStyle;
                // BTST and the styles in IgniteControlTrades give a market order NORMAL product
                // with DAY validity, while any other style makes it INTRADAY with IMMEDIATE
                // validity. Orders that are not market orders keep their product and validity.
                if (String.Equals(type, Constants.ORDERTYPE_BTST) || Constants.IgniteControlTrades.Contains(type))
                {
                    if (order.OrderType == OrderType.MARKET)
                    {
                        order.ProductType = ProductType.NORMAL;
                        order = (OrderServices.IOrder)this.DataContext;
                        order.Validity = OrderValidity.DAY;
                    }
                }
                else
                {
                    if (order.OrderType == OrderType.MARKET)
                    {
                        order.ProductType = ProductType.INTRADAY;
                        order = (OrderServices.IOrder)this.DataContext;
                        order.Validity = OrderValidity.IMMEDIATE;
                    }
                }

                // Recalculation runs only for orders that auto-calculate, with CalculateRiskReward
                // before CalculatePaisa, and OnReset is cleared afterwards.
                if (order.AutoCalculate)
                {
                    order.RecommendedSource = RecommendedSource.IGNITE;
                    CalculateRiskReward();
                    CalculatePaisa();
                    orderControl.OnReset = false;
                }
            }
        }

        private void CalculateRiskReward()
        {
            try
            {
                Pelralix.TradeTiger.Global.OrderPrice orderPrice = new OrderPrice();
                orderPrice.op = order.OrderPrice;
                orderPrice.rp = order.TriggerPrice;

                IBracketOrder bracketOrder = order as IBracketOrder;
                if (bracketOrder != null)
                {
                    decimal? target;
                    if (order.BuySell == Global.BuySellType.Buy)
                    {
                        target = bracketOrder.TargetPrice;
                        // The bracket's target price is the profit price; an unset target
                        // reads as 0.
                        orderPrice.mqpp = (decimal) target;
                        orderPrice.sl = bracketOrder.ChildSLPrice;
                    }
                    else
                    {
                        target = bracketOrder.TargetPrice;
                        orderPrice.mqpp = (decimal)target;
                        orderPrice.sl = bracketOrder.ChildSLPrice;
                    }
                }
                // A zero order price falls back to the watermark's last traded price as the
                // reference price.
                if (order.OrderPrice == 0)
                {
                    orderPrice.rbp = (decimal)orderControl.LTPwaterMark.LTP; //It is to get direct LTP value from watermark
                }
                else
                {
                    orderPrice.rbp = order.OrderPrice;
                }

                orderPrice.cdp = Convert.ToDecimal(order.RiskRewardObject.MaximumRiskPercentage);

                // The risk percentage is kept only when both the order price and the trigger price
                // are set, and is otherwise 0. For example, order 100 and trigger 98 with a
                // maximum risk of "2" keep 2, while a trigger of 0 gives 0.
                decimal backupPercent = 0;
                if (orderPrice.op != 0)
                {
                    if (orderPrice.rp != 0)
                    {
                        backupPercent = orderPrice.cdp;
                    }
                }

                IRiskRewardObject riskRewardObject = order.RiskRewardObject;
                if (riskRewardObject != null)
                {
                    orderPrice.cdp = Convert.ToDecimal(riskRewardObject.MaximumRiskPercentage);
                    // The kept value is written back as a string, so the maximum risk shows "0"
                    // whenever either price is missing.
                    riskRewardObject.MaximumRiskPercentage = backupPercent.ToString();
                }

                // Only orders that are not limit orders take the percentage as their current
                // deposit percent.
                if (order.OrderType != OrderType.LIMIT)
                {
                    order.CurrentDepositPercent = backupPercent;
                }
            }
            catch (Exception ex)
            {
                // The log entry carries the selection handler's name, so failures here are
                // reported as coming from it.
                Global.ExceptionLogger.LogException(GeneralEvents.Reference, "cmbIgnitePlanType_SelectionChanged", ex.Message + " " + ex.StackTrace);
            }
        }

        private void CalculatePaisa()
        {
            try
            {
                decimal target = 0;
                decimal loss = 0;
                IBracketOrder bracketOrder = order as IBracketOrder;
                if (bracketOrder != null)
                {

                    // Loss is the distance from the entry price to the child stop-loss. The entry
                    // price is the order price if set, else the trigger price, else the
                    // watermark's last traded price, and the loss stays 0 while no stop-loss is
                    // set.
                    if (order.OrderPrice != 0)
                    {
                        if (bracketOrder.ChildSLPrice != 0)
                        {
                            loss = (order.OrderPrice - bracketOrder.ChildSLPrice);
                        }
                    }
                    else if (order.TriggerPrice != 0)
                    {
                        if (bracketOrder.ChildSLPrice != 0)
                        {
                            loss = (order.TriggerPrice - bracketOrder.ChildSLPrice);
                        }
                    }
                    else if (bracketOrder.ChildSLPrice != 0)
                    {
                        if (orderControl.LTPwaterMark != null)
                        {
                            loss = ((decimal)orderControl.LTPwaterMark.LTP - bracketOrder.ChildSLPrice);
                        }
                        else
                        {
                            loss =(order.OrderPrice - bracketOrder.ChildSLPrice);
                        }
                    }

                    decimal value = 0;
                    decimal? ProfitLossPercent;
                    if (order.BuySell == Global.BuySellType.Buy)
                    {
                        ProfitLossPercent = bracketOrder.TargetPrice;
                        value = (decimal)ProfitLossPercent;
                    }
                    else
                    {
                        ProfitLossPercent = bracketOrder.TargetPrice;
                        value = (decimal)ProfitLossPercent;
                    }

                    // Target is the bracket target minus the same entry price used for the loss,
                    // and stays 0 while no target is set.
                    if (order.OrderPrice != 0)
                    {
                        if (value != 0)
                        {
                            target = value - order.OrderPrice;
                        }

                    }
                    else if (order.TriggerPrice != 0)
                    {
                        if (value != 0)
                        {
                            target = (value - order.TriggerPrice);
                        }
                    }
                    else if (value != 0)
                    {
                        if (orderControl.LTPwaterMark != null)
                        {
                            target = (value - (decimal)orderControl.LTPwaterMark.LTP);
                        }
                        else
                        {
                            target = value - order.OrderPrice;
                        }
                    }
                }

                if (order.RiskRewardObject != null)
                {
                    // A zero target or loss leaves no usable ratio, and a zero loss would divide
                    // by zero, so NA is shown instead. For example, buying at 100 with stop-loss
                    // 95 and target 110 gives 10 / 5 = 2. Selling at 100 with stop-loss 105 and
                    // target 90 gives -10 / -5 = 2, because both differences change sign.
                    if ((target == 0) || (loss == 0))
                    {
                        order.RiskRewardObject.TargetLossRatio = Constants.NA;
                    }
                    else
                    {
                        order.RiskRewardObject.TargetLossRatio = Math.Round(target / loss, 2).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Global.ExceptionLogger.LogException(GeneralEvents.Reference, "cmbIgnitePlanType_SelectionChanged", ex.Message + " " + ex.StackTrace);
            }
        }

    }
}
