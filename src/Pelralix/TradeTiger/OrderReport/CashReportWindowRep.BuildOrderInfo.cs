/*
 * Turns the selected row of the cash order grid into an OrderInfo for one order action and, on
 * most paths, passes it to fw. BuildOrderInfo first refuses the action when the terminal is
 * locked, the row handle is negative, or the row's status no longer allows an action. It then
 * copies common identifiers and branches by order type to fill quantity, trade side and status
 * from named grid cells. For modifies, the status depends on the exchange, the order's channel,
 * the login type and the AMO trade side, and it also sets the shared Constants.IsParenetgotExe
 * flag. The method returns null when it refuses, and otherwise returns the order object even when
 * fw was not called or a later step threw.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    #region Using...

    using System;
    using System.Drawing.Imaging;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Linq;
    using DevExpress.Xpf.Grid;
    using Global;
    using ReportServices;
    using Pelralix.TradeTiger.StrategyRepository;




    using Control = System.Windows.Controls.Control;
    #endregion

    public partial class CashReportWindowRep : UserControl
    {
        #region UI Events
        #region Order Action Events & Methods
        /// <summary>
        /// tradeType is matched with a case-sensitive Contains("Buy"), and isCalculateRMS stops the
        /// fw call on the SquareOff and ModifyRMSOrder paths while the built order is still
        /// returned.
        /// </summary>
        private OrderInfo BuildOrderInfo(Constants.OrderType orderType, string tradeType, int currentRowHandle, bool isCalculateRMS)
        {
            // Exceptions thrown before the inner try, such as a null status cell reaching
            // ToString, are logged at the bottom and make the method return null.
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    // Warns and stops before anything is read from the grid.
                    CustomMessageBox.CustomMessageBox.Show(StaticMembers.TerminalLockWarning, StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return null;
                }
                // DevExpress uses negative row handles for group rows and for "no row", so only
                // data rows get past this check.
                if (currentRowHandle < 0)
                    return null;

                var orderInfo = OrderInfo.CreateOrderInfo();
                // orderStatus stays empty for OCO, SquareOff and AddOrder, because only the
                // default branch below fills it; the later ModifyOrder and dealer AMO checks read
                // it.
                string orderStatus = string.Empty;
                StrategySquareOff strategySquareOff;
                // This first switch only validates: SquareOff, AddOrder and OCO skip the status
                // check, and every other type must pass it before any field other than Status and
                // Exch is copied.
                switch (orderType)
                {
                    case Constants.OrderType.SquareOff:
                        break;
                    case Constants.OrderType.AddOrder:
                        break;
                    default:
                        if (orderType != Constants.OrderType.OCO)
                        {
                            // Values are upper-cased here, so the case-insensitive comparisons
                            // below would match either way; a null cell makes ToString throw,
                            // which the outer catch turns into null.
                            orderStatus = gridControl.GetRowCellValue(currentRowHandle, "OrderStatus").ToString().ToUpper();
                            orderInfo.ORgStatus = gridControl.GetRowCellValue(currentRowHandle, "Status").ToString().ToUpper();
                            orderInfo.Exch = gridControl.GetRowCellValue(currentRowHandle, "Exch").ToString().ToUpper();
                            // These five statuses still allow an action; any other status, for
                            // example COMPLETED, is rejected by the two checks below.
                            bool isActionableStatus = string.Compare(orderStatus, "OPEN", true) == 0 ||
                                                      string.Compare(orderStatus, "TRIGGERPENDING", true) == 0 ||
                                                      string.Compare(orderStatus, "RMS PENDING", true) == 0 ||
                                                      string.Compare(orderStatus, "RMS REJECT", true) == 0 ||
                                                      string.Compare(orderStatus, "AMO-RMS PENDING", true) == 0;
                            // Completed orders, and any order whose Exch is MCX or NCDEX, are
                            // rejected unless the status is actionable; no actionable status
                            // contains COMPLETED, so a completed order always returns null here.
                            if (orderStatus.ToUpper().Contains("COMPLETED") || orderInfo.Exch == "MCX" || orderInfo.Exch == "NCDEX")
                            {
                                if (!isActionableStatus)
                                {
                                    // The warning appears only for the two modify types and only
                                    // when tradeType contains "Buy"; every other combination
                                    // returns null without a message.
                                    switch (orderType)
                                    {
                                        case Constants.OrderType.ModifyOrder:
                                            if (tradeType.Contains("Buy"))
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Pending Orders are only allowed to Modify in BUY trade type", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                                gvCash.Focus();
                                            }
                                            break;
                                        case Constants.OrderType.ModifyRMSOrder:
                                            if (tradeType.Contains("Buy"))
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Pending Orders are only allowed to Modify in SELL trade type", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                                gvCash.Focus();
                                            }
                                            break;
                                    }
                                    return null;
                                }
                            }
                            else if (orderInfo.Exchange == "MCX" || orderInfo.Exchange == "NSE")
                            {
                                if (!isActionableStatus)
                                {
                                    switch (orderType)
                                    {
                                        case Constants.OrderType.ModifyOrder:
                                            if (tradeType.Contains("Buy"))
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Orders are only allowed to Modify in BUY trade type", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                                gvCash.Focus();
                                            }
                                            break;
                                        case Constants.OrderType.ModifyRMSOrder:
                                            if (tradeType.Contains("Buy"))
                                            {
                                                CustomMessageBox.CustomMessageBox.Show("Orders are only allowed to Modify in SELL trade type", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                                gvCash.Focus();
                                            }
                                            break;
                                    }
                                    return null;
                                }
                            }
                        }
                        break;
                }
                // From here on, an exception is logged and the partly filled orderInfo is still
                // returned, so a caller can receive an object that was never passed to fw.
                try
                {
                    // Every path starts with these three values; OCO and SquareOff then replace
                    // ClOrderID with OrderNo, and AddOrder, PlaceOrder and the default path
                    // replace ClientCode with ExClientID.
                    orderInfo.ExchangeOrderNumber = gridControl.GetRowCellValue(currentRowHandle, "Exorderno").ToString();
                    orderInfo.ClOrderID = gridControl.GetRowCellValue(currentRowHandle, "LocalOrderNo").ToString();
                    orderInfo.ClientCode = GetClientCode();

                    // This second switch fills the order for each action type; only the default
                    // branch covers the modify types.
                    switch (orderType)
                    {
                        case Constants.OrderType.OCO:
                            orderInfo.ClOrderID = gridControl.GetRowCellValue(currentRowHandle, "OrderNo").ToString();
                            orderInfo.LocalOrderNo = gridControl.GetRowCellValue(currentRowHandle, "LocalOrderNo").ToString();
                            orderInfo.Scripname = gridControl.GetRowCellValue(currentRowHandle, "ScripName").ToString();
                            // The quantity text is parsed as a double, and Convert.ToInt32 rounds
                            // to the nearest integer with ties to even, so "2.5" becomes 2 and
                            // "3.5" becomes 4.
                            orderInfo.OrderQuantity = Convert.ToInt32(gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble());
                            orderInfo.OrderType = Constants.OrderType.OCO;
                            // For OCO the side follows the position sign: zero or positive gives
                            // Buy (MarginBuy outside the CASH product), negative gives Sell
                            // (MarginSell).
                            if (gridControl.GetRowCellValue(currentRowHandle, "ProductType").ToString() == "CASH")
                            {
                                if (gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble() >= 0)
                                    orderInfo.OrderTradeType = Constants.OrderTradeType.Buy;
                                else
                                    orderInfo.OrderTradeType = Constants.OrderTradeType.Sell;
                            }
                            else if (gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble() >= 0)
                                orderInfo.OrderTradeType = Constants.OrderTradeType.MarginBuy;
                            else
                                orderInfo.OrderTradeType = Constants.OrderTradeType.MarginSell;
                            // Quantity is cleared after the side is chosen, so fw receives an OCO
                            // order with quantity 0 and the sign survives only in OrderTradeType.
                            orderInfo.OrderQuantity = 0;
                            fw(orderInfo, true);
                            break;
                        case Constants.OrderType.SquareOff:
                            orderInfo.LocalOrderNo = gridControl.GetRowCellValue(currentRowHandle, "LocalOrderNo").ToString();
                            orderInfo.ClOrderID = gridControl.GetRowCellValue(currentRowHandle, "OrderNo").ToString();
                            // This uses the same rounding as OCO, so a quantity such as 0.4 rounds
                            // to 0 and is refused by the check below.
                            orderInfo.OrderQuantity = Convert.ToInt32(gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble());
                            orderInfo.Scripname = gridControl.GetRowCellValue(currentRowHandle, "ScripName").ToString();
                            orderInfo.OrderType = Constants.OrderType.SquareOff;
                            if (orderInfo.OrderQuantity == 0)
                            {
                                // The warning is skipped while hg is true, but the square-off is
                                // refused either way.
                                if (!hg)
                                    CustomMessageBox.CustomMessageBox.Show("Quantity is zero. Square off is not possible.", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                return null;
                            }
                            // A square-off takes the opposite side of the position: quantity 50
                            // gives Sell (MarginSell outside CASH) and -50 gives Buy (MarginBuy);
                            // a value that rounded to zero was already refused.
                            if (gridControl.GetRowCellValue(currentRowHandle, "ProductType").ToString() == "CASH")
                            {
                                if (gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble() > 0)
                                    orderInfo.OrderTradeType = Constants.OrderTradeType.Sell;
                                else
                                    orderInfo.OrderTradeType = Constants.OrderTradeType.Buy;
                            }
                            else if (gridControl.GetRowCellValue(currentRowHandle, "Quantity").ToString().ToDouble() > 0)
                                orderInfo.OrderTradeType = Constants.OrderTradeType.MarginSell;
                            else
                                orderInfo.OrderTradeType = Constants.OrderTradeType.MarginBuy;
                            // Fixed values mark the order as a square-off instead of copying
                            // AvgPrice and RejReason from the row.
                            orderInfo.AvgPrice = "0";
                            orderInfo.RejReason = "Square Off";
                            // LastTradedPrice is overwritten only when the LTP cell text is not
                            // empty.
                            if (!string.IsNullOrEmpty(gridControl.GetRowCellValue(currentRowHandle, "LTP").ToString()))
                            {
                                orderInfo.LastTradedPrice = gridControl.GetRowCellValue(currentRowHandle, "LTP").ToString().ToDouble();
                            }
                            // If a strategy square-off entry matches the segment, scrip code and
                            // product type, the order is marked STRATEGY_PENDING; otherwise its
                            // status is left unchanged.
                            strategySquareOff = StrategySquareOffManager.Instance.GetStrategySquareOff(orderInfo.Segment, orderInfo.ScripCode, orderInfo.ProductType.ToString());
                            if (strategySquareOff != null)
                            {
                                orderInfo.OrderStatus = Constants.NewOrderStatus.STRATEGY_PENDING;
                            }
                            // When isCalculateRMS is true the order is built and returned, but fw
                            // is not called.
                            if (!isCalculateRMS)
                                fw(orderInfo, true);
                            break;
                        case Constants.OrderType.AddOrder:
                            // AddOrder, PlaceOrder and the default path generate a new local order
                            // number, while OCO and SquareOff reuse the row's LocalOrderNo.
                            orderInfo.LocalOrderNo = StaticMembers.GenerateLocalOrderNo(StaticMembers.GetSegmentCode(orderInfo.Segment), orderInfo.TerminalId);
                            // The warning is shown once because it sets hg, and later calls skip
                            // it while hg stays true; the order is still built with an empty
                            // ScripCode.
                            if (string.IsNullOrEmpty(orderInfo.ScripCode) && !hg)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Scrip details are not available for the selected order.", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                hg = true;
                            }
                            orderInfo.ClientCode = gridControl.GetRowCellValue(currentRowHandle, "ExClientID").ToString();
                            // OpenQty is rounded the same way as Quantity, and AddOrder always
                            // builds a Sell with order type NewOrder.
                            orderInfo.OrderQuantity = Convert.ToInt32(gridControl.GetRowCellValue(currentRowHandle, "OpenQty").ToString().ToDouble());
                            orderInfo.OrderType = Constants.OrderType.NewOrder;
                            orderInfo.OrderTradeType = Constants.OrderTradeType.Sell;
                            // The cast throws if the scrip master is not a CashScripMaster, and a
                            // null result throws at ScripName; both land in the inner catch, so fw
                            // is skipped and the order is still returned.
                            orderInfo.Scripname = ((CashScripMaster)StaticMembers.GetScripMaster(orderInfo.Segment, orderInfo.ScripCode)).ScripName;
                            fw(orderInfo, true);
                            break;
                        case Constants.OrderType.PlaceOrder:
                            orderInfo.LocalOrderNo = StaticMembers.GenerateLocalOrderNo(StaticMembers.GetSegmentCode(orderInfo.Segment), orderInfo.TerminalId);
                            if (string.IsNullOrEmpty(orderInfo.ScripCode) && !hg)
                            {
                                CustomMessageBox.CustomMessageBox.Show("Scrip details are not available for the selected order.", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                hg = true;
                            }
                            orderInfo.ClientCode = gridControl.GetRowCellValue(currentRowHandle, "ExClientID").ToString();
                            orderInfo.OrderType = Constants.OrderType.PlaceOrder;
                            // PlaceOrder sets the side to Both and copies no quantity from the
                            // row.
                            orderInfo.OrderTradeType = Constants.OrderTradeType.Both;
                            fw(orderInfo, true);
                            break;
                        // This branch handles every type that passed the status check, copying the
                        // row's order details before it chooses a status.
                        default:
                            orderInfo.ClientCode = gridControl.GetRowCellValue(currentRowHandle, "ExClientID").ToString();
                            orderInfo.Window_Location = gridControl.GetRowCellValue(currentRowHandle, "Window_Location").ToString();
                            orderInfo.LocalOrderNo = StaticMembers.GenerateLocalOrderNo(StaticMembers.GetSegmentCode(orderInfo.Segment), orderInfo.TerminalId);
                            orderInfo.OrderType = orderType;
                            orderInfo.MarketType = GetMarketType(orderInfo.Exchange);

                            string triggertype = gridControl.GetRowCellValue(currentRowHandle, "TradeType").ToString();
                            orderInfo.OrderTradeType = GetTradeType(triggertype);

                            orderInfo.Scripname = gridControl.GetRowCellValue(currentRowHandle, "ScripName").ToString();
                            orderInfo.Validity = gridControl.GetRowCellValue(currentRowHandle, "Validity").ToString();
                            // This is an unboxing cast, so it throws unless the cell holds a boxed
                            // int; a long, decimal or null value goes to the inner catch.
                            orderInfo.DisclosedQty = (int)gridControl.GetRowCellValue(currentRowHandle, "DisclosedQty");
                            orderInfo.Branch = gridControl.GetRowCellValue(currentRowHandle, "Branch").ToString();
                            orderInfo.FilledQty = gridControl.GetRowCellValue(currentRowHandle, "FilledQty").ToString();
                            orderInfo.Product = gridControl.GetRowCellValue(currentRowHandle, "Product").ToString();
                            orderInfo.TriggerPrice = gridControl.GetRowCellValue(currentRowHandle, "TriggerPrice").ToString();
                            orderInfo.Price = gridControl.GetRowCellValue(currentRowHandle, "Price").ToString();
                            orderInfo.OrderTime = gridControl.GetRowCellValue(currentRowHandle, "OrderTime").ToString();
                            // The same RejReason cell feeds both StatusMessage and RejReason.
                            orderInfo.StatusMessage = gridControl.GetRowCellValue(currentRowHandle, "RejReason").ToString();
                            orderInfo.RejReason = gridControl.GetRowCellValue(currentRowHandle, "RejReason").ToString();
                            orderInfo.AvgPrice = gridControl.GetRowCellValue(currentRowHandle, "AvgPrice").ToString();

                            // MCX orders skip the channel logic: they carry scheme and
                            // good-till-days data, get COMMODITY_MODIFY_PENDING, and always clear
                            // IsParenetgotExe.
                            if (orderInfo.Exchange == "MCX")
                            {
                                orderInfo.SchemeName = gridControl.GetRowCellValue(currentRowHandle, "Sname").ToString();
                                orderInfo.GoodTillDaysDate = gridControl.GetRowCellValue(currentRowHandle, "GoodTillDaysDate").ToString();
                                orderInfo.OrderStatus = Constants.NewOrderStatus.COMMODITY_MODIFY_PENDING;
                                Constants.IsParenetgotExe = false;
                            }
                            else
                            {
                                orderInfo.ORGOrderID = gridControl.GetRowCellValue(currentRowHandle, "OriginalOrderNo").ToString();
                                orderInfo.ACKNo = gridControl.GetRowCellValue(currentRowHandle, "AckNo").ToString();
                                orderInfo.RemainingQty = gridControl.GetRowCellValue(currentRowHandle, "RemainingQty").ToString();
                                orderInfo.OrderStatusText = GetOrderStatus(gridControl.GetRowCellValue(currentRowHandle, "OrderStatus").ToString());

                                // The status is chosen by channel: an API channel, any other
                                // channel except OFFLINE, or OFFLINE with an AMO side; an OFFLINE
                                // order that is not AMO keeps its status unchanged.
                                string channel = gridControl.GetRowCellValue(currentRowHandle, "Channel").ToString();
                                if (channel != "NA" && channel.Contains("API"))
                                {
                                    // Customer logins pass the row's IsAMO flag to SetChannelInfo;
                                    // other logins always pass false, after first refusing an AMO
                                    // row for ModifyOrder.
                                    if (globalServices.GetUserType() == Constants.UserType.CustomerLogin)
                                    {
                                        SetChannelInfo(orderInfo, gridControl.GetRowCellValue(currentRowHandle, "IsAMO").ToString() == "Y", channel);
                                    }
                                    else
                                    {
                                        if (orderType == Constants.OrderType.ModifyOrder && gridControl.GetRowCellValue(currentRowHandle, "IsAMO").ToString() == "Y")
                                        {
                                            CustomMessageBox.CustomMessageBox.Show("Order type " + orderType + " is not allowed for this order.", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                            return null;
                                        }
                                        SetChannelInfo(orderInfo, false, channel);
                                    }
                                    orderInfo.VTD = gridControl.GetRowCellValue(currentRowHandle, "VTD").ToString();

                                    // Customer logins always get MODIFY_PENDING. Otherwise
                                    // Decimal.Parse throws on non-numeric VTD text, which the
                                    // inner catch handles; "0" or "0.00" parse to zero and give
                                    // PENDING, while "5" gives MARKET_PENDING.
                                    if (globalServices.GetUserType() == Constants.UserType.CustomerLogin)
                                    {
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.MODIFY_PENDING;
                                    }
                                    else if (!string.IsNullOrEmpty(orderInfo.VTD) && Decimal.Parse(orderInfo.VTD) != 0)
                                    {
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.MARKET_PENDING;
                                    }
                                    else
                                    {
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.PENDING;
                                    }
                                }
                                else if (channel != "OFFLINE")
                                {
                                    // For a dealer, an AMO order whose status is exactly COMPLETED
                                    // goes back to PENDING, other AMO orders become AMO_PENDING,
                                    // and non-AMO orders become OFFLINE_PENDING; this test uses
                                    // equality, unlike the Contains check earlier.
                                    if (globalServices.GetUser() == Constants.User.Dealer)
                                    {
                                        if (orderInfo.OrderTradeType == Constants.OrderTradeType.AMO)
                                        {
                                            if (orderStatus.ToUpper() == "COMPLETED")
                                                orderInfo.OrderStatus = Constants.NewOrderStatus.PENDING;
                                            else
                                                orderInfo.OrderStatus = Constants.NewOrderStatus.AMO_PENDING;
                                        }
                                        else
                                        {
                                            orderInfo.OrderStatus = Constants.NewOrderStatus.OFFLINE_PENDING;
                                        }
                                        // Any status other than PENDING appends four
                                        // pipe-separated fields: with empty Remarks and channel
                                        // WEB the result is "|WEB|0|AMO".
                                        if (orderInfo.OrderStatus != Constants.NewOrderStatus.PENDING)
                                        {
                                            orderInfo.Remarks = orderInfo.Remarks + "|" + channel + "|" + "0" + "|" + "AMO";
                                        }
                                    }
                                    else
                                    {
                                        // Non-dealer users always get AMO_PENDING, and Remarks is
                                        // replaced rather than appended, so channel WEB gives
                                        // "|WEB||".
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.AMO_PENDING;
                                        orderInfo.Remarks = string.Empty + "|" + channel + "|" + string.Empty + "|" + string.Empty;
                                    }
                                }
                                else if (orderInfo.OrderTradeType == Constants.OrderTradeType.AMO)
                                {
                                    // Offline AMO orders use the same VTD rule as API orders: a
                                    // nonzero VTD gives MARKET_PENDING, and zero or empty gives
                                    // PENDING.
                                    orderInfo.VTD = gridControl.GetRowCellValue(currentRowHandle, "VTD").ToString();
                                    if (!string.IsNullOrEmpty(orderInfo.VTD) && Decimal.Parse(orderInfo.VTD) != 0)
                                    {
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.MARKET_PENDING;
                                    }
                                    else
                                    {
                                        orderInfo.OrderStatus = Constants.NewOrderStatus.PENDING;
                                    }
                                }

                                // Every non-MCX order in this branch overwrites the shared flag,
                                // which is true only when AlgoID is exactly SBO_PARENT, so the
                                // last order built decides its value.
                                if (orderInfo.AlgoID == "SBO_PARENT")
                                {
                                    Constants.IsParenetgotExe = true;
                                }
                                else
                                {
                                    Constants.IsParenetgotExe = false;
                                }
                            }

                            // This third switch sets the quantity for the two modify types and
                            // decides whether fw is called.
                            switch (orderType)
                            {
                                case Constants.OrderType.ModifyRMSOrder:
                                    // NCDEX keeps the full order quantity, while other exchanges
                                    // send the unfilled remainder: OrderQuantity 100 with
                                    // FilledQty 40 gives 60.
                                    if (orderInfo.Exchange == "NCDEX")
                                    {
                                        orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble();
                                    }
                                    else
                                    {
                                        orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble() - gridControl.GetRowCellValue(currentRowHandle, "FilledQty").ToString().ToDouble();
                                    }
                                    // fw is called with false only when RMS is not being
                                    // calculated, tradeType contains "Buy" and
                                    // ValidateOrderForExchange passes; a failed validation shows
                                    // the warning, and the remaining cases build the order without
                                    // a message.
                                    if ((!isCalculateRMS) && tradeType.Contains("Buy"))
                                    {
                                        if (ValidateOrderForExchange(orderInfo.Exchange))
                                        {
                                            fw(orderInfo, false);
                                            // This break leaves the inner switch, so the warning
                                            // below is skipped.
                                            break;
                                        }
                                        CustomMessageBox.CustomMessageBox.Show("QUANTITY of ODIN will not be zero for completing the transaction. Hence the order cannot be placed. Please consider LONGEST REMAINING ODIN CREDIT to cover applicable ODIN QUANTITY. For more details https://bit.ly/2cdFKlO", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        gvCash.Focus();
                                    }
                                    break;
                                case Constants.OrderType.ModifyOrder:
                                    // A completed order sends the remainder (100 ordered and 40
                                    // filled gives 60); any other status sends the full quantity.
                                    if (orderStatus.ToUpper().Contains("COMPLETED"))
                                    {
                                        orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble() - gridControl.GetRowCellValue(currentRowHandle, "FilledQty").ToString().ToDouble();
                                    }
                                    else
                                    {
                                        orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble();
                                    }
                                    // Only NCDEX changes anything here, recomputing the quantity
                                    // from AlgoID and overriding the value above; BSE and MCX keep
                                    // it.
                                    if (orderInfo.Exch == "BSE" || orderInfo.Exchange == "NCDEX" || orderInfo.Exchange == "MCX")
                                    {
                                        if (orderInfo.Exchange == "NCDEX")
                                        {
                                            // A null AlgoID throws at ToUpper and goes to the
                                            // inner catch; TRIGGERPENDING or RMS PENDING gives the
                                            // remainder, and any other value gives the full
                                            // quantity.
                                            switch (orderInfo.AlgoID.ToUpper())
                                            {
                                                case "TRIGGERPENDING":
                                                case "RMS PENDING":
                                                    orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble() - gridControl.GetRowCellValue(currentRowHandle, "FilledQty").ToString().ToDouble();
                                                    break;
                                                default:
                                                    orderInfo.OrderQuantity = gridControl.GetRowCellValue(currentRowHandle, "OrderQuantity").ToString().ToDouble();
                                                    break;
                                            }
                                        }
                                    }
                                    // Unlike the other branches, this one checks fw for null
                                    // first; when fw is null the order is returned with no call
                                    // and no warning.
                                    if (fw != null)
                                    {
                                        if (ValidateOrderForExchange(orderInfo.Exchange))
                                        {
                                            fw(orderInfo, true);
                                            break;
                                        }
                                        CustomMessageBox.CustomMessageBox.Show("QUANTITY of ODIN will not be zero for completing the transaction. Hence the order cannot be placed. Please consider LONGEST REMAINING ODIN CREDIT to cover applicable ODIN QUANTITY. For more details https://bit.ly/2cdFKlO", StaticMembers.ApplicationNameWarning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        gvCash.Focus();
                                    }
                                    break;
                                // Other types that passed the status check are logged and returned
                                // without a call to fw.
                                default:
                                    StaticMembers.SaveDebugLog(this, "Unhandled order type: " + orderType);
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // After logging, control falls through and returns the partly built orderInfo.
                    StaticMembers.SaveDebugLog(this, "CashReportWindowRep.BuildOrderInfo: " + ex.Message + " StackTrace: " + ex.StackTrace);
                }
                return orderInfo;
            }
            catch (Exception ex)
            {
                // Any exception outside the inner try, including one in the status checks, is
                // logged in full and gives null.
                StaticMembers.SaveDebugLog(this, "CashReportWindowRep.BuildOrderInfo failed: " + ex.ToString());
                return null;
            }
        }

        #endregion
        #endregion
    }
}
