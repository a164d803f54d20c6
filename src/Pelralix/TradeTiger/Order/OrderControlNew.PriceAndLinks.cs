/*
 * Validates an order's price and trigger price against an exchange tick step, and handles the
 * brokerage-calculator link, the sell-credit link and the SAM checkbox on the order entry control.
 * ValidationofPrice reads CurrentOrder and ar.Tick and returns a tuple of validity, message and
 * the element to focus. The two links respond to a mouse click or to the Space key, whose
 * PreviewKeyDown handlers call the click handlers directly. The click and check handlers wrap
 * their work in try/catch and pass exceptions to GeneralEvents.Reference.LogException rather than
 * letting them escape into WPF event routing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using System.IO;
using Pelralix.TradeTiger.TS.Equity;

using System.Xml.Serialization;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControlNew.xaml
    /// </summary>
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns (true, null, null) when the price passes, or (false, message, element) naming
        /// the element the caller can focus. The empty checks run before any tick check, so an
        /// empty ce is reported before cg or ch, even when the prices are also off-tick.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidationofPrice()
        {
            try
            {
                // Diff stays 0 when ar is null, and the NSE/BSE branch treats that as nothing to
                // check.
                decimal Diff = 0;
                if (ar != null)
                {
                    Diff = ar.Tick;
                }

                //VALIDATE EMPTY
                if (ce.IsEmpty)
                {
                    return Tuple.Create(false, "Please enter Order Price", ce as UIElement);
                }
                else if (cg.IsEmpty)
                {
                    return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", cg as UIElement);
                }
                else if (ch.IsEmpty)
                {
                    return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", ch as UIElement);
                }


                // Each exchange pair uses its own step: NSE/BSE use ar.Tick, NCM/BCM a fixed 0.05,
                // NFO/BFO ar.Tick × 100 and NSX/BSX ar.Tick × 10000. The order price is checked
                // before the trigger price, so only the first failure is reported. Exchanges
                // without a case fall through and pass.
                switch (CurrentOrder.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                        // A zero tick returns valid at once, which also avoids a decimal modulo by
                        // zero in the checks below.
                        if (Diff == 0)
                        {
                            return Tuple.Create(true, (string)null, (UIElement)null);
                        }
                        //if the remainder is zero, the no is divisible otherwise not a multiple of Tick value
                        if ((CurrentOrder.OrderPrice % Diff) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", cg as UIElement);
                        }
                        if ((CurrentOrder.TriggerPrice % Diff) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", ch as UIElement);
                        }
                        break;
                    case Exchange.NCM:
                    case Exchange.BCM:
                        // This step does not depend on ar. For example, 101.25 % 0.05 is 0 and
                        // passes, while 101.27 % 0.05 leaves 0.02 and points at cg.
                        Diff = Global.Utility.ConvertToDecimal("0.05");
                        if ((CurrentOrder.OrderPrice % Diff) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", cg as UIElement);
                        }
                        if ((CurrentOrder.TriggerPrice % Diff) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", ch as UIElement);
                        }
                        break;
                    case Exchange.NFO:
                    case Exchange.BFO:
                        // With ar.Tick 0.05 the step is 5, so an OrderPrice of 10 passes and an
                        // OrderPrice of 12 (remainder 2) fails.
                        if ((CurrentOrder.OrderPrice % (ar.Tick * 100)) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", cg as UIElement);
                        }
                        if ((CurrentOrder.TriggerPrice % (ar.Tick * 100)) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", ch as UIElement);
                        }
                        break;
                    case Exchange.NSX:
                    case Exchange.BSX:
                        // With ar.Tick 0.0025 the step is 25, so 50 passes and 60 (remainder 10)
                        // fails.
                        if ((CurrentOrder.OrderPrice % (ar.Tick * 10000)) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", cg as UIElement);
                        }
                        if ((CurrentOrder.TriggerPrice % (ar.Tick * 10000)) != 0)
                        {
                            return Tuple.Create(false, "Price should be in multiples of 5000 paisa.", ch as UIElement);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // After logging, control leaves the catch and reaches the final return, so an
                // exception during the checks yields a valid result.
                GeneralEvents.Reference.LogException("Price Validation exception", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
            }

            // Reached when no check failed or when the exchange has no case in the switch.
            return Tuple.Create(true, (string)null, (UIElement)null);
        }




        #region Event Function Region

        private void tbBrokerageLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Users other than LIVE get no message, no request and no tracking entry.
                if (Constants.MyUser == Constants.User.LIVE)
                {
                    // Brokerage is not requested without a scrip and a nonzero quantity. The user
                    // is shown a message, and focus then goes to the scrip when it is missing,
                    // otherwise to ce.
                    if (string.IsNullOrEmpty(CurrentOrder.ScripCode)
                        || CurrentOrder.Quantity == 0)
                    {

                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.BrokerageTaxes, MessageInfo.BrokerageTaxesTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        if (string.IsNullOrEmpty(CurrentOrder.ScripCode))
                        {
                            SetFocusOnScrip();
                        }
                        else
                        {
                            bool blFocus = this.ce.Focus();
                        }
                    }
                    else
                    {
                        BrokerageTaxes objBrokerageTaxes = new BrokerageTaxes();
                        List<BrokerageDtls> objLstBrokrage = new List<BrokerageDtls>();
                        // The exchange name comes from the enum, except that NFO and BFO are sent
                        // as "nse" and "bse".
                        string rExchange = CurrentOrder.Exchange.ToString();
                        if (CurrentOrder.Exchange == Exchange.NFO)
                        {
                            rExchange = "nse";
                        }
                        else if (CurrentOrder.Exchange == Exchange.BFO)
                        {
                            rExchange = "bse";
                        }
                        // The list carries a single entry. A nonpositive OrderPrice falls back to
                        // TriggerPrice, so OrderPrice 0 with TriggerPrice 250 sends 250.
                        objLstBrokrage.Add(new BrokerageDtls()
                        {
                            orderprice = CurrentOrder.OrderPrice > 0 ? CurrentOrder.OrderPrice : CurrentOrder.TriggerPrice,
                            exchange = rExchange,
                            buy_sell = CurrentOrder.BuySell.ToString(),
                            qty = CurrentOrder.Quantity,
                            token = CurrentOrder.ScripCode
                        });

                        TSOrderHandler.SendBrokerageCalculatorRequestNew(GeneralEvents.Reference, objLstBrokrage, Constants.BrowserOption.IndipendentOption, null);
                    }
                    // For LIVE users the tracking entry is logged in both branches, whether the
                    // request was sent or the message was shown.
                    UATModuleOpenTracker uATModuleOpenTracker = new UATModuleOpenTracker(TTUserTracking.BrokerageCalculator);
                    uATModuleOpenTracker.LayoutName = "";
                    UATLogger.Log(uATModuleOpenTracker);

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Event process cmbLookUpEditScript_KeyDown", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }

        private void tbBrokerageLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is forwarded to the click handler, with KeyEventArgs passed as the
            // RoutedEventArgs it derives from. e.Handled is left unset.
            if (e.Key == Key.Space)
            {
                tbBrokerageLink_Click(sender, e);
            }
        }

        #endregion

        #region Sell Credit eent region

        private void txtSellCredit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The first argument is WebLinks.EarlyPayLink. The second joins the login DP
                // number, the message and the title into one string with no separator between
                // them.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.ShowYesNo(WebLinks.EarlyPayLink,
                    string.Concat(Constants.GetLoginDPNumber(), MessageInfo.SellCreditMsg, MessageInfo.SellCreditTitle),
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Event process txtSellCredit_Click", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }

        private void txtSellCredit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // This is the same Space forwarding as the brokerage link, but inside its own try,
                // so a failure is logged under this handler's name.
                if (e.Key == Key.Space)
                {
                    txtSellCredit_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Event process txtSellCredit_PreviewKeyDown", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }

        #endregion

        #region SAM Event
        /// <summary>
        /// To handle chkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSAM_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // All SAM handling is delegated to SAMCheckEvent, and the catch keeps its
                // exceptions from escaping the Checked event.
                SAMCheckEvent();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Event process chkSAM_Checked", string.Concat(ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }

        #endregion




    }



}
