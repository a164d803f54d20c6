/*
 * Builds the encoded request strings for placing, changing or cancelling orders and for margin
 * queries. GetOrderReqString works out two flags from the order's exchange, product type,
 * advanced-order type and exchange order id: whether the trader path applies and whether the
 * back-office variant applies. It then gets a report header for that choice, hands the order to a
 * builder chosen by exchange and order type, and wraps the body with the header's session id
 * through ReportHeader.ConstructRequest. GetOrderReqStringNew inserts a caller suffix into that
 * result, and the margin builders fill a fixed header and join their fields with "#". The order
 * path logs failures and returns an empty string, while the single-order margin overload returns
 * null when no client code can be found.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public static partial class OrderServiceUtility
    {
        #region Clent To Exchange Messages

        /// <summary>
        /// It is use to generate all type of encoded string for input order. 
        /// </summary>
        /// <param name="order">order object</param>
        /// <param name="orderInvoke">order invoke</param>
        /// <param name="reqIDAppend">session id + reqid</param>
        /// <param name="isBulkOrder">flag to check bulk order</param>
        /// <returns>return string </returns>
        public static string GetOrderReqStringNew(IOrder order, OrderInvoke orderInvoke = OrderInvoke.PlaceOrder, string reqIDAppend = "", bool isBulkOrder = false)
        {
            // The suffix goes just before the first request id separator, so "A<sep>B" with
            // reqIDAppend "X" becomes "AX<sep>B"; if there is no separator, as with an empty
            // result, the string comes back unchanged and the suffix is dropped.
            var orderReqString = GetOrderReqString(order, orderInvoke, isBulkOrder);
            if (orderReqString.IndexOf(Constants.RequestIdSeperator) < 0)
                return orderReqString;
            return orderReqString.Substring(0, orderReqString.IndexOf(Constants.RequestIdSeperator)) + reqIDAppend + orderReqString.Substring(orderReqString.IndexOf(Constants.RequestIdSeperator));
        }

        /// <summary>
        /// It is use to generate all type of encoded string for input order. 
        /// </summary>
        /// <param name="order">Request order object</param>
        /// <param name="orderInvoke">Invoke source</param> 
        /// <param name="isBulkOrder">BulkOrder flag</param>
        /// <returns>Return Encoded request string for placing,modifing or deleting order</returns>
        public static string GetOrderReqString(IOrder order, OrderInvoke orderInvoke = OrderInvoke.PlaceOrder, bool isBulkOrder = false)
        {
            try
            {
                // The request is logged before any checks, so orders that later produce an empty
                // string are still logged for this app user.
                if (Constants.AppUser == Constants.User.PelralixReactiveMobile)
                {
                    BOReactiveAppService.BOReactiveAppConnectionHelper.LogRequest(order, Constants.LoginId);
                }
                var isBackOffice = false;
                bool? isTrader = null;

                // Bulk orders start on the trader path whatever order.IsTrader says; for other
                // orders a null IsTrader leaves the path undecided, and the method returns empty
                // without building anything.
                if (isBulkOrder)
                    isTrader = true;
                else
                    isTrader = order.IsTrader;

                if (!isTrader.HasValue)
                {
                    return string.Empty;
                }

                // Any advanced order type clears the trader flag first, and the exchange checks
                // below may set it again, so these two steps must stay in this order.
                if (order.AdvOrdType != AdvOrderType.None)
                {
                    isTrader = false;
                }

                // All four BSE exchanges force the trader path, and back office is set only for
                // cash; for example, an advanced BSE cash order goes to
                // GetAdvBackOfficeOrderString, while an advanced BSE futures order goes to
                // GetAdvOrderString.
                if (order.Exch == Exchange.BSE || order.Exch == Exchange.BSEFNO || order.Exch == Exchange.BSECD || order.Exch == Exchange.BSECUR)
                {
                    isTrader = true;
                    isBackOffice = order.ProdType == ProductType.Cash;
                }
                else if (order.ProdType == ProductType.Commodities || !order.ExchOrderId.IsNullOrEmptyOrBlank())
                {
                    // Because this is an else-if, it only applies outside BSE: commodities, or an
                    // order that already has an exchange order id, take the trader path with back
                    // office left false.
                    isTrader = true;
                }
                else if (order.AdvOrdType != AdvOrderType.None)
                {
                    // Only advanced cash orders on the four NSE exchanges reach the back-office
                    // variant here; any other advanced order that gets this far keeps the trader
                    // flag false from the reset above.
                    if (order.ProdType == ProductType.Cash)
                    {
                        if (order.Exch == Exchange.NSE || order.Exch == Exchange.NSEFNO || order.Exch == Exchange.NSECD || order.Exch == Exchange.NSECUR)
                        {
                            isTrader = true;
                            isBackOffice = true;
                        }
                    }
                }

                // The header depends on both flags, and a null header stops the request before any
                // body is built.
                var reportHeader = GetOrderReportHeader(isTrader.Value, order, isBackOffice);
                if (reportHeader.IsNull())
                {
                    return string.Empty;
                }

                var orderReqString = string.Empty;
                // Non-advanced trader orders use GetTraderOrderString and the back-office case has
                // its own builder; every other case, trader or not, goes through
                // GetAdvOrderString.
                if (isTrader.Value == true)
                {
                    if (order.AdvOrdType == AdvOrderType.None)
                    {
                        orderReqString = GetTraderOrderString(order, reportHeader.MessageCode, orderInvoke);
                    }
                    else if (isBackOffice)
                    {
                        orderReqString = GetAdvBackOfficeOrderString(order, reportHeader.MessageCode, orderInvoke);
                    }
                    else
                    {
                        orderReqString = GetAdvOrderString(order, orderInvoke, reportHeader);
                    }
                }
                else
                {
                    orderReqString = GetAdvOrderString(order, orderInvoke, reportHeader);
                }

                // If a builder returns an empty or blank body, the result is empty rather than a
                // request holding only the header.
                if (!orderReqString.IsNullOrEmptyOrBlank())
                {
                    return ReportHeader.ConstructRequest(reportHeader.SessionId, orderReqString);
                }
                return string.Empty;
            }
            catch (Exception Ex)
            {
                // Exceptions are logged but not rethrown, so callers only see the empty string
                // returned below.
                LoggingHelper.LogMessage(GeneralEvents.Reference, "GetOrderReqString", Ex.Message + Constants.DataSeperator + Ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// Order String for the order type and exchange of the order
        /// </summary>
        /// <param name="order">Order</param>
        /// <param name="orderInvoke">Invoke Source</param>
        /// <param name="reportHeader">Report Header</param>
        /// <returns>Returns Request</returns>
        private static string GetAdvOrderString(IOrder order, OrderInvoke orderInvoke, OrderReportHeader reportHeader)
        {
            // Any order type or exchange not listed in these switches leaves the body empty, and
            // GetOrderReqString then returns an empty string for it.
            var orderRequest = string.Empty;
            switch (order.OrdType)
            {
                case OrderType.Normal:

                    // Only the NSE and NSEFNO builders take the header's message code and the
                    // invoke source; the BSE builders take just the order, apart from BSE stop
                    // loss, which also takes the invoke source, and the currency builders take
                    // just the order.
                    switch (order.Exch)
                    {
                        case Exchange.NSE:
                        case Exchange.NSEFNO:
                            orderRequest = GetNSEOrderString(order, reportHeader.MessageCode, orderInvoke);
                            break;
                        case Exchange.BSECD:
                        case Exchange.BSE:
                        case Exchange.BSEFNO:
                        case Exchange.BSECUR:
                            orderRequest = GetBSEOrderString(order);
                            break;
                        case Exchange.NSECD:
                        case Exchange.NSECUR:
                            orderRequest = GetNSECurrencyOrderString(order);
                            break;
                    }
                    break;
                case OrderType.StopLoss:

                    switch (order.Exch)
                    {
                        case Exchange.NSE:
                        case Exchange.NSEFNO:
                            orderRequest = GetNSESLOrderString(order, reportHeader.MessageCode, orderInvoke);
                            break;
                        case Exchange.BSECD:
                        case Exchange.BSE:
                        case Exchange.BSEFNO:
                        case Exchange.BSECUR:
                            orderRequest = GetBSESLOrderString(order, orderInvoke);
                            break;
                        case Exchange.NSECD:
                        case Exchange.NSECUR:
                            orderRequest = GetNSECurrencySLOrderString(order);
                            break;
                    }
                    break;
                case OrderType.TrailingStopLoss:

                    switch (order.Exch)
                    {
                        case Exchange.NSE:
                        case Exchange.NSEFNO:
                            orderRequest = GetNSETSLOrderString(order, reportHeader.MessageCode, orderInvoke);
                            break;
                        case Exchange.BSECD:
                        case Exchange.BSE:
                        case Exchange.BSEFNO:
                        case Exchange.BSECUR:
                            orderRequest = GetBSETSLOrderString(order);
                            break;
                        case Exchange.NSECD:
                        case Exchange.NSECUR:
                            orderRequest = GetNSECurrencyTSLOrderString(order);
                            break;
                    }
                    break;
            }

            return orderRequest;
        }


        #region SSO Order

        /// <summary>
        /// Picks a scrip universe from UniverseController: Futures gets the FNO list and any other
        /// product gets the cash list; exchanges other than the four listed, and any exception,
        /// return null.
        /// </summary>
        public static IScripInfo GetScripInfo(Exchange exchange, ProductType productType)
        {
            IScripInfo scripInfo = null;
            try
            {
                switch (exchange)
                {
                    case Exchange.NSE:
                    case Exchange.NSEFNO:
                        {
                            // The exchange alone does not decide the list, so NSEFNO with a cash
                            // product still returns the NSE cash scrips.
                            if (productType == ProductType.Futures)
                                return UniverseController.GetNSEFNOScrips();
                            return UniverseController.GetNSECashScrips();
                        }
                    case Exchange.BSE:
                    case Exchange.BSEFNO:
                        {
                            if (productType == ProductType.Futures)
                                return UniverseController.GetBSEFNOScrips();
                            return UniverseController.GetBSECashScrips();
                        }
                }
            }
            catch (Exception exception)
            {
                LoggingHelper.LogMessage(GeneralEvents.Reference, "GetScripInfo", exception.Message + Constants.DataSeperator + exception.StackTrace);
            }
            return scripInfo;
        }

        /// <summary>
        /// Get Scrip Inforation string to query it's magin information on SSO
        /// </summary>
        /// <param name="order">Order object</param>
        /// <param name="adminUserInfo">Admin user information details</param>
        /// <returns>SSO query Scrip Msg</returns>
        public static string GetCashScripMarginString(IOrder order, AdminUserInfo adminUserInfo)
        {
            // Key is the client code and Value is the group field; a null or blank key means no
            // query can be built, and the method returns null.
            var kvpSsoInformation = GetSsoInformation(order, adminUserInfo);
            if (kvpSsoInformation.Key.IsNullOrEmptyOrBlank())
                return null;

            var reportHeader = new OrderReportHeader();
            reportHeader.SessionId = Constants.SessionID.ToString();
            reportHeader.SenderCompId = "PLAUSUTA";
            reportHeader.TargetCompId = "SSOFO";
            reportHeader.RequestType = "102";
            reportHeader.SubscriptionType = "0";
            reportHeader.MessageCode = 1149.ToString();
            // ClientCode is derived from the request and subscription type literals set just
            // above, not from the order's client.
            reportHeader.ClientCode = SessionId.GetHashConstant(reportHeader.RequestType, reportHeader.SubscriptionType);

            // The body is scrip code, exchange name, group, client code and a trailing "0", joined
            // by "#"; for example, scrip "500325" on NSE for client "C1" gives
            // "500325#NSE#<group>#C1#0".
            var request = order.ScripCode + "#" + order.Exch.ToString() + "#" + kvpSsoInformation.Value + "#" + kvpSsoInformation.Key + "#" + "0";
            return ReportHeader.ConstructRequest(reportHeader.SessionId, request);
        }

        /// <summary>
        /// Returns a pair of client code and group. An admin without advanced orders, which needs
        /// both the app constant and the shared setting, uses the order's client code, falling back
        /// to the shared working client, with ADMIN. An admin with advanced orders needs
        /// adminUserInfo and uses its ProClientCode and RmCode. A super user follows the first
        /// admin rule, and every other user falls back to LoginId with USER.
        /// </summary>
        private static KeyValuePair<string, string> GetSsoInformation(IOrder order, AdminUserInfo adminUserInfo)
        {
            try
            {
                switch (Constants.AppUser)
                {
                    case Constants.User.Admin:
                        {
                            if (!(Constants.IsAdvanceOrderAllowed && Shared.GetSharedDataManager().IsAdvanceOrderEnabled))
                            {
                                return new KeyValuePair<string, string>(order.ClientCode.IsNullOrEmptyOrBlank() ? Shared.WorkingClientCode : order.ClientCode, Constants.ADMIN);
                            }
                            if (adminUserInfo.IsNull())
                            {
                                // A null key here, as on an exception below, tells
                                // GetCashScripMarginString to return null.
                                return new KeyValuePair<string, string>(null, null);
                            }
                            return new KeyValuePair<string, string>(adminUserInfo.ProClientCode, adminUserInfo.RmCode);
                        }
                    case Constants.User.Super:
                        {
                            return new KeyValuePair<string, string>(order.ClientCode.IsNullOrEmptyOrBlank() ? Shared.WorkingClientCode : order.ClientCode, Constants.ADMIN);
                        }
                    default:
                        {
                            return new KeyValuePair<string, string>(order.ClientCode.IsNullOrEmptyOrBlank() ? Constants.LoginId : order.ClientCode, Constants.USER);
                        }
                }
            }
            catch (Exception exeption)
            {
                LoggingHelper.LogMessage(GeneralEvents.Reference, "GetSsoInformation", exeption.Message + Constants.DataSeperator + exeption.StackTrace);
            }
            return new KeyValuePair<string, string>(null, null);
        }

        /// <summary>
        /// Get Scrip Inforation string to query it's magin information on SSO
        /// </summary>
        /// <param name="custId">CustId</param>
        /// <param name="groupId"> Group Id</param>
        /// <param name="scripList">Scrip List</param>
        /// <returns>SSO query Scrip Msg</returns>
        public static string GetCashScripMarginString(string custId, string groupId, string[] scripList)
        {
            // The header matches the single-order overload except for the message code; this
            // overload has no try block, so exceptions, such as a null scripList, reach the
            // caller.
            var reportHeader = new OrderReportHeader();
            reportHeader.SessionId = Constants.SessionID.ToString();
            reportHeader.SenderCompId = "PLAUSUTA";
            reportHeader.TargetCompId = "SSOFO";
            reportHeader.RequestType = "102";
            reportHeader.SubscriptionType = "0";
            reportHeader.MessageCode = 1153.ToString();
            reportHeader.ClientCode = SessionId.GetHashConstant(reportHeader.RequestType, reportHeader.SubscriptionType);

            var scricpsCodeList = string.Empty;
            // Each scrip code is followed by "|", and an empty array leaves the list empty, so the
            // request then starts with "#".
            for (int i = 0; i < scripList.Length; i++)
            {
                scricpsCodeList = scricpsCodeList + scripList[i] + "|";
            }
            scricpsCodeList = scricpsCodeList.TrimEnd(',');

            // The fields follow the single-order overload's order: scrip codes, then group, then
            // customer, then "0".
            var request = scricpsCodeList + "#" + groupId + "#" + custId + "#" + "0";
            return ReportHeader.ConstructRequest(reportHeader.SessionId, request);
        }
        #endregion SSO Order


        #endregion Clent To Exchange Messages


    }
}
