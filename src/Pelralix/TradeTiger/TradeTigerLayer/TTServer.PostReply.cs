/*
 * Turns one raw server reply into order requests and dispatches them. The bytes are decoded into
 * an OrderRequest, logged and reported to the tracker. Each entry in its TransNewData array then
 * gets its own request and report header, keyed by the segment code. The entry is checked against
 * the instrument list, the user type, the client lists and OrderValidation; an entry that fails is
 * rejected through Add_Message, and one that passes becomes a fully filled order item. Accepted
 * items go to the lazily created excodeTTServerTrades collection when an exchange user has live
 * trades hidden, and otherwise are stored in Constants.pushedOrdersComm and raised as a CAP server
 * event; an entry with no item can trigger a timeout confirmation for a pending client code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        #region POST/REPLAY MESSAGE

        /// <summary>
        /// Entries are handled one at a time and independently: a rejection or a continue for one
        /// entry does not stop the others, and the loop index count serves both as the message
        /// index passed to Add_Message and as the order item's serial number.
        /// </summary>
        private void POST_REPLY_MESSAGE(byte[] BReply)
        {
            // The outer handler catches any failure, including decoding errors, bad casts of the
            // instrument object and date parsing errors. It logs the failure to both APILogger and
            // TTErrorMessages and drops the entries that remain, without rethrowing.
            try
            {
                // Decoding comes first because the decoded request supplies the segment code,
                // buy/sell side, client code and entry array that every later step reads.
                OrderRequest ReplyType = APIMessageHandling.GetServerMessageType(BReply);
                // startLoop is an instance field and is stamped with the current Indian time each
                // time a reply starts processing.
                startLoop = GeneralHelper.GetCurrentIndianTime();
                GeneralEvents.Reference.TTLogMessages(this, "POST_REPLY_MESSAGE Bytes Lenth : " + BReply.Length);
                APILogger.Instance.Info("POST_REPLY_MESSAGE Bytes Lenth : " + BReply.Length);
                // The tracker is fed only when it exists and EnterTradeInfo marks the current
                // trade as an order. Simple trades send the text built by TTBoltNewTradeHandling,
                // and other trades send the request's own ToString.
                if (APITracker.Reference != null)
                {
                    if (Utility.EnterTradeInfo != null && Utility.EnterTradeInfo.IsOrder)
                    {
                        if (Utility.EnterTradeInfo.IsSimple) { APITracker.Reference.SentData(APIMessageHandling.TTBoltNewTradeHandling(ReplyType)); }
                        else { APITracker.Reference.SentData(ReplyType.ToString()); }
                    }
                }
                APILogger.Instance.Info("POST_REPLY_MESSAGE Request : " + APIMessageHandling.TTBoltNewTradeHandling(ReplyType));
                for (int count = 0; count < ReplyType.TransNewData.Length; count++)
                {
                    // A new request and header are built for every entry, so no segment, order
                    // number or item from an earlier entry carries over to the next.
                    BulkOrderRequestCommodity BRequestComm = new BulkOrderRequestCommodity();
                    OrderReportHeader ReportHeader = new OrderReportHeader();
                    // The header is preset with the session ID as request number, the
                    // trade-confirm status as message, and ExchangeType in both TouchlineStatus
                    // and SprdRef. OrderNumber starts empty until the segment switch fills it.
                    ReportHeader.RequestOrderNum = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
                    ReportHeader.OrderNumber = string.Empty;
                    ReportHeader.Message = Constants.STR_STATUS_TRADE_CONFIRM;
                    ReportHeader.TouchlineStatus = Constants.ExchangeType;
                    ReportHeader.SprdRef = Constants.ExchangeType;
                    ReportHeader.BlockReason = string.Empty;
                    BRequestComm.ReportHeader = ReportHeader;
                    // This default product type holds for the cash and derivative codes; the
                    // commodity, commodity-ex, currency and currency-ex branches below replace it
                    // with a fixed constant.
                    BRequestComm.order_Product_Type = OrdersHelper.GetProductType(ReplyType.ScripCode);

                    // Each segment code or alias maps to a numeric segment id and a segment name,
                    // and the id is also passed to OrdersHelper to get the order reference. A code
                    // that matches no case leaves SegmentId and Segment unset and OrderNumber
                    // empty.
                    switch (ReplyType.ScripCode)
                    {
                        case Constants.STR_CASH_ALIAS:
                        case Constants.STR_CASH:
                            ReportHeader.SegmentId = "1800";
                            ReportHeader.Segment = Constants.STR_CASH;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1800", Constants.STR_CASH);
                            break;
                        case Constants.STR_DERIVATIVE_ALIAS:
                        case Constants.STR_DERIVATIVE:
                            ReportHeader.SegmentId = "1801";
                            ReportHeader.Segment = Constants.STR_DERIVATIVE;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1801", Constants.STR_DERIVATIVE);
                            break;
                        case Constants.STR_CASH_EX_ALIAS:
                        case Constants.STR_CASH_EX:
                            ReportHeader.SegmentId = "1802";
                            ReportHeader.Segment = Constants.STR_CASH_EX;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1802", Constants.STR_CASH_EX);
                            break;
                        case Constants.STR_COMMODITY:
                            BRequestComm.order_Product_Type = Constants.STR_COMMODITY_PRODUCT;
                            ReportHeader.SegmentId = "1804";
                            ReportHeader.Segment = Constants.STR_COMMODITY;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1804", Constants.STR_COMMODITY);
                            break;
                        case Constants.STR_COMMODITY_EX:
                            BRequestComm.order_Product_Type = Constants.STR_COMMODITY_EX_PRODUCT;
                            ReportHeader.SegmentId = "1805";
                            ReportHeader.Segment = Constants.STR_COMMODITY_EX;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1805", Constants.STR_COMMODITY_EX);
                            break;
                        // All three currency labels share id 1806. The product type becomes the
                        // alias constant and the segment name STR_CURRENCY_SEGMENT, while the
                        // order reference is requested with STR_CURRENCY.
                        case Constants.STR_CURRENCY_ALIAS:
                        case Constants.STR_CURRENCY_ALIAS2:
                        case Constants.STR_CURRENCY:
                            BRequestComm.order_Product_Type = Constants.STR_CURRENCY_ALIAS;
                            ReportHeader.SegmentId = "1806";
                            ReportHeader.Segment = Constants.STR_CURRENCY_SEGMENT;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1806", Constants.STR_CURRENCY);
                            break;
                        case Constants.STR_CURRENCY_EX_ALIAS:
                        case Constants.STR_CURRENCY_EX:
                            BRequestComm.order_Product_Type = Constants.STR_CURRENCY_EX_ALIAS;
                            ReportHeader.SegmentId = "1807";
                            ReportHeader.Segment = Constants.STR_CURRENCY_EX_SEGMENT;
                            ReportHeader.OrderNumber = OrdersHelper.GetOrderReference("1807", Constants.STR_CURRENCY_EX);
                            break;
                    }

                    string clientCode = ReplyType.ClientCode;
                    // The order number becomes reference, separator and client code; for reference
                    // R and client C it is R followed by STR_SEPARATOR and C. This composite
                    // string later keys the items in pushedOrdersComm, and when no segment matched
                    // it starts with the separator.
                    ReportHeader.OrderNumber = ReportHeader.OrderNumber + Constants.STR_SEPARATOR + ReplyType.ClientCode;
                    // The list is created inside the loop and receives at most one item, so a
                    // count above zero later means exactly that this entry was accepted.
                    List<BulkorderItemComm> orderItems = new List<BulkorderItemComm>();
                    var transData = ReplyType.TransNewData[count];
                    string errorMessage = string.Empty;

                    // The lookup uses the trimmed segment code and the entry's token. The returned
                    // object is cast further down to the master type for that segment.
                    Object DInstrumentselected = ScripList.GetInstrumenSelected(ReplyType.ScripCode.Trim(), transData.scripCode);

                    // The checks run in order and the first one that matches decides the entry.
                    // Every rejection branch reports through Add_Message with the rejected status,
                    // the terminal ID, the entry index and the request's client code.
                    if (DInstrumentselected == null)
                    {
                        errorMessage = "Token not found in Scripcode " + ReplyType.ScripCode.Trim() + " Scriptoken " + transData.scripCode + ".";
                        Add_Message(errorMessage, transData.clientTerminalID, count, ReplyType.ClientCode, Constants.STR_STATUS_REJECTED);
                    }
                    else if (Constants.CurrentUserType == Constants.UserType.DEALER
                        && transData.clientTerminalID != null && clientInfo != null
                        && clientInfo.Where(pair => pair.Value.Contains(transData.clientTerminalID)).Count() > 0
                        && !userValidation(Constants.CurrentUserType.ToString(), ReplyType.ScripCode.Trim(), Utility.CurrentExchg.Trim(), excodeList, transData.exchCode))
                    {
                        // A dealer is rejected here only when the terminal ID belongs to one of
                        // the dealer's clients in clientInfo and userValidation fails for the
                        // segment, the current exchange, excodeList and the entry's exchange code.
                        errorMessage = Constants.TRADE_REJECT_USER_VALIDATION_FAIL;
                        Add_Message(errorMessage, transData.clientTerminalID, count, ReplyType.ClientCode, Constants.STR_STATUS_REJECTED);
                    }
                    else if (Constants.CurrentUserType == Constants.UserType.EXCHG
                        && transData.clientTerminalID != null
                        && !userValidation(Constants.CurrentUserType.ToString(), ReplyType.ScripCode.Trim(), Utility.CurrentExchg.Trim(), excodeList, transData.exchCode))
                    {
                        // For an exchange user, any entry with a non-null terminal ID must pass
                        // the same userValidation call.
                        errorMessage = Constants.TRADE_REJECT_USER_VALIDATION_FAIL;
                        Add_Message(errorMessage, transData.clientTerminalID, count, ReplyType.ClientCode, Constants.STR_STATUS_REJECTED);
                    }
                    else if (((Constants.CurrentUserType == Constants.UserType.DEALER
                                && transData.clientTerminalID != null && clientInfo != null
                                && (clientInfo.Where(pair => pair.Value.Contains(transData.clientTerminalID)).Count() > 0
                                    || UserInfo.ClientList.FirstOrDefault(x => x.UserID == transData.clientTerminalID) != null))
                              || (clientInfo != null && Constants.CurrentUserType == Constants.UserType.EXCHG))
                             && OrderValidation(out errorMessage, transData, ReplyType.ScripCode.Trim(), ReplyType.BuySell.Trim(), DInstrumentselected))
                    {
                        // Reaching this point requires one of two cases: a dealer whose terminal
                        // ID is known through clientInfo or UserInfo.ClientList, or an exchange
                        // user with clientInfo loaded. OrderValidation must also pass, and its
                        // errorMessage output is what the final else reports when it fails or when
                        // neither case holds.
                        BulkorderItemComm orderItem = new BulkorderItemComm();
                        string scripToken = transData.scripCode;
                        orderItem.Validity = transData.validity;
                        // An empty validity defaults to a day order. A good-till date is kept only
                        // for GTD validity and is cleared for every other validity.
                        if (string.IsNullOrEmpty(orderItem.Validity))
                        {
                            orderItem.Validity = Constants.STR_VALIDITY_DAY;
                        }
                        if (orderItem.Validity == Constants.STR_VALIDITY_GTD)
                        {
                            orderItem.GoodTillDate = transData.goodTillDate;
                        }
                        else
                        {
                            orderItem.GoodTillDate = string.Empty;
                        }
                        orderItem.MarketProtection = transData.marketProtection;
                        // A blank market protection value is sent as STR_ZERO.
                        if (orderItem.MarketProtection.Length == 0)
                        {
                            orderItem.MarketProtection = Constants.STR_ZERO;
                        }
                        orderItem.ClientId = transData.clientTerminalID;
                        orderItem.TransactionId = transData.messageID;
                        // Remarks holds the exchange code only for now; the composite remark built
                        // below replaces it.
                        orderItem.Remarks = transData.exchCode;

                        // Under the NSE CM API control a restricted client is refused, and under
                        // the NSE FO API control only allowed clients pass. The continue skips
                        // logging and dispatch for this entry, so nothing is sent for it.
                        if ((Utility.GetControlType() == Constants.User.NSE_CM_API && Utility.IsClientRestricted(transData.clientTerminalID, Utility.RestrictedClients))
                            || (Utility.GetControlType() == Constants.User.NSE_FO_API && !Utility.IsClientAllowed(transData.clientTerminalID)))
                        {
                            errorMessage = Constants.TRADE_REJECT_CLIENT_NOT_ALLOWED;
                            Add_Message(errorMessage, transData.clientTerminalID, count, ReplyType.ClientCode, Constants.STR_STATUS_REJECTED);
                            continue;
                        }

                        orderItem.ScripCode = scripToken;
                        // The item's product type follows the same rule as the header: a fixed
                        // product for commodity and commodity-ex, and an OrdersHelper lookup for
                        // every other segment.
                        if (ReplyType.ScripCode == Constants.STR_COMMODITY)
                        {
                            orderItem.ProductType = Constants.STR_COMMODITY_PRODUCT;
                        }
                        else if (ReplyType.ScripCode == Constants.STR_COMMODITY_EX)
                        {
                            orderItem.ProductType = Constants.STR_COMMODITY_EX_PRODUCT;
                        }
                        else
                        {
                            orderItem.ProductType = OrdersHelper.GetProductType(ReplyType.ScripCode.Trim());
                        }
                        orderItem.OrderType = transData.orderType;
                        // The entry's numeric quantities and prices are turned into strings with
                        // ToString.
                        orderItem.OrderQty = transData.totalQty.ToString();
                        orderItem.OrderPrice = transData.price.ToString();
                        orderItem.DisclosedQty = transData.disclosedQty.ToString();
                        orderItem.TriggerPrice = transData.triggerPrice.ToString();
                        orderItem.BuySell = ReplyType.BuySell;
                        // A market order always sends zero as both price and trigger price,
                        // whatever values the entry carried.
                        if (orderItem.OrderType.Trim().Equals(Constants.PRODUCT_MARKET))
                        {
                            orderItem.OrderPrice = Constants.STR_ZERO;
                            orderItem.TriggerPrice = Constants.STR_ZERO;
                        }
                        orderItem.TargetPrice = transData.targetPrice.ToString();
                        orderItem.StopLossPrice = transData.stopLossPrice.ToString();
                        orderItem.TrailingValue = transData.trailingValue;
                        orderItem.TrailingFlag = Constants.STR_NONE;
                        orderItem.OrderSession = Constants.STR_SESSION_NORMAL;
                        // The session switches to AMO only for cash when NSE is closed and for
                        // cash-ex when BSE is closed. Every other segment always uses the normal
                        // session.
                        if ((ReplyType.ScripCode == Constants.STR_CASH && MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.CLOSED)
                            || (ReplyType.ScripCode == Constants.STR_CASH_EX && MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.CLOSED))
                        {
                            orderItem.OrderSession = Constants.STR_SESSION_AMO;
                        }

                        // This switch uses the trimmed code and lists only the base segment
                        // constants. A code with none of these values leaves the item's expiry,
                        // symbol, mode and instrument fields unset. In each branch a bracket
                        // product with a blank trailing value takes the default for its segment
                        // from BracketDefaults.
                        switch (ReplyType.ScripCode.Trim())
                        {
                            case Constants.STR_CASH:
                            case Constants.STR_CASH_EX:
                                {
                                    // Cash orders carry no expiry, instrument, option type or
                                    // strike price, and the symbol is the full scrip name.
                                    orderItem.ExpiryDate = string.Empty;
                                    orderItem.InstrumentType = string.Empty;
                                    orderItem.OptionType = string.Empty;
                                    orderItem.StrikePrice = string.Empty;

                                    CashScripMaster pCashScripMaster = null;

                                    pCashScripMaster = (CashScripMaster)DInstrumentselected;
                                    orderItem.OrderMode = Constants.STR_ORDER_MODE;
                                    orderItem.Symbol = pCashScripMaster.ScripName;
                                    if (orderItem.ProductType == Constants.PRODUCT_BRACKET && string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                                    {
                                        orderItem.TrailingValue = ReplyType.ScripCode.Trim() == Constants.STR_CASH ? BracketDefaults.Cash : BracketDefaults.CashEx;
                                    }
                                    break;
                                }
                            case Constants.STR_DERIVATIVE:
                                {
                                    DerScripMaster pDerScripMaster = (DerScripMaster)DInstrumentselected;
                                    orderItem.OrderMode = Constants.STR_ORDER_MODE;
                                    // The scrip name is split on spaces: the first token is the
                                    // symbol and the second is a month abbreviation plus a
                                    // four-digit year. ParseExact sets the day to 1, so the value
                                    // is sent as 01-Mon-year. A name whose second token has
                                    // another form throws, and the outer handler catches it.
                                    string[] Instrument = pDerScripMaster.ScripName.Split(' ');
                                    DateTime expiry = DateTime.ParseExact(Instrument[1], "MMMyyyy", Utility.DateTimeUKFormat);
                                    orderItem.ExpiryDate = expiry.ToString("dd-MMM-yyyy", Utility.DateTimeUKFormat);
                                    orderItem.Symbol = Instrument[0];
                                    orderItem.InstrumentType = pDerScripMaster.Instrument;
                                    // Futures send STR_XX and STR_NO_STRIKE. Options send the
                                    // strike multiplied by 100, so a strike of 12.5 is sent as
                                    // 1250.
                                    if (pDerScripMaster.OptionType == Constants.STR_FUTURE_OPTION_TYPE)
                                    {
                                        orderItem.OptionType = Constants.STR_XX;
                                        orderItem.StrikePrice = Constants.STR_NO_STRIKE;
                                    }
                                    else
                                    {
                                        orderItem.OptionType = pDerScripMaster.OptionType;
                                        orderItem.StrikePrice = (pDerScripMaster.StrikePrice * 100f).ToString();
                                    }
                                    if (orderItem.ProductType == Constants.PRODUCT_BRACKET && string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                                    {
                                        orderItem.TrailingValue = BracketDefaults.Derivative;
                                    }
                                    break;
                                }
                            case Constants.STR_CURRENCY:
                                {
                                    // The currency master is looked up again by STR_CURRENCY and
                                    // the item's token instead of reusing the earlier object, and
                                    // no symbol is set in this branch. A currency instrument that
                                    // is neither future nor option leaves OptionType and
                                    // StrikePrice unset.
                                    CurrencyScripMaster pCurrencyScripMaster = (CurrencyScripMaster)ScripList.GetInstrumenSelected(Constants.STR_CURRENCY, orderItem.ScripCode);
                                    orderItem.OrderMode = Constants.STR_ORDER_MODE;
                                    orderItem.InstrumentType = pCurrencyScripMaster.Instrument;
                                    DateTime expiry = DateTime.ParseExact(pCurrencyScripMaster.ScripName.Split(' ')[1], "MMMyyyy", Utility.DateTimeUKFormat);
                                    orderItem.ExpiryDate = expiry.ToString("dd-MMM-yyyy", Utility.DateTimeUKFormat);
                                    if (pCurrencyScripMaster.InstrumentType == Constants.STR_CURRENCY_FUTURE)
                                    {
                                        orderItem.OptionType = Constants.STR_XX;
                                        orderItem.StrikePrice = Constants.STR_NO_STRIKE;
                                    }
                                    else if (pCurrencyScripMaster.InstrumentType == Constants.STR_CURRENCY_OPTION)
                                    {
                                        orderItem.OptionType = pCurrencyScripMaster.OptionType;
                                        orderItem.StrikePrice = (pCurrencyScripMaster.StrikePrice * 100f).ToString();
                                    }
                                    if (orderItem.ProductType == Constants.PRODUCT_BRACKET && string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                                    {
                                        orderItem.TrailingValue = BracketDefaults.Currency;
                                    }
                                    break;
                                }
                            case Constants.STR_COMMODITY:
                            case Constants.STR_COMMODITY_EX:
                                {
                                    CommScripMaster pCScripMaster = null;

                                    // Commodity reuses the earlier lookup while commodity-ex looks
                                    // the master up again. A null master ends the branch early and
                                    // leaves the expiry, symbol, mode and instrument fields unset.
                                    if (ReplyType.ScripCode == Constants.STR_COMMODITY)
                                    {
                                        pCScripMaster = (CommScripMaster)DInstrumentselected;
                                    }
                                    else if (ReplyType.ScripCode == Constants.STR_COMMODITY_EX)
                                    {
                                        pCScripMaster = (CommScripMaster)ScripList.GetInstrumenSelected(Constants.STR_COMMODITY_EX, scripToken);
                                    }

                                    if (pCScripMaster == null) break;
                                    string[] locateDate = pCScripMaster.ScripName.Split(' ');
                                    // As with derivatives, the second token of the scrip name is
                                    // parsed as month and year and sent as the first day of that
                                    // month.
                                    DateTime expiry = DateTime.ParseExact(locateDate[1], "MMMyyyy", Utility.DateTimeUKFormat);
                                    orderItem.ExpiryDate = expiry.ToString("dd-MMM-yyyy", Utility.DateTimeUKFormat);
                                    orderItem.Symbol = locateDate[0];
                                    orderItem.OrderMode = Constants.STR_ORDER_MODE;
                                    orderItem.InstrumentType = Constants.STR_COMMODITY_INSTRUMENT;
                                    orderItem.StrikePrice = Constants.STR_NO_STRIKE;
                                    orderItem.OptionType = Constants.STR_XX;
                                    if (orderItem.ProductType == Constants.PRODUCT_BRACKET && string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                                    {
                                        orderItem.TrailingValue = ReplyType.ScripCode.Trim() == Constants.STR_COMMODITY ? BracketDefaults.Commodity : BracketDefaults.CommodityEx;
                                    }
                                    break;
                                }
                            case Constants.STR_CURRENCY_EX:
                                {
                                    // Unlike the currency branch, currency-ex chooses between
                                    // future and option by the master's OptionType rather than its
                                    // InstrumentType. The strike is scaled by 100 in the same way.
                                    CurrencyScripMaster pCurrencyScripMaster = (CurrencyScripMaster)ScripList.GetInstrumenSelected(Constants.STR_CURRENCY_EX, orderItem.ScripCode);
                                    orderItem.OrderMode = Constants.STR_ORDER_MODE;
                                    orderItem.InstrumentType = pCurrencyScripMaster.Instrument;
                                    DateTime expiry = DateTime.ParseExact(pCurrencyScripMaster.ScripName.Split(' ')[1], "MMMyyyy", Utility.DateTimeUKFormat);
                                    orderItem.ExpiryDate = expiry.ToString("dd-MMM-yyyy", Utility.DateTimeUKFormat);
                                    if (pCurrencyScripMaster.OptionType == Constants.STR_FUTURE_OPTION_TYPE)
                                    {
                                        orderItem.OptionType = Constants.STR_XX;
                                        orderItem.StrikePrice = Constants.STR_NO_STRIKE;
                                    }
                                    else if (pCurrencyScripMaster.OptionType == Constants.STR_CURRENCY_EX_OPTION)
                                    {
                                        orderItem.OptionType = pCurrencyScripMaster.OptionType;
                                        orderItem.StrikePrice = (pCurrencyScripMaster.StrikePrice * 100f).ToString();
                                    }
                                    if (orderItem.ProductType == Constants.PRODUCT_BRACKET && string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                                    {
                                        orderItem.TrailingValue = BracketDefaults.CurrencyEx;
                                    }
                                    break;
                                }
                        }

                        // Any trailing value still blank after the segment switch is sent as
                        // STR_NONE.
                        if (string.IsNullOrWhiteSpace(orderItem.TrailingValue))
                        {
                            orderItem.TrailingValue = Constants.STR_NONE;
                        }
                        orderItem.UserId = UserInfo.LoginID;

                        // The remark is built as prefix, separator, client code, separator, local
                        // timestamp, separator, then the entry's exchange code or STR_ZERO when
                        // that code is empty. The prefix is the CM or FO API prefix for those
                        // controls and empty for any other control, so in that case the remark
                        // begins with the separator.
                        StringBuilder remark = new StringBuilder();
                        if (Utility.GetControlType() == Constants.User.NSE_CM_API)
                        {
                            remark.Append(Constants.STR_CM_API_PREFIX);
                        }
                        else if (Utility.GetControlType() == Constants.User.NSE_FO_API)
                        {
                            remark.Append(Constants.STR_FO_API_PREFIX);
                        }
                        remark.Append(Constants.FieldSeparator);
                        remark.Append(clientCode);
                        remark.Append(Constants.FieldSeparator);
                        remark.Append(Utility.GetTimeStamp(DateTime.Now));
                        remark.Append(Constants.FieldSeparator);
                        remark.Append(transData.exchCode.Length > 0 ? transData.exchCode : Constants.STR_ZERO);
                        orderItem.Remarks = remark.ToString();

                        // A dealer maps to DealerType, a terminal user to BrokerType, and any
                        // other user type to ExchangeType; the request below uses the same
                        // mapping.
                        if (Constants.CurrentUserType == Constants.UserType.DEALER)
                            orderItem.RequesterType = Constants.DealerType;
                        else if (Constants.CurrentUserType == Constants.UserType.TERMINAL)
                            orderItem.RequesterType = Constants.BrokerType;
                        else
                            orderItem.RequesterType = Constants.ExchangeType;
                        orderItem.OrderSource = Constants.STR_ORDER_SOURCE;
                        orderItem.Exchange = Utility.CurrentExchg.Trim();
                        // The serial number is the entry's index within TransNewData.
                        orderItem.SerialNo = count.ToString();
                        BRequestComm.Orders.Add(orderItem);
                        orderItems.Add(orderItem);
                    }
                    else
                    {
                        Add_Message(errorMessage, transData.clientTerminalID, count, ReplyType.ClientCode, Constants.STR_STATUS_REJECTED);
                    }

                    // Because each iteration builds at most one item, this logged count is always
                    // 0 or 1.
                    GeneralEvents.Reference.TTLogMessages(this, "POST_REPLY_MESSAGE OrderBookOrdersList Count : " + orderItems.Count);
                    APILogger.Instance.Info("POST_REPLY_MESSAGE OrderBookOrdersList Count : " + orderItems.Count);

                    // A failure while setting the side is logged here and does not stop the entry,
                    // so the request is still dispatched without it.
                    try
                    {
                        BRequestComm.BuySell = ReplyType.BuySell.Trim();
                    }
                    catch (Exception ex)
                    {
                        APILogger.Instance.Error(ex.ToString());
                        GeneralEvents.Reference.TTErrorMessages(this, ex.ToString());
                    }

                    // There are three outcomes. An accepted item is either queued for display or
                    // pushed to the server; with no item, a timeout confirmation is sent only for
                    // a pending client code.
                    if (orderItems.Count > 0)
                    {
                        if (Constants.CurrentUserType == Constants.UserType.EXCHG)
                        {
                            // An exchange user with live trades hidden gets the request queued in
                            // excodeTTServerTrades instead of pushed. The continue skips the
                            // pushedOrdersComm entry and the CAP event for this entry.
                            if (!this.TradeServerShowLiveTrades())
                            {
                                if (excodeTTServerTrades == null)
                                {
                                    // The collection is created on first use. From a worker thread
                                    // the creation is marshalled to the WPF dispatcher through a
                                    // synchronous Invoke of CreateServerTradesCollection; on the
                                    // dispatcher thread it is created directly.
                                    if ((Utility.WPFParent.Dispatcher.Thread) != (Thread.CurrentThread))
                                    {
                                        Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(CreateServerTradesCollection));
                                    }
                                    else
                                    {
                                        excodeTTServerTrades = ObservableOrderbookCollection.GetObservableCollection();
                                    }
                                }
                                excodeTTServerTrades.AddRequest(BRequestComm);
                                ShowTTServerTrades();
                                continue;
                            }
                        }

                        // The items are stored under the composite order number before the event
                        // is raised, so a later reply for that number can look them up.
                        Constants.pushedOrdersComm.AddOrders(ReportHeader.OrderNumber, orderItems);
                        BRequestComm.OrderSource = Constants.STR_ORDER_SOURCE;
                        BRequestComm.Exchange = Utility.CurrentExchg.Trim();
                        // The exchange time is formatted with FORMAT_4_NEATORS before the request
                        // is serialised.
                        BRequestComm.ExchangeTime = Constants.ExchangeTime.ToString(Constants.FORMAT_4_NEATORS);
                        if (Constants.CurrentUserType == Constants.UserType.DEALER)
                            BRequestComm.RequesterType = Constants.DealerType;
                        else if (Constants.CurrentUserType == Constants.UserType.TERMINAL)
                            BRequestComm.RequesterType = Constants.BrokerType;
                        else
                            BRequestComm.RequesterType = Constants.ExchangeType;

                        APILogger.Instance.Info("POST_REPLY_MESSAGE USER NEAT : " + APIMessageHandling.TTBoltNewTradeHandling(ReplyType));
                        // The request is raised as a CAP server event, with the request's ToString
                        // text as the payload.
                        serverEvents.DriveByEvent(this, Constants.Server.CAP, BRequestComm.ToString());
                    }
                    else if (pendingClientCodes.Count > 0)
                    {
                        // With no accepted item and the request's client code in
                        // pendingClientCodes, a twelve-field trade row is built. Field 3 holds the
                        // separator plus the client code and field 8 the segment code, and all
                        // other fields are empty. Cash and cash-ex rows go to OrderBook_ToBSE, and
                        // every other segment goes to OrderBook_ToBseAPI, each with the timeout
                        // confirmation code.
                        if (pendingClientCodes.Contains(ReplyType.ClientCode))
                        {
                            String[] Trade = { "", "", "", Constants.STR_SEPARATOR + ReplyType.ClientCode, "", "", "", "", ReplyType.ScripCode.Trim(), "", "", "" };
                            if (ReplyType.ScripCode.Trim() == Constants.STR_CASH || ReplyType.ScripCode.Trim() == Constants.STR_CASH_EX)
                            {
                                OrderBook_ToBSE(Trade, APIConstants.TransCode.WOCR_TIMEOUT_CONFIRMATION);
                            }
                            else
                            {
                                OrderBook_ToBseAPI(Trade, APIConstants.TransCode.WOCR_TIMEOUT_CONFIRMATION);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner handler end processing of this reply after being
                // logged to both sinks.
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.TTErrorMessages(this, ex.ToString());
            }
        }
        #endregion
    }
}
