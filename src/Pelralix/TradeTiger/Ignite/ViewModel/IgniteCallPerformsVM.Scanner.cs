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
                _objIgOrder.Exchange = SelectedIgniteCallPerf.Exchange;
                _objIgOrder.ScripCode = SelectedIgniteCallPerf.ScripCode.ToString();
                _objIgOrder.InstrumentName = SelectedIgniteCallPerf.AssetName;
                _objIgOrder.OrderState = LastTraded.GetOrderState(_objIgOrder.OrderCurrentType);
                _objIgOrder.OrderType = Constants.OrderType.Limit;
                // This blocks a second order on a call when LastTraded reports one is already
                // placed for this type and state.
                if (LastTraded.IsOrderPlaced(_objIgOrder.OrderCurrentType.ToUpper(), _objIgOrder.OrderState))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("You cannot place another order in \nthe same call which is placed already !!!", "Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return false;
                }
                _objIgOrder.TradeType = LastTraded.GetOrderTradeType(SelectedIgniteCallPerf.RecoType);
                _objIgOrder.Quantity = 1;
                _objIgOrder.Userid = Constants.LoginID;
                _objIgOrder.Token = SelectedIgniteCallPerf.AssetName;
                _objIgOrder.ExchangeName = SelectedIgniteCallPerf.Exchange;
                _objIgOrder.FolioNo = "MISCALLS";
                // Only the part before the first hyphen is kept, so "NSE-FO" becomes "NSE".
                // RemoveEmptyEntries makes "-FO" yield "FO".
                _objIgOrder.ExchangeSegment = SelectedIgniteCallPerf.Exchange.Contains('-') ? SelectedIgniteCallPerf.Exchange.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries)[0] : SelectedIgniteCallPerf.Exchange;
                // ScripToken carries the call's entry price as text, not a token.
                _objIgOrder.ScripToken = SelectedIgniteCallPerf.RecoPrice.ToString();
                Constants.IgOrderType resultOrderType = Constants.IgOrderType.None;
                if (ordType != null)
                {
                    // This parses the enum back from its name. A value that is not a defined name
                    // throws, and the catch logs it.
                    resultOrderType = (Constants.IgOrderType)Enum.Parse(typeof(Constants.IgOrderType), ordType.ToString());
                }

                byte tradeType = SelectedIgniteCallPerf.TradeID;
                // Trade types 1 to 4 decide place-or-modify from the current order status. Other
                // types place a new order when no type is given.
                if (tradeType >= 1 && tradeType <= 4)
                {
                    if (ordType == null)
                    {
                        string orderType = _objIgOrder.OrderCurrentType;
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
                            _objIgOrder.TriggerPrice = SelectedIgniteCallPerf.StopLoss.ToString();

                            switch (_objIgOrder.TradeType)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                    _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                                    _objIgOrder.TradeType = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                    _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                                    _objIgOrder.TradeType = Constants.OrderTradeType.Sell;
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
                GeneralEvents.Reference.OnApplicationError(this, ex);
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
                    result = _objIgOrder.OrderCurrentType;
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
                    if (_objIgOrder.TradeType == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SBO
                        || _objIgOrder.TradeType == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CRBO
                        || _objIgOrder.TradeType == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.EGBO
                        || _objIgOrder.TradeType == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.EGSO
                        || _objIgOrder.TradeType == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.CLSO
                        || _objIgOrder.TradeType == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.CLBO)
                    {
                        if (!CancelOrderAlert())
                            return false;
                    }
                    else if (objIgOrderRes == Constants.IgOrderType.CRBO || objIgOrderRes == Constants.IgOrderType.SBO || objIgOrderRes == Constants.IgOrderType.CLBO || objIgOrderRes == Constants.IgOrderType.CLSO)
                    {
                        switch (_objIgOrder.TradeType)
                        {
                            case Constants.OrderTradeType.Buy:
                                _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                                break;
                            case Constants.OrderTradeType.Short:
                                _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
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
                    result = _objIgOrder.OrderCurrentType;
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
                        _objIgOrder.TriggerPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                        if (_objIgOrder.TradeType == Constants.OrderTradeType.Buy && objIgOrderRes == Constants.IgOrderType.SLSO ||
                        (_objIgOrder.TradeType == Constants.OrderTradeType.Short && objIgOrderRes == Constants.IgOrderType.SLBO))
                        {
                            if (!CancelOrderAlert())
                                return false;
                        }
                        else
                        {
                            switch (_objIgOrder.TradeType)
                            {
                                case Constants.OrderTradeType.Buy:
                                    _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                    _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                                    _objIgOrder.TradeType = Constants.OrderTradeType.Cover;
                                    break;
                                case Constants.OrderTradeType.Short:
                                    _objIgOrder.Price = SelectedIgniteCallPerf.TargetOne.ToString();
                                    _objIgOrder.StopLossPrice = SelectedIgniteCallPerf.StopLoss.ToString();
                                    _objIgOrder.TradeType = Constants.OrderTradeType.Sell;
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
                    if ((_objIgOrder.TradeType != Constants.OrderTradeType.Buy || objIgOrderRes != Constants.IgOrderType.LS) &&
                    (_objIgOrder.TradeType != Constants.OrderTradeType.Short || objIgOrderRes != Constants.IgOrderType.LB))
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
                    GeneralEvents.Reference.OnApplicationError(this, objIgOrderRes.ToString());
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
                if (_objIgOrder.TradeType == Constants.OrderTradeType.Buy)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Long..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                else if (_objIgOrder.TradeType == Constants.OrderTradeType.Short)
                {
                    dialogResult = CustomMessageBox.CustomMessageBox.Show("Order placed is Short..! Do you want to cancel the order?", "Attention", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
                if (dialogResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    switch (_objIgOrder.TradeType)
                    {
                        case Constants.OrderTradeType.Buy:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.TradeType = Constants.OrderTradeType.Sell;
                            }
                            else
                            {
                                _objIgOrder.TradeType = Constants.OrderTradeType.Short;
                            }

                            break;
                        case Constants.OrderTradeType.Short:
                            if (_objIgOrder.NewOrderStatus == Constants.NewOrderStatus.Modify)
                            {
                                _objIgOrder.TradeType = Constants.OrderTradeType.Cover;
                            }
                            else
                            {
                                _objIgOrder.TradeType = Constants.OrderTradeType.Buy;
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
                GeneralEvents.Reference.OnApplicationError(this, ex);
                return false;
            }
            return true;
        }
    }
}
