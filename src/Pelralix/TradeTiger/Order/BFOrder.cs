/*
 * Turns OrderInfo objects into outgoing order requests for the FNO exchange segment. Single new,
 * modify and cancel orders become NewOrder, ModifyOrder or CancelOrder strings, while advance and
 * bulk orders become BulkOrderRequestCommodity requests built from BulkorderItemComm items. Each
 * builder fills the object from OrderReportHeader.getInstance() with session, branch and request
 * type, looks the scrip up in Constants.Scrips and, when its asset token differs from the order's,
 * calls SetMode and looks it up again. Prices are scaled by 100 and cut to whole numbers. Every
 * path that produces a request registers the order with BFOrderMsgManager.addInOrderStr under the
 * header's request code, and the commodity paths also store their item list in
 * Constants.pushedOrdersComm under that code.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Implements both IOrderOld and IOrderAPI and holds no fields, so the state its methods touch
    /// lives in Constants, the header instance and the passed OrderInfo objects, several of which
    /// the methods change.
    /// </summary>
    public class BFOrder : IOrderOld, IOrderAPI
    {
        /// <summary>
        /// This function used to populate the OrderInfo object for Futures and Options segment
        /// </summary>
        public string PopulateNormalOrder(OrderInfo orderInfo)
        {
            try
            {
                // Stays empty when the order type matches no case, so an unknown type and a caught
                // exception both give the caller an empty string.
                string order = string.Empty;

                // The header returned here is filled with the fields every request type shares
                // before the switch; the switch then adds the request type ID and code.
                OrderReportHeader orderReportHeader = OrderReportHeader.getInstance();            
                orderReportHeader.SessionID = Convert.ToString(Constants.SessionID);
                orderReportHeader.BranchID = Constants.BRANCHID;
                orderReportHeader.TraderID = Constants.ZERO;
                orderReportHeader.TerminateOrderOrCommFlag = Constants.ZERO;
                orderReportHeader.Partner = Constants.EXCHANGE_FNO;

                // NEW, QUICK_NEW and LEAN_FAST share one path and request type 1700, MODIFY uses
                // 1701 and CANCEL 1702, each with REQUEST_CODE_SUFFIX appended to the ID to form
                // the request code.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.NEW:
                    case Constants.OrderType.QUICK_NEW:
                    case Constants.OrderType.LEAN_FAST:                        
                        orderReportHeader.RequestTypeID = Convert.ToString(1700);
                        orderReportHeader.RequestTypeCode = Convert.ToString(1700) + Constants.REQUEST_CODE_SUFFIX;

                        var newOrder = new NewOrder();                       
                        newOrder.OrderReportHeader = orderReportHeader;
                        newOrder.UserID = Constants.USERID;
                        newOrder.ClientCode = orderInfo.ClientCode;
                        newOrder.OrderDate = Constants.ZERO;
                        newOrder.OrderTime = Constants.ZERO;
                        newOrder.ActiveDate = Constants.ECHANGE_DATE_FORMAT;
                        newOrder.ExchangeFlag = orderInfo.ExchSegment;
                        newOrder.InstrumentType = Constants.INSTRUMENT_TYPE;

                        // The scrip is read from the FNO master by the order's scrip code; if the
                        // lookup returns something other than a DerScripMaster, the cast throws
                        // and the catch below returns an empty string.
                        DerScripMaster scripDetails = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);

                        // On an asset token mismatch, SetMode gets the order and the master's
                        // scrip code, and the scrip is read again with orderInfo.Scripcode so the
                        // second lookup reflects whatever SetMode left in the order.
                        if (scripDetails.AssetToken != orderInfo.AssetToken)
                        {
                            Common.mu.Common.SetMode(orderInfo, scripDetails.Scripcode);
                            scripDetails = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);
                        }
                        newOrder.Scripcode = scripDetails.Scripcode;
                        newOrder.ExpiryDate = Common.mu.Common.FormatDate(scripDetails.ExpiryDate, Constants.EXPIRY_DATE_FORMAT);
                        newOrder.Scripname = scripDetails.InstrumentShortName;
                        // Futures get FUTIDX and ZERO_STRIKE in place of an option type and
                        // strike, and only in this branch is a rate equal to ZERO_RATE after Trim
                        // sent as ZERO_ZERO instead of being scaled.
                        if (scripDetails.OptionType == Constants.FUTURE_OPTION_TYPE)
                        {
                            // Any other rate is multiplied by 100, printed with the invariant
                            // culture and cut at the decimal point, so 245.375 becomes 24537.500
                            // and then "24537"; the invariant culture keeps the separator a dot
                            // whatever the machine's locale.
                            if (string.Compare(Convert.ToString(orderInfo.Rate).Trim(), Constants.ZERO_RATE) == 0)
                                newOrder.OrderPrice = Constants.ZERO_ZERO;
                            else
                                newOrder.OrderPrice = Convert.ToString(Convert.ToDecimal(orderInfo.Rate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                            newOrder.CallOption = Constants.FUTIDX;
                            newOrder.StrikePrice = Constants.ZERO_STRIKE;
                        }
                        else
                        {
                            // Options skip the zero-rate check, so a rate of 0 goes through the
                            // scaling and comes out as "0".
                            newOrder.OrderPrice = Convert.ToString(Convert.ToDecimal(orderInfo.Rate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                            newOrder.CallOption = scripDetails.OptionType;
                            // The strike is scaled by 100 without the split used for prices, and
                            // this Convert.ToString uses the current culture, so a fractional
                            // result keeps its decimals.
                            newOrder.StrikePrice = Convert.ToString(scripDetails.StrikePrice * 100);
                        }
                        newOrder.Symbol = Constants.ZERO_ZERO;
                        newOrder.OrderTradeType = orderInfo.OrderTradeType.ToString();
                        newOrder.OrderQty = Convert.ToString(orderInfo.OrderQty);
                        newOrder.DisclosedQty = Convert.ToString(orderInfo.DiscQty);
                        // The stop-loss rate is always scaled and truncated like the price, with
                        // no zero check; 10.5 gives 1050.0 and then "1050".
                        newOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.StopLossRate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                        newOrder.PartnerID = Constants.PARTNERID;
                        // CLIENT and WCLIENT logins act on their own behalf with LoginID; every
                        // other user type sends BROKERID.
                        if (Constants.USERTYPE == Constants.UserType.CLIENT || Constants.USERTYPE == Constants.UserType.WCLIENT)
                            newOrder.OpOnBehalfuserid = Constants.LoginID;
                        else
                            newOrder.OpOnBehalfuserid = Constants.BROKERID;
                        newOrder.DealerId = Constants.DealerID;
                        newOrder.ClientLoginId = Constants.LoginID;
                        newOrder.APIResponse = Constants.RESPONSE_FROM_API;
                        newOrder.AutoIncrementedOrderID = orderInfo.AutoIncrementedOrderID;
                        // The string is taken before registration, so an exception while
                        // formatting skips addInOrderStr and goes to the catch.
                        order = newOrder.ToString();
                        // The order is registered under the same request code that was just
                        // written into the header.
                        BFOrderMsgManager.addInOrderStr(orderReportHeader.RequestTypeCode, orderInfo);
                        break;
                    case Constants.OrderType.MODIFY:
                        orderReportHeader.RequestTypeID = Convert.ToString(1701);
                        orderReportHeader.RequestTypeCode = Convert.ToString(1701) + Constants.REQUEST_CODE_SUFFIX;

                        // A modify identifies the existing order through OrderReferenceID and the
                        // exchange order number, and unlike a new order it sends no scrip, expiry
                        // or strike details.
                        var modifyOrder = new ModifyOrder();
                        modifyOrder.OrderReportHeader = orderReportHeader;
                        modifyOrder.ClientCode = orderInfo.ClientCode;
                        modifyOrder.Combination = orderInfo.Combination;
                        modifyOrder.InstrumentType = Constants.INSTRUMENT_TYPE;
                        modifyOrder.ExchangeFlag = orderInfo.ExchSegment;
                        modifyOrder.OrderQty = Convert.ToString(orderInfo.OrderQty);
                        modifyOrder.DisclosedQty = Convert.ToString(orderInfo.DiscQty);
                        // No scrip is looked up on this path, so the ZERO_RATE check applies to
                        // every instrument.
                        if (string.Compare(Convert.ToString(orderInfo.Rate).Trim(), Constants.ZERO_RATE) == 0)
                            modifyOrder.OrderPrice = Constants.ZERO_ZERO;
                        else
                            modifyOrder.OrderPrice = Convert.ToString(Convert.ToDecimal(orderInfo.Rate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                        modifyOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.StopLossRate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                        modifyOrder.OrderRefNo = Convert.ToString(orderInfo.OrderReferenceID);
                        if (Constants.USERTYPE == Constants.UserType.CLIENT || Constants.USERTYPE == Constants.UserType.WCLIENT)
                            modifyOrder.OpOnBehalfuserid = Constants.LoginID;
                        else
                            modifyOrder.OpOnBehalfuserid = Constants.BROKERID;
                        modifyOrder.ExchangeOrderNo = orderInfo.ExchangeOrderNumber;
                        modifyOrder.LoginId = Constants.LoginID;
                        order = modifyOrder.ToString();
                        BFOrderMsgManager.addInOrderStr(orderReportHeader.RequestTypeCode, orderInfo);
                        break;
                    case Constants.OrderType.CANCEL:
                        orderReportHeader.RequestTypeID = Convert.ToString(1702);
                        orderReportHeader.RequestTypeCode = Convert.ToString(1702) + Constants.REQUEST_CODE_SUFFIX;
                        // A cancel carries only client, combination, instrument and order
                        // identifiers, with no quantity or price fields.
                        var cancelOrder = new CancelOrder();
                        cancelOrder.OrderReportHeader = orderReportHeader;
                        cancelOrder.ClientCode = orderInfo.ClientCode;
                        cancelOrder.Combination = orderInfo.Combination;
                        cancelOrder.InstrumentType = Constants.INSTRUMENT_TYPE;
                        cancelOrder.ExchangeOrderNo = orderInfo.ExchangeOrderNumber;
                        if (Constants.USERTYPE == Constants.UserType.CLIENT || Constants.USERTYPE == Constants.UserType.WCLIENT)
                            cancelOrder.OpOnBehalfuserid = Constants.LoginID;
                        else
                            cancelOrder.OpOnBehalfuserid = Constants.BROKERID;
                        order = cancelOrder.ToString();
                        BFOrderMsgManager.addInOrderStr(orderReportHeader.RequestTypeCode, orderInfo);break;
                    // Unknown types are logged with the type name, nothing is registered and the
                    // empty string is returned.
                    default:
                        GeneralServices.Logger.LogEvent(GeneralEvents.Reference, this, Constants.UNEXPECTED_EXCEPTION_CASE_ALERT + orderInfo.OrderType.ToString());
                        break;
                }
                return order;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown: its message and stack trace are logged and an
                // empty string is returned in place of a request.
                GeneralServices.Logger.LogEvent(GeneralEvents.Reference, this, Constants.UNABLE_TO_SEND_ORDER + ex.Message + ex.StackTrace);
                return string.Empty;
            }
        }
        
        /// <summary>
        /// This function used to populate the OrderInfo object for Commodities segment
        /// </summary>
        public string PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                // Every order from this method uses request type 1803, the same ID the bulk
                // commodity builder uses.
                OrderReportHeader orderReportHeader = OrderReportHeader.getInstance();
                orderReportHeader.SessionID = Convert.ToString(Constants.SessionID);
                orderReportHeader.RequestTypeID = Convert.ToString(1803);
                orderReportHeader.Partner = Constants.EXCHANGE_FNO;
                // The request code is the request type ID then the session ID, plus HYPHEN and the
                // branch when the order's BranchID is positive; with session 42, branch 7 gives
                // "180342" followed by HYPHEN and "7", while branch 0 gives "180342".
                orderReportHeader.RequestTypeCode = orderReportHeader.RequestTypeID + orderReportHeader.SessionID + (orderInfo.BranchID > 0 ? Constants.HYPHEN + Convert.ToString(orderInfo.BranchID) : string.Empty);
                orderReportHeader.BranchID = Constants.BRANCHID;
                orderReportHeader.TraderID = Constants.ZERO;
                orderReportHeader.TerminateOrderOrCommFlag = Constants.ZERO;
                // The list and the request's Orders collection receive the same item; the list is
                // what is stored in pushedOrdersComm.
                var bulkOrderLst = new List<BulkorderItemComm>();
                var bulkOrderReq = new BulkOrderRequestCommodity();
                bulkOrderReq.ReportHeader = orderReportHeader;

                var bulkOrder = new BulkorderItemComm();
                // An empty combination is replaced with ZERO_ZERO on the caller's OrderInfo
                // itself, not only on the item.
                if (Common.mu.Common.IsNullOrEmpty(orderInfo.Combination))
                {
                    orderInfo.Combination = Constants.ZERO_ZERO;
                }
                bulkOrder.combination = orderInfo.Combination;
                bulkOrder.LoginId = orderInfo.ClientCode;
                bulkOrder.BoId = orderInfo.BoId;
                bulkOrder.ProductType = orderInfo.ProductType;
                DerScripMaster scripDetail = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);
                // On a token mismatch SetMode here gets GetStrikePrice's result for the order's
                // product type and asset token, not the master's scrip code as in
                // PopulateNormalOrder; Convert.ToInt32 throws if ProductType is not numeric text.
                if (scripDetail.AssetToken != orderInfo.AssetToken)
                {
                    Common.mu.Common.SetMode(orderInfo, Common.mu.Common.GetStrikePrice(Convert.ToInt32(orderInfo.ProductType), orderInfo.AssetToken));
                    scripDetail = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);
                }
                bulkOrder.Symbol = scripDetail.Symbol;
                bulkOrder.Scripcode = scripDetail.Scripcode;
                bulkOrder.ExpiryDate = Common.mu.Common.FormatDate(scripDetail.ExpiryDate, Constants.COMM_EXPIRY_DATE_FORMAT);
                bulkOrder.InstrumentType = Constants.INSTRUMENT_TYPE;
                bulkOrder.Scripname = scripDetail.InstrumentShortName;
                if (scripDetail.OptionType == Constants.FUTURE_OPTION_TYPE)
                {
                    bulkOrder.DisplayCallOption = Constants.FUTIDX;
                    bulkOrder.DisplayStrikePrice = Constants.ZERO_STRIKE;
                }
                else
                {
                    bulkOrder.DisplayCallOption = scripDetail.OptionType;
                    bulkOrder.DisplayStrikePrice = Convert.ToString(scripDetail.StrikePrice * 100);
                }
                bulkOrder.OrderTradeType = orderInfo.OrderTradeType.ToString();
                bulkOrder.OrderQty = Convert.ToString(orderInfo.OrderQty);
                // Only the rate has the ZERO_RATE check; the stop-loss price below is always
                // scaled by 100 and truncated.
                if (string.Compare(Convert.ToString(orderInfo.Rate).Trim(), Constants.ZERO_RATE) == 0)
                {
                    bulkOrder.Rate = Constants.ZERO_ZERO;
                }
                else
                {
                    bulkOrder.Rate = Convert.ToString(Convert.ToDecimal(orderInfo.Rate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                }
                bulkOrder.StopLossPrice = Convert.ToString(Convert.ToDecimal(orderInfo.StopLossRate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                bulkOrder.DiscQty = Convert.ToString(orderInfo.DiscQty);
                bulkOrder.OrderRefNo = orderInfo.OrderReferenceID;
                // A missing trigger price is written back to the OrderInfo as ZERO_ZERO so the
                // conversion below has a number to parse; the input is parsed with the current
                // culture while the output is printed with the invariant one.
                if (Common.mu.Common.IsNullOrEmpty(orderInfo.TriggerPrice))
                {
                    orderInfo.TriggerPrice = Constants.ZERO_ZERO;
                }
                bulkOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                // QUICK_MODIFY is sent with ORDER_NEW like a new order. New orders put DealerID in
                // TraderId, or FLAG_NO when it is empty, while modify and cancel carry the
                // exchange order number in TraderId.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.NEW:
                    case Constants.OrderType.QUICK_NEW:
                    case Constants.OrderType.LEAN_FAST:
                    case Constants.OrderType.QUICK_MODIFY:
                        bulkOrder.OrderOption = Constants.ORDER_NEW;
                        if (Common.mu.Common.IsNullOrEmpty(Constants.DealerID))
                        {
                            bulkOrder.TraderId = Constants.FLAG_NO;
                        }
                        else
                        {
                            bulkOrder.TraderId = Constants.DealerID;
                        }
                        break;
                    case Constants.OrderType.MODIFY:
                        bulkOrder.OrderOption = Constants.ORDER_MODIFY;
                        bulkOrder.TraderId = orderInfo.ExchangeOrderNumber;
                        break;
                    case Constants.OrderType.CANCEL:
                        bulkOrder.OrderOption = Constants.ORDER_CANCEL;
                        bulkOrder.TraderId = orderInfo.ExchangeOrderNumber;
                        break;
                    default:
                        break;
                }
                bulkOrder.AfterHrs = Constants.FLAG_NO;
                bulkOrder.ActiveDate = Constants.ECHANGE_DATE_FORMAT;
                bulkOrder.UserId = Constants.BROKERID;
                bulkOrder.OpOnBehalfuserId = Constants.LoginID;
                bulkOrderReq.Orders.Add(bulkOrder);
                bulkOrderLst.Add(bulkOrder);
                bulkOrderReq.ProductIndex = orderInfo.ProductType;
                bulkOrderReq.SeqCount = Constants.BROKERID;
                bulkOrderReq.UserLoginId = Constants.LoginID.Trim();
                // ServerTime is the exchange time's string form reformatted to SERVER_TIME_FORMAT.
                bulkOrderReq.ServerTime = Common.mu.Common.FormatDate(Constants.ExchangeTime.Value.ToString(), Constants.SERVER_TIME_FORMAT);
                bulkOrderReq.UserloginType = Convert.ToString((int)Constants.USERTYPE);
                // The item's UserType follows Constants.USER: ZERO for FIREFOX, CLIENT for SWAYAM,
                // BRANCH for ITS_PLUS; any other value leaves it unset.
                switch (Constants.USER)
                {
                    case Constants.User.FIREFOX:
                        bulkOrder.UserType = Constants.ZERO;
                        break;
                    case Constants.User.SWAYAM:
                        bulkOrder.UserType = Constants.CLIENT;
                        break;
                    case Constants.User.ITS_PLUS:
                        bulkOrder.UserType = Constants.BRANCH;
                        break;
                    default:
                        break;
                }
                // In this single-order path OrderStr is just the product ID, while the bulk
                // builder assembles a separator-delimited string.
                bulkOrder.OrderStr = Constants.ProductId;
                bulkOrder.ExchSegment = orderInfo.ExchSegment;
                bulkOrder.UniqueID = String.Empty;
                bulkOrder.PartnerLoginID = Constants.PartnerLoginID;
                bulkOrderReq.APIResponse = Constants.RESPONSE_FROM_API;
                bulkOrderReq.AutoIncrementedOrderID = orderInfo.AutoIncrementedOrderID;
                // The request-level OrderId follows the order type, but QUICK_MODIFY has no case
                // here, so OrderId keeps the value BulkOrderRequestCommodity starts with even
                // though the item was marked ORDER_NEW above.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.NEW:
                    case Constants.OrderType.QUICK_NEW:
                    case Constants.OrderType.LEAN_FAST:
                        bulkOrderReq.OrderId = Constants.ORDER_NEW;
                        break;
                    case Constants.OrderType.MODIFY:
                        bulkOrderReq.OrderId = Constants.ORDER_MODIFY;
                        break;
                    case Constants.OrderType.CANCEL:
                        bulkOrderReq.OrderId = Constants.ORDER_CANCEL;
                        break;
                    default:
                        break;
                }
                // The item list is stored with Add under the request code, while the bulk builder
                // writes the same kind of entry through the indexer.
                Constants.pushedOrdersComm.Add(orderReportHeader.RequestTypeCode, bulkOrderLst);
                BFOrderMsgManager.addInOrderStr(orderReportHeader.RequestTypeCode, orderInfo);
                return bulkOrderReq.ToString();
            }
            catch (Exception ex)
            {
                GeneralServices.Logger.LogEvent(GeneralEvents.Reference, this, Constants.UNABLE_TO_SEND_COMM_ORDER + ex.Message + Constants.LAST_STACK_TRACE_HEADER + ex.StackTrace);
                // Unlike PopulateNormalOrder, the exception is rethrown after logging, so callers
                // see the failure.
                throw;
            }
        }

        /// <summary>
        /// Always throws NotSupportedException; the list is never read.
        /// </summary>
        public string PopulateAdvanceBulklstOrder(List<OrderInfo> lstOrderInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This function used to populate the OrderInfo object in the messenger format
        /// </summary>
        public static string MessengerOrderInfo(OrderInfo orderInfo)
        {
            // For an order whose OrderID is 1, UnderlyingName is cleared on the passed object when
            // its asset and underlying tokens differ; the name is not part of the message built
            // below.
            if (orderInfo.OrderID == 1)
            {
                if (orderInfo.AssetToken != orderInfo.UnderlyingToken)
                {
                    orderInfo.UnderlyingName = string.Empty;
                }
            }
            // The message is MessageType, a device type, an action marker and the OrderID,
            // separated by DELIMITER with none after the OrderID; a modify reads MessageType,
            // device, MESSAGE_MODIFY, then OrderID.
            StringBuilder message = new StringBuilder();
            message.Append(orderInfo.MessageType).Append(Constants.DELIMITER);
            // ITS_PLUS and SWAYAM send SwayamDeviceType; every other user, FIREFOX included, sends
            // DefaultDeviceType.
            if (Constants.USER == Constants.User.ITS_PLUS || Constants.USER == Constants.User.SWAYAM)
            {
                message.Append(Constants.SwayamDeviceType).Append(Constants.DELIMITER);
            }
            else
            {
                message.Append(Constants.DefaultDeviceType).Append(Constants.DELIMITER);
            }
            string action = orderInfo.OrderAction;
            if (action == Constants.ACTION_MODIFY)
            {
                message.Append(Constants.MESSAGE_MODIFY).Append(Constants.DELIMITER);
            }
            else if (action == Constants.ACTION_CANCEL)
            {
                message.Append(Constants.MESSAGE_CANCEL).Append(Constants.DELIMITER);
            }
            else
            {
                // Actions other than modify and cancel leave the marker empty but still append the
                // delimiter, so the message keeps four fields.
                message.Append(string.Empty).Append(Constants.DELIMITER);
            }
            message.Append(orderInfo.OrderID);
            return message.ToString();
        }

        /// <summary>
        /// Builds one commodity request with an item per OrderInfo in the list; the header and the
        /// request object are shared across the loop, so request-level fields end up holding the
        /// last order's values.
        /// </summary>
        public BulkOrderRequestCommodity PopulateBulkOrderRequestCommodity(List<OrderInfo> lstOrderInfo)
        {
            try
            {               
                // One header instance serves every order; the code set here is replaced in the
                // loop, so afterwards it holds the last order's code, or this branch-free code
                // when the list is empty.
                OrderReportHeader orderReportHeader = OrderReportHeader.getInstance();
                orderReportHeader.SessionID = Convert.ToString(Constants.SessionID);
                orderReportHeader.RequestTypeID = Convert.ToString(1803);
                orderReportHeader.Partner = Constants.EXCHANGE_FNO;
                orderReportHeader.RequestTypeCode = orderReportHeader.RequestTypeID + orderReportHeader.SessionID;
                orderReportHeader.BranchID = Constants.BRANCHID;
                orderReportHeader.TraderID = Constants.ZERO;
                orderReportHeader.TerminateOrderOrCommFlag = Constants.ZERO;

                // This list grows with every order, and the same list object is stored under each
                // order's request code, so every stored entry ends up seeing all items of the
                // request.
                List<BulkorderItemComm> bulkOrderLst = new List<BulkorderItemComm>();
                BulkOrderRequestCommodity bulkOrderReq = new BulkOrderRequestCommodity();
                bulkOrderReq.ReportHeader = orderReportHeader;

                // An empty list skips the loop and returns a request with no items and nothing
                // registered.
                foreach (OrderInfo orderInfo in lstOrderInfo)
                {
                    BulkorderItemComm bulkOrder = new BulkorderItemComm();
                    // As in the single-order path, the default combination is written back onto
                    // the caller's OrderInfo.
                    if (Common.mu.Common.IsNullOrEmpty(orderInfo.Combination))
                    {
                        orderInfo.Combination = Constants.ZERO_ZERO;
                    }
                    bulkOrder.combination = orderInfo.Combination;
                    // The request code is rebuilt from the request type and session ID for each
                    // order, with a hyphen and branch added when this order's BranchID is positive.
                    orderReportHeader.RequestTypeCode = orderReportHeader.RequestTypeID + orderReportHeader.SessionID + (orderInfo.BranchID > 0 ? Constants.HYPHEN + Convert.ToString(orderInfo.BranchID) : string.Empty);
                    bulkOrder.ProductType = orderInfo.ProductType;

                    DerScripMaster scripDetail = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);

                    // As in PopulateAdvanceOrder, a token mismatch calls SetMode with
                    // GetStrikePrice's result and re-reads the scrip.
                    if (scripDetail.AssetToken != orderInfo.AssetToken)
                    {
                        Common.mu.Common.SetMode(orderInfo, Common.mu.Common.GetStrikePrice(Convert.ToInt32(orderInfo.ProductType), orderInfo.AssetToken));
                        scripDetail = (DerScripMaster)Constants.Scrips.GetScripDetails(Constants.EXCHANGE_FNO, orderInfo.Scripcode);
                    }

                    bulkOrder.Symbol = scripDetail.Symbol;
                    bulkOrder.Scripcode = scripDetail.Scripcode;
                    bulkOrder.ExpiryDate = Common.mu.Common.FormatDate(scripDetail.ExpiryDate, Constants.COMM_EXPIRY_DATE_FORMAT);
                    bulkOrder.InstrumentType = Constants.INSTRUMENT_TYPE;
                    bulkOrder.Scripname = scripDetail.InstrumentShortName;

                    if (scripDetail.OptionType == Constants.FUTURE_OPTION_TYPE)
                    {
                        bulkOrder.DisplayCallOption = Constants.FUTIDX;
                        bulkOrder.DisplayStrikePrice = Constants.ZERO_STRIKE;
                    }
                    else
                    {
                        bulkOrder.DisplayCallOption = scripDetail.OptionType;
                        bulkOrder.DisplayStrikePrice = Convert.ToString(scripDetail.StrikePrice * 100);
                    }
                    bulkOrder.OrderTradeType = orderInfo.OrderTradeType.ToString();
                    bulkOrder.OrderQty = Convert.ToString(orderInfo.OrderQty);
                    // Rate, stop-loss and trigger follow the same scaling as PopulateAdvanceOrder:
                    // times 100, invariant-culture text, cut at the dot, so 99.99 becomes "9999".
                    if (string.Compare(Convert.ToString(orderInfo.Rate).Trim(), Constants.ZERO_RATE) == 0)
                        bulkOrder.Rate = Constants.ZERO_ZERO;
                    else
                        bulkOrder.Rate = Convert.ToString(Convert.ToDecimal(orderInfo.Rate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                    bulkOrder.StopLossPrice = Convert.ToString(Convert.ToDecimal(orderInfo.StopLossRate) * 100, CultureInfo.InvariantCulture).Split('.')[0];
                    bulkOrder.DiscQty = Convert.ToString(orderInfo.DiscQty);
                    bulkOrder.OrderRefNo = orderInfo.OrderReferenceID;
                    if (Common.mu.Common.IsNullOrEmpty(orderInfo.TriggerPrice))
                    {
                        orderInfo.TriggerPrice = Constants.ZERO_ZERO;
                    }
                    bulkOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100, CultureInfo.InvariantCulture).Split('.')[0];

                    switch (orderInfo.OrderType)
                    {
                        case Constants.OrderType.NEW:
                        case Constants.OrderType.QUICK_NEW:
                        case Constants.OrderType.LEAN_FAST:
                        case Constants.OrderType.QUICK_MODIFY:
                            bulkOrder.OrderOption = Constants.ORDER_NEW;
                            if (Common.mu.Common.IsNullOrEmpty(Constants.DealerID))
                                bulkOrder.TraderId = Constants.FLAG_NO;
                            else
                                bulkOrder.TraderId = Constants.DealerID;
                            break;
                        case Constants.OrderType.MODIFY:
                            bulkOrder.OrderOption = Constants.ORDER_MODIFY;
                            bulkOrder.TraderId = orderInfo.ExchangeOrderNumber;
                            break;
                        case Constants.OrderType.CANCEL:
                            bulkOrder.OrderOption = Constants.ORDER_CANCEL;
                            bulkOrder.TraderId = orderInfo.ExchangeOrderNumber;
                            break;
                        default:
                            break;
                    }

                    // FIREFOX users get ORDER_STRING_PREFIX first, then RECORDSEPERATOR, the
                    // numeric ProductCategory, RECORDSEPERATOR, this order's request code,
                    // RECORDSEPERATOR and AUTOINCREMENTORDERID as a long; category 2 with code
                    // "180342" gives prefix, separator, "2", separator, "180342", separator and
                    // the ID.
                    StringBuilder orderString = new StringBuilder();
                    if (Constants.USER == Constants.User.FIREFOX)
                    {
                        orderString.Append(Constants.ORDER_STRING_PREFIX);
                    }
                    orderString.Append(Constants.RECORDSEPERATOR);
                    orderString.Append((int)orderInfo.ProductCategory);
                    orderString.Append(Constants.RECORDSEPERATOR);
                    orderString.Append(orderReportHeader.RequestTypeCode);
                    orderString.Append(Constants.RECORDSEPERATOR);
                    orderString.Append(Convert.ToInt64(Constants.AUTOINCREMENTORDERID));
                    bulkOrder.OrderStr = orderString.ToString();

                    bulkOrder.AfterHrs = Constants.FLAG_NO;
                    bulkOrder.ActiveDate = Constants.ECHANGE_DATE_FORMAT;
                    bulkOrder.UserId = Constants.BROKERID;
                    bulkOrder.OpOnBehalfuserId = Constants.LoginID;

                    bulkOrderReq.Orders.Add(bulkOrder);
                    bulkOrderLst.Add(bulkOrder);
                    // These request-level fields are rewritten on every pass, so the returned
                    // request carries the product type, AutoIncrementedOrderID and OrderId of the
                    // last order.
                    bulkOrderReq.ProductIndex = orderInfo.ProductType;
                    bulkOrderReq.SeqCount = Constants.BROKERID;
                    bulkOrderReq.UserLoginId = Constants.LoginID.Trim();
                    bulkOrderReq.ServerTime = Common.mu.Common.FormatDate(Constants.ExchangeTime.Value.ToString(), Constants.SERVER_TIME_FORMAT);
                    bulkOrderReq.UserloginType = Convert.ToString((int)Constants.USERTYPE);

                    // FIREFOX also takes LoginId, BoId and PartnerLoginID from Constants. SWAYAM
                    // looks the client up in UserInfo.ClientList by login ID, where the last match
                    // wins and no match leaves LoginId and BoId unset. ITS_PLUS sets only
                    // UserType.
                    switch (Constants.USER)
                    {
                        case Constants.User.FIREFOX:
                            bulkOrder.UserType = Constants.ZERO;
                            bulkOrder.LoginId = Constants.ClientCode;
                            bulkOrder.BoId = Constants.BoId;
                            bulkOrder.PartnerLoginID = Constants.PartnerLoginID;
                            break;
                        case Constants.User.SWAYAM:
                            bulkOrder.UserType = Constants.CLIENT;
                            foreach (AdminUserInfo user in UserInfo.ClientList)
                            {
                                if (user.LoginID == orderInfo.ClientCode)
                                {
                                    bulkOrder.LoginId = user.LoginID;
                                    bulkOrder.BoId = user.BoId;
                                }
                            }
                            break;
                        case Constants.User.ITS_PLUS:
                            bulkOrder.UserType = Constants.BRANCH;
                            break;
                        default:
                            break;
                    }
                    bulkOrder.ExchSegment = orderInfo.ExchSegment;
                    bulkOrder.UniqueID = String.Empty;

                    bulkOrderReq.APIResponse = Constants.RESPONSE_FROM_API;
                    bulkOrderReq.AutoIncrementedOrderID = orderInfo.AutoIncrementedOrderID;

                    // QUICK_MODIFY has no case here either, so OrderId keeps the value from the
                    // previous order or the value it started with.
                    switch (orderInfo.OrderType) {
                        case Constants.OrderType.NEW:
                        case Constants.OrderType.QUICK_NEW:
                        case Constants.OrderType.LEAN_FAST:
                            bulkOrderReq.OrderId  = Constants.ORDER_NEW;
                            break;
                        case Constants.OrderType.MODIFY:
                            bulkOrderReq.OrderId = Constants.ORDER_MODIFY;
                            break;
                        case Constants.OrderType.CANCEL:
                            bulkOrderReq.OrderId = Constants.ORDER_CANCEL;
                            break;
                        default:
                            break;
                    }

                    // The indexer replaces any entry with the same request code, so orders with
                    // the same branch share one entry, and each entry holds the shared list
                    // itself.
                    Constants.pushedOrdersComm[orderReportHeader.RequestTypeCode] = bulkOrderLst;
                    // Each order is registered under its own request code, so orders from
                    // different branches are filed under different codes.
                    BFOrderMsgManager.addInOrderStr(orderReportHeader.RequestTypeCode, orderInfo);
                }

                return bulkOrderReq;
            }
            catch (Exception ex)
            {
                // Failures are logged and null is returned instead of an exception; entries stored
                // for earlier orders in pushedOrdersComm and through addInOrderStr remain.
                GeneralServices.Logger.LogEvent(GeneralEvents.Reference, this, Constants.UNABLE_TO_SEND_COMM_ORDER + ex.Message + Constants.LAST_STACK_TRACE_HEADER + ex.StackTrace);
                return null;
            }
        }
    }
}
