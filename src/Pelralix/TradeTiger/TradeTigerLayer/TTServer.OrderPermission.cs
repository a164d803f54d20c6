/*
 * Decides whether a user may place a given order type for a branch, and builds an IOrder from a
 * bracket or trailing-stop-loss order request. CheckPermission reads a map from branch id to
 * entries of the form "types^condition", where types is one order type or a comma-separated list.
 * VariantOrderFactory takes the first order of the request and gets a base order from
 * OrderFactory. It then adds scrip details from ScripMap by exchange, maps the one-letter order
 * type, sets the product code from Globals.Reference.User, and adds the fields specific to the
 * advanced order type. The two methods do not call each other here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Links;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Exchange = Pelralix.TradeTiger.Global.Exchange;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Returns true when newOrderType is allowed for branchId. APP and BLADE_BO users with an
        /// empty permissionKey are checked against entries whose condition is Resource.DEFAULT.
        /// Every other caller is checked against entries whose condition equals the part of
        /// permissionKey after the first '@'. A branch that is missing from the map, or an
        /// exception, gives false.
        /// </summary>
        private bool CheckPermission(string userType, string newOrderType, string branchId, Dictionary<string, List<string>> brnachOrderType, string permissionKey)
        {
            // A null map means no restrictions are set up, so any order type is allowed.
            if (brnachOrderType == null)
                return true;
            string obOrderType = "";
            bool status = false;
            try
            {
                // Both userType and permissionKey must be non-null; a null throws
                // NullReferenceException, which the catch turns into a false result.
                if (userType.Trim().Equals(Constants.UserType.APP.ToString().Trim()) && permissionKey.Equals(""))
                {
                    if (brnachOrderType.ContainsKey(branchId))
                    {
                        foreach (string data in brnachOrderType[branchId])
                        {
                            if (data.Contains('^'))
                            {
                                // Only the first two '^' parts are read: orderTypes[0] is the
                                // allowed type or list and orderTypes[1] is the condition. Entries
                                // without '^' are skipped in this branch.
                                string[] orderTypes = data.Split('^');
                                if (orderTypes[0].Contains(','))
                                {
                                    List<string> types = orderTypes[0].Split(',').ToList();
                                    // Example: the entry "A,B^" plus Resource.DEFAULT with
                                    // newOrderType "B" returns true at once. If no entry matches,
                                    // the loop ends and the method returns status, which is still
                                    // false.
                                    if (orderTypes[1].Equals(Resource.DEFAULT) && types.Contains(newOrderType))
                                        return true;
                                }
                                else
                                {
                                    if (orderTypes[1].Equals(Resource.DEFAULT))
                                    {
                                        if (orderTypes[0].Equals(newOrderType))
                                            return true;
                                    }

                                }
                            }
                        }
                    }
                }
                else if (userType.Trim().Equals(Constants.UserType.BLADE_BO.ToString().Trim()) && permissionKey.Equals(""))
                {
                    // BLADE_BO with an empty key follows the same Resource.DEFAULT rule as APP.
                    // APP or BLADE_BO with a non-empty key falls through to the keyed branch
                    // below.
                    if (brnachOrderType.ContainsKey(branchId))
                    {
                        foreach (string data in brnachOrderType[branchId])
                        {
                            if (data.Contains('^'))
                            {
                                string[] orderTypes = data.Split('^');
                                if (orderTypes[0].Contains(','))
                                {
                                    List<string> types = orderTypes[0].Split(',').ToList();
                                    if (orderTypes[1].Equals(Resource.DEFAULT) && types.Contains(newOrderType))
                                        return true;
                                }
                                else
                                {
                                    if (orderTypes[1].Equals(Resource.DEFAULT))
                                    {
                                        if (orderTypes[0].Equals(newOrderType))
                                            return true;
                                    }

                                }
                            }
                        }
                    }
                }
                else
                {


                    // Takes the second '@'-separated part, so "p@Y@z" gives "Y". A key with no '@'
                    // throws IndexOutOfRangeException, and the catch then returns false.
                    obOrderType = permissionKey.Split('@')[1];

                    status = false;
                    if (brnachOrderType.ContainsKey(branchId))
                    {
                        foreach (string data in brnachOrderType[branchId])
                        {
                            // Reset for each entry, so a condition from an earlier entry never
                            // carries over to this one.
                            string condition = String.Empty;
                            if (data.Contains('^'))
                            {
                                string[] orderTypes = data.Split('^');
                                if (orderTypes[0].Contains(','))
                                {
                                    List<string> types = orderTypes[0].Split(',').ToList();
                                    // Example: with the key "p@X", the entry "A,B^X" and
                                    // newOrderType "C", the list lacks "C" and the method returns
                                    // false right away. Later entries are not consulted.
                                    if (obOrderType.Equals(orderTypes[1]))
                                    {
                                        if (!types.Contains(newOrderType))
                                            return false;

                                    }
                                    // Kept so the check below can tell whether this entry's
                                    // condition matched the key.
                                    condition = orderTypes[1];

                                }
                                else
                                {
                                    // For a single type whose condition matches, newOrderType must
                                    // equal that type, otherwise the request is refused at once.
                                    if (obOrderType.Equals(orderTypes[1]))
                                    {
                                        if (!orderTypes[0].Equals(newOrderType))
                                            return false;

                                    }
                                    condition = orderTypes[1];
                                }




                                // The first entry whose condition equals obOrderType settles the
                                // result: by here its type check has passed, so status becomes
                                // true. Entries with other conditions are passed over. Example:
                                // the entries "A,B^X" and "C^Y" with the key "p@Y" and type "C"
                                // skip the first entry and accept on the second.
                                if (condition.Equals(obOrderType))
                                {
                                    status = true;
                                    break;
                                }
                            }
                            else
                            {
                                // For an entry without '^', condition is still String.Empty, so
                                // this compares obOrderType with the empty string.
                                if (condition.Equals(obOrderType))
                                {
                                    status = true;
                                    break;
                                }
                            }

                        }

                    }


                }
            }
            catch (Exception Exception)
            {
                // Logs only a fixed message, not the exception. No exception can occur after
                // status is set to true, so an exception always yields false.
                LogFile.LogText(Resource.OMS, Resource.CheckPermission);
            }
            return status;
        }


        /// <summary>
        /// Returns null unless orderVariant is a BktOrderRequest. Only Orders[0] of the request is
        /// read. If an exception is thrown after OrderFactory.GetOrder, the catch logs it and the
        /// partly filled order is still returned.
        /// </summary>
        private IOrder VariantOrderFactory(object orderVariant, int advOrderType)
        {
            IOrder orderBook = null;
            /*OrderBook Is created with the information provided in the orderVariant*/
            try
            {
                var orderData = orderVariant as BktOrderRequest;

                if (orderData == null) return orderBook;
                // The base order comes from the exchange, the advanced order type cast from
                // advOrderType, a null argument and ProductType.NORMAL. The fields below overwrite
                // or extend it.
                orderBook = OrderFactory.GetOrder(CommonUtils.GetExchange(orderData.Exchange), (AdvOrderType)advOrderType, null, ProductType.NORMAL);
                orderBook.UniqueRefNo = "";
                // The trading code must be numeric after trimming; otherwise Convert.ToInt32
                // throws and the order is returned with only the fields set so far.
                orderBook.TraderId = Convert.ToInt32(orderData.Orders[0].TradingCode.Trim());
                orderBook.ClientCode = ClientCodeConverter.GetClientCode(orderData.Orders[0].TradingCode.Trim(), orderBook.Exchange, false);
                // Quantity and disclosed quantity are divided by 100, so a value of 2500 becomes
                // 25.
                orderBook.Quantity = Convert.ToDecimal(orderData.Orders[0].Quantity) / 100;
                orderBook.DisclosedQty = Convert.ToDecimal(orderData.Orders[0].DisclosedQuantity) / 100;
                orderBook.Price = orderData.Orders[0].Price;
                orderBook.Price2 = orderData.Orders[0].StopLossPrice;
                orderBook.Price3 = orderData.Orders[0].SquareOffPrice;


                // The scrip is looked up with the request's exchange string. NCDEX, USEQ and USFNO
                // do their own lookup below with a different exchange key.
                var scrip = ScripMap.GetScripByCode(orderData.Exchange.Trim(), orderData.Orders[0].ScripCode);

                // Exchanges not listed here get no symbol, scrip name, expiry or strike values.
                switch (orderBook.Exchange)
                {

                    case Exchange.BSECM:
                    case Exchange.NSECM:
                        var cashScrip = scrip as CashScripMaster;
                        orderBook.Symbol = String.Empty;
                        orderBook.InstrumentType = String.Empty;
                        orderBook.ExpiryDate = String.Empty;
                        if (cashScrip != null) orderBook.ScripName = cashScrip.ToString();
                        orderBook.StrikePrice = 0f;
                        break;
                    case Exchange.BSEFO:
                    case Exchange.NSEFO:
                        var derScrip = scrip as DerScripMaster;
                        if (derScrip != null)
                        {
                            // Symbol is the second space-separated word of the scrip's text. Text
                            // with no space throws IndexOutOfRangeException, which goes to the
                            // catch.
                            string[] symval = derScrip.ToString().Split(' ');
                            orderBook.Symbol = symval[1];
                            orderBook.ScripName = derScrip.ToString();
                            orderBook.ExpiryDate = derScrip.GetDate();
                            // When the instrument type equals Resource.OPTIDX, the instrument type
                            // becomes Resource.OPTIONIDX, the strike is -1 and OptionType takes
                            // the original instrument type.
                            if (Equals(derScrip.InstrumentType, Resource.OPTIDX))
                            {
                                orderBook.InstrumentType = Resource.OPTIONIDX;
                                orderBook.StrikePrice = -1;
                                orderBook.OptionType = derScrip.InstrumentType;
                            }
                            else
                            {
                                orderBook.InstrumentType = derScrip.InstrumentType;
                                // The strike is multiplied by 100, so 150.5 becomes 15050.
                                orderBook.StrikePrice = derScrip.StrikePrice * 100;
                            }
                        }
                        break;
                    case Exchange.MCX:
                    case Exchange.NCDEX:
                        CommScripMaster comm = null;
                        // MCX reuses the scrip found above; NCDEX looks up again under
                        // Resource.MCXCOMM. Either way the cast must give a CommScripMaster, or no
                        // scrip fields are set.
                        if (orderBook.Exchange == Exchange.MCX)
                            comm = scrip as CommScripMaster;
                        else if (orderBook.Exchange == Exchange.NCDEX)
                            comm = ScripMap.GetScripByCode(Resource.MCXCOMM, orderData.Orders[0].ScripCode) as CommScripMaster;
                        if (comm != null)
                        {
                            string[] symval = comm.ToString().Split(' ');
                            orderBook.Symbol = symval[1];
                            orderBook.ScripName = comm.ToString(); ;
                            orderBook.ExpiryDate = Resource.EQ;
                            orderBook.StrikePrice = -1;
                            orderBook.InstrumentType = Resource.OPTIONIDX;
                        }
                        break;
                    case Exchange.USEQ:
                    case Exchange.USFNO:
                        // USEQ and USFNO look the scrip up under Resource.CDE. OptionType decides
                        // the fields: for Resource.FUTCLD the instrument type is OPTIONIDX with
                        // strike -1; for Resource.OPTCUR the scrip's instrument type is used with
                        // the strike times 100. Any other OptionType leaves both unset.
                        var cde = ScripMap.GetScripByCode(Resource.CDE, orderData.Orders[0].ScripCode) as CurrencyScripMaster;

                        if (cde != null)
                        {
                            orderBook.ExpiryDate = cde.GetDate();
                            string[] symval = cde.ToString().Split(' ');
                            orderBook.Symbol = symval[1];
                            orderBook.ScripName = cde.ToString(); ;
                            if (Equals(cde.OptionType, Resource.FUTCLD))
                            {
                                orderBook.InstrumentType = Resource.OPTIONIDX;
                                orderBook.StrikePrice = -1;
                                orderBook.OptionType = cde.OptionType;
                            }
                            else if (Equals(cde.OptionType, Resource.OPTCUR))
                            {
                                orderBook.InstrumentType = cde.InstrumentType;
                                orderBook.StrikePrice = cde.StrikePrice * 100;
                            }
                        }
                        break;
                }
                // Codes other than "O", "L" and "S" leave OrderType as the factory set it.
                switch (orderData.OrderType.Trim())
                {
                    case "O":
                        orderBook.OrderType = OrderType.MARKET;
                        break;
                    case "L":
                        orderBook.OrderType = OrderType.LIMIT;
                        break;
                    case "S":
                        orderBook.OrderType = OrderType.SL;
                        break;
                }
                // A user that is neither RETAIL nor INSTITUTIONAL keeps the factory's product
                // code.
                if (Globals.Reference.User == Constants.User.RETAIL)
                    orderBook.ProductCode = ProductCode.CNC;
                else if (Globals.Reference.User == Constants.User.INSTITUTIONAL)
                    orderBook.ProductCode = ProductCode.DELIVERY;

                // Each case returns at once, so the return after the catch is reached only on an
                // exception.
                switch ((AdvOrderType)advOrderType)
                {
                    //BRACKET ORDER REQUEST MESSAGE
                    case AdvOrderType.BRACKET:
                        var bracketOrder = orderVariant as BktOrderRequest;
                        var brktOrder = orderBook as IBracketOrder;
                        //BRACKET ORDER SETTING VARS
                        if (bracketOrder != null)
                        {
                            // setting values specific to bracket order 
                            if (brktOrder != null)
                            {
                                // Percentages are divided by 100, so 250 becomes 2.5. They are set
                                // only when the factory's order implements IBracketOrder, but the
                                // trigger price and token below are set either way.
                                brktOrder.TargetProfitPercentage = Convert.ToDecimal(bracketOrder.Orders[0].TargetProfitPercentage) / 100;
                                brktOrder.StoplossPercentage = Convert.ToDecimal(bracketOrder.Orders[0].StoplossPercentage) / 100;
                                brktOrder.TriggerPercentage = Convert.ToDecimal(bracketOrder.Orders[0].TriggerPercentage) / 100;
                            }
                            orderBook.TriggerPrice = bracketOrder.Orders[0].TriggerPrice;
                            orderBook.SquareOffProductType = bracketOrder.Orders[0].SquareOffProductType;
                            // BracketOrderToken must parse as a 64-bit integer after trimming, or
                            // the catch returns the order as built so far.
                            orderBook.BracketOrderToken = Convert.ToInt64(bracketOrder.Orders[0].BracketOrderToken.Trim());

                            // The int is concatenated with the resource string, so 1100 +
                            // Resource.SC1100 produces the text "1100" followed by that resource.
                            // Exchanges outside this switch keep the factory's UserName.
                            switch (orderBook.Exchange)
                            {
                                case Exchange.BSECM:
                                    orderBook.UserName = 1100 + Resource.SC1100;
                                    break;
                                case Exchange.NSECM:
                                    orderBook.UserName = 1300 + Resource.SC1300;
                                    break;
                                case Exchange.BSEFO:
                                    orderBook.UserName = 1200 + Resource.SC1200;
                                    break;
                                case Exchange.NSEFO:
                                    orderBook.UserName = 1700 + Resource.SC1700;
                                    break;
                                case Exchange.MCX:
                                    orderBook.UserName = 1400 + Resource.SC1400;
                                    break;
                                case Exchange.NCDEX:
                                    orderBook.UserName = 1500 + Resource.MCXCOMM;
                                    break;
                            }

                            // msg replaces USER_TAG and UserName replaces SUBID_TAG, each with
                            // SenderSubId. Each leaves the other tag as it was.
                            var msg = orderBook.UserName.Replace(Resource.USER_TAG, bracketOrder.SenderSubId);
                            orderBook.UserName = orderBook.UserName.Replace(Resource.SUBID_TAG, bracketOrder.SenderSubId);
                            orderBook.Remarks = bracketOrder.Orders[0].Remarks;

                            // UserData is built as ky, then the strategy (or Resource.DEFAULT when
                            // the strategy is empty), ky, msg, ky and the current tick count.
                            var userData = new StringBuilder();
                            userData.Append(ky);
                            userData.Append(bracketOrder.Orders[0].Strategy.Length > 0 ? bracketOrder.Orders[0].Strategy : Resource.DEFAULT);
                            userData.Append(ky);
                            userData.Append(msg);
                            userData.Append(ky);
                            userData.Append(DateTime.Now.Ticks);
                            orderBook.UserData = userData.ToString();

                        }
                        return orderBook;
                    case AdvOrderType.TRAILING_STOP_LOSS:
                        // The trailing-stop-loss case casts orderVariant to BktTSLOrderRequest. If
                        // that cast gives null, the order is returned without the trailing fields.
                        var bracketTSLOrder = orderVariant as BktTSLOrderRequest;
                        var brktTSLOrder = orderBook as IBracketTSLOrder;
                        //TSL ORDER SETTING VARS
                        if (bracketTSLOrder != null)
                        {

                            // This follows the bracket case above and adds StoplossShift, which is
                            // also divided by 100.
                            if (brktTSLOrder != null)
                            {
                                brktTSLOrder.TargetProfitPercentage = Convert.ToDecimal(bracketTSLOrder.Orders[0].TargetProfitPercentage.ToString()) / 100;
                                brktTSLOrder.StoplossPercentage = Convert.ToDecimal(bracketTSLOrder.Orders[0].StoplossPercentage) / 100;
                                brktTSLOrder.TriggerPercentage = Convert.ToDecimal(bracketTSLOrder.Orders[0].TriggerPercentage) / 100;
                                brktTSLOrder.StoplossShift = Convert.ToDecimal(bracketTSLOrder.Orders[0].StoplossShift) / 100;
                            }
                            orderBook.TriggerPrice = bracketTSLOrder.Orders[0].TriggerPrice;
                            orderBook.SquareOffProductType = bracketTSLOrder.Orders[0].SquareOffProductType;
                            orderBook.BracketOrderToken = Convert.ToInt64(bracketTSLOrder.Orders[0].BracketOrderToken.Trim());

                            // Only the four BSE and NSE exchanges get a UserName here. MCX and
                            // NCDEX keep the factory's value.
                            switch (orderBook.Exchange)
                            {
                                case Exchange.BSECM:
                                    orderBook.UserName = 1100 + Resource.SC1100;
                                    break;
                                case Exchange.NSECM:
                                    orderBook.UserName = 1300 + Resource.SC1300;
                                    break;
                                case Exchange.BSEFO:
                                    orderBook.UserName = 1200 + Resource.SC1200;
                                    break;
                                case Exchange.NSEFO:
                                    orderBook.UserName = 1700 + Resource.SC1700;
                                    break;
                            }

                            var msg = orderBook.UserName.Replace(Resource.USER_TAG, bracketTSLOrder.SenderSubId);
                            orderBook.UserName = orderBook.UserName.Replace(Resource.SUBID_TAG, bracketTSLOrder.SenderSubId);
                            orderBook.Remarks = bracketTSLOrder.Orders[0].Remarks;

                            var userData = new StringBuilder();
                            userData.Append(ky);
                            userData.Append(bracketTSLOrder.Orders[0].Strategy.Length > 0 ? bracketTSLOrder.Orders[0].Strategy : Resource.DEFAULT);
                            userData.Append(ky);
                            userData.Append(msg);
                            userData.Append(ky);
                            userData.Append(DateTime.Now.Ticks);
                            orderBook.UserData = userData.ToString();

                        }
                        return orderBook;
                    // Other advanced types get only the common fields set above.
                    default:
                        return orderBook;




                }
            }
            catch (Exception Exception)
            {
                // The full exception text goes to both the OMS log file and the general log event.
                LogFile.LogText(Resource.OMS, Exception.ToString());
                GeneralEvents.Reference.OnLog(this, Exception.ToString());
            }
            return orderBook;
        }
    }
}
