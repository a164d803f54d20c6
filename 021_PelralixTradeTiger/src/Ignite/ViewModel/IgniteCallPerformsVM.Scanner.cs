using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;
using RelayCommand = Pelralix.TradeTiger.Global.GlobalRelayCommand;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteCallPerformsVM
    {
        /// <summary>
        /// This fills _objIgOrder from the selected call and returns false when the order must not
        /// be sent. A false result comes from an existing order, a rejected type, or the user
        /// declining a cancel.
        /// </summary>
        private bool PreparedObj(object ordType)
        {
            _objIgOrder = new OrderInfo();
            #region try block
            try
            {
                _objIgOrder.Exchange = SelectedIgniteCallPerf.exchange;
                _objIgOrder.ScripCode = SelectedIgniteCallPerf.Token.ToString();
                _objIgOrder.InstrType = SelectedIgniteCallPerf.instrument;
                _objIgOrder.OrderState = LastTraded.GetOrderState(_objIgOrder.OrderType);
                _objIgOrder.SharedInfoType = Constants.OrderType.Limit;
                // This blocks a second order on a call when LastTraded reports one is already
                // placed for this type and state.
                if (LastTraded.IsOrderPlaced(_objIgOrder.OrderType.ToUpper(), _objIgOrder.OrderState))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("You cannot place another order in \nthe same call which is placed already !!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return false;
                }
                _objIgOrder.BuySell = LastTraded.GetOrderTradeType(SelectedIgniteCallPerf.buySell);
                _objIgOrder.Quantity = 1;
                _objIgOrder.SubBroker = Constants.LoginID;
                _objIgOrder.Token = SelectedIgniteCallPerf.instrument;
                _objIgOrder.ExchangeName = SelectedIgniteCallPerf.exchange;
                _objIgOrder.FolioNo = "MISCALLS";
                // Only the part before the first hyphen is kept, so "NSE-FO" becomes "NSE".
                // RemoveEmptyEntries makes "-FO" yield "FO".
                _objIgOrder.ExchangeSegment = SelectedIgniteCallPerf.segment.Contains('-') ? SelectedIgniteCallPerf.segment.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0] : SelectedIgniteCallPerf.segment;
                // ScripToken carries the call's entry price as text, not a token.
                _objIgOrder.ScripToken = SelectedIgniteCallPerf.Entryprice.ToString();
                Constants.IgOrderType resultOrderType = Constants.IgOrderType.None;
                if (ordType != null)
                {
                    // This parses the enum back from its name. A value that is not a defined name
                    // throws, and the catch logs it.
                    resultOrderType = (Constants.IgOrderType)Enum.Parse(typeof(Constants.IgOrderType), ordType.ToString());
                }

                byte tradeType = SelectedIgniteCallPerf.tradeType;
                // Trade types 1 to 4 decide place-or-modify from the current order status. Other
                // types place a new order when no type is given.
                if (tradeType >= 1 && tradeType <= 4)
                {
                    if (ordType == null)
                    {
                        string orderType = _objIgOrder.OrderType;
                        // An Open or Partial order is modified instead of placing a duplicate.
                        if (orderType != null && (orderType == Constants.eGeneralOrderStatus.Open.ToString() || orderType == Constants.eGeneralOrderStatus.Partial.ToString()))
                            _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Modify;
                        else
                            _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;

                        // On modify, the side is switched to the closing side: Buy becomes Cover
                        // and Short becomes Sell. The target is sent as the price along with the
                        // call's stop loss.
                        if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                        {
                            _objIgOrder.Trigger = SelectedIgniteCallPerf.ScripStop;

                            switch (_objIgOrder.BuySell)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                                    break;
                            }
                        }
                        return true;
                    }

                    return CheckOrder(resultOrderType);
                }

                if (ordType == null)
                    _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;
                else
                    return CheckOrder(resultOrderType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
            }
            #endregion
            return true;
        }

        /// <summary>
        /// This checks the requested order type against the order's side and status, and sets the
        /// status and transaction type to send. It returns false when the type is not allowed now
        /// or the user declines a cancel.
        /// </summary>
        private bool CheckOrder(Constants.IgOrderType objIgOrderRes)
        {
            string result = string.Empty;
            switch (objIgOrderRes)
            {
                case Constants.IgOrderType.CRBO:
                case Constants.IgOrderType.SBO:
                case Constants.IgOrderType.EGSO:
                case Constants.IgOrderType.EGBO:
                case Constants.IgOrderType.CLBO:
                case Constants.IgOrderType.CLSO:
                    result = _objIgOrder.OrderType;
                    // CRBO, SBO, CLBO and CLSO need an Open or Partial order and are silently
                    // refused otherwise. EGBO and EGSO go on without that check.
                    if (result == null || (result != Constants.eGeneralOrderStatus.Open.ToString() && result != Constants.eGeneralOrderStatus.Partial.ToString()))
                    {
                        if ((objIgOrderRes == Constants.IgOrderType.CRBO || (objIgOrderRes == Constants.IgOrderType.SBO)
                        || (objIgOrderRes == Constants.IgOrderType.CLSO) || (objIgOrderRes == Constants.IgOrderType.CLBO)))
                        {
                            return false;
                        }
                    }
                    // Each of these pairs asks for the side opposite to the order's, so the user
                    // must confirm a cancel and the side gets flipped. Matching pairs instead get
                    // target and stop loss prices below.
                    if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CRBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.EGBO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.EGSO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.CLSO
                        || _objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CLBO)
                    {
                        if (!CancelOrderAlert())
                            return false;
                    }
                    else if (objIgOrderRes == Constants.IgOrderType.CRBO || objIgOrderRes == Constants.IgOrderType.SBO || objIgOrderRes == Constants.IgOrderType.CLBO || objIgOrderRes == Constants.IgOrderType.CLSO)
                    {
                        switch (_objIgOrder.BuySell)
                        {
                            case Constants.OrderTradeType.Buy:
                                _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                break;
                            case Constants.OrderTradeType.Short:
                                _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                break;
                        }
                    }
                    // Both groups send a Square transaction. CRBO and SBO are sent as Pending,
                    // while CLBO and CLSO are sent as ClosingPending. EGBO and EGSO keep the
                    // status set earlier.
                    if (objIgOrderRes == Constants.IgOrderType.CRBO || objIgOrderRes == Constants.IgOrderType.SBO)
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Pending;
                        _objIgOrder.TransType = Constants.OrderTradeType.Square;
                    }
                    else if (objIgOrderRes == Constants.IgOrderType.CLBO || objIgOrderRes == Constants.IgOrderType.CLSO)
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.ClosingPending;
                        _objIgOrder.TransType = Constants.OrderTradeType.Square;
                    }
                    break;
                case Constants.IgOrderType.SLBO:
                case Constants.IgOrderType.SLSO:
                    result = _objIgOrder.OrderType;
                    // Stop-loss changes only apply to an Open or Partial order and are always sent
                    // as Modify.
                    if (result == null || (result != Constants.eGeneralOrderStatus.Open.ToString() && result != Constants.eGeneralOrderStatus.Partial.ToString()))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show("Order Should be in Pending status to modify!!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return false;
                    }
                    else
                    {
                        _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Modify;
                        _objIgOrder.Trigger = SelectedIgniteCallPerf.ScripStop;
                        if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SLSO ||
                        (_objIgOrder.BuySell == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.SLBO))
                        {
                            if (!CancelOrderAlert())
                                return false;
                        }
                        else
                        {
                            switch (_objIgOrder.BuySell)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.BuyPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.SellPrice = SelectedIgniteCallPerf.Targetprice.ToString();
                                    _objIgOrder.StopLoss = SelectedIgniteCallPerf.Stoploss.ToString();
                                    _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    break;
                case Constants.IgOrderType.LB:
                case Constants.IgOrderType.LS:
                    _objIgOrder.NewOrderStatus = Constants.NewOrderStatus.Place;
                    // Only the cross pairs, Buy with LS and Short with LB, need the cancel
                    // confirmation. Same-side limit orders are placed directly.
                    if ((_objIgOrder.BuySell != Constants.OrderTradeType.Buy || objIgOrderRes != Constants.IgOrderType.LS) &&
                    (_objIgOrder.BuySell != Constants.OrderTradeType.Short || objIgOrderRes != Constants.IgOrderType.LB))
                        break;

                    if (!CancelOrderAlert())
                    {
                        return false;
                    }
                    break;
                case Constants.IgOrderType.None:
                    break;
                // Unknown types are logged but still return true, so the order goes ahead.
                default:
                    GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), objIgOrderRes.ToString());
                    break;
            }
            return true;
        }

        /// <summary>
        /// This asks the user to confirm cancelling and, on OK, flips the side. On Modify, Buy
        /// becomes Sell and Short becomes Cover; otherwise Buy becomes Short and Short becomes Buy.
        /// Any other side shows no dialog and returns false.
        /// </summary>
        private bool CancelOrderAlert()
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult dialogResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.None;
                if (_objIgOrder.BuySell == Constants.OrderTradeType.Buy)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Long..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else if (_objIgOrder.BuySell == Constants.OrderTradeType.Short)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Short..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                if (dialogResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    switch (_objIgOrder.BuySell)
                    {
                        case Constants.OrderTradeType.Buy:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Sell;
                            }
                            else
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Short;
                            }

                            break;
                        case Constants.OrderTradeType.Short:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Cover;
                            }
                            else
                            {
                                _objIgOrder.BuySell = Constants.OrderTradeType.Buy;
                            }

                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnApplicationError(Utility.Tracer.GetMethod(), ex);
                return false;
            }
            return true;
        }
    }
}
