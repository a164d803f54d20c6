/*
 * Builds the outgoing order messages from OrderInfo objects and renders order status lines.
 * PopulateNormalOrder turns one OrderInfo into a new, modify or cancel packet string for the NC
 * product. PopulateAdvanceOrder, PopulateAdvanceBulklstOrder and PopulateBulkOrderRequestCommodity
 * wrap one or more OrderInfo items into a bulk commodity request with message code 1800. Each
 * builder reads shared static state (session, login type, BSE market status, global validity,
 * Ignite plan data) and derives a reference number from a message code plus the order user. It
 * then registers the OrderInfo under that reference with OrderEntry.SetOrderInfo, and the bulk
 * builders also keep their item list in Constants.pushedOrdersComm under the reference.
 * MessengerOrderInfo separately formats an order's status as a pipe-separated line, and every
 * public method catches all exceptions, raises an error event and returns an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Has no fields of its own; everything it reads or writes lives in static holders such as
    /// Constants, MarketData, IgniteData, UserInfo and OrderEntry, so the same OrderInfo can
    /// produce different output depending on the login type and market state at call time.
    /// </summary>
    public class NCOrder : IOrderOld, IOrderAPI
    {
        /// <summary>
        /// Builds the packet text for a single new, modify or cancel order. The OrderType switch
        /// picks which request object is filled, and all three share one header whose message code,
        /// reference and partner ID depend on whether BSE is marked Closed. Returns the request's
        /// ToString text, or an empty string for an unknown order type or on any exception, with an
        /// error event raised in both cases. Side effects on success: orderInfo.OrderReference is
        /// set and orderInfo is registered with OrderEntry under the same reference.
        /// </summary>
        public string PopulateNormalOrder(OrderInfo orderInfo)
        {
            try
            {
                // Stays empty unless one of the known order-type branches fills it, so the default
                // branch returns an empty string after its error event.
                string orderPacket = string.Empty;
                string sPartnerID = string.Empty;
                // One header object serves whichever request is built; the defaults set here
                // (regular order user, NA terminal and user IDs) are changed below only in the
                // closed-market branches.
                var newOrderMessage = new OrderReportHeader();
                newOrderMessage.SessionID = Constants.SessionID.ToString();
                newOrderMessage.PartnerID = OrderDialogsConstants.PartnerCode;
                newOrderMessage.TerminalID = OrderDialogsConstants.NA;
                newOrderMessage.UserID = OrderDialogsConstants.NA;
                newOrderMessage.OrderUserId = OrderDialogsConstants.OrderUser;
                switch (orderInfo.OrderType)
                {
                    // All six new-order variants, including the stop-loss, overnight and
                    // expiry-closing forms, share one NewOrder build path; their differences
                    // travel only in the fields copied from orderInfo.
                    case Constants.OrderType.RegularLotOrder:
                    case Constants.OrderType.StopLossOrder:
                    case Constants.OrderType.RegularLotOvernightProOrder:
                    case Constants.OrderType.StopLossOvernightProOrder:
                    case Constants.OrderType.RegularLotExpiryClosingOrder:
                    case Constants.OrderType.StopLossExpiryClosingOrder:
                        #region New Order

                        // When BSE is marked Closed the order goes out with the closed-market
                        // message code and the expiry partner ID instead of the regular ones. The
                        // reference number is the chosen message code followed by the order user,
                        // so the reference itself tells which of the two codes was used.
                        if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                        {
                            newOrderMessage.MessageCode = "1105";
                            newOrderMessage.OrderRefNo = "1105" + OrderDialogsConstants.OrderUser;
                            // Only in the closed-market case does the login type change the order
                            // user: dealers keep the regular order user, while super, admin and
                            // every other login type get the PMT order user.
                            switch (Constants.LoginBox)
                            {
                                case Constants.User.Dealer:
                                    newOrderMessage.OrderUserId = OrderDialogsConstants.OrderUser;
                                    break;
                                case Constants.User.Super:
                                case Constants.User.Admin:
                                    newOrderMessage.OrderUserId = OrderDialogsConstants.PmtOrderUser;
                                    break;
                                default:
                                    newOrderMessage.OrderUserId = OrderDialogsConstants.PmtOrderUser;
                                    break;
                            }
                            sPartnerID = OrderDialogsConstants.NC_Exp_PartnerID;
                        }
                        else
                        {
                            // Open market: the regular message code and the regular NC partner ID;
                            // the order user stays as set on the header above.
                            newOrderMessage.MessageCode = "1100";
                            newOrderMessage.OrderRefNo = "1100" + OrderDialogsConstants.OrderUser;
                            sPartnerID = OrderDialogsConstants.NC_PartnerID;
                        }

                        // The header built above is attached as is, so the message code and
                        // reference chosen by market status travel inside the request object.
                        var newOrder = new NewOrder();
                        newOrder.SOrderRequestHeader = newOrderMessage;
                        newOrder.Channel_User_ID = sPartnerID;
                        newOrder.Product = OrderDialogsConstants.NCProduct;
                        newOrder.AccountNumber = orderInfo.AccountNumber;
                        // Block-deal rights-subscription orders with no ClientID send NA for both
                        // client code and client ID; every other order, including a rights order
                        // that does have a ClientID, copies both values from orderInfo unchanged,
                        // even when they are null.
                        if ((orderInfo.DealType == Constants.OrderTradeType.BlockDealRightsSubscriptionSell ||
                            orderInfo.DealType == Constants.OrderTradeType.BlockDealRightsSubscriptionBuy) &&
                            orderInfo.ClientID == null)
                        {
                            newOrder.ClientCode = OrderDialogsConstants.NA;
                            newOrder.ClientId = OrderDialogsConstants.NA;
                        }
                        else
                        {
                            newOrder.ClientId = orderInfo.ClientID;
                            newOrder.ClientCode = orderInfo.ClientCode;
                        }
                        newOrder.Exchange = orderInfo.Exchange;
                        newOrder.ScripCode = orderInfo.ScripCode;
                        newOrder.Segment = orderInfo.Segment;
                        newOrder.TradeType = orderInfo.TradeType.ToString();
                        newOrder.Quantity = orderInfo.Quantity.ToString();
                        newOrder.DisclosedQuantity = orderInfo.DisclosedQuantity.ToString();
                        // The rate is compared as text: the double form of orderInfo.Rate is
                        // turned back into a string and matched against ZeroRate, and on a match
                        // the Zero constant is sent. Any other rate is scaled by DivideByHundred,
                        // which drops the fraction, so a rate of 12345 is sent as "123".
                        if (string.Compare(Convert.ToDouble(orderInfo.Rate).ToString(), OrderDialogsConstants.ZeroRate) == 0)
                        {
                            newOrder.Rate = OrderDialogsConstants.Zero;
                        }
                        else
                        {
                            newOrder.Rate = DivideByHundred(orderInfo.Rate);
                        }
                        // The secondary rates get no zero check and always go through
                        // DivideByHundred; a null rate converts to 0 and is sent as "0", while
                        // non-numeric text throws and ends in the catch block.
                        newOrder.TriggerRate = DivideByHundred(orderInfo.TriggerRate);
                        newOrder.TargetRate = DivideByHundred(orderInfo.TargetRate);
                        newOrder.StopLossRate = DivideByHundred(orderInfo.StopLossRate);
                        newOrder.TrailingRate = DivideByHundred(orderInfo.TrailingRate);
                        newOrder.SquareOffRate = DivideByHundred(orderInfo.SquareOffRate);
                        newOrder.StopLossTriggerRate = DivideByHundred(orderInfo.StopLossTriggerRate);
                        newOrder.TrailingTriggerRate = DivideByHundred(orderInfo.TrailingTriggerRate);
                        // A non-empty global OrderValidity overrides the Day default for every new
                        // order; modify and cancel instead take the validity stored on orderInfo.
                        if (string.IsNullOrEmpty(Constants.OrderValidity))
                        {
                            newOrder.Validity = OrderDialogsConstants.Day;
                        }
                        else
                        {
                            newOrder.Validity = Constants.OrderValidity;
                        }

                        // The channel code depends on order status: a live order (Initiated or
                        // received at server) resolves its code through the Ignite data, an
                        // expired premium order reuses a code carried in its server message, and
                        // any other status sends Normal.
                        if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.Initiated || orderInfo.NewOrderStatus == Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt)
                        {
                            // A channel code that matches any Ignite risk position is replaced by
                            // the fixed Ignite channel code. Otherwise the code is treated as a
                            // plan ID and mapped to that plan's channel code through the master
                            // plan list, and a code found in neither list is sent unchanged.
                            if (IgniteData.Instance.IgniteRiskPosition.Any(x => x.ChannelCode == orderInfo.ChannelCode))
                            {
                                newOrder.ChannelCode = Constants.IgniteChannelCode; // Ignite  + plan is enabled
                            }
                            else
                            {
                                var plancharge =
                                           IgniteData.Instance.lstIgniteMasterPlan.FirstOrDefault(x => x.PlanId == orderInfo.ChannelCode);
                                if (plancharge != null)
                                {
                                    newOrder.ChannelCode = plancharge.ChannelCode;  // Ignite  + plan is enabled
                                }
                                else
                                {
                                    newOrder.ChannelCode = orderInfo.ChannelCode;
                                }
                            }
                        }
                        else if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.PartiallyExecutedExpired || orderInfo.NewOrderStatus == Constants.NewOrderStatus.ExpiredPMT)
                        {
                            // Takes the second pipe-separated field of ServerMsg, so "A|B|C|D"
                            // gives "B". A null ServerMsg or one with no pipe throws, which the
                            // catch block turns into an empty packet.
                            newOrder.ChannelCode = orderInfo.ServerMsg.Split('|')[1]; // premium
                        }
                        else
                        {
                            newOrder.ChannelCode = OrderDialogsConstants.Normal;  // Normal
                        }
                        // Login ID, algo fields and client type are copied last; none of them
                        // affects the branches above.
                        newOrder.LoginID = Constants.LoginID;
                        newOrder.AlgoFields = orderInfo.AlgoFields;
                        newOrder.ClientType = orderInfo.ClientType;
                        // The reference is written back to orderInfo before GetOrderEvent and
                        // OrderEntry receive the object, so both see the reference of this packet.
                        orderInfo.OrderReference = newOrder.SOrderRequestHeader.OrderRefNo;
                        newOrder.OrderEvent = this.GetOrderEvent(orderInfo);
                        orderPacket = newOrder.ToString();
                        // Registration happens only after the packet text has been built, so an
                        // exception in any earlier step leaves orderInfo unregistered.
                        OrderEntry.SetOrderInfo(newOrderMessage.OrderRefNo, orderInfo);
                        break;
                        #endregion
                    // Modify follows the same pattern as a new order but identifies the existing
                    // order by OrderID and ExchangeOrderID and carries no client, exchange,
                    // segment or trade-type fields.
                    case Constants.OrderType.ModifyOrder:
                        #region Modify Order
                        // In a closed market the modify packet uses the closed modify message code
                        // and partner ID and always switches to the PMT order user, with no
                        // login-type check as the new-order path has.
                        if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                        {
                            newOrderMessage.MessageCode = "1106";
                            newOrderMessage.OrderRefNo = "1106" + OrderDialogsConstants.OrderUser;
                            newOrderMessage.OrderUserId = OrderDialogsConstants.PmtOrderUser;
                            sPartnerID = OrderDialogsConstants.NC_Exp_Modify_PartnerID;
                        }
                        else
                        {
                            // Open-market modify: regular modify code and modify partner ID,
                            // keeping the regular order user from the header defaults.
                            newOrderMessage.MessageCode = "1101";
                            newOrderMessage.OrderRefNo = "1101" + OrderDialogsConstants.OrderUser;
                            sPartnerID = OrderDialogsConstants.NC_Modify_PartnerID;
                        }

                        var modifyOrder = new ModifyOrder();
                        modifyOrder.SOrderRequestHeader = newOrderMessage;
                        modifyOrder.Channel_User_ID = sPartnerID;
                        modifyOrder.Product = OrderDialogsConstants.NCProduct;
                        modifyOrder.AccountNumber = orderInfo.AccountNumber;
                        modifyOrder.OrderID = orderInfo.OrderID;
                        modifyOrder.ScripCode = orderInfo.ScripCode;
                        modifyOrder.Quantity = orderInfo.Quantity.ToString();
                        modifyOrder.DisclosedQuantity = orderInfo.DisclosedQuantity.ToString();
                        modifyOrder.ExchangeOrderID = orderInfo.ExchangeOrderID;
                        // Same text-based zero check and scaling as for a new order, so a zero
                        // rate is sent as the Zero constant and any other rate loses its fraction.
                        if (string.Compare(Convert.ToDouble(orderInfo.Rate).ToString(), OrderDialogsConstants.ZeroRate) == 0)
                        {
                            modifyOrder.Rate = OrderDialogsConstants.Zero;
                        }
                        else
                        {
                            modifyOrder.Rate = DivideByHundred(orderInfo.Rate);
                        }
                        modifyOrder.TriggerRate = DivideByHundred(orderInfo.TriggerRate);
                        modifyOrder.TargetRate = DivideByHundred(orderInfo.TargetRate);
                        modifyOrder.StopLossRate = DivideByHundred(orderInfo.StopLossRate);
                        modifyOrder.TrailingRate = DivideByHundred(orderInfo.TrailingRate);
                        modifyOrder.SquareOffRate = DivideByHundred(orderInfo.SquareOffRate);
                        modifyOrder.StopLossTriggerRate = DivideByHundred(orderInfo.StopLossTriggerRate);
                        modifyOrder.TrailingTriggerRate = DivideByHundred(orderInfo.TrailingTriggerRate);
                        // Validity comes from the stored order rather than the global
                        // OrderValidity, so a modify keeps the validity the order already has.
                        modifyOrder.Validity = orderInfo.Validity;
                        if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.Initiated || orderInfo.NewOrderStatus == Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt)
                        {
                            // Unlike the new-order path, an orderInfo whose channel code already
                            // equals the Ignite code keeps that code here even when no risk
                            // position matches it.
                            if (IgniteData.Instance.IgniteRiskPosition.Any(x => x.ChannelCode == orderInfo.ChannelCode) || orderInfo.ChannelCode == Constants.IgniteChannelCode)
                            {
                                modifyOrder.ChannelCode = Constants.IgniteChannelCode;
                            }
                            else
                            {
                                var plancharge =
                                           IgniteData.Instance.lstIgniteMasterPlan.FirstOrDefault(x => x.PlanId == orderInfo.ChannelCode);
                                if (plancharge != null)
                                {
                                    modifyOrder.ChannelCode = plancharge.ChannelCode;
                                }
                                else
                                {
                                    modifyOrder.ChannelCode = orderInfo.ChannelCode;
                                }
                            }
                        }
                        else if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.PartiallyExecutedExpired ||
                            orderInfo.NewOrderStatus == Constants.NewOrderStatus.ExpiredPMT ||
                            orderInfo.NewOrderStatus == Constants.NewOrderStatus.Expired)
                        {
                            modifyOrder.ChannelCode = orderInfo.ServerMsg.Split('|')[1];
                        }
                        else
                        {
                            modifyOrder.ChannelCode = OrderDialogsConstants.Normal;
                        }
                        modifyOrder.LoginID = Constants.LoginID;
                        modifyOrder.ClientType = orderInfo.ClientType;
                        modifyOrder.AlgoFields = orderInfo.AlgoFields;
                        // As for a new order, the reference is written back before GetOrderEvent
                        // and registration.
                        orderInfo.OrderReference = modifyOrder.SOrderRequestHeader.OrderRefNo;
                        modifyOrder.OrderEvent = this.GetOrderEvent(orderInfo);
                        orderPacket = modifyOrder.ToString();
                        OrderEntry.SetOrderInfo(newOrderMessage.OrderRefNo, orderInfo);
                        break;
                        #endregion
                    // Cancel carries only the identifying fields, validity and channel code; no
                    // quantity, rate or client fields are set.
                    case Constants.OrderType.CancelOrder:
                        #region Cancel Order
                        // Closed-market cancel uses the closed cancel message code and partner ID
                        // and always the PMT order user, as modify does.
                        if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                        {
                            newOrderMessage.MessageCode = "1107";
                            newOrderMessage.OrderRefNo = "1107" + OrderDialogsConstants.OrderUser;
                            newOrderMessage.OrderUserId = OrderDialogsConstants.PmtOrderUser;
                            sPartnerID = OrderDialogsConstants.NC_Exp_Cancel_PartnerID;
                        }
                        else
                        {
                            // Open-market cancel: regular cancel code and cancel partner ID with
                            // the default order user.
                            newOrderMessage.MessageCode = "1102";
                            newOrderMessage.OrderRefNo = "1102" + OrderDialogsConstants.OrderUser;
                            sPartnerID = OrderDialogsConstants.NC_Cancel_PartnerID;
                        }

                        var cancelOrder = new CancelOrder();
                        cancelOrder.SOrderRequestHeader = newOrderMessage;
                        cancelOrder.Channel_User_ID = sPartnerID;
                        cancelOrder.Product = OrderDialogsConstants.NCProduct;
                        cancelOrder.AccountNumber = orderInfo.AccountNumber;
                        cancelOrder.OrderID = orderInfo.OrderID;
                        cancelOrder.ScripCode = orderInfo.ScripCode;
                        cancelOrder.ExchangeOrderID = orderInfo.ExchangeOrderID;
                        cancelOrder.Validity = orderInfo.Validity;
                        // Channel code resolution matches modify for live orders, including the
                        // extra check for the fixed Ignite code, but for expired orders matches
                        // the new-order path: only PartiallyExecutedExpired and ExpiredPMT read
                        // ServerMsg.
                        if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.Initiated || orderInfo.NewOrderStatus == Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt)
                        {
                            if (IgniteData.Instance.IgniteRiskPosition.Any(x => x.ChannelCode == orderInfo.ChannelCode) || orderInfo.ChannelCode == Constants.IgniteChannelCode)
                            {
                                cancelOrder.ChannelCode = Constants.IgniteChannelCode;
                            }
                            else
                            {
                                var plancharge =
                                           IgniteData.Instance.lstIgniteMasterPlan.FirstOrDefault(x => x.PlanId == orderInfo.ChannelCode);
                                if (plancharge != null)
                                {
                                    cancelOrder.ChannelCode = plancharge.ChannelCode;
                                }
                                else
                                {
                                    cancelOrder.ChannelCode = orderInfo.ChannelCode;
                                }
                            }
                        }
                        else if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.PartiallyExecutedExpired || orderInfo.NewOrderStatus == Constants.NewOrderStatus.ExpiredPMT)
                        {
                            // Second pipe field of ServerMsg; a null or single-field message
                            // throws and yields an empty packet.
                            cancelOrder.ChannelCode = orderInfo.ServerMsg.Split('|')[1];
                        }
                        else
                        {
                            cancelOrder.ChannelCode = OrderDialogsConstants.Normal;
                        }
                        cancelOrder.LoginID = Constants.LoginID;
                        orderInfo.OrderReference = cancelOrder.SOrderRequestHeader.OrderRefNo;
                        cancelOrder.OrderEvent = this.GetOrderEvent(orderInfo);
                        orderPacket = cancelOrder.ToString();
                        OrderEntry.SetOrderInfo(newOrderMessage.OrderRefNo, orderInfo);
                        break;
                        #endregion
                    // Unknown order types raise an error event but leave the packet empty and skip
                    // both the reference write-back and the OrderEntry registration.
                    default:
                        GeneralEvents.Reference.SendErrorEvent(this, "Not a valid order type" + orderInfo.OrderType.ToString());
                        break;
                }
                return orderPacket;
            }
            catch (Exception ex)
            {
                // Any exception, including number-parsing failures in DivideByHundred or a short
                // ServerMsg, is reported with message and stack trace and becomes an empty packet,
                // so callers must treat an empty string as failure.
                GeneralEvents.Reference.SendErrorEvent(this, "Error in PopulateNormalOrder : " + ex.Message + " " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Wraps one OrderInfo as the single item of a bulk commodity request with message code
        /// 1800. The reference is the code plus the order user, with " | n" appended when the order
        /// has a positive leg count, so two legs give "1800" followed by the order user and " | 2".
        /// The item list goes into pushedOrdersComm and orderInfo into OrderEntry under that
        /// reference before the request text is returned; any exception yields an empty string.
        /// </summary>
        public string PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                var headerMessage = new OrderReportHeader();
                headerMessage.SessionID = Constants.SessionID.ToString();
                headerMessage.MessageCode = "1800";
                headerMessage.OrderUserId = OrderDialogsConstants.OrderUser;
                // GetLegCount is called twice, once for the sign test and once for the text; a
                // count of zero or less adds nothing to the reference.
                headerMessage.OrderRefNo = headerMessage.MessageCode + headerMessage.OrderUserId +
                                           (orderInfo.GetLegCount() <= 0 ? string.Empty : (" | " + orderInfo.GetLegCount().ToString()));
                headerMessage.PartnerID = OrderDialogsConstants.PartnerCode;
                headerMessage.TerminalID = OrderDialogsConstants.NA;
                headerMessage.UserID = OrderDialogsConstants.NA;

                // orderList holds the same item object as the request's Orders collection and is
                // what pushedOrdersComm keeps for this reference.
                var orderList = new List<BulkorderItemComm>();
                var bulkOrderRequestComm = new BulkOrderRequestCommodity();
                bulkOrderRequestComm.SOrderRequestHeader = headerMessage;

                #region Common For all order
                var newOrderCommodity = new BulkorderItemComm();
                // A missing OrderID is written back to orderInfo as Zero, so the caller's object
                // changes and later reads of OrderID see Zero.
                if (string.IsNullOrEmpty(orderInfo.OrderID))
                {
                    orderInfo.OrderID = OrderDialogsConstants.Zero;
                }
                newOrderCommodity.OrderID = orderInfo.OrderID;
                newOrderCommodity.AccountNumber = orderInfo.AccountNumber;
                newOrderCommodity.CustomerID = orderInfo.CustomerID;
                newOrderCommodity.Symbol = orderInfo.Symbol;
                newOrderCommodity.Exchange = orderInfo.Exchange;
                newOrderCommodity.ScripCode = orderInfo.ScripCode;
                newOrderCommodity.TradeType = orderInfo.TradeType.ToString();
                newOrderCommodity.Quantity = orderInfo.Quantity.ToString();

                // Same text-based zero check as in PopulateNormalOrder; the trigger rate below is
                // always scaled with no zero check.
                if (string.Compare(Convert.ToDouble(orderInfo.Rate).ToString(), OrderDialogsConstants.ZeroRate) == 0)
                {
                    newOrderCommodity.Rate = OrderDialogsConstants.Zero;
                }
                else
                {
                    newOrderCommodity.Rate = DivideByHundred(orderInfo.Rate);
                }
                newOrderCommodity.TriggerRate = DivideByHundred(orderInfo.TriggerRate);
                newOrderCommodity.DisclosedQuantity = orderInfo.DisclosedQuantity.ToString();
                newOrderCommodity.ExchangeOrderID = orderInfo.ExchangeOrderID;
                // An empty LimitRate is likewise replaced on orderInfo with Zero before scaling,
                // since DivideByHundred would fail on an empty string.
                if (string.IsNullOrEmpty(orderInfo.LimitRate))
                {
                    orderInfo.LimitRate = OrderDialogsConstants.Zero;
                }
                newOrderCommodity.LimitRate = DivideByHundred(orderInfo.LimitRate);

                // Only the four listed new-order types, modify and cancel set RequestType and
                // Validity; any other type, such as the stop-loss overnight and expiry-closing
                // forms that PopulateNormalOrder accepts, leaves both unassigned on the item.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.RegularLotOrder:
                    case Constants.OrderType.StopLossOrder:
                    case Constants.OrderType.RegularLotOvernightProOrder:
                    case Constants.OrderType.RegularLotExpiryClosingOrder:
                        // New requests take the global OrderValidity when it is set and fall back
                        // to Day, the same rule as for a single new packet.
                        newOrderCommodity.RequestType = OrderDialogsConstants.New;
                        if (string.IsNullOrEmpty(Constants.OrderValidity))
                        {
                            newOrderCommodity.Validity = OrderDialogsConstants.Day;
                        }
                        else
                        {
                            newOrderCommodity.Validity = Constants.OrderValidity;
                        }
                        break;
                    case Constants.OrderType.ModifyOrder:
                        newOrderCommodity.RequestType = OrderDialogsConstants.Modify;
                        newOrderCommodity.Validity = orderInfo.Validity;
                        break;
                    case Constants.OrderType.CancelOrder:
                        newOrderCommodity.RequestType = OrderDialogsConstants.Cancel;
                        newOrderCommodity.Validity = orderInfo.Validity;
                        break;
                }
                // ValidityType is always Day, independent of the Validity chosen above.
                newOrderCommodity.ValidityType = OrderDialogsConstants.Day;
                // The order tag is picked by BSE market status: one tag when Closed, another
                // otherwise, mirroring the closed and open branches of the single-order builder.
                if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                {
                    newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_Exp_RefNo_Reject;
                }
                else
                {
                    newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_RefNo_Reject;
                }
                // Bulk items always use the Normal channel code; the Ignite and premium resolution
                // of PopulateNormalOrder is not applied here.
                newOrderCommodity.ChannelCode = OrderDialogsConstants.Normal;
                newOrderCommodity.LoginID = Constants.LoginID;
                // The same item object is added to both the request and orderList, so later
                // assignments to it, such as OnBehalf and UniqueOrderId, show up in both.
                bulkOrderRequestComm.Orders.Add(newOrderCommodity);
                orderList.Add(newOrderCommodity);
                #endregion

                // Request-level fields repeat the item's scrip code, Normal channel and login ID.
                bulkOrderRequestComm.ScripCode = orderInfo.ScripCode;
                bulkOrderRequestComm.ChannelCode = OrderDialogsConstants.Normal;
                bulkOrderRequestComm.UserId = Constants.LoginID;
                // The order date is the exchange date as a short date string in the current
                // culture, followed by the fixed DayEndTime text, so the time part never reflects
                // the current time.
                bulkOrderRequestComm.OrderDateTime = Constants.ExchangeTime.Date.ToShortDateString() + OrderDialogsConstants.DayEndTime;
                bulkOrderRequestComm.ProductId = ((int)Constants.ProductType).ToString();

                // OnBehalf is set only for super (NA), dealer (Yes) and admin (No) logins; any
                // other login type leaves it unassigned.
                switch (Constants.LoginBox)
                {
                    case Constants.User.Super:
                        newOrderCommodity.OnBehalf = OrderDialogsConstants.NA;
                        break;
                    case Constants.User.Dealer:
                        newOrderCommodity.OnBehalf = OrderDialogsConstants.Yes;
                        break;
                    case Constants.User.Admin:
                        newOrderCommodity.OnBehalf = OrderDialogsConstants.No;
                        break;
                }

                // The item's channel is the configured ProductId here, unlike
                // PopulateBulkOrderRequestCommodity, which builds a composite channel string.
                newOrderCommodity.Channel = Constants.ProductId;
                newOrderCommodity.Remarks = orderInfo.Remarks;
                newOrderCommodity.Trigger = string.Empty;
                // Each item gets a fresh unique order ID from Util.
                newOrderCommodity.UniqueOrderId = Util.GetUniqueOrderId();
                bulkOrderRequestComm.RequestType = OrderDialogsConstants.BulkOrderRequest;
                bulkOrderRequestComm.OrderEvent = this.GetOrderEvent(orderInfo);

                // The request-level ReqOrderType mirrors the item's RequestType, with the same six
                // covered order types and the same gap for any other type.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.RegularLotOrder:
                    case Constants.OrderType.StopLossOrder:
                    case Constants.OrderType.RegularLotOvernightProOrder:
                    case Constants.OrderType.RegularLotExpiryClosingOrder:
                        bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.New;
                        break;
                    case Constants.OrderType.ModifyOrder:
                        bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Modify;
                        break;
                    case Constants.OrderType.CancelOrder:
                        bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Cancel;
                        break;
                }

                // Stored under the same reference that OrderEntry receives on the next line, tying
                // the item list to the registered orderInfo.
                Constants.pushedOrdersComm[headerMessage.OrderRefNo] = orderList;

                OrderEntry.SetOrderInfo(headerMessage.OrderRefNo, orderInfo);
                return bulkOrderRequestComm.ToString();
            }
            catch (Exception ex)
            {
                // On failure nothing may have been stored yet, or only the item list if the
                // exception came from SetOrderInfo; the caller receives an empty string either
                // way.
                GeneralEvents.Reference.SendErrorEvent(this, "Error in PopulateAdvanceOrder : " + ex.Message + " " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds one bulk request from a list of orders and reads the leg counts of the first two
        /// entries to form the reference, so the list needs at least two items; fewer causes an
        /// index exception that ends in an empty result. Every entry becomes an item, but
        /// request-level fields such as ScripCode, OrderEvent and ReqOrderType are overwritten on
        /// each pass and end up taken from the last entry.
        /// </summary>
        public string PopulateAdvanceBulklstOrder(List<OrderInfo> lstOrderInfo)
        {
            try
            {
                var headerMessage = new OrderReportHeader();
                headerMessage.SessionID = Constants.SessionID.ToString();
                headerMessage.MessageCode = "1800";
                headerMessage.OrderUserId = OrderDialogsConstants.OrderUser;
                // Each of the first two entries adds " | n" only for a positive leg count: counts
                // 1 and 2 give "1800" followed by the order user and " | 1 | 2", while a count of
                // 0 on the first entry gives just " | 2". A third or later entry never affects the
                // reference.
                string firstLeg = lstOrderInfo[0].GetLegCount() <= 0 ? string.Empty : (" | " + lstOrderInfo[0].GetLegCount().ToString());
                string secondLeg = lstOrderInfo[1].GetLegCount() <= 0 ? string.Empty : (" | " + lstOrderInfo[1].GetLegCount().ToString());
                headerMessage.OrderRefNo = headerMessage.MessageCode + headerMessage.OrderUserId + firstLeg + secondLeg;
                headerMessage.PartnerID = OrderDialogsConstants.PartnerCode;
                headerMessage.TerminalID = OrderDialogsConstants.NA;
                headerMessage.UserID = OrderDialogsConstants.NA;

                var orderList = new List<BulkorderItemComm>();
                var bulkOrderRequestComm = new BulkOrderRequestCommodity();
                bulkOrderRequestComm.SOrderRequestHeader = headerMessage;

                // Each entry is turned into an item exactly as in PopulateAdvanceOrder, including
                // the write-back of Zero into empty OrderID and LimitRate on the entry itself.
                foreach (var orderInfo in lstOrderInfo)
                {
                    #region Common For all order

                    var newOrderCommodity = new BulkorderItemComm();
                    if (string.IsNullOrEmpty(orderInfo.OrderID))
                    {
                        orderInfo.OrderID = OrderDialogsConstants.Zero;
                    }
                    newOrderCommodity.OrderID = orderInfo.OrderID;
                    newOrderCommodity.AccountNumber = orderInfo.AccountNumber;
                    newOrderCommodity.CustomerID = orderInfo.CustomerID;
                    newOrderCommodity.Symbol = orderInfo.Symbol;
                    newOrderCommodity.Exchange = orderInfo.Exchange;
                    newOrderCommodity.ScripCode = orderInfo.ScripCode;
                    newOrderCommodity.TradeType = orderInfo.TradeType.ToString();
                    newOrderCommodity.Quantity = orderInfo.Quantity.ToString();

                    // Text-based zero check on each entry's rate; non-zero rates lose their
                    // fraction through DivideByHundred.
                    if (string.Compare(Convert.ToDouble(orderInfo.Rate).ToString(), OrderDialogsConstants.ZeroRate) == 0)
                    {
                        newOrderCommodity.Rate = OrderDialogsConstants.Zero;
                    }
                    else
                    {
                        newOrderCommodity.Rate = DivideByHundred(orderInfo.Rate);
                    }
                    newOrderCommodity.TriggerRate = DivideByHundred(orderInfo.TriggerRate);
                    newOrderCommodity.DisclosedQuantity = orderInfo.DisclosedQuantity.ToString();
                    newOrderCommodity.ExchangeOrderID = orderInfo.ExchangeOrderID;
                    if (string.IsNullOrEmpty(orderInfo.LimitRate))
                    {
                        orderInfo.LimitRate = OrderDialogsConstants.Zero;
                    }
                    newOrderCommodity.LimitRate = DivideByHundred(orderInfo.LimitRate);

                    // Entries of other order types leave RequestType and Validity unassigned, as
                    // in the single-order version.
                    switch (orderInfo.OrderType)
                    {
                        case Constants.OrderType.RegularLotOrder:
                        case Constants.OrderType.StopLossOrder:
                        case Constants.OrderType.RegularLotOvernightProOrder:
                        case Constants.OrderType.RegularLotExpiryClosingOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.New;
                            if (string.IsNullOrEmpty(Constants.OrderValidity))
                            {
                                newOrderCommodity.Validity = OrderDialogsConstants.Day;
                            }
                            else
                            {
                                newOrderCommodity.Validity = Constants.OrderValidity;
                            }
                            break;
                        case Constants.OrderType.ModifyOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.Modify;
                            newOrderCommodity.Validity = orderInfo.Validity;
                            break;
                        case Constants.OrderType.CancelOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.Cancel;
                            newOrderCommodity.Validity = orderInfo.Validity;
                            break;
                    }
                    newOrderCommodity.ValidityType = OrderDialogsConstants.Day;
                    // The market status is read again for every entry, so all items normally share
                    // one tag unless the status changes mid-loop.
                    if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                    {
                        newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_Exp_RefNo_Reject;
                    }
                    else
                    {
                        newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_RefNo_Reject;
                    }
                    newOrderCommodity.ChannelCode = OrderDialogsConstants.Normal;
                    newOrderCommodity.LoginID = Constants.LoginID;
                    // Item order in the request follows the order of lstOrderInfo.
                    bulkOrderRequestComm.Orders.Add(newOrderCommodity);
                    orderList.Add(newOrderCommodity);
                    #endregion

                    // These request-level assignments run for every entry, so the values left at
                    // the end are those of the last entry.
                    bulkOrderRequestComm.ScripCode = orderInfo.ScripCode;
                    bulkOrderRequestComm.ChannelCode = OrderDialogsConstants.Normal;
                    bulkOrderRequestComm.UserId = Constants.LoginID;
                    bulkOrderRequestComm.OrderDateTime = Constants.ExchangeTime.Date.ToShortDateString() + OrderDialogsConstants.DayEndTime;
                    bulkOrderRequestComm.ProductId = ((int)Constants.ProductType).ToString();

                    // OnBehalf depends only on the login type, so every item in the request gets
                    // the same value.
                    switch (Constants.LoginBox)
                    {
                        case Constants.User.Super:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.NA;
                            break;
                        case Constants.User.Dealer:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.Yes;
                            break;
                        case Constants.User.Admin:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.No;
                            break;
                    }

                    newOrderCommodity.Channel = Constants.ProductId;
                    newOrderCommodity.Remarks = orderInfo.Remarks;
                    newOrderCommodity.Trigger = string.Empty;
                    newOrderCommodity.UniqueOrderId = Util.GetUniqueOrderId();
                    bulkOrderRequestComm.RequestType = OrderDialogsConstants.BulkOrderRequest;
                    // OrderEvent is recomputed from each entry and ends up holding the result for
                    // the last one.
                    bulkOrderRequestComm.OrderEvent = this.GetOrderEvent(orderInfo);

                    switch (orderInfo.OrderType)
                    {
                        case Constants.OrderType.RegularLotOrder:
                        case Constants.OrderType.StopLossOrder:
                        case Constants.OrderType.RegularLotOvernightProOrder:
                        case Constants.OrderType.RegularLotExpiryClosingOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.New;
                            break;
                        case Constants.OrderType.ModifyOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Modify;
                            break;
                        case Constants.OrderType.CancelOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Cancel;
                            break;
                    }

                    // Every entry is registered under the same complete reference, because the
                    // header is finished before the loop starts.
                    OrderEntry.SetOrderInfo(headerMessage.OrderRefNo, orderInfo);
                }
                // Stored once after the loop, so the list under this reference holds the items of
                // all entries.
                Constants.pushedOrdersComm[headerMessage.OrderRefNo] = orderList;
                return bulkOrderRequestComm.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorEvent(this, "Error in PopulateAdvanceOrder : " + ex.Message + " " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Renders an order's status as one pipe-separated line. Live statuses (Initiated, received
        /// at server) build a fixed nine-field layout here, and for super logins the expired
        /// statuses build a ten-field layout from the server message. All other statuses, and
        /// expired ones for non-super logins, go through AppendOrderDetails. Returns an empty
        /// string after an error event on any exception.
        /// </summary>
        public string MessengerOrderInfo(OrderInfo orderInfo)
        {
            try
            {
                var infoString = new StringBuilder();
                switch (orderInfo.NewOrderStatus)
                {
                    case Constants.NewOrderStatus.Initiated:
                    case Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt:
                        // The inner switch picks only the first field: a super login shows
                        // ReferenceNo for an Initiated order and other logins show OrderID, while
                        // a received order always shows OrderID.
                        switch (orderInfo.NewOrderStatus)
                        {
                            case Constants.NewOrderStatus.Initiated:
                                if (Constants.LoginBox == Constants.User.Super)
                                    infoString.Append(orderInfo.ReferenceNo).Append(OrderDialogsConstants.Pipe);
                                else
                                    infoString.Append(orderInfo.OrderID).Append(OrderDialogsConstants.Pipe);
                                break;
                            case Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt:
                                infoString.Append(orderInfo.OrderID).Append(OrderDialogsConstants.Pipe);
                                break;
                        }
                        // Admin and dealer logins are identified by DealerId and every other login
                        // by UserId; each layout in this method uses the same rule.
                        if (Constants.LoginBox == Constants.User.Admin || Constants.LoginBox == Constants.User.Dealer)
                            infoString.Append(UserInfo.DealerId).Append(OrderDialogsConstants.Pipe);
                        else
                            infoString.Append(UserInfo.UserId).Append(OrderDialogsConstants.Pipe);
                        // The status field is ServerReceived or Received for an order the server
                        // has received, depending on whether the login is super; an Initiated
                        // order shows Sent for super logins and Pending for the rest.
                        if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.RequestReceivedAtServerOrIacpt)
                        {
                            if (Constants.LoginBox == Constants.User.Super)
                                infoString.Append(OrderDialogsConstants.ServerReceived).Append(OrderDialogsConstants.Pipe);
                            else
                                infoString.Append(OrderDialogsConstants.Received).Append(OrderDialogsConstants.Pipe);
                        }
                        else if (Constants.LoginBox == Constants.User.Super)
                        {
                            // A super login shows Received instead of Sent only for a modify whose
                            // quantity equals IgniteQty.
                            if (orderInfo.Quantity == Constants.IgniteQty && orderInfo.OrderType == Constants.OrderType.ModifyOrder)
                                infoString.Append(OrderDialogsConstants.Received).Append(OrderDialogsConstants.Pipe);
                            else
                                infoString.Append(OrderDialogsConstants.Sent).Append(OrderDialogsConstants.Pipe);
                        }
                        else
                        {
                            infoString.Append(OrderDialogsConstants.Pending).Append(OrderDialogsConstants.Pipe);
                        }

                        RiskData riskData = null;
                        // Yes marks an Ignite order, either by a matching risk position or by the
                        // fixed Ignite code. Only the first case finds a plan name, so an order
                        // carrying just the fixed code shows Yes but ends with Zero instead of a
                        // plan name.
                        if (IgniteData.Instance.IgniteRiskPosition.Any(x => x.ChannelCode == orderInfo.ChannelCode) ||
                            orderInfo.ChannelCode == Constants.IgniteChannelCode)
                        {
                            riskData = IgniteData.Instance.IgniteRiskPosition.Where(x => x.ChannelCode == orderInfo.ChannelCode)
                                    .FirstOrDefault();
                            infoString.Append(OrderDialogsConstants.Yes);
                        }
                        else
                        {
                            infoString.Append(OrderDialogsConstants.No);
                        }
                        // No pipe follows Yes or No directly; this line opens with it, giving
                        // id|user|status|Yes or No|account|NA|type code|symbol|plan.
                        infoString.Append(OrderDialogsConstants.Pipe).Append(orderInfo.AccountNumber).Append(OrderDialogsConstants.Pipe);
                        infoString.Append(OrderDialogsConstants.NA).Append(OrderDialogsConstants.Pipe);
                        // The type-code field holds Zero for a modify, CancelCode for a cancel and
                        // NA for every other order type.
                        switch (orderInfo.OrderType)
                        {
                            case Constants.OrderType.ModifyOrder:
                                infoString.Append(OrderDialogsConstants.Zero);
                                break;
                            case Constants.OrderType.CancelOrder:
                                infoString.Append(OrderDialogsConstants.CancelCode);
                                break;
                            default:
                                infoString.Append(OrderDialogsConstants.NA);
                                break;
                        }
                        infoString.Append(OrderDialogsConstants.Pipe).Append(orderInfo.Symbol).Append(OrderDialogsConstants.Pipe);
                        // The last field has no trailing pipe: the matched plan's name, or Zero
                        // when no risk position matched.
                        if (riskData != null)
                            infoString.Append(riskData.PlanName);
                        else
                            infoString.Append(OrderDialogsConstants.Zero);
                        break;
                    case Constants.NewOrderStatus.PartiallyExecutedExpired:
                    case Constants.NewOrderStatus.Expired:
                    case Constants.NewOrderStatus.ExpiredPMT:
                        // Non-super logins clear ServerMsg on the shared orderInfo before
                        // AppendOrderDetails, so their line starts with an empty first field and
                        // the object no longer holds the server message afterwards.
                        if (Constants.LoginBox != Constants.User.Super)
                        {
                            orderInfo.ServerMsg = null;
                            AppendOrderDetails(infoString, orderInfo);
                            break;
                        }
                        // Net rate and brokers default to Zero and stay so unless a server message
                        // supplies them.
                        string sTS = string.Empty;
                        string sNetRate = OrderDialogsConstants.Zero;
                        string sBrokers = OrderDialogsConstants.Zero;
                        switch (orderInfo.NewOrderStatus)
                        {
                            case Constants.NewOrderStatus.PartiallyExecutedExpired:
                            case Constants.NewOrderStatus.ExpiredPMT:
                                // ServerMsg is expected to hold at least four pipe fields: field 0
                                // becomes the first output field, field 2 the net rate and field 3
                                // the brokers, so "A|B|C|D" yields A, C and D and field 1 is
                                // skipped. A null ServerMsg falls back to ReferenceNo with Zero
                                // for both numbers, while fewer than four fields throws and gives
                                // an empty result.
                                if (orderInfo.ServerMsg == null)
                                {
                                    sTS = orderInfo.ReferenceNo;
                                }
                                else
                                {
                                    var strRes = orderInfo.ServerMsg.Split('|');
                                    sTS = strRes[0];
                                    sNetRate = strRes[2];
                                    sBrokers = strRes[3];
                                }
                                infoString.Append(sTS).Append(OrderDialogsConstants.Pipe);
                                break;
                            // Plain Expired shows OrderID first and leaves net rate and brokers at
                            // Zero.
                            case Constants.NewOrderStatus.Expired:
                                infoString.Append(orderInfo.OrderID).Append(OrderDialogsConstants.Pipe);
                                break;
                        }
                        if (Constants.LoginBox == Constants.User.Admin || Constants.LoginBox == Constants.User.Dealer)
                            infoString.Append(UserInfo.DealerId).Append(OrderDialogsConstants.Pipe);
                        else
                            infoString.Append(UserInfo.UserId).Append(OrderDialogsConstants.Pipe);
                        // Expired shows ServerReceived for a super login; the other two expired
                        // statuses follow the same Sent or Received rule as live orders, including
                        // the IgniteQty modify case.
                        if (orderInfo.NewOrderStatus == Constants.NewOrderStatus.Expired)
                        {
                            if (Constants.LoginBox == Constants.User.Super)
                                infoString.Append(OrderDialogsConstants.ServerReceived).Append(OrderDialogsConstants.Pipe);
                            else
                                infoString.Append(OrderDialogsConstants.Received).Append(OrderDialogsConstants.Pipe);
                        }
                        else if (Constants.LoginBox == Constants.User.Super)
                        {
                            if (orderInfo.Quantity == Constants.IgniteQty && orderInfo.OrderType == Constants.OrderType.ModifyOrder)
                                infoString.Append(OrderDialogsConstants.Received).Append(OrderDialogsConstants.Pipe);
                            else
                                infoString.Append(OrderDialogsConstants.Sent).Append(OrderDialogsConstants.Pipe);
                        }
                        else
                        {
                            infoString.Append(OrderDialogsConstants.Pending).Append(OrderDialogsConstants.Pipe);
                        }
                        // The literal 4 sits in the slot where the live layout writes Yes or No;
                        // it is written with no pipe, which the next line supplies.
                        infoString.Append(4);
                        infoString.Append(OrderDialogsConstants.Pipe).Append(orderInfo.AccountNumber).Append(OrderDialogsConstants.Pipe);
                        infoString.Append(sNetRate).Append(OrderDialogsConstants.Pipe);
                        switch (orderInfo.OrderType)
                        {
                            case Constants.OrderType.ModifyOrder:
                                infoString.Append(OrderDialogsConstants.Zero);
                                break;
                            case Constants.OrderType.CancelOrder:
                                infoString.Append(OrderDialogsConstants.CancelCode);
                                break;
                            default:
                                infoString.Append(OrderDialogsConstants.NA);
                                break;
                        }
                        // The expired layout runs first field|user|status|4|account|net rate|type
                        // code|symbol|brokers|0, one field longer than the live layout.
                        infoString.Append(OrderDialogsConstants.Pipe).Append(orderInfo.Symbol).Append(OrderDialogsConstants.Pipe);
                        infoString.Append(sBrokers).Append(OrderDialogsConstants.Pipe);
                        infoString.Append(OrderDialogsConstants.Zero);
                        break;
                    // Any other status uses the generic four-field layout of AppendOrderDetails.
                    default:
                        AppendOrderDetails(infoString, orderInfo);
                        break;
                }

                return infoString.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendErrorEvent(this, "Error in MessengerOrderInfo : " + ex.Message + " " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the bulk request object itself, not its text, for any number of orders, and
        /// returns null on failure. The reference starts as "1800" plus the order user and grows by
        /// " | n" for each order with a positive leg count. Registration, pushedOrdersComm and the
        /// channel string use the reference as it stands during each pass, so earlier orders are
        /// keyed by a shorter prefix than later ones.
        /// </summary>
        public BulkOrderRequestCommodity PopulateBulkOrderRequestCommodity(List<OrderInfo> lstOrderInfo)
        {
            try
            {
                var headerMessage = new OrderReportHeader();
                headerMessage.SessionID = Constants.SessionID.ToString();
                headerMessage.MessageCode = "1800";
                headerMessage.OrderUserId = OrderDialogsConstants.OrderUser;
                // The starting reference has no leg suffix; suffixes are appended inside the loop,
                // one per order.
                headerMessage.OrderRefNo = headerMessage.MessageCode + headerMessage.OrderUserId;
                headerMessage.PartnerID = OrderDialogsConstants.PartnerCode;
                headerMessage.TerminalID = OrderDialogsConstants.NA;
                headerMessage.UserID = OrderDialogsConstants.NA;

                var orderList = new List<BulkorderItemComm>();
                var bulkOrderRequestComm = new BulkOrderRequestCommodity();
                bulkOrderRequestComm.SOrderRequestHeader = headerMessage;

                foreach (var orderInfo in lstOrderInfo)
                {
                    #region Common For all order
                    var newOrderCommodity = new BulkorderItemComm();
                    if (string.IsNullOrEmpty(orderInfo.OrderID))
                    {
                        orderInfo.OrderID = OrderDialogsConstants.Zero;
                    }
                    newOrderCommodity.OrderID = orderInfo.OrderID;
                    // With leg counts 1 then 2 the reference is "1800" plus the order user plus "
                    // | 1" during the first pass and gains " | 2" during the second; a count of
                    // zero or less adds nothing for that order.
                    headerMessage.OrderRefNo = headerMessage.OrderRefNo +
                                               (orderInfo.GetLegCount() <= 0 ? string.Empty : (" | " + orderInfo.GetLegCount().ToString()));
                    newOrderCommodity.Symbol = orderInfo.Symbol;
                    newOrderCommodity.Exchange = orderInfo.Exchange;
                    newOrderCommodity.ScripCode = orderInfo.ScripCode;
                    newOrderCommodity.TradeType = orderInfo.TradeType.ToString();
                    newOrderCommodity.Quantity = orderInfo.Quantity.ToString();

                    // Same text-based zero check and truncating scale as the other builders.
                    if (string.Compare(Convert.ToDouble(orderInfo.Rate).ToString(), OrderDialogsConstants.ZeroRate) == 0)
                    {
                        newOrderCommodity.Rate = OrderDialogsConstants.Zero;
                    }
                    else
                    {
                        newOrderCommodity.Rate = DivideByHundred(orderInfo.Rate);
                    }
                    newOrderCommodity.TriggerRate = DivideByHundred(orderInfo.TriggerRate);
                    newOrderCommodity.DisclosedQuantity = orderInfo.DisclosedQuantity.ToString();
                    newOrderCommodity.ExchangeOrderID = orderInfo.ExchangeOrderID;
                    // An empty LimitRate is replaced on the caller's orderInfo with Zero, so the
                    // change is visible after the call.
                    if (string.IsNullOrEmpty(orderInfo.LimitRate))
                    {
                        orderInfo.LimitRate = OrderDialogsConstants.Zero;
                    }
                    newOrderCommodity.LimitRate = DivideByHundred(orderInfo.LimitRate);

                    switch (orderInfo.OrderType)
                    {
                        case Constants.OrderType.RegularLotOrder:
                        case Constants.OrderType.StopLossOrder:
                        case Constants.OrderType.RegularLotOvernightProOrder:
                        case Constants.OrderType.RegularLotExpiryClosingOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.New;
                            if (string.IsNullOrEmpty(Constants.OrderValidity))
                            {
                                newOrderCommodity.Validity = OrderDialogsConstants.Day;
                            }
                            else
                            {
                                newOrderCommodity.Validity = Constants.OrderValidity;
                            }
                            break;
                        case Constants.OrderType.ModifyOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.Modify;
                            newOrderCommodity.Validity = orderInfo.Validity;
                            break;
                        case Constants.OrderType.CancelOrder:
                            newOrderCommodity.RequestType = OrderDialogsConstants.Cancel;
                            newOrderCommodity.Validity = orderInfo.Validity;
                            break;
                    }
                    // ValidityType is fixed at Day whatever Validity was set to.
                    newOrderCommodity.ValidityType = OrderDialogsConstants.Day;
                    if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
                    {
                        newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_Exp_RefNo_Reject;
                    }
                    else
                    {
                        newOrderCommodity.OrderTag = OrderDialogsConstants.Order_NC_RefNo_Reject;
                    }
                    newOrderCommodity.ChannelCode = OrderDialogsConstants.Normal;
                    newOrderCommodity.LoginID = Constants.LoginID;
                    bulkOrderRequestComm.Orders.Add(newOrderCommodity);
                    orderList.Add(newOrderCommodity);
                    #endregion

                    bulkOrderRequestComm.ScripCode = orderInfo.ScripCode;
                    bulkOrderRequestComm.ChannelCode = OrderDialogsConstants.Normal;
                    bulkOrderRequestComm.UserId = Constants.LoginID;
                    bulkOrderRequestComm.OrderDateTime = Constants.ExchangeTime.Date.ToShortDateString() + OrderDialogsConstants.DayEndTime;
                    bulkOrderRequestComm.ProductId = ((int)Constants.ProductType).ToString();

                    // Unlike the other bulk builders, account and customer are set by login type
                    // here: super logins use their own UserInfo values and also get a unique order
                    // ID, dealers look the account up in their client list, and admin logins leave
                    // both unset.
                    switch (Constants.LoginBox)
                    {
                        case Constants.User.Super:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.NA;
                            newOrderCommodity.AccountNumber = UserInfo.AccountNumber;
                            newOrderCommodity.CustomerID = UserInfo.CustomerID;
                            newOrderCommodity.UniqueOrderId = Util.GetUniqueOrderId();
                            break;
                        case Constants.User.Dealer:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.Yes;
                            // Scans the whole client list with no break, so with duplicate
                            // accounts the last match wins, and with no match AccountNumber and
                            // CustomerID stay unset on the item.
                            foreach (AdminUserInfo item in UserInfo.ClientList)
                            {
                                if (item.Account == orderInfo.AccountNumber)
                                {
                                    newOrderCommodity.AccountNumber = item.Account;
                                    newOrderCommodity.CustomerID = item.CustomerID;
                                }
                            }
                            break;
                        case Constants.User.Admin:
                            newOrderCommodity.OnBehalf = OrderDialogsConstants.No;
                            break;
                    }

                    // The channel text is prefix, leg type number, the reference as built so far
                    // and a timestamp of the current local time, joined by ChannelSeparator. It
                    // replaces the ProductId channel used by the other bulk builders.
                    var channel = new StringBuilder();
                    channel.Append(OrderDialogsConstants.ChannelPrefix);
                    channel.Append(OrderDialogsConstants.ChannelSeparator);
                    channel.Append((int)orderInfo.LegType);
                    channel.Append(OrderDialogsConstants.ChannelSeparator);
                    channel.Append(headerMessage.OrderRefNo);
                    channel.Append(OrderDialogsConstants.ChannelSeparator);
                    channel.Append(Util.GetTimeStamp(DateTime.Now));
                    newOrderCommodity.Channel = channel.ToString();
                    newOrderCommodity.Remarks = orderInfo.Remarks;
                    newOrderCommodity.Trigger = string.Empty;
                    // Request type and OrderEvent are reassigned on every pass; the returned
                    // request keeps the event computed for the last order.
                    bulkOrderRequestComm.RequestType = OrderDialogsConstants.BulkOrderRequest;
                    bulkOrderRequestComm.OrderEvent = this.GetOrderEvent(orderInfo);

                    switch (orderInfo.OrderType)
                    {
                        case Constants.OrderType.RegularLotOrder:
                        case Constants.OrderType.StopLossOrder:
                        case Constants.OrderType.RegularLotOvernightProOrder:
                        case Constants.OrderType.RegularLotExpiryClosingOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.New;
                            break;
                        case Constants.OrderType.ModifyOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Modify;
                            break;
                        case Constants.OrderType.CancelOrder:
                            bulkOrderRequestComm.ReqOrderType = OrderDialogsConstants.Cancel;
                            break;
                    }

                    // The same growing orderList is written under each pass's reference, so every
                    // stored key points to one list that ends up with all items.
                    Constants.pushedOrdersComm[headerMessage.OrderRefNo] = orderList;
                    // Each order is registered under the reference current at its pass, so the
                    // first order of a multi-leg list is found under a shorter key than the last.
                    OrderEntry.SetOrderInfo(headerMessage.OrderRefNo, orderInfo);
                }
                // All orders share one header object, so the returned request carries the final
                // accumulated reference.
                return bulkOrderRequestComm;
            }
            catch (Exception ex)
            {
                // Returns null rather than an empty string, since this method hands back the
                // object; callers must check for null.
                GeneralEvents.Reference.SendErrorEvent(this, "Error in PopulateAdvanceOrder : " + ex.Message + " " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Writes the generic layout ServerMsg|user|broker status|ResponseCode. When ResponseCode
        /// is 1 and Exchange differs from ExchangeCode, ServerMsg is cleared on orderInfo itself
        /// before writing, so the caller's object changes too.
        /// </summary>
        private static void AppendOrderDetails(StringBuilder infoString, OrderInfo orderInfo)
        {
            if (orderInfo.ResponseCode == 1 && orderInfo.Exchange != orderInfo.ExchangeCode)
            {
                orderInfo.ServerMsg = string.Empty;
            }
            infoString.Append(orderInfo.ServerMsg).Append(OrderDialogsConstants.Pipe);
            if (Constants.LoginBox == Constants.User.Admin || Constants.LoginBox == Constants.User.Dealer)
                infoString.Append(UserInfo.DealerId).Append(OrderDialogsConstants.Pipe);
            else
                infoString.Append(UserInfo.UserId).Append(OrderDialogsConstants.Pipe);
            string brokerStatus = orderInfo.BrokerStatus;
            // StatusSent maps to Sent and StatusReceived to ServerReceived; any other value leaves
            // an empty field but keeps its pipe, so the line always has four fields.
            if (brokerStatus == OrderDialogsConstants.StatusSent)
                infoString.Append(OrderDialogsConstants.Sent).Append(OrderDialogsConstants.Pipe);
            else if (brokerStatus == OrderDialogsConstants.StatusReceived)
                infoString.Append(OrderDialogsConstants.ServerReceived).Append(OrderDialogsConstants.Pipe);
            else
                infoString.Append(string.Empty).Append(OrderDialogsConstants.Pipe);
            // ResponseCode closes the line with no trailing pipe.
            infoString.Append(orderInfo.ResponseCode);
        }

        /// <summary>
        /// Converts the value to decimal, divides by 100 and keeps the text before the first '.',
        /// so the fraction is dropped toward zero: 12345 gives "123", 99 gives "0" and -150 gives
        /// "-1". A null value converts to 0 and gives "0", while text that is not a number throws
        /// FormatException into the caller's catch block.
        /// </summary>
        private static string DivideByHundred(object value)
        {
            return (Convert.ToDecimal(value) / 100).ToString().Split('.')[0];
        }
    }
}
