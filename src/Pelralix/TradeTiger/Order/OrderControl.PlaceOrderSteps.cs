using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The channel of the trading server an order request goes on: bracket/hedge orders (BO, HO) on their own,
    /// every other order on the regular one.
    /// </summary>
    public enum OrderServiceChannel
    {
        RegularOrder,
        BracketOrder
    }

    /// <summary>
    /// The control whose place a research square-off order hands on to: PlaceOrder passes the zero control's
    /// info with the order's parent order, which is kept here for that control to take.
    /// </summary>
    public static class TransferControlInfo
    {
        /// <summary>The name of the first (zero) control of the order window.</summary>
        public const string ZeroControl1Info = "ZeroControl1Info";

        /// <summary>The control the last transfer named.</summary>
        public static string Control { get; private set; }

        /// <summary>The parent order the last transfer carried.</summary>
        public static string ParentOrder { get; private set; }

        /// <summary>Whether the last transfer is still to be taken.</summary>
        public static bool Pending { get; private set; }

        /// <summary>Keeps the control, the parent order and the flag of a transfer.</summary>
        public static void TransferCtrlInfo(string control, string parentOrder, bool pending)
        {
            Control = control;
            ParentOrder = parentOrder;
            Pending = pending;
        }
    }

    public partial class OrderControl
    {
        /// <summary>
        /// Set for an order the big trade window places; a click of Place clears it (btnPlace_Click).
        /// </summary>
        private bool bgtOrder;

        internal void btnPlace_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before placing so that placeButton treats this click as a
            // regular place.
            bgtOrder = false;
            placeButton();
        }

        private void ButtonsOrderDetails()
        {
            try
            {
                bool isTerminalLocked = Constants.IsTerminalLocked;
                if (isTerminalLocked)
                {
                    this.ShowTerminalLockedMessage();
                }
                else
                {
                    try
                    {
                        // hu blocks re-entry while an order is being validated, built, confirmed
                        // and placed. The finally block always clears it, so an exception cannot
                        // leave the button stuck.
                        bool flag = !this.hu;
                        if (flag)
                        {
                            this.hu = true;
                            this.hm = true;
                            // The steps run in a fixed order: entry checks, then risk checks, then
                            // build, then confirm, then place. Any failed step stops everything
                            // after it. BuildOrder runs before ConfirmOrder, so the confirmation
                            // sees the built order.
                            bool flag2 = !this.ValidateOrderEntry();
                            if (!flag2)
                            {
                                bool flag3 = !this.ValidateOrderRisk();
                                if (!flag3)
                                {
                                    this.BuildOrder();
                                    bool flag4 = !this.ConfirmOrder();
                                    if (!flag4)
                                    {
                                        this.PlaceOrder();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(53165), ex2.Message, ex2.StackTrace));
                    }
                    finally
                    {
                        this.hu = false;
                        this.hm = false;
                    }
                }
            }
            catch (Exception ex3)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, string.Concat(Strings.Get(53165), ex3.Message, ex3.StackTrace));
            }
        }

        /// <summary>
        /// Sends the order held in gt and reports the result text. gt must not be empty; an empty
        /// gt is reported through OnValidatedError instead.
        /// </summary>
        private void PlaceOrder()
        {
            try
            {
                if (!string.IsNullOrEmpty(gt))
                {
                    ValidateOrder(gt);
                    StringBuilder message = new StringBuilder();
                    // Back-office users see exchange, symbol, side and trade type. Other users see
                    // PAN and DP account instead.
                    if (UserInfo.UserType == Constants.UserType.BackOffice)
                    {
                        message.Append(LocalResorces.GetNoErrorString(10494)).Append(LocalResorces.GetNoErrorString(1887)).
                            Append(gw.ExchangeCode).Append(LocalResorces.GetNoErrorString(10551)).
                            Append(gw.Symbol).Append(LocalResorces.GetNoErrorString(10551)).
                            Append(gw.OrderTradeType).Append(LocalResorces.GetNoErrorString(10551)).
                            Append(gw.OrderTradeType).Append(LocalResorces.GetNoErrorString(1887));
                        if (hl)
                        {
                            message.Append(LocalResorces.GetNoErrorString(10623));
                        }
                        else
                        {
                            message.Append(LocalResorces.GetNoErrorString(10558));
                        }
                    }
                    else
                    {
                        message.Append(LocalResorces.GetNoErrorString(10494)).Append(LocalResorces.GetNoErrorString(1887)).
                            Append(gw.ExchangeCode).Append(LocalResorces.GetNoErrorString(10551)).
                            Append(gw.Symbol).Append(LocalResorces.GetNoErrorString(10690)).
                            Append(gw.PlaceOrderPan).Append(LocalResorces.GetNoErrorString(10757)).
                            Append(gw.DPAccount);
                        if (hl)
                        {
                            message.Append(LocalResorces.GetNoErrorString(10623));
                        }
                        else if (hk)
                        {
                            message.Append(LocalResorces.GetNoErrorString(47963));
                        }
                        else
                        {
                            message.Append(LocalResorces.GetNoErrorString(10558));
                        }
                    }
                    // BO and HO go through the bracket-order channel. Every other side goes
                    // through the regular channel.
                    if (gw.OrderTradeType == Constants.OrderTradeType.BO || gw.OrderTradeType == Constants.OrderTradeType.HO)
                    {
                        SendOrderRequest(message.ToString(), OrderServiceChannel.BracketOrder);
                    }
                    else
                    {
                        SendOrderRequest(message.ToString(), OrderServiceChannel.RegularOrder);
                    }

                    if (hk)
                    {
                        OnValidatedError(this, string.Concat(LocalResorces.GetNoErrorString(48024), message.ToString()));
                    }
                    else
                    {
                        OnValidatedError(this, message.ToString());
                    }

                    // A Market order type is put back to Standard after sending, so the next order
                    // starts from Standard.
                    if (gw.OrderType == Constants.OrderType.Market)
                    {
                        gw.OrderType = Constants.OrderType.Standard;
                    }
                    expClicked = false;
                    GeneralEvents.Reference.SetStaticDefaultsNStatusBar(this, LocalResorces.GetNoErrorString(3486), false);
                    // Research square-off handling runs only for a numeric call id above zero.
                    // Exchange and symbol must also match the research call, compared without
                    // regard to case.
                    if (!string.IsNullOrEmpty(gw.ResearchCallId))
                    {
                        if (Utility.ToInt32(gw.ResearchCallId.Trim()) > 0)
                        {
                            if (gw.ResearchExchangeCode.ToUpper() == gw.ExchangeCode.ToUpper())
                            {
                                if (gw.ResearchSymbol.ToUpper() == gw.Symbol.ToUpper())
                                {
                                    switch (gw.OrderTradeType)
                                    {
                                        case Constants.OrderTradeType.BO:
                                        case Constants.OrderTradeType.HO:
                                            if (gw.Token != null)
                                            {
                                                if (gw.Token.ToString().ToUpper() == Constants.OrderTradeType.BO.ToString().ToUpper() || gw.Token.ToString().ToUpper() == Constants.OrderTradeType.HO.ToString().ToUpper())
                                                {
                                                    TransferControlInfo.TransferCtrlInfo(TransferControlInfo.ZeroControl1Info, gw.ParentOrder, true);
                                                }
                                            }
                                            break;
                                        case Constants.OrderTradeType.CO:
                                        case Constants.OrderTradeType.RSS:
                                            if (gw.Token != null)
                                            {
                                                if (gw.Token.ToString().ToUpper() == Constants.OrderTradeType.OCO.ToString().ToUpper() || gw.Token.ToString().ToUpper() == Constants.OrderTradeType.RSS.ToString().ToUpper() || gw.Token.ToString().ToUpper() == Constants.OrderTradeType.CO.ToString().ToUpper())
                                                {
                                                    TransferControlInfo.TransferCtrlInfo(TransferControlInfo.ZeroControl1Info, gw.ParentOrder, true);
                                                }
                                            }
                                            break;
                                    }
                                    // The handler is told only when the square-off flag is exactly
                                    // 1 and a handler is attached.
                                    if (gw.ResearchSquareOffFlag == 1 && OnResearchSqrOff != null)
                                    {
                                        OnResearchSqrOff(gw.Symbol.ToUpper(), gw.ScripCode.ToUpper(), gw.ExchangeCode.ToUpper(), gw.ParentOrder);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    OnValidatedError(this, string.Concat(LocalResorces.GetNoErrorString(48047), gt));
                }
            }
            catch (Exception ex)
            {
                string strator = LocalResorces.GetNoErrorString(48132);
                string str;
                if (ex == null)
                {
                    str = null;
                }
                else
                {
                    str = ex.ToString();
                }
                OnValidatedError(this, string.Concat(strator, str));
            }
        }

        /// <summary>
        /// The Place button's step: a SEBI_POA user's trading account is validated first (as btnAdvPlace_Click
        /// does), then the order goes through ButtonsOrderDetails (lock, entry, risk, build, confirm, place).
        /// </summary>
        private void placeButton()
        {
            if (Constants.LoginUserType == Constants.UserType.SEBI_POA && !ValidateTradingAccount())
            {
                return;
            }
            ButtonsOrderDetails();
        }

        /// <summary>
        /// The trading account validation a SEBI_POA user passes before placing. The program has no rule for how the
        /// account is validated, so it refuses and says so.
        /// </summary>
        private bool ValidateTradingAccount()
        {
            OnValidatedError(this, "The trading account could not be validated; the order is not placed.");
            return false;
        }

        /// <summary>
        /// Tells the user that the terminal is locked and nothing is placed.
        /// </summary>
        private void ShowTerminalLockedMessage()
        {
            CustomMessageBox.CustomMessageBox.Show("The terminal is locked. Unlock it to place an order.");
        }

        /// <summary>
        /// Takes the window's entries into the order the opener set (gw): the quantity (UIOrderQty) and the limit
        /// price (txtLimitPrice) when given. The order needs a scrip and a quantity above zero.
        /// </summary>
        private bool ValidateOrderEntry()
        {
            if (UIOrderQty != null && UIOrderQty.EditValue != null)
            {
                gw.Quantity = Convert.ToInt32(UIOrderQty.Value);
            }
            if (txtLimitPrice != null && !string.IsNullOrWhiteSpace(txtLimitPrice.Text))
            {
                gw.OrderPrice = txtLimitPrice.Text.Trim();
            }
            if (string.IsNullOrEmpty(gw.ScripCode) || gw.Quantity <= 0)
            {
                OnValidatedError(this, "Select a scrip and enter a quantity above zero.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The RMS check of the risk records loaded for the window (riskDataList): the order is refused when a
        /// record's exchange or user is not active, or when its value (quantity times price) is above a record's
        /// cash limit.
        /// </summary>
        private bool ValidateOrderRisk()
        {
            decimal price;
            decimal.TryParse(gw.OrderPrice, out price);
            decimal value = gw.Quantity * price;
            foreach (RiskData risk in riskDataList)
            {
                if (!risk.ExchIsActive || !risk.UserIsActive || (risk.CashLimit > 0 && value > risk.CashLimit))
                {
                    OnValidatedError(this, "The order is refused by the risk limits.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the order request (gt) from gw in the layout of the trading link's requests: OrderReportHeader's
        /// Name=Value pairs with the session, the transaction code NewOrder and the order's fields. The order id is
        /// new for each order.
        /// </summary>
        private void BuildOrder()
        {
            OrderReportHeader request = new OrderReportHeader();
            request.SessionId = Constants.SessionID.ToString();
            request.TranCode = ((int)Constants.TradeRequestTranCode.NewOrder).ToString();
            request.ClientCode = UserInfo.ClientCode;
            request.OrderID = DateTime.Now.Ticks.ToString();
            request.ExchangeCode = gw.ExchangeCode;
            request.ScripCode = gw.ScripCode;
            request.ScripName = gw.Symbol;
            request.TradeType = gw.OrderTradeType.ToString();
            request.Quantity = gw.Quantity.ToString();
            request.Price = gw.OrderPrice;
            gt = request.ToString();
        }

        /// <summary>
        /// Asks the user to confirm the order (trade type, quantity, scrip, price); true when confirmed.
        /// </summary>
        private bool ConfirmOrder()
        {
            string text = string.Concat(gw.OrderTradeType, " ", gw.Quantity, " ", gw.Symbol, " (", gw.ExchangeCode, ") @ ", gw.OrderPrice);
            return CustomMessageBox.CustomMessageBox.Show(text, "Confirm order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel,
                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK;
        }

        /// <summary>
        /// Keeps the order being placed in the order history (Constants.DicOrderHistory) under the request's order
        /// id, which PlaceOrderCommand removes again when the confirmation is declined.
        /// </summary>
        private void ValidateOrder(string request)
        {
            OrderReportHeader header = OrderReportHeader.GetHeader(request.Split('|'));
            if (!string.IsNullOrEmpty(header.OrderID))
            {
                Constants.DicOrderHistory[header.OrderID] = gw;
            }
        }

        /// <summary>
        /// Sends the order request held in gt on the trading link (TradingServer.SendToPrimary, as the client's
        /// other trading requests go); the status text of the order is logged with it. Both channels go on the
        /// primary link, the one link the client opens.
        /// </summary>
        private void SendOrderRequest(string message, OrderServiceChannel channel)
        {
            TradeTigerClient.Reference.TradingServer.SendToPrimary(gt, false);
            RaiseOnLogger(this, string.Concat(channel, ": ", message));
        }

        /// <summary>
        /// Reports a text of the order's placement (a refusal, an error or the placed order's status) through the
        /// control's logger event.
        /// </summary>
        private void OnValidatedError(object sender, string message)
        {
            RaiseOnLogger(sender, message);
        }
    }
}
