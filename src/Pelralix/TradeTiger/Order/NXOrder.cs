/*
 * Converts an OrderInfo into the text request for a commodity order, filling message headers from
 * session values held in Constants. PopulateNormalOrder chooses a new, modify or cancel message by
 * order type and returns its string. PopulateAdvanceOrder builds a one-item bulk request, reloads
 * the scrip when its expiry does not match, and stores the item list in
 * Constants.pushedOrdersComm. Both methods build a header key with SetOrderPushObjectFormat and
 * pass it, with the order, to UpdateOrderReportHeader. MessengerOrderInfo stands apart: it joins
 * order identifiers, a status code and the amendment cause into one separated string.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Commodity;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// This class indicates the Order methods.
    /// </summary>
    public class NXOrder : IOrderOld
    {
        #region Public Methods
        /// <summary>
        /// Method of populate normal order
        /// </summary>
        /// <param name="orderInfo">this .</param>
        /// <returns>string</returns>
        public string PopulateNormalOrder(OrderInfo orderInfo)
        {
            // Any exception is logged and turned into an empty string, which is also the result
            // for an unknown order type. Examples are a price that Convert.ToDecimal cannot parse
            // or a scrip code with no white space.
            try
            {
                OrderReportHeader orderReportHeader;
                string messengerOrderInfo = string.Empty;
                orderReportHeader = new OrderReportHeader();
                // The header comes only from session values in Constants; InvestorID joins login
                // and product with a comma, so login L and product P give "L,P".
                orderReportHeader.SessionID = Constants.SessionID.ToString();
                orderReportHeader.InvestorID = Constants.LoginID + "," + Constants.ProductId;
                orderReportHeader.PClientLoginID = Constants.LoginID;
                orderReportHeader.PProductID = Constants.ProductId;
                orderReportHeader.PBranchID = Constants.BranchId;
                orderReportHeader.PExchange = Constants.CommodityExchange;
                // Each type maps to its own message ID and body: BUY, SELL and OCO send a NewOrder
                // with 1500, Modify sends a ModifyOrder with 1501, and StopLoss sends a
                // CancelOrder with 1502.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.BUY:
                    case Constants.OrderType.SELL:
                    case Constants.OrderType.OCO:
                        orderReportHeader.PMessageID = "1500";
                        // The sub-branch repeats BranchId, and DisclosedQty and AccountId come
                        // from defaults in Constants, not from the order.
                        NewOrder ordernew = new NewOrder();
                        ordernew.ReportHeader = orderReportHeader;
                        ordernew.OrderId = orderInfo.OrderId;
                        ordernew.BranchId = Constants.BranchId;
                        ordernew.SubBranchId = Constants.BranchId;
                        ordernew.Exchange = Constants.CommodityExchange;
                        // An empty separator array splits on white space, so ExchangeScripCode "A
                        // B" gives Expiry "A" and ExpiryDay "B" plus ExpiryTimeSuffix. A code with
                        // no white space makes index 1 throw, and the method then returns an empty
                        // string.
                        ordernew.Expiry = orderInfo.ExchangeScripCode.Split(new char[0])[0];
                        ordernew.TransactionType = Constants.TransactionType;
                        ordernew.ExpiryDay = orderInfo.ExchangeScripCode.Split(new char[0])[1] + Constants.ExpiryTimeSuffix;
                        ordernew.Instrument = Constants.InstrumentType;
                        ordernew.Series = Constants.Series;
                        ordernew.ScripId = orderInfo.ScripId.ToString();
                        ordernew.BuySell = orderInfo.BuySell;
                        ordernew.TradeType = orderInfo.TradeType.ToString();
                        ordernew.Quantity = orderInfo.Quantity.ToString();
                        ordernew.LotSize = orderInfo.LotSize.ToString();
                        // A price equal to MarketPrice, ignoring case and surrounding spaces, is
                        // sent as Zero. Any other price is multiplied by 100 and cut at the
                        // decimal point, so "12.345" becomes 1234.500 and then "1234"; the value
                        // is truncated, not rounded.
                        if (string.Compare(orderInfo.Price.Trim().ToUpper(), Constants.MarketPrice) == 0)
                            ordernew.Price = Constants.Zero;
                        else
                            ordernew.Price = Convert.ToString(Convert.ToDecimal(orderInfo.Price) * 100).Split(new char[] { '.' })[0];
                        // The trigger price has no market case and is always scaled this way, so
                        // it must parse as a decimal.
                        ordernew.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100).Split(new char[] { '.' })[0];
                        ordernew.DisclosedQty = Constants.DisclosedQuantity;
                        ordernew.AccountId = Constants.DefaultAccountId;
                        ordernew.LoginId = Constants.LoginID;
                        ordernew.Format = Constants.NX;
                        ordernew.OrderSource = orderInfo.OrderSource;
                        string orderRequest = ordernew.ToString();
                        // The request text is formed before the header's push-object key and
                        // orderInfo are handed to UpdateOrderReportHeader.
                        Utilities.UtilityFunc.UpdateOrderReportHeader(Utilities.UtilityFunc.SetOrderPushObjectFormat(orderReportHeader), orderInfo);
                        return orderRequest;

                    case Constants.OrderType.Modify:
                        orderReportHeader.PMessageID = "1501";
                        ModifyOrder modifyOrder = new ModifyOrder();
                        modifyOrder.ReportHeader = orderReportHeader;
                        modifyOrder.OrderId = orderInfo.OrderId;
                        modifyOrder.BranchId = Constants.BranchId;
                        modifyOrder.SubBranchId = Constants.BranchId;
                        // Unlike a new order, a modification carries the exchange's order ID and
                        // the caller's PriceType and DisclosedQty.
                        modifyOrder.ExchangeOrderId = orderInfo.ExchangeOrderId;
                        modifyOrder.Exchange = Constants.CommodityExchange;
                        modifyOrder.Quantity = orderInfo.Quantity.ToString();
                        modifyOrder.LotSize = orderInfo.LotSize.ToString();
                        modifyOrder.PriceType = orderInfo.PriceType;
                        if (string.Compare(orderInfo.Price.Trim().ToUpper(), Constants.MarketPrice) == 0)
                            modifyOrder.Price = Constants.Zero;
                        else
                            modifyOrder.Price = Convert.ToString(Convert.ToDecimal(orderInfo.Price) * 100).Split(new char[] { '.' })[0];
                        modifyOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100).Split(new char[] { '.' })[0];
                        modifyOrder.ScripId = orderInfo.ScripId.ToString();
                        modifyOrder.BuySell = orderInfo.BuySell;
                        modifyOrder.DisclosedQty = orderInfo.DisclosedQty;
                        modifyOrder.AccountId = Constants.DefaultAccountId;
                        modifyOrder.LoginId = Constants.LoginID;
                        string orderModifyRequest = modifyOrder.ToString();
                        Utilities.UtilityFunc.UpdateOrderReportHeader(Utilities.UtilityFunc.SetOrderPushObjectFormat(orderReportHeader), orderInfo);
                        return orderModifyRequest;

                    case Constants.OrderType.StopLoss:
                        orderReportHeader.PMessageID = "1502";
                        // The StopLoss type is sent as a cancel message with no quantity or limit
                        // price, only the trigger price scaled by 100.
                        CancelOrder cancelOrder = new CancelOrder();
                        cancelOrder.ReportHeader = orderReportHeader;
                        cancelOrder.OrderId = orderInfo.OrderId;
                        cancelOrder.BranchId = Constants.BranchId;
                        cancelOrder.SubBranchId = Constants.BranchId;
                        cancelOrder.ExchangeOrderId = orderInfo.ExchangeOrderId;
                        cancelOrder.Symbol = orderInfo.Symbol;
                        cancelOrder.LotSize = orderInfo.LotSize.ToString();
                        cancelOrder.PriceType = orderInfo.PriceType;
                        cancelOrder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100).Split(new char[] { '.' })[0];
                        cancelOrder.DisclosedQty = orderInfo.DisclosedQty;
                        cancelOrder.AccountId = Constants.DefaultAccountId;
                        cancelOrder.LoginId = Constants.LoginID;
                        string orderCancelRequest = cancelOrder.ToString();
                        Utilities.UtilityFunc.UpdateOrderReportHeader(Utilities.UtilityFunc.SetOrderPushObjectFormat(orderReportHeader), orderInfo);
                        return orderCancelRequest;

                    default:
                        // An unknown type is logged and falls through to return
                        // messengerOrderInfo, which is still empty; UpdateOrderReportHeader is not
                        // called.
                        TraceLogger.Logger.ExecutionError(GeneralEvents.Reference, this, "UNKNOWN ORDER TYPE : " + orderInfo.OrderType.ToString());
                        break;
                }

                return messengerOrderInfo;
            }
            catch (Exception ex)
            {
                TraceLogger.Logger.ExecutionError(GeneralEvents.Reference, this, "Exception in Convert(). Exception: " + ex.Message + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// PopulateAdvanceOrder
        /// </summary>
        /// <param name="orderInfo">Accepts orderInfo</param>
        /// <returns>string</returns>
        public string PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                OrderReportHeader orderReportHeader = new OrderReportHeader();
                orderReportHeader.SessionID = Constants.SessionID.ToString();
                // The bulk request always uses message ID 1805, whatever the order type.
                orderReportHeader.PMessageID = "1805";
                orderReportHeader.PExchange = Constants.CommodityExchange;
                // AppointmentId is appended only when it is positive: 7 gives "L,P,7", and 0 or
                // less gives "L,P".
                orderReportHeader.InvestorID = Constants.LoginID + "," + Constants.ProductId + (orderInfo.AppointmentId <= 0 ? string.Empty : ("," + orderInfo.AppointmentId.ToString()));
                orderReportHeader.PClientLoginID = Constants.LoginID;
                orderReportHeader.PProductID = Constants.ProductId;
                orderReportHeader.PBranchID = Constants.BranchId;
                List<BulkorderItemComm> advordercoll = new List<BulkorderItemComm>();

                BulkOrderRequestCommodity advordernew = new BulkOrderRequestCommodity();
                advordernew.ReportHeader = orderReportHeader;
                BulkorderItemComm advorder = new BulkorderItemComm();
                // An empty or missing exchange order ID is replaced with Zero on orderInfo itself,
                // so the caller's object changes too.
                if (Utilities.UtilityFunc.IsStringNullOrEmpty(orderInfo.ExchangeOrderId))
                    orderInfo.ExchangeOrderId = Constants.Zero;
                advorder.ExchangeOrderId = orderInfo.ExchangeOrderId;
                advorder.OrderId = orderInfo.OrderId;
                advorder.Token = orderInfo.Token;
                advorder.Exchange = Constants.CommodityExchange;

                // The cast requires the scrip master returned for the commodity exchange to be a
                // CommScripMaster.
                CommScripMaster scrip = (CommScripMaster)ScripMasterCommService.GetScripMaster(Constants.CommodityExchange, orderInfo.ScripCode);
                // When the found scrip's expiry differs from the exchange scrip code, the scrip code is
                // looked up again by symbol and expiry and the scrip is reloaded.
                if (!string.Equals(scrip.ExpiryDate, orderInfo.ExchangeScripCode))
                {
                    // ScripCode is overwritten on orderInfo, so the caller sees the code that was
                    // looked up again.
                    orderInfo.ScripCode = ScripMasterCommService.GetScripCode(ScripMasterCommService.GetScripsBySymbol(orderInfo.Symbol), orderInfo.ExchangeScripCode);
                    scrip = (CommScripMaster)ScripMasterCommService.GetScripMaster(Constants.CommodityExchange, orderInfo.ScripCode);
                }

                advorder.TradingSymbol = scrip.Symbol;
                // Expiry keeps only the text before the first space of the scrip's ExpiryDate,
                // while ExpiryDay comes from ExpiryTime plus ExpiryDaySuffix.
                advorder.Expiry = scrip.ExpiryDate.Split(" ".ToCharArray())[0];
                advorder.ExpiryDay = scrip.ExpiryTime + Constants.ExpiryDaySuffix;
                advorder.ProductType = Constants.ProductType;
                advorder.TransactionType = Constants.TransactionType;
                advorder.Series = Constants.Series;
                advorder.Instrument = Constants.InstrumentType;
                Constants.OrderTradeType orderTradeType = orderInfo.TradeType;
                advorder.TradeType = orderTradeType.ToString();
                advorder.NoOfShares = orderInfo.Quantity.ToString();
                if (string.Compare(orderInfo.Price.Trim().ToUpper(), Constants.MarketPrice) == 0)
                    advorder.Price = Constants.Zero;
                else
                    advorder.Price = Convert.ToString(Convert.ToDecimal(orderInfo.Price) * 100).Split(new char[] { '.' })[0];
                advorder.TriggerPrice = Convert.ToString(Convert.ToDecimal(orderInfo.TriggerPrice) * 100).Split(new char[] { '.' })[0];
                advorder.LotSize = orderInfo.LotSize.ToString();
                advorder.PriceType = orderInfo.PriceType;

                // A missing limit price is replaced with Zero on orderInfo, so the conversion
                // below has text to parse; the result is scaled by 100 and truncated like the
                // other prices.
                if (Utilities.UtilityFunc.IsStringNullOrEmpty(orderInfo.LimitPrice))
                    orderInfo.LimitPrice = Constants.Zero;
                advorder.LimitPrice = Convert.ToString(Convert.ToDecimal(orderInfo.LimitPrice) * 100).Split(new char[] { '.' })[0];
                advorder.Validity = orderInfo.Validity;

                // This switch sets the item's order type, disclosed quantity and stop loss, and
                // treats MARKET like a new order. New orders use DisclosedQuantity, or ZeroPrice
                // when that is empty, while Modify and StopLoss use the caller's DisclosedQty.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.BUY:
                    case Constants.OrderType.SELL:
                    case Constants.OrderType.OCO:
                    case Constants.OrderType.MARKET:
                        advorder.OrderType = Constants.NXNEWORDER;
                        if (Utilities.UtilityFunc.IsStringNullOrEmpty(Constants.DisclosedQuantity))
                            advorder.DisclosedQty = Constants.ZeroPrice;
                        else
                            advorder.DisclosedQty = Constants.DisclosedQuantity;
                        // Instrument was just set from InstrumentType, so whether StopLoss is
                        // filled depends on that constant and not on the order.
                        if (advorder.Instrument == Constants.FUTURES)
                            advorder.StopLoss = orderInfo.StoplossPrice.ToString();
                        else
                            advorder.StopLoss = string.Empty;
                        break;
                    case Constants.OrderType.Modify:
                        advorder.OrderType = Constants.NXMODORDER;
                        advorder.DisclosedQty = orderInfo.DisclosedQty;
                        if (advorder.Instrument == Constants.FUTURES)
                            advorder.StopLoss = orderInfo.StoplossPrice.ToString();
                        else
                            advorder.StopLoss = string.Empty;
                        break;
                    case Constants.OrderType.StopLoss:
                        advorder.OrderType = Constants.NXCANCELORDER;
                        advorder.DisclosedQty = orderInfo.DisclosedQty;
                        // Only the cancel path appends DecimalSuffix to the stop loss price.
                        if (advorder.Instrument == Constants.FUTURES)
                            advorder.StopLoss = orderInfo.StoplossPrice.ToString() + Constants.DecimalSuffix;
                        else
                            advorder.StopLoss = string.Empty;
                        break;
                    // Other types leave the item's OrderType, DisclosedQty and StopLoss
                    // unassigned.
                    default:
                        break;
                }

                advorder.NoOfSharesDisclosed = Constants.ZeroPrice;
                advorder.ActionReason = Constants.ActionReason;
                advorder.AccountId = Constants.DefaultAccountId;
                advorder.LoginId = Constants.LoginID;
                // The same advorder goes into the request's Orders and into advordercoll, the list
                // later stored in pushedOrdersComm.
                advordernew.Orders.Add(advorder);
                advordercoll.Add(advorder);

                advordernew.Symbol = orderInfo.Symbol;
                advordernew.AccountId = Constants.DefaultAccountId;
                advordernew.UserId = Constants.LoginID.ToUpper();
                // TimeStamp is the exchange time converted to local time, formatted in the current
                // culture's default format, followed by TimeStampSuffix.
                DateTime exchangeTime = Constants.ExchangeTime.ToLocalTime();
                advordernew.TimeStamp = exchangeTime.ToString() + Constants.TimeStampSuffix;
                advordernew.Version = ((int)Constants.Version).ToString();
                // Segment depends on the user type: the branch ID for Retail, the currency or
                // commodity segment for the two PRO users, and nothing for any other type.
                switch (Constants.CurrentUser)
                {
                    case Constants.User.Retail:
                        advorder.Segment = Constants.BranchId;
                        break;
                    case Constants.User.CurrencyPRO:
                        advorder.Segment = Constants.CurrencySegment;
                        break;
                    case Constants.User.MCXPRO:
                        advorder.Segment = Constants.CommoditySegment;
                        break;
                    default:
                        break;
                }
                advorder.ProductId = Constants.ProductId;
                advorder.PUID = Constants.NpuId;
                advordernew.Format = Constants.NX;
                advordernew.OrderSource = orderInfo.OrderSource;
                // MessageCode is set only for BUY, SELL, OCO, Modify and StopLoss; MARKET and
                // other types leave it unassigned, although the item's OrderType above covers
                // MARKET.
                switch (orderInfo.OrderType)
                {
                    case Constants.OrderType.BUY:
                    case Constants.OrderType.SELL:
                    case Constants.OrderType.OCO:
                        advordernew.MessageCode = Constants.NXNEWORDER;
                        break;
                    case Constants.OrderType.Modify:
                        advordernew.MessageCode = Constants.NXMODORDER;
                        break;
                    case Constants.OrderType.StopLoss:
                        advordernew.MessageCode = Constants.NXCANCELORDER;
                        break;
                    default:
                        break;
                }

                // The one-item list is stored under the header's push-object key before
                // UpdateOrderReportHeader is called with the same key and the request text is
                // produced.
                Constants.pushedOrdersComm.Add(Utilities.UtilityFunc.SetOrderPushObjectFormat(orderReportHeader), advordercoll);

                Utilities.UtilityFunc.UpdateOrderReportHeader(Utilities.UtilityFunc.SetOrderPushObjectFormat(orderReportHeader), orderInfo);

                return advordernew.ToString();
            }
            catch (Exception ex)
            {
                // Errors here are logged and rethrown, whereas PopulateNormalOrder returns an
                // empty string.
                TraceLogger.Logger.ExecutionError(GeneralEvents.Reference, this, "Exception in Convert(). Exception: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// This method populate messenger order request header
        /// </summary>
        /// <param name="orderInfo">reads orderInfo</param>
        /// <returns>return string value</returns>
        public static string MessengerOrderInfo(OrderInfo orderInfo)
        {
            // When the amendment cause is 1 and ExchangeScripCode equals
            // LastModifiedExchangeOrderId, GrossExchId is cleared on orderInfo itself, which
            // empties the first field and changes the caller's object.
            if (orderInfo.AmendmentCause == 1)
            {
                if (string.Equals(orderInfo.ExchangeScripCode, orderInfo.LastModifiedExchangeOrderId))
                {
                    orderInfo.GrossExchId = string.Empty;
                }
            }
            // The result has four fields joined by FieldSeparator: GrossExchId, the PU ID, a
            // status code and the amendment cause.
            StringBuilder reportHeader = new StringBuilder();
            reportHeader.Append(orderInfo.GrossExchId).Append(Constants.FieldSeparator);
            // Commodity and currency PRO users send CommodityPuId; every other user sends PuId.
            if (Constants.CurrentUser == Constants.User.MCXPRO || Constants.CurrentUser == Constants.User.CurrencyPRO)
            {
                reportHeader.Append(Constants.CommodityPuId).Append(Constants.FieldSeparator);
            }
            else
            {
                reportHeader.Append(Constants.PuId).Append(Constants.FieldSeparator);
            }
            // Pending maps to 7801 and Executed to 7802. Any other status writes an empty field
            // but keeps its separator, so there are still four fields. GrossExchId X, PU ID U,
            // status Pending, cause 2 and separator S give "XSUS7801S2".
            switch (orderInfo.Status)
            {
                case Constants.Pending:
                    reportHeader.Append("7801").Append(Constants.FieldSeparator);
                    break;
                case Constants.Executed:
                    reportHeader.Append("7802").Append(Constants.FieldSeparator);
                    break;
                default:
                    reportHeader.Append(string.Empty).Append(Constants.FieldSeparator);
                    break;
            }
            reportHeader.Append(orderInfo.AmendmentCause);
            return reportHeader.ToString();
        }

        public string PopulateAdvanceBulklstOrder(List<OrderInfo> lstOrderInfo)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
