/*
 * Builds the order message sent to the trading terminal from an IOrder, and provides helpers that
 * map exchange names, order categories, validity dates and an Ignite channel code.
 * OrderStringTrader scales prices to whole numbers per exchange and appends "KEY=VALUE~" fields in
 * a fixed sequence. It branches on the exchange for the instrument and contract fields, then adds
 * a "|"-delimited section of positional fields followed by the text from GetOptExpiryTrader. All
 * methods read shared static state from Constants, Utility and MarketData. Each method that
 * catches an exception logs it and returns an empty string instead of a partial value.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.OrderServices
{
    public static partial class OrderServiceUtility
    {
        #region Order Processors

        //**************** Terminal order String   ************************//

        private static string OrderStringTrader(IOrder order, string tag, OrderInvoke invoke)
        {
            // Any exception while building the message is logged and the method returns "", so a
            // caller never receives a half-built string.
            try
            {
                // These stay "" for an exchange outside both case lists below, which leaves
                // PRICE=, TRIGGERPRICE= and DISCLOSEDQUANTITY= with empty values.
                string fDIGIT_LTP = "", fDIGIT_TRIGGERdata = "", fDIGIT_AMOIT = "";
                StringBuilder OrderString = new StringBuilder();
                string dpId, dealerId;
                decimal strikePrice;
                Exchange exch = order.Exchange;
                switch (exch)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                    case Exchange.NFO:
                    case Exchange.CUR:
                    case Exchange.BFO:
                    case Exchange.CSB:

                        // Prices are sent in hundredths and truncated, not rounded, at the decimal
                        // point: 123.455 * 100 = 12345.500, which is sent as "12345".
                        // InvariantCulture guarantees that '.' is the separator being split on.
                        fDIGIT_LTP = (order.OrderPrice * 100).ToString(CultureInfo.InvariantCulture).Split('.')[0];
                        fDIGIT_TRIGGERdata = (order.TriggerPrice * 100).ToString(CultureInfo.InvariantCulture).Split('.')[0];
                        // The disclosed quantity is scaled by the same factor as the prices and
                        // cut at '.'.
                        fDIGIT_AMOIT = (order.DisclosedQuantity * 100m).ToString().Split('.')[0];

                        break;
                    case Exchange.MCX:
                    case Exchange.COM:
                        // MCX and COM carry four implied decimals: 5234.5 * 10000 = 52345000.0000,
                        // which is sent as "52345000".
                        fDIGIT_LTP = (order.OrderPrice * 10000).ToString(CultureInfo.InvariantCulture).Split('.')[0];
                        fDIGIT_TRIGGERdata = (order.TriggerPrice * 10000).ToString(CultureInfo.InvariantCulture).Split('.')[0];
                        fDIGIT_AMOIT = (order.DisclosedQuantity * 10000m).ToString().Split('.')[0];

                        break;
                }

                OrderString.Append("LOGINID=").Append(order.OriginalLogin).Append("~");
                OrderString.Append("EXCHANGETOKEN=").Append(order.ExchangeToken).Append("~").Append("EXCHANGEORDERNO=").Append(order.ExchangeOrderNo).Append("~").Append("TOKEN=");
                OrderString.Append(Utility.GetToken(order.Exchange, order.ScripCode)).Append("~").Append("SCRIPCODE=");

                // NSE and BSE send the full scrip code. Other exchanges send only the text before
                // the first '-', for example "ABC-FUT" becomes "ABC". A code with no '-' is sent
                // whole.
                if (order.Exchange == Exchange.NSE || order.Exchange == Exchange.BSE)
                    OrderString.Append(order.ScripCode);
                else
                    OrderString.Append(order.ScripCode.Split("-".ToCharArray())[0]);

                OrderString.Append("~").Append("EXCHANGE=").Append(GetExchangeString(order.Exchange)).Append("~");
                OrderString.Append("TRANSACTIONTYPE=").Append(order.TransactionType).Append("~").Append("QUANTITY=").Append(order.OpenQuantity).Append("~");
                OrderString.Append("PRICE=").Append(fDIGIT_LTP).Append("~").Append("TRIGGERPRICE=").Append(fDIGIT_TRIGGERdata).Append("~");
                OrderString.Append("LOTNOTICKSIZE=").Append(order.LotNo).Append("~").Append("SERIES=").Append(order.Series).Append("~");
                OrderString.Append("DISCLOSEDQUANTITY=").Append(fDIGIT_AMOIT).Append("~").Append("PRICEFLAG=");

                // Market orders get the exchange-specific flag from Utility. Limit and
                // stop-loss-limit orders use the order's own flag. Any other order type leaves
                // PRICEFLAG empty.
                switch (order.OrderType)
                {
                    case OrderType.Market:
                        OrderString.Append(Utility.GetMarketPriceFlag(order.Exchange));
                        break;
                    case OrderType.Limit:
                    case OrderType.StopLossLimit:
                        OrderString.Append(order.PriceFlag);
                        break;
                }

                OrderString.Append("~").Append("MARKETTYPE=").Append("N").Append("~").Append("INSTRUMENT=");

                // The instrument and contract fields differ by exchange. An exchange not listed
                // here writes nothing after "INSTRUMENT=" and goes straight to SQUREOFFFLAG.
                switch (order.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                        OrderString.Append(Utility.GetInstrument(order.Exchange)).Append("~");
                        // Intraday maps to PRODUCTTYPE=0 with ONLYINTRADAY=1. Every other product
                        // type gets the reverse pair.
                        if (order.ProductType == ProductType.Intraday)
                            OrderString.Append("PRODUCTTYPE=0~ONLYINTRADAY=1");
                        else
                            OrderString.Append("PRODUCTTYPE=1~ONLYINTRADAY=0");
                        break;
                    case Exchange.NFO:
                    case Exchange.CUR:
                        OrderString.Append(Utility.GetInstrument(order.Exchange)).Append("~");
                        // The fixed " 14:30:00" is concatenated to whatever string Expiry holds,
                        // so Expiry must not already carry a time.
                        OrderString.Append("PRODUCTTYPE=").Append("1").Append("~").Append("EXPIRY=").Append(order.Expiry + " 14:30:00");
                        OrderString.Append("~").Append("CONTRACTTYPE=").Append(order.InstrumentName).Append("~").Append("OPTIONTYPE=");
                        // An OptionType of "XX" is sent as a non-option: OPTIONTYPE=FF and
                        // STRIKEPRICE=0.
                        if (order.OptionType == "XX")
                        {
                            OrderString.Append("FF").Append("~").Append("STRIKEPRICE=0");
                        }
                        else
                        {
                            OrderString.Append(order.OptionType).Append("~").Append("STRIKEPRICE=");
                            // The strike is sent in hundredths, and format "0" rounds it to a
                            // whole number instead of truncating: 72.456 becomes 7245.6, which is
                            // sent as "7246".
                            strikePrice = Convert.ToDecimal(order.StrikePrice) * 100;
                            OrderString.Append(strikePrice.ToString("0"));
                        }
                        break;
                    case Exchange.MCX:
                    case Exchange.COM:
                        // Unlike NSE/BSE and NFO/CUR, the INSTRUMENT value here is the literal "1"
                        // rather than the value from Utility.GetInstrument.
                        OrderString.Append("1").Append("~");
                        OrderString.Append("PRODUCTTYPE=").Append("1").Append("~").Append("EXPIRY=").Append(order.Expiry + " 14:30:00");
                        OrderString.Append("~").Append("CONTRACTTYPE=").Append(order.InstrumentName).Append("~").Append("OPTIONTYPE=");
                        if (order.OptionType == "XX")
                        {
                            OrderString.Append("FF").Append("~").Append("STRIKEPRICE=0");
                        }
                        else
                        {
                            OrderString.Append(order.OptionType).Append("~").Append("STRIKEPRICE=");
                            // The strike multiplier comes from Constants instead of a fixed 100,
                            // and the product is truncated at '.' like the prices.
                            strikePrice = Convert.ToDecimal(order.StrikePrice) * Convert.ToDecimal(Constants.CurrStrikePriceMultiplier);
                            OrderString.Append(strikePrice.ToString(CultureInfo.InvariantCulture).Split('.')[0]);
                        }
                        break;
                    case Exchange.BFO:
                    case Exchange.CSB:
                        OrderString.Append("1").Append("~");
                        OrderString.Append("PRODUCTTYPE=1~EXPIRY=").Append(order.Expiry + " 14:30:00");
                        // A null, blank or futures OptionType is treated as a future. CONTRACTTYPE
                        // falls back to "FUT" when blank, and CONTRACTTAG and STRIKEPRICE are both
                        // 0. This branch writes no OPTIONTYPE field, and its break leaves the
                        // switch.
                        if (order.OptionType == null || order.OptionType.Trim().Length == 0 || order.OptionType == "FUT" || order.OptionType == "FUTIDX" || order.OptionType == "FUTSTK")
                        {
                            OrderString.Append("~").Append("CONTRACTTYPE=");
                            string contractType = (order.OptionType != null && order.OptionType.Trim().Length != 0) ? order.OptionType : "FUT";
                            OrderString.Append(contractType);
                            OrderString.Append("~CONTRACTTAG=0").Append("~").Append("STRIKEPRICE=0");
                            break;
                        }
                        OrderString.Append("~").Append("CONTRACTTYPE=").Append(order.OptionType);
                        OrderString.Append("~CONTRACTTAG=").Append(order.ContractTag);
                        OrderString.Append("~").Append("STRIKEPRICE=");
                        strikePrice = Convert.ToDecimal(order.StrikePrice) * 100;
                        // Unlike the other branches, this scaled strike is neither rounded nor
                        // truncated, so any fractional digits are sent as they are.
                        OrderString.Append(strikePrice.ToString(CultureInfo.InvariantCulture));
                        break;
                }

                OrderString.Append("~").Append("SQUREOFFFLAG=").Append("0").Append("~");
                OrderString.Append("USERID=").Append(Constants.LoginID).Append("~").Append("ACCOUNTCODE=");

                // ACCOUNTCODE is 2 for Client, 0 for Dealer and 5 for NonPoaClient. Any other user
                // type leaves the value empty.
                switch (Utility.GetUserType())
                {
                    case Constants.User.Client:
                        OrderString.Append("2");
                        break;
                    case Constants.User.Dealer:
                        OrderString.Append("0");
                        break;
                    case Constants.User.NonPoaClient:
                        OrderString.Append("5");
                        break;
                }

                dpId = Utility.GetDpId();
                // A non-POA client always uses the first entry of lstDpIDNormal instead of
                // Utility.GetDpId. If that list is empty, the exception path returns "".
                if (Utility.GetUserType() == Constants.User.NonPoaClient)
                {
                    dpId = Constants.lstDpIDNormal[0];
                }

                // A null, empty or whitespace-only DealerId falls back to Constants.ProductId.
                dealerId = (!string.IsNullOrEmpty(order.DealerId) && order.DealerId.Trim().Length != 0) ? order.DealerId : Constants.ProductId;

                OrderString.Append("~").Append("DEALERID=").Append(dealerId).Append("~").Append("VALIDITY=").Append(order.Validity).Append("~");

                // Day and IOC orders send an empty VALIDITYDAYS. Currency exchanges, BFO and NFO
                // parse ValidityTime and resend it as dd-MMM-yyyy with invariant month names. All
                // other exchanges pass ValidityTime through unchanged.
                if (order.Validity == OrderValidity.Day || order.Validity == OrderValidity.IOC)
                {
                    OrderString.Append("VALIDITYDAYS=");
                }
                else if (Utility.IsCurrencyExchange(order.Exchange) || order.Exchange == Exchange.BFO || order.Exchange == Exchange.NFO)
                {
                    OrderString.Append("VALIDITYDAYS=").Append(Convert.ToDateTime(order.ValidityTime).ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture));
                }
                else
                {
                    OrderString.Append("VALIDITYDAYS=").Append(order.ValidityTime);
                }

                // A "~" separates the VALIDITYDAYS value from DPID. The
                // "|" then ends the key/value section and starts a section of fields that are
                // known only by their position.
                OrderString.Append("~").Append("DPID=").Append(dpId).Append("|");
                // The positional fields follow, in order: order type in upper case, exchange enum
                // name, a literal 0, login ID in upper case, exchange date with a midnight time,
                // and login type as its integer value.
                OrderString.Append(order.OrderType.ToString().ToUpper()).Append("~");
                OrderString.Append(order.Exchange).Append("~").Append("0").Append("~").Append(Constants.LoginID.ToUpper()).Append("~");
                // ToShortDateString uses the current culture, so the date's layout depends on the
                // machine's settings.
                OrderString.Append(Constants.ExchangeTime.Date.ToShortDateString() + " 00:00:00").Append("~");

                int loginType = (int)Utility.GetLoginType();
                OrderString.Append(loginType.ToString()).Append("~");
                // A second "|" closes the positional section, then the text returned by
                // GetOptExpiryTrader is added. The message always ends with the fixed
                // "REMARKS=REMARKS".
                OrderString.Append("|").Append("~").Append(GetOptExpiryTrader(order, tag, invoke)).Append("~").Append("REMARKS=REMARKS");
                return OrderString.ToString();
            }
            catch (Exception ex)
            {
                SystemEvents.WriteErrorLog(GeneralEvents.Reference, "OrderStringTrader", ex.Message + Environment.NewLine + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// getting exchange name from Exchange type
        /// </summary>
        private static string GetExchangeString(Exchange exchange)
        {
            // BFO becomes "BSE-FO" and CSB becomes "CURRENCY". Every other value, including an
            // unlisted one, is sent as its enum name.
            switch (exchange)
            {
                case Exchange.NSE:
                case Exchange.BSE:
                case Exchange.NFO:
                case Exchange.CUR:
                case Exchange.MCX:
                case Exchange.COM:
                    return exchange.ToString();
                case Exchange.BFO:
                    return "BSE-FO";
                case Exchange.CSB:
                    return "CURRENCY";
                default:
                    return exchange.ToString();
            }
        }

        /// <summary>
        /// Get order type
        /// </summary>
        private static string GetOrderCategory(OrderType orderType)
        {
            try
            {
                #region [ CallAuction ]

                // NSE's pre-open status is checked first and overrides the normal mapping with
                // call-auction categories. If reading the market status throws, the error is
                // logged and "" is returned.
                if (MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.PreOpen)
                {
                    switch (orderType)
                    {
                        case OrderType.Market:
                            return "CALLMARKET";

                        case OrderType.Limit:
                            return "CALLLIMIT";

                        case OrderType.StopLossLimit:
                            return "CALLBOTHLEGS";

                        default:
                            return string.Empty;
                    }
                }
                #endregion

                switch (orderType)
                {
                    case OrderType.Market:
                        return "NEUTRAL";

                    case OrderType.Limit:
                        return "LIMIT";

                    case OrderType.StopLossLimit:
                        return "BOTHLEGS";

                    // Order types other than Market, Limit and StopLossLimit have no category and
                    // return "".
                    default:
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                SystemEvents.WriteErrorLog(GeneralEvents.Reference, "GetOrderCategory", ex.Message + Environment.NewLine + ex.StackTrace);
                return string.Empty;
            }
        }

        private static string ValidityDay(OrderValidity validity, string validityTime)
        {
            try
            {
                // Only IntraDay and GoodTillDate produce a date, formatted "dd MMM yyyy" in the
                // current culture. Other validities return "". An unparseable validityTime is
                // logged under the name "GoodTillDate" and returns "".
                if (validity == OrderValidity.IntraDay || validity == OrderValidity.GoodTillDate)
                {
                    DateTime dtValidityTime = Convert.ToDateTime(validityTime);
                    return dtValidityTime.ToString("dd MMM yyyy");
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                SystemEvents.WriteErrorLog(GeneralEvents.Reference, "GoodTillDate", ex.Message + Environment.NewLine + ex.StackTrace);
                return string.Empty;
            }
        }

        #endregion

        #region Genie & Ignite

        private static string GetIgniteChannelCode(IOrder order)
        {
            string str;

            try
            {
                // The null checks short-circuit left to right, so Count is read only when both the
                // payload and its plan list exist.
                if (order.WorkedWithPayload == null || order.WorkedWithPayload.IgniteUserPlan == null || order.WorkedWithPayload.IgniteUserPlan.Count == 0)
                {
                    // With no plan in the payload, the result depends on the offset login ID. A
                    // match in IgniteRiskPosition returns the shared channel code. Otherwise a
                    // match in lstIgniteMasterPlan returns its record number. With neither match,
                    // the login ID itself is returned.
                    string loginId = Utility.OffSet(order.OriginalLogin);

                    if (Constants.IgniteRiskPosition.Any(p => p.TerminalId == loginId))
                    {
                        str = Constants.IgniteChannelCode;
                        return str;
                    }
                    else
                    {
                        IgniteUserPlanMaster lstUserPlan = Constants.lstIgniteMasterPlan.FirstOrDefault(p => p.TerminalId == loginId);
                        if (lstUserPlan != null)
                        {
                            str = lstUserPlan.USERRECORDNO;
                            return str;
                        }
                        else
                        {
                            str = loginId;
                            return str;
                        }
                    }
                }
                else if (order.Source == RecommendedSource.Ignite)
                {
                    if (order.WorkedWithPayload.RecommendationId != null && !string.IsNullOrEmpty(order.WorkedWithPayload.RecommendationId))
                    {
                        // The recommendation ID is split on '|' and the second field is taken, so
                        // "A|B|C" gives "B". An ID with no '|' throws, and the catch returns "".
                        str = order.WorkedWithPayload.RecommendationId.Split(new char[] { '|' })[1];
                        return str;
                    }
                }
                // A payload that has a plan but is not from Ignite, or has no recommendation ID,
                // yields "0".
                str = "0";
            }
            catch (Exception exception)
            {
                SystemEvents.WriteErrorLog(GeneralEvents.Reference, "GetIgniteChannelCode", exception.Message + Environment.NewLine + exception.StackTrace);
                str = string.Empty;
            }
            return str;
        }

        #endregion Genie & Ignite
    }
}
