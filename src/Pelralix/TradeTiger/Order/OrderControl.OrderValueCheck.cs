/*
 * Two pre-submission checks guard an order, and each can show a warning box and report whether the
 * order may proceed. One compares an order value with a circuit limit and can be switched off by
 * the hm flag. The other compares the price typed in jg with reference prices held in hr (buy) and
 * hq (sell), and asks for confirmation when the price is more than 2% away from them. Both use the
 * shared CustomMessageBox and the global error and log events.
 */
using System;
using System.ComponentModel;
using System.Media;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Global = Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true when the order value is at or below the circuit limit, after showing an
        /// OK-only warning. Otherwise it returns false.
        /// </summary>
        private bool OrderValueValidation(decimal orderValue, decimal CircuitLimit)
        {
            try
            {
                // While hm is set, the limit check is skipped entirely and the method reports
                // false.
                if (hm)
                {
                    return false;
                }
                // The comparison includes equality, so a value equal to the limit also triggers
                // the warning. For example, a value of 500 with a limit of 500 returns true.
                if (orderValue <= CircuitLimit)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Global.Constants.msg_erroe_confirmation_on_CircuitLimit
                    , Global.Constants.msgTitle_erroe_confirmation_on_CircuitLimit
                    , CustomMessageBox.CustomMessageBox.MessageBoxButton.OK
                    , CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning
                    , CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // A failure is logged and treated like a hit, returning true rather than letting
                // the order through as unchecked.
                Global.GeneralEvents.Reference.WriteLog("Pelralix.TradeTiger.Order.OrderControl.OrderValueValidation", ex);
                return true;
            }   
        }
        
        
        /// <summary>
        /// Returns false only when the user declines the out-of-range price prompt or an exception
        /// occurs. Every other path returns true.
        /// </summary>
        private bool CheckPriceValidation()
        {
            try
            {
                // An empty or zero price skips the whole check. Non-numeric text makes the
                // conversion throw, and the catch then returns false.
                if (jg.Text != "" && Convert.ToSingle(jg.Text) != 0f)
                {
                    if (gw.OrderType == Global.Constants.OrderType.BUY_LIMIT ||
                        gw.OrderType == Global.Constants.OrderType.SELL_LIMIT ||
                        gw.OrderType == Global.Constants.OrderType.GOOD_TILL_TRIGERED ||
                        gw.OrderType == Global.Constants.OrderType.BUY_AT_MARKET ||
                        gw.OrderType == Global.Constants.OrderType.SELL_AT_MARKET)
                    {
                        // Only the exact strings BUY and SELL are checked. Any other selection
                        // falls through to true.
                        string transactionType = Convert.ToString(iz.SelectedValue);
                        if (transactionType == "BUY")
                        {
                            // A zero or negative reference price gives nothing to compare against,
                            // so the order is accepted.
                            if (hr <= decimal.Zero)
                            {
                                return true;
                            }
                            // The band is 2% of the reference. For example, hr = 100 gives 2, so
                            // any buy price above 102 prompts.
                            Decimal value = new decimal(2) * hr / new decimal(100);
                            // The prompt appears only while jj reads zero. Empty or non-numeric jj
                            // text throws and ends in the catch, which returns false.
                            if (hr + value < Convert.ToDecimal(jg.Text) && Convert.ToSingle(jj.Text) == 0f)
                            {
                                // Answering No moves focus to jj and blocks the order. Answering
                                // Yes accepts it.
                                if (CustomMessageBox.CustomMessageBox.Show(Global.Constants.msgACO_OrderPriceBuy, Global.Constants.msgTitle_OrderPriceBuy, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                {
                                    jj.Focus();
                                    return false;
                                }
                                return true;
                            }
                        }
                        else if (transactionType == "SELL")
                        {
                            if (hq <= decimal.Zero)
                            {
                                return true;
                            }
                            // This mirrors the buy case below the reference. For example, hq = 100
                            // gives 98, so a sell price of 97 prompts.
                            Decimal value = new decimal(2) * hq / new decimal(100);
                            if (hq - value > Convert.ToDecimal(jg.Text) && Convert.ToSingle(jj.Text) == 0f)
                            {
                                if (CustomMessageBox.CustomMessageBox.Show(Global.Constants.msgACO_OrderPriceBuy, Global.Constants.msgTitle_OrderPriceBuy, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                                {
                                    jj.Focus();
                                    return false;
                                }
                                return true;
                            }
                        }
                    }
                }
                // Prices inside the band, and order types outside the five listed, are accepted.
                return true;

            }
            catch (Exception ex)
            {
                // The failure is reported through the global error event, and the method returns
                // false, which blocks the order.
                Global.GeneralEvents.Reference.OnErrorOccurred(this, string.Concat("Pelralix.TradeTiger.Order.OrderControl.CheckValidation", ex.Message, " ", ex.StackTrace));
                return false;
            }
        }

    }
    
    
}
