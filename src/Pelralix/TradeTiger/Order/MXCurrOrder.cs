/*
 * Turns one OrderInfo for the MX exchange segment into the text of an outgoing order request, and
 * builds a tilde-separated message line from it. PopulateNormalOrder picks a new, modify or cancel
 * request by order type, fills it through OrderReflector setters and returns its string form.
 * PopulateAdvanceOrder wraps a single bulk item in a bulk request instead. Both resolve the
 * instrument through TSEntryPoint, may rewrite the expiry, item code or stop loss on the caller's
 * OrderInfo, and record the header string with OrderReportGenerator. The advance path also adds
 * the item list to Constants.pushedOrdersComm under that header string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Implements IOrderOld for MX orders and holds no state of its own; every value comes from the
    /// OrderInfo argument, Constants, StringFunctions, OrderReflector or configuration.
    /// </summary>
    public class MXCurrOrder : IOrderOld
    {
        public MXCurrOrder()
        {

        }

        #region IOrderOld Members

        /// <summary>
        /// Returns the request string for a new, RMS or MML order (one shape), a modify order or a
        /// cancel order. Any other order type is logged, and an empty string is returned. An
        /// exception is caught and logged and also yields an empty string, so callers cannot tell a
        /// failure from an unsupported type by the return value.
        /// </summary>
        public string PopulateNormalOrder(OrderInfo orderInfo)
        {
            try
            {
                /* Preparing Report Header */
                string strOrder = string.Empty;
                OrderReportHeader header = new OrderReportHeader();
                // The header is filled before the switch because every branch copies its time
                // fields into the request and passes header.GetString() to the order entry report.
                header.SessionID = Convert.ToString(Constants.SessionID);
                // Product name and product version are joined with no separator between them.
                header.SourceInfo = Convert.ToString(ConfigurationHandler.GetAppSettingsValue("productname")) + Convert.ToString(ConfigurationHandler.GetAppSettingsValue("productversion"));
                // Each time field reads DateTime.Now on its own and formats it with the current
                // culture, so the three values can differ by the time between the calls.
                header.TransactionTime = Convert.ToString(DateTime.Now);
                header.LocalTime = Convert.ToString(DateTime.Now);
                header.ServerTime = Convert.ToString(DateTime.Now);
                header.UserIP = Convert.ToString(Pelralix.TradeTiger.Global.GeneralFunctions.GetIP());
                switch (OrderReflector.GetOrderType(orderInfo))
                {
                    case Constants.OrderType.NewOrder:
                    case Constants.OrderType.RMSOrder:
                    case Constants.OrderType.MMLOrder:
                        // Each branch sets its own command code, and that code becomes part of the
                        // header string recorded in the report.
                        header.Command = 1280.ToString();
                        NewOrder newOrder = new NewOrder();
                        OrderReflector.SetOrderReportHeaderTime(newOrder, header);
                        OrderReflector.SetUserCode(newOrder, OrderReflector.GetEffectivePartnerCode(orderInfo));
                        OrderReflector.SetProtectionSpanTime(newOrder, StringFunctions.GetDefaultValue());
                        OrderReflector.SetExpirySpanTime(newOrder, StringFunctions.GetDefaultValue());
                        OrderReflector.SetDerivativesType(newOrder, StringFunctions.GetCommodity());
                        OrderReflector.SetBranchID(newOrder, StringFunctions.GetBranchCode());
                        // The lookup result is cast straight to CurrencyScripMaster, so a result
                        // of any other type throws InvalidCastException, which the catch below
                        // turns into an empty return.
                        CurrencyScripMaster instrumentDetails = (CurrencyScripMaster)TSEntryPoint.SearchInstrument(Constants.ExchangeSegment.MX, OrderReflector.GetInstrumentIdentifier(orderInfo));

                        // When the instrument's expiry differs from the order's, the order's
                        // expiry is replaced with the nearest one in the symbol's expiry list. The
                        // instrument is then looked up again with the identifier read after that
                        // change. This permanently changes the caller's OrderInfo.
                        if (instrumentDetails.Expiry != OrderReflector.GetExpiryDate(orderInfo))
                        {

                            OrderReflector.SetExpiryDate(orderInfo, OrderReflector.GetNearestExpiry(OrderReflector.GetExpiryList(OrderReflector.GetSymbol(orderInfo)), OrderReflector.GetExpiryDate(orderInfo)));
                            instrumentDetails = (CurrencyScripMaster)TSEntryPoint.SearchInstrument(Constants.ExchangeSegment.MX, OrderReflector.GetInstrumentIdentifier(orderInfo));
                        }
                        // Split() with no arguments splits on whitespace, so only the first token
                        // of the expiry text is kept; "A B" becomes "A".
                        OrderReflector.SetMarketType(newOrder, OrderReflector.GetExpiryDate(orderInfo).Split()[0]);
                        // The instrument name is set only for instruments that carry an Option
                        // value; otherwise it is left at whatever the NewOrder constructor gives
                        // it.
                        if (instrumentDetails.Option != null)
                        {
                            OrderReflector.SetInstrumentName(newOrder, OrderReflector.FormatValue(instrumentDetails.Option, StringFunctions.GetOptionFormat()));
                        }
                        OrderReflector.SetSeries(newOrder, instrumentDetails.Series);
                        // A hyphen strike price marks an instrument with no strike, and both
                        // strike and option type are sent as "0".
                        if (instrumentDetails.StrikePrice == Constants.HYPHEN)
                        {
                            OrderReflector.SetStrikePrice(newOrder, "0");
                            OrderReflector.SetOptionType(newOrder, "0");
                        }
                        else
                        {
                            OrderReflector.SetStrikePrice(newOrder, instrumentDetails.StrikePrice);
                            // The option type field carries the strike value scaled by 100 as a
                            // float, for example 72.5 becomes 7250 and is sent as "7250".
                            float value = instrumentDetails.StrikePriceValue * 100f;
                            OrderReflector.SetOptionType(newOrder, value.ToString());
                        }
                        OrderReflector.SetOrderRouting(newOrder, StringFunctions.GetNo());
                        OrderReflector.SetValidityDate(newOrder, OrderReflector.GetExpireBy(orderInfo));
                        OrderReflector.SetTerminalCode(newOrder, OrderReflector.GetTerminalCode(orderInfo));
                        string sExchangeTradeType = OrderReflector.GetExchangeTradeType(orderInfo).ToString();
                        OrderReflector.SetSegment(newOrder, sExchangeTradeType);
                        int ErrorStatus = OrderReflector.GetPendingMailWaiverStatus(orderInfo);
                        OrderReflector.SetIsPendingMail(newOrder, Convert.ToString(ErrorStatus));
                        int replay = OrderReflector.GetReplayAllowed(orderInfo);
                        OrderReflector.SetIsReplayAllowed(newOrder, Convert.ToString(replay));
                        // The alert bid is compared as trimmed text, so only an exact match with
                        // the zero value text takes the fixed zero branch.
                        if (string.Compare(Convert.ToString(OrderReflector.GetAlertBid(orderInfo)).Trim(), StringFunctions.GetZeroValue()) == 0)
                        {
                            OrderReflector.SetAlertSPTriggerPriceZeros(newOrder, StringFunctions.GetZero());
                        }
                        else
                        {
                            // The stored value is divided by 10000 and cut at the decimal point,
                            // which keeps only the integer part; 1234567 gives 123.4567 and is
                            // sent as "123".
                            OrderReflector.SetAlertSPTriggerPriceZeros(newOrder, (Convert.ToDecimal(OrderReflector.GetAlertBid(orderInfo)) / 10000m).ToString().Split('.')[0]);
                        }
                        OrderReflector.SetAlertMessage(newOrder, StringFunctions.GetEmptyString());
                        OrderReflector.SetAlertSPPrice(newOrder, StringFunctions.GetZero());
                        // Same scaling as the alert bid, but with no zero check, so a zero trigger
                        // price goes through the division and becomes "0".
                        OrderReflector.SetTriggerPrice(newOrder, (Convert.ToDecimal(OrderReflector.GetTriggerPrice(orderInfo)) / 10000m).ToString().Split('.')[0]);
                        OrderReflector.SetUserID(newOrder, OrderReflector.GetDefaultClientCode());
                        // Only parent partner and parent franchisee users send the session login
                        // ID; every other user type sends an empty login ID.
                        if (OrderReflector.GetUserType() == Constants.UserType.ParentPartner || OrderReflector.GetUserType() == Constants.UserType.ParentFranchisee)
                        {
                            OrderReflector.SetLoginId(newOrder, Constants.LoginID);
                        }
                        else
                        {
                            OrderReflector.SetLoginId(newOrder, StringFunctions.GetEmptyString());
                        }
                        OrderReflector.SetFormName(newOrder, Constants.LoginID);
                        OrderReflector.SetSource(newOrder, StringFunctions.GetPartnerSourceCode());
                        OrderReflector.SetExchange(newOrder, OrderReflector.GetOrderEntryReasonCode(orderInfo));
                        // The request string is taken before the report call, so a failure while
                        // reporting still reaches the catch and the method returns empty.
                        strOrder =  newOrder.ToString();
                        OrderReportGenerator.AddOrderEntryReport(header.GetString(), orderInfo);
                        break;
                    case Constants.OrderType.ModifyOrder:
                        header.Command = 1281.ToString();
                        ModifyOrder modifyOrder = new ModifyOrder();
                        OrderReflector.SetOrderReportHeaderTime(modifyOrder, header);
                        OrderReflector.SetUserCode(modifyOrder, OrderReflector.GetEffectivePartnerCode(orderInfo));
                        // Modify and cancel requests identify the existing order by its item code,
                        // unlike new orders, which have none.
                        OrderReflector.SetItemCode(modifyOrder, OrderReflector.GetItemCode(orderInfo));
                        OrderReflector.SetBranchID(modifyOrder, StringFunctions.GetBranchCode());
                        OrderReflector.SetTerminalCode(modifyOrder, OrderReflector.GetTerminalCode(orderInfo));
                        int iPendingMailStatus = OrderReflector.GetPendingMailWaiverStatus(orderInfo);
                        OrderReflector.SetIsPendingMail(modifyOrder, Convert.ToString(iPendingMailStatus));
                        OrderReflector.SetIsReplayAllowed(modifyOrder, Convert.ToString(OrderReflector.GetReplayAllowed(orderInfo)));
                        if (string.Compare(Convert.ToString(OrderReflector.GetAlertBid(orderInfo)).Trim(), StringFunctions.GetZeroValue()) == 0)
                        {
                            OrderReflector.SetAlertSPTriggerPriceZeros(modifyOrder, StringFunctions.GetZero());
                        }
                        else
                        {
                            OrderReflector.SetAlertSPTriggerPriceZeros(modifyOrder, (Convert.ToDecimal(OrderReflector.GetAlertBid(orderInfo)) / 10000m).ToString().Split('.')[0]);
                        }
                        OrderReflector.SetTriggerPrice(modifyOrder, (Convert.ToDecimal(OrderReflector.GetTriggerPrice(orderInfo)) / 10000m).ToString().Split('.')[0]);
                        if (OrderReflector.GetUserType() == Constants.UserType.ParentPartner || OrderReflector.GetUserType() == Constants.UserType.ParentFranchisee)
                        {
                            OrderReflector.SetLoginId(modifyOrder, Constants.LoginID);
                        }
                        else
                        {
                            OrderReflector.SetLoginId(modifyOrder, StringFunctions.GetEmptyString());
                        }
                        // Unlike the new order branch, the form name here is the CMTP text, the
                        // login ID goes into Source, and the user ID is the order's own client
                        // code, not the default one.
                        OrderReflector.SetFormName(modifyOrder, StringFunctions.GetCMTP());
                        OrderReflector.SetAccessoryInfo(modifyOrder, OrderReflector.GetAccessoryInfo(orderInfo));
                        OrderReflector.SetUserID(modifyOrder, OrderReflector.GetClientCode(orderInfo));
                        OrderReflector.SetSource(modifyOrder, Constants.LoginID);
                        strOrder =  modifyOrder.ToString();
                        OrderReportGenerator.AddOrderEntryReport(header.GetString(), orderInfo);
                        break;
                    case Constants.OrderType.CancelOrder:
                        header.Command = 1282.ToString();
                        // A cancel request carries only identity fields: user code, item code,
                        // branch, client code and login ID, with no price, instrument or terminal
                        // data.
                        CancelOrder cancelOrder = new CancelOrder();
                        OrderReflector.SetOrderReportHeaderTime(cancelOrder, header);
                        OrderReflector.SetUserCode(cancelOrder, OrderReflector.GetEffectivePartnerCode(orderInfo));
                        OrderReflector.SetItemCode(cancelOrder, OrderReflector.GetItemCode(orderInfo));
                        OrderReflector.SetBranchID(cancelOrder, StringFunctions.GetBranchCode());
                        OrderReflector.SetUserID(cancelOrder, OrderReflector.GetClientCode(orderInfo));
                        if (OrderReflector.GetUserType() == Constants.UserType.ParentPartner || OrderReflector.GetUserType() == Constants.UserType.ParentFranchisee)
                        {
                            OrderReflector.SetLoginId(cancelOrder, Constants.LoginID);
                        }
                        else
                        {
                            OrderReflector.SetLoginId(cancelOrder, StringFunctions.GetEmptyString());
                        }
                        strOrder =  cancelOrder.ToString();
                        OrderReportGenerator.AddOrderEntryReport(header.GetString(), orderInfo);
                        break;
                    default:
                        // An unmatched type only logs; strOrder stays empty and no report entry is
                        // added.
                        GeneralEvents.Reference.InvokeLogErrorEvent(this, StringFunctions.GetTheTypeOfRequestIs() + OrderReflector.GetOrderType(orderInfo).ToString());
                        break;
                }
                return strOrder;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.InvokeLogErrorEvent(this, StringFunctions.GetExceptionIn() + e.StackTrace + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a bulk commodity request holding exactly one item for the given order and returns
        /// its string form. It registers the item list in Constants.pushedOrdersComm and adds a
        /// report entry. Unlike PopulateNormalOrder, it logs and rethrows exceptions, so the caller
        /// sees the failure.
        /// </summary>
        public string PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Convert.ToString(Constants.SessionID);
                header.Command = 1807.ToString();
                header.UserIP = Convert.ToString(Pelralix.TradeTiger.Global.GeneralFunctions.GetIP());
                // The source info joins the header's local time and user IP with, when GethFromGTO
                // is positive, the time text and that value; zero or a negative value adds
                // nothing.
                header.SourceInfo = OrderReflector.GetLocalTime(header) + OrderReflector.GetUserIP(header) + (OrderReflector.GethFromGTO(orderInfo) > 0 ? StringFunctions.GetTime() + Convert.ToString(OrderReflector.GethFromGTO(orderInfo)) : string.Empty);
                header.TransactionTime = Convert.ToString(DateTime.Now);
                header.LocalTime = Convert.ToString(DateTime.Now);
                header.ServerTime = Convert.ToString(DateTime.Now);
                // lstBulkOrderItems and newBulkOrderRequest.Orders both get the same single item:
                // the request carries it for sending, and the list is what is kept in
                // pushedOrdersComm.
                List<BulkorderItemComm> lstBulkOrderItems;
                BulkOrderRequestCommodity newBulkOrderRequest;
                BulkorderItemComm newBulkOrder;

                lstBulkOrderItems = new List<BulkorderItemComm>();
                newBulkOrderRequest = new BulkOrderRequestCommodity();
                newBulkOrderRequest.HeaderInfo = header;

                newBulkOrder = new BulkorderItemComm();
                // An empty item code is written back to the OrderInfo as zero before being copied,
                // so new orders with no item code still send a value, and the caller's object
                // keeps the zero.
                if (StringFunctions.IsEmptyString(OrderReflector.GetItemCode(orderInfo)))
                {
                    OrderReflector.SetItemCode(orderInfo, StringFunctions.GetZero());
                }
                OrderReflector.SetItemCode(newBulkOrder, OrderReflector.GetItemCode(orderInfo));
                OrderReflector.SetUserCode(newBulkOrder, OrderReflector.GetEffectivePartnerCode(orderInfo));
                // The name built from the order is overwritten further down when the instrument
                // has an Option value.
                OrderReflector.SetInstrumentName(newBulkOrder, OrderReflector.FormatInstrumentName(orderInfo));
                OrderReflector.SetDerivativesType(newBulkOrder, StringFunctions.GetCommodity());
                CurrencyScripMaster instrumentDetails = (CurrencyScripMaster)TSEntryPoint.SearchInstrument(Constants.ExchangeSegment.MX, OrderReflector.GetInstrumentIdentifier(orderInfo));

                // Same expiry correction as in PopulateNormalOrder: the caller's expiry is moved
                // to the nearest listed expiry, and the instrument is looked up again.
                if (instrumentDetails.Expiry != OrderReflector.GetExpiryDate(orderInfo))
                {
                    OrderReflector.SetExpiryDate(orderInfo, OrderReflector.GetNearestExpiry(OrderReflector.GetExpiryList(OrderReflector.GetSymbol(orderInfo)), OrderReflector.GetExpiryDate(orderInfo)));
                    instrumentDetails = (CurrencyScripMaster)TSEntryPoint.SearchInstrument(Constants.ExchangeSegment.MX, OrderReflector.GetInstrumentIdentifier(orderInfo));
                }
                OrderReflector.SetSymbol(newBulkOrder, instrumentDetails.Symbol);
                // Only the part of the expiry before the first expiry separator character is sent.
                OrderReflector.SetExpiryDate(newBulkOrder, instrumentDetails.Expiry.Split(StringFunctions.GetExpirySeparator().ToCharArray())[0]);

                if (instrumentDetails.Option != null)
                {
                    OrderReflector.SetInstrumentName(newBulkOrder, OrderReflector.FormatValue(instrumentDetails.Option, StringFunctions.GetBulkOptionFormat()));
                }
                OrderReflector.SetBranchID(newBulkOrder, StringFunctions.GetBranchCode());
                OrderReflector.SetSeries(newBulkOrder, instrumentDetails.Series);
                if (instrumentDetails.StrikePrice == Constants.HYPHEN)
                {
                    OrderReflector.SetStrikePrice(newBulkOrder, "0");
                    OrderReflector.SetOptionType(newBulkOrder, "0");
                }
                else
                {
                    OrderReflector.SetStrikePrice(newBulkOrder, instrumentDetails.StrikePrice);
                    // Strike scaled by 100 into the option type field, as in the normal order
                    // path; 72.5 becomes "7250".
                    float value = instrumentDetails.StrikePriceValue * 100f;
                    OrderReflector.SetOptionType(newBulkOrder, value.ToString());
                }
                OrderReflector.SetSegment(newBulkOrder, OrderReflector.GetExchangeTradeType(orderInfo).ToString());
                OrderReflector.SetIsPendingMail(newBulkOrder, Convert.ToString(OrderReflector.GetPendingMailWaiverStatus(orderInfo)));
                if (string.Compare(Convert.ToString(OrderReflector.GetAlertBid(orderInfo)).Trim(), StringFunctions.GetZeroValue()) == 0)
                {
                    OrderReflector.SetAlertSPTriggerPriceZeros(newBulkOrder, StringFunctions.GetZero());
                }
                else
                {
                    OrderReflector.SetAlertSPTriggerPriceZeros(newBulkOrder, (Convert.ToDecimal(OrderReflector.GetAlertBid(orderInfo)) / 10000m).ToString().Split('.')[0]);
                }
                OrderReflector.SetTriggerPrice(newBulkOrder, (Convert.ToDecimal(OrderReflector.GetTriggerPrice(orderInfo)) / 10000m).ToString().Split('.')[0]);
                OrderReflector.SetIsReplayAllowed(newBulkOrder, Convert.ToString(OrderReflector.GetReplayAllowed(orderInfo)));
                OrderReflector.SetAccessoryInfo(newBulkOrder, OrderReflector.GetAccessoryInfo(orderInfo));
                // An empty stop loss is set to zero on the OrderInfo first, because
                // Convert.ToDecimal throws FormatException on an empty string.
                if (StringFunctions.IsEmptyString(OrderReflector.GetStopLossPrice(orderInfo)))
                {
                    OrderReflector.SetStopLossPrice(orderInfo, StringFunctions.GetZero());
                }
                // Scaled by 10000 and cut to its integer part; 50000 gives 5 and is sent as "5".
                OrderReflector.SetStopLossPrice(newBulkOrder, (Convert.ToDecimal(OrderReflector.GetStopLossPrice(orderInfo)) / 10000m).ToString().Split('.')[0]);
                // This switch sets the item's alert message and user ID. SPAverageOrder is treated
                // like a new order here. A type not listed leaves both fields unset.
                switch (OrderReflector.GetOrderType(orderInfo))
                {
                    case Constants.OrderType.NewOrder:
                    case Constants.OrderType.RMSOrder:
                    case Constants.OrderType.MMLOrder:
                    case Constants.OrderType.SPAverageOrder:
                        OrderReflector.SetAlertMessage(newBulkOrder, StringFunctions.GetNewOrder());
                        // When no default client code is set, the not-applicable text is sent as
                        // the user ID, so the field is never empty for new orders.
                        if (StringFunctions.IsEmptyString(OrderReflector.GetDefaultClientCode()))
                        {
                            OrderReflector.SetUserID(newBulkOrder, StringFunctions.GetNotApplicable());
                        }
                        else
                        {
                            OrderReflector.SetUserID(newBulkOrder, OrderReflector.GetDefaultClientCode());
                        }
                        break;
                    case Constants.OrderType.ModifyOrder:
                        OrderReflector.SetAlertMessage(newBulkOrder, StringFunctions.GetModifyOrder());
                        OrderReflector.SetUserID(newBulkOrder, OrderReflector.GetClientCode(orderInfo));
                        break;
                    case Constants.OrderType.CancelOrder:
                        OrderReflector.SetAlertMessage(newBulkOrder, StringFunctions.GetCancelOrder());
                        OrderReflector.SetUserID(newBulkOrder, OrderReflector.GetClientCode(orderInfo));
                        break;
                }
                OrderReflector.SetAlertTerm(newBulkOrder, StringFunctions.GetNotApplicable());
                OrderReflector.SetOrderRouting(newBulkOrder, StringFunctions.GetNo());
                OrderReflector.SetLoginId(newBulkOrder, StringFunctions.GetEmptyString());
                OrderReflector.SetFormName(newBulkOrder, Constants.LoginID);
                // The same item instance goes into the request's Orders and into the list kept in
                // pushedOrdersComm, so later changes to one are seen through the other.
                newBulkOrderRequest.Orders.Add(newBulkOrder);
                lstBulkOrderItems.Add(newBulkOrder);
                // The bulk reference ID is the order's symbol, which may differ from
                // instrumentDetails.Symbol used for the item.
                OrderReflector.SetBulkOrderRefId(newBulkOrderRequest, OrderReflector.GetSymbol(orderInfo));
                OrderReflector.SetOrderFlag(newBulkOrderRequest, StringFunctions.GetEmptyString());
                OrderReflector.SetSourceInfo(newBulkOrderRequest, Constants.LoginID.Trim());
                // Only the date part of the exchange time converted to UTC is formatted, so the
                // time of day is dropped.
                DateTime UTCDateTime = Constants.ExchangeTime.ToUniversalTime();
                OrderReflector.SetTransactionTime(newBulkOrderRequest, OrderReflector.FormatValue(UTCDateTime.Date, StringFunctions.GetTransactionTimeFormat()));
                // The form name carries the numeric value of the user type enum, for example "2"
                // for a member whose underlying value is 2.
                OrderReflector.SetFormName(newBulkOrderRequest, Convert.ToString((int)OrderReflector.GetUserType()));
                // The alert bid is chosen by the session's user kind; any kind other than the
                // three listed leaves it unset.
                switch (Constants.UserID)
                {
                    case Constants.User.Institutional:
                        OrderReflector.SetAlertBid(newBulkOrder, StringFunctions.GetBulkInstitutionalOrderRequest());
                        break;
                    case Constants.User.InstitutionalAux:
                        OrderReflector.SetAlertBid(newBulkOrder, StringFunctions.GetBulkInstitutionalOrderRequestAux());
                        break;
                    case Constants.User.Advance:
                        OrderReflector.SetAlertBid(newBulkOrder, StringFunctions.GetDefaultValue());
                        break;
                }
                OrderReflector.SetProductType(newBulkOrder, Constants.ProductId);
                OrderReflector.SetTerminalCode(newBulkOrder, OrderReflector.GetTerminalCode(orderInfo));
                OrderReflector.SetPartnerWebLoginID(newBulkOrder, string.Empty);
                OrderReflector.SetWFICPartnerCode(newBulkOrder, OrderReflector.GetWFICPartnerCode());
                OrderReflector.SetSource(newBulkOrderRequest, StringFunctions.GetPartnerSourceCode());
                OrderReflector.SetExchange(newBulkOrderRequest, OrderReflector.GetOrderEntryReasonCode(orderInfo));
                // Sets the request-level accessory info by order type. SPAverageOrder is not
                // listed here, so for that type the request's accessory info is left unset even
                // though the item got the new order message.
                switch (OrderReflector.GetOrderType(orderInfo))
                {
                    case Constants.OrderType.NewOrder:
                    case Constants.OrderType.RMSOrder:
                    case Constants.OrderType.MMLOrder:
                        OrderReflector.SetAccessoryInfo(newBulkOrderRequest, StringFunctions.GetNewOrder());
                        break;
                    case Constants.OrderType.ModifyOrder:
                        OrderReflector.SetAccessoryInfo(newBulkOrderRequest, StringFunctions.GetModifyOrder());
                        break;
                    case Constants.OrderType.CancelOrder:
                        OrderReflector.SetAccessoryInfo(newBulkOrderRequest, StringFunctions.GetCancelOrder());
                        break;
                }
                // The header string is registered before the report call; if this Add throws, no
                // report entry is written and the exception is rethrown to the caller.
                Constants.pushedOrdersComm.Add(header.GetString(), lstBulkOrderItems);
                OrderReportGenerator.AddOrderEntryReport(header.GetString(), orderInfo);
                return newBulkOrderRequest.ToString();
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.InvokeLogErrorEvent(this, StringFunctions.GetExceptionInAdvanceOrder() + e.StackTrace + StringFunctions.GetSeparator() + e.Message);
                // A bare throw rethrows the same exception with its original stack trace after
                // logging.
                throw;
            }
        }

        /// <summary>
        /// Builds a four-field tilde-separated line: order content, a hyphen for institutional
        /// users or the login ID otherwise, a reply text chosen from the disclosed quantity field,
        /// and the SubBroker value. When SubBroker is 1 and the expiry differs from the last expiry
        /// date, LoginIDif on the caller's OrderInfo is cleared first.
        /// </summary>
        public static string MessengerOrderInfo(OrderInfo orderInfo)
        {

            if (OrderReflector.GetSubBroker(orderInfo) == 1)
            {
                if (OrderReflector.GetExpiryDate(orderInfo) != OrderReflector.GetLastExpiryDate(orderInfo))
                {
                    OrderReflector.SetLoginIDif(orderInfo, string.Empty);
                }
            }
            // Append returns the same StringBuilder, so the reassignments below keep building one
            // instance.
            StringBuilder builder = new StringBuilder();

            builder = builder.Append(OrderReflector.GetContent(orderInfo)).Append(StringFunctions.GetTildaSeparator());
            if (Constants.UserID == Constants.User.Institutional || Constants.UserID == Constants.User.InstitutionalAux)
            {
                builder = builder.Append(StringFunctions.GetHyphen()).Append(StringFunctions.GetTildaSeparator());
            }
            else
            {
                builder = builder.Append(StringFunctions.GetLoginId()).Append(StringFunctions.GetTildaSeparator());
            }
            // The disclosed quantity text chooses the third field: the buy-advance text maps to
            // one reply, the sell-advance text to another, and null or any other value gives an
            // empty field, still followed by a separator so the field count stays at four.
            string DisclosedQuantity = OrderReflector.GetDisclosedQuantity(orderInfo);
            if (DisclosedQuantity != null)
            {
                if (DisclosedQuantity == StringFunctions.GetBuyAdvance())
                {
                    builder = builder.Append(StringFunctions.GetMsgEnMessageReply()).Append(StringFunctions.GetTildaSeparator());
                }
                else if (DisclosedQuantity == StringFunctions.GetSellAdvance())
                {
                    builder = builder.Append(StringFunctions.GetRetMessageReply()).Append(StringFunctions.GetTildaSeparator());
                }
                else
                {
                    builder = builder.Append(string.Empty).Append(StringFunctions.GetTildaSeparator());
                }
            }
            else
            {
                builder = builder.Append(string.Empty).Append(StringFunctions.GetTildaSeparator());
            }
            // The last field has no trailing separator.
            builder = builder.Append(OrderReflector.GetSubBroker(orderInfo));
            return builder.ToString();
        }

        /// <summary>
        /// Every call throws NotSupportedException, so lists of orders are not handled for MX here;
        /// only single orders through PopulateAdvanceOrder are supported.
        /// </summary>
        public string PopulateAdvanceBulklstOrder(List<OrderInfo> lstOrderInfo)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
