/*
 * These OrderControl members turn the current client, terminal connection state, advance- and
 * pre-order flags and the exchange and market selections into three results: which login IDs
 * cmbPBCustID selects, whether txtBID and cmbPBCustID are shown, and which OrderTradeType an order
 * maps to. They read control state and TSClientConnector flags and write nothing but control
 * properties. Each method catches every exception and passes it to WriteErrorLog, so callers never
 * see a failure; GetOrderTradeType then returns None.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Acts only when all five nested conditions hold: the connected client code equals
        /// User.Client, the terminal is connected, advance orders are enabled, and gw reports
        /// OrderType.Others. Then the pre-order flag chooses between passing hn and passing an
        /// empty string to SelectAllLoginId. If any condition fails, the combo's selection is left
        /// as it was.
        /// </summary>
        private void AssignActiveLoginId()
        {
            try
            {
                if (Settings.Default.GetCurrentConnectedClientCode() == User.Client)
                {
                    if (TSClientConnector.IsTermConnected())
                    {
                        if (TSClientConnector.GetInstance().IsAdvanceOrderEnabled)
                        {
                            if (gw.GetOrderTypeFrom() == OrderType.Others)
                            {
                                if (TSClientConnector.GetInstance().IsPreOrderEnabled)
                                {
                                    cmbPBCustID.SelectAllLoginId(hn);
                                }
                                else
                                {
                                    cmbPBCustID.SelectAllLoginId(string.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The method name is joined straight onto the exception text with no separator
                // between them.
                WriteErrorLog(this, "OrderControl_AssignActiveLoginId()" + ex.ToString());
            }
        }

        /// <summary>
        /// Both controls share one rule: they are shown if the client is connected with advance
        /// orders enabled, or if the exchange is an option exchange. For example, OMFOption
        /// selected with the terminal disconnected still makes them visible.
        /// </summary>
        private void UpdateBIDVisibility()
        {
            try
            {
                // If nothing is selected, SelectedValue is null and exchange is left null, so it
                // is not treated as an option exchange.
                string exchange = cmbExchange.SelectedValue != null ? cmbExchange.SelectedValue.ToString() : null;
                // Only OMFOption and OMCFOption count here, while GetOrderTradeType treats seven
                // exchange constants as options.
                bool isOptionExchange;
                if (exchange != null &&
                    (exchange == Parameter.OMFOption || exchange == Parameter.OMCFOption))
                {
                    isOptionExchange = true;
                }
                else
                {
                    isOptionExchange = false;
                }

                // Because && short-circuits, GetInstance is only reached after IsTermConnected
                // returns true.
                if ((Settings.Default.GetCurrentConnectedClientCode() == User.Client
                    && (TSClientConnector.IsTermConnected() && TSClientConnector.GetInstance().IsAdvanceOrderEnabled)) || isOptionExchange)
                {
                    txtBID.Visibility = Visibility.Visible;
                    cmbPBCustID.Visibility = Visibility.Visible;
                }
                else
                {
                    txtBID.Visibility = Visibility.Collapsed;
                    cmbPBCustID.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                WriteErrorLog(this, string.Format(ResourceHelper.GetString(ErrorMessages.GeneralError), ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Picks the trade type in two stages, first by exchange and then by iz's selected index,
        /// with jn and jo refining option exchanges. The result starts as None and stays None when
        /// the index is neither 0 nor 1, for example -1 when nothing is selected.
        /// </summary>
        private OrderTradeType GetOrderTradeType()
        {
            try
            {
                OrderTradeType tradeType = OrderTradeType.None;
                // If there is no selection, exchange is left null and the null branch further
                // down picks the trade type from the market alone.
                string exchange = cmbExchange.SelectedValue != null ? cmbExchange.SelectedValue.ToString() : null;

                if (exchange != null)
                {
                    switch (exchange)
                    {
                        case Parameter.FOption:
                        case Parameter.MFOption:
                        case Parameter.MCFOption:
                        case Parameter.DOption:
                        case Parameter.ODOption:
                        case Parameter.OMCFOption:
                        case Parameter.OMFOption:
                            // For these seven exchanges, the instrument in jn decides between a
                            // futures-style and an options-style trade type for each market.
                            switch (iz.SelectedIndex)
                            {
                                case 0: // BSE
                                    // Convert.ToString returns an empty string for a null object,
                                    // so an empty jn selection falls to the default case and
                                    // yields BSE.
                                    string bseInstrument = Convert.ToString(jn.SelectedValue);
                                    if (bseInstrument != null)
                                    {
                                        switch (bseInstrument)
                                        {
                                            case Parameter.FuturesOption:
                                                tradeType = OrderTradeType.BSE;
                                                break;
                                            case Parameter.OptionsOption:
                                                tradeType = OrderTradeType.BSEFO_OPT;
                                                break;
                                            default:
                                                tradeType = OrderTradeType.BSE;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        tradeType = OrderTradeType.BSE;
                                    }

                                    break;
                                case 1: // NSE
                                    string nseInstrument = Convert.ToString(jn.SelectedValue);
                                    if (nseInstrument != null)
                                    {
                                        switch (nseInstrument)
                                        {
                                            case Parameter.FuturesOption:
                                                // IsChecked is a nullable bool, so comparing it with
                                                // true treats an indeterminate state as unchecked.
                                                // For example, NSE with FuturesOption and jo checked
                                                // gives NSEFO_FUT_Spread, while jo unchecked or
                                                // indeterminate gives NSE.
                                                if (jo.IsChecked == true)
                                                {
                                                    tradeType = OrderTradeType.NSEFO_FUT_Spread;
                                                }
                                                else
                                                {
                                                    tradeType = OrderTradeType.NSE;
                                                }
                                                break;
                                            case Parameter.OptionsOption:
                                                tradeType = OrderTradeType.NSEFO_OPT;
                                                break;
                                            default:
                                                tradeType = OrderTradeType.NSE;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        tradeType = OrderTradeType.NSE;
                                    }

                                    break;
                            }
                            break;
                        // Exchanges outside the option list ignore the instrument and map on the
                        // market alone.
                        default:
                            switch (iz.SelectedIndex)
                            {
                                case 0: // BSE
                                    tradeType = OrderTradeType.BSE;
                                    break;
                                case 1: // NSE
                                    tradeType = OrderTradeType.NSE;
                                    break;
                            }
                            break;
                    }
                }

                else
                {
                    // With no exchange selected, the result is decided the same way as for a
                    // non-option exchange.
                    switch (iz.SelectedIndex)
                    {
                        case 0: // BSE
                            tradeType = OrderTradeType.BSE;
                            break;
                        case 1: // NSE
                            tradeType = OrderTradeType.NSE;
                            break;
                    }
                }

                return tradeType;
            }
            catch (Exception ex)
            {
                // Returning None here makes a failure look the same to the caller as an unmatched
                // market index.
                WriteErrorLog(this, string.Format(ResourceHelper.GetString(ErrorMessages.ControlInitializationError), ex.Message, CommonConstants.NEW_LINE, ex.StackTrace));
                return OrderTradeType.None;
            }
        }
    }
}
