/*
 * Decides which order types a user may place on a given exchange and turns a chosen order type
 * into a built order object. The rights checks switch on exchange-name strings and combine them
 * with UserInfo and Segregation flags. ConvertToIgniteOrderType maps an AdvOrderType, side and
 * ProductType to an IgOrderType, and ValidateOrderInfo goes the other way: it picks an
 * AdvOrderType and ProductType, asks OrderFactory for the order, then copies price details onto
 * it. PlaceOrder checks session and socket state first, then runs ValidateOrderInfo in shortcut
 * mode and hands every outcome, failure or success, to Orders.UpdateOrderStatus. IgnitePlanLookup
 * is shared static state that ValidateOrderInfo reads for plan-based orders.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.Reflection;
using Pelralix.TradeTiger.Order;
namespace Pelralix.TradeTiger.OrderServices
{
    public partial class OrderTypeRights
    {
        /// <summary>
        /// The private constructor stops callers from creating instances; every member shown here
        /// is static and is called through the class name.
        /// </summary>
        private OrderTypeRights() { }

        #region Properties Functions


        /// <summary>
        /// Exchange names NSE, NSE_FUTIDX, NSE_FUTSTK, MCX and MCX_FUTCOM always allow bracket
        /// orders, whoever the user is. The two NCDEX names depend on the user type and its own
        /// flag. For example, an MTAG user with IsMTAGBracketEnabled true gets true, while an MTAG
        /// user with only IsMTBracketEnabled true gets false. Any other name, including null,
        /// returns false.
        /// </summary>
        public static bool IsBracketOrderEnabled(string exchangeName, string scripName)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "NSE_FUTIDX":
                case "NSE_FUTSTK":
                case "MCX":
                case "MCX_FUTCOM":
                    return true;
                case "NCDEX":
                case "NCDEX_FUTCOM":
                    // && binds tighter than ||, so each user type is tested only against its own
                    // flag, and any one matching pair is enough.
                    if (UserInfo.UserType == Constants.UserType.MT && UserInfo.IsMTBracketEnabled || (UserInfo.UserType == Constants.UserType.MTWAG && UserInfo.IsMTWAGBracketEnabled || UserInfo.UserType == Constants.UserType.MTAG && UserInfo.IsMTAGBracketEnabled))
                        return true;
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Only the same five NSE and MCX names allow bracket orders with TSL. No user flag is
        /// read, so NCDEX and every other name always give false.
        /// </summary>
        public static bool IsBracketTslOrderEnabled(string exchangeName)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "NSE_FUTIDX":
                case "NSE_FUTSTK":
                case "MCX":
                case "MCX_FUTCOM":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Item1 is true only for an MT user with IsIgniteLive on one of the five NSE or MCX names.
        /// Item2 carries a message for display and is empty on success.
        /// </summary>
        public static Tuple<bool, string> IsIgniteOrderEnabled(string exchangeName)
        {
            if (UserInfo.UserType == Constants.UserType.MT)
            {
                if (UserInfo.IsIgniteLive)
                {
                    switch (exchangeName)
                    {
                        case "NSE":
                        case "NSE_FUTIDX":
                        case "NSE_FUTSTK":
                        case "MCX":
                        case "MCX_FUTCOM":
                            return Tuple.Create(true, "");
                    }
                    return Tuple.Create(false, "Not Supported for selected Exchange");
                }
            }
            // Reached when the user is not MT, or is MT without IsIgniteLive. A live MT user never
            // gets here, because both of its outcomes return above. The message text is chosen by
            // user type.
            if (UserInfo.UserType == Constants.UserType.MT)
                return Tuple.Create(false, "Not Supported");
            else if (UserInfo.UserType == Constants.UserType.MTAG)                 
                return Tuple.Create(false, " Not Enabled");                
            else if (UserInfo.UserType == Constants.UserType.MTWAG)                 
                return Tuple.Create(false, " Not Enabled");             
            else 
                return Tuple.Create(false, "Not Enabled");
        }

        /// <summary>
        /// The NSE and MCX groups read their flag straight from UserInfo. Every other group first
        /// requires its option key in UserInfo.dicUserOption and returns false when the key is
        /// absent. The key and flag names do not follow the exchange names: for example, CDS_FUTCUR
        /// looks up BSEMaxTrade and IsBSEMaxTradeEnabled, and NSE_EQ uses NSEMaxTrade with
        /// IsNSEEQMaxTradeEnabled. Unknown names return false.
        /// </summary>
        public static bool IsMaxTradeEnabled(string exchangeName)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "NSE_FUTIDX":
                case "NSE_FUTSTK":
                    return UserInfo.IsNSEMaxTradeEnabled;
                case "MCX":
                case "MCX_FUTCOM":
                    return UserInfo.IsMCXMaxTradeEnabled;
                case "NCDEX":
                case "NCDEX_FUTCOM":
                    // The ContainsKey check comes before the flag is read, so a user whose options
                    // lack the key is treated as not enabled, whatever the flag holds.
                    if (UserInfo.dicUserOption.ContainsKey("NCDEXMaxTrade"))
                        return UserInfo.IsNCDEXMaxTradeEnabled;
                    return false;
                case "NCDEX_OPTCOM":
                case "NCDEX_FUTSTK":
                    if (UserInfo.dicUserOption.ContainsKey("NCDEXOptMaxTrade"))
                        return UserInfo.IsNCDEXOptMaxTradeEnabled;
                    return false;
                case "CDS_FUTCUR":
                case "CDS_OPTCUR":
                case "CDS":
                    if (UserInfo.dicUserOption.ContainsKey("BSEMaxTrade"))
                        return UserInfo.IsBSEMaxTradeEnabled;
                    return false;
                case "CDS_FUTIDX":
                case "CDS_OPTIDX":
                case "NSE_FUTIVX":
                    if (UserInfo.dicUserOption.ContainsKey("NSXMaxTrade"))
                        return UserInfo.IsNSXMaxTradeEnabled;
                    return false;
                case "NSE_EQ":
                case "NSE_FUTCUR":
                    if (UserInfo.dicUserOption.ContainsKey("NSEMaxTrade"))
                        return UserInfo.IsNSEEQMaxTradeEnabled;
                    return false;
                case "MCX_FUTBSE":
                case "MCX_OPTFUT":
                    if (UserInfo.dicUserOption.ContainsKey("MCXSXMaxTrade"))
                        return UserInfo.IsMCXSXMaxTradeEnabled;
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Smart add is allowed per exchange name only for the NSE and MCX groups, with no user
        /// check. ValidateOrderInfo also requires Segregation.IsSAMEnabled before it accepts a SAM
        /// order.
        /// </summary>
        public static bool IsSAMEnabled(string exchangeName)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "NSE_FUTIDX":
                case "NSE_FUTSTK":
                    return true;
                case "MCX":
                case "MCX_FUTCOM":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the bare names "NSE" and "MCX" give RegularLot with Intraday. Derivative names such
        /// as NSE_FUTIDX fall through to None with Delivery. ValidateOrderInfo reads Item2 of this
        /// result to decide whether MIS orders are supported.
        /// </summary>
        public static Tuple<AdvOrderType, ProductType> GetProductOrderTypeForExch(string exchangeName)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "MCX":
                    return Tuple.Create(AdvOrderType.RegularLot, ProductType.Intraday);
            }
            return Tuple.Create(AdvOrderType.None, ProductType.Delivery);
        }

        /// <summary>
        /// A RegularLot/Intraday pair comes back only when the exchange is "NSE" or "MCX" and
        /// tradeId is 1. Any other tradeId on those exchanges, and every other exchange, gives
        /// None/Delivery. For example, ("MCX", 2) returns None/Delivery.
        /// </summary>
        public static Tuple<AdvOrderType, ProductType> GetProductOrderTypeForATC(string exchangeName, int tradeId)
        {
            switch (exchangeName)
            {
                case "NSE":
                case "MCX":
                    if (tradeId == 1)
                        return Tuple.Create(AdvOrderType.RegularLot, ProductType.Intraday);
                    else
                        return Tuple.Create(AdvOrderType.None, ProductType.Delivery);
            }
            return Tuple.Create(AdvOrderType.None, ProductType.Delivery);
        }

        #endregion

        #region ATC Only


        /// <summary>
        /// tradeId 1 maps to "illiquidOrder", and every other value, including 0 and negatives,
        /// maps to "SQ".
        /// </summary>
        public static string AtcIgniteConversion(int tradeId)
        {
            switch (tradeId)
            {
                case 1:
                    return "illiquidOrder";
            }
            return "SQ";
        }

        /// <summary>
        /// Both branches require detailStatusId to be at most 2, so negative statuses also pass
        /// that test. tradeId 1 expects RegularLot and every other tradeId expects None. For
        /// example, (1, 3, RegularLot) gives false and (2, 0, None) gives true.
        /// </summary>
        public static bool IsValidAtcOrder(int tradeId, int detailStatusId, AdvOrderType advOrderType)
        {
            switch (tradeId)
            {
                case 1:
                    if (detailStatusId <= 2 && advOrderType == AdvOrderType.RegularLot)
                        return true;
                    return false;
            }
            if (detailStatusId <= 2 && advOrderType == AdvOrderType.None)
                return true;
            return false;
        }


        /// <summary>
        /// This overload works like the four-argument one but also takes an exchange string that
        /// changes the RegularLot results for "CDS" and "NCDEX". When isIgnite is set, only the
        /// side matters: Buy gives SimpleBuy, Sell gives SimpleSell, and any other side falls back
        /// to SimpleBuy.
        /// </summary>
        public static Constants.IgOrderType ConvertToIgniteOrderType(AdvOrderType advOrderType, BuySellType buySellType, ProductType pType, bool isIgnite, string exch)
        {
            if (isIgnite)
            {
                if (buySellType == BuySellType.Buy)
                    return Constants.IgOrderType.SimpleBuy;
                else if (buySellType == BuySellType.Sell)
                    return Constants.IgOrderType.SimpleSell;
                else
                    return Constants.IgOrderType.SimpleBuy;
            }

            // The lookup nests three levels deep: side first, then advanced order type, then
            // product type. For AdvOrderType.None, BTST and Delivery have their own codes and
            // every other product type becomes the Mis variant.
            switch (buySellType)
            {
                case BuySellType.Buy:
                    switch (advOrderType)
                    {
                        case AdvOrderType.None:
                            switch (pType)
                            {
                                case ProductType.BTST:
                                    return Constants.IgOrderType.BuyBto;
                                case ProductType.Delivery:
                                    return Constants.IgOrderType.SimpleBuyCnc;
                                default:
                                    return Constants.IgOrderType.SimpleBuyMis;
                            }
                        case AdvOrderType.RegularLot:
                            // Buy RegularLot with Margin gives Nrml, except on "CDS", which gives
                            // Mis. Without Margin it gives a bracket order, except on "NCDEX",
                            // which gives Nrml. For example, Buy, RegularLot, Intraday on "NCDEX"
                            // returns SimpleBuyNrml.
                            if (pType == ProductType.Margin)
                            {
                                if (exch == "CDS")
                                    return Constants.IgOrderType.SimpleBuyMis;
                                return Constants.IgOrderType.SimpleBuyNrml;
                            }
                            else
                            {
                                if (exch == "NCDEX")
                                    return Constants.IgOrderType.SimpleBuyNrml;
                                return Constants.IgOrderType.BracketOrderBuy;
                            }
                        case AdvOrderType.RegularLotTPB:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.BracketTrailingSlOrderBuy;

                            return Constants.IgOrderType.CoverOrderBuy;
                    }
                    // An advanced order type not listed above makes a Buy order the plain Cnc
                    // code.
                    return Constants.IgOrderType.SimpleBuyCnc;
                case BuySellType.Sell:
                    switch (advOrderType)
                    {
                        case AdvOrderType.None:
                            switch (pType)
                            {
                                case ProductType.BTST:
                                    return Constants.IgOrderType.SellBto;
                                case ProductType.Delivery:
                                    return Constants.IgOrderType.SimpleSellCnc;
                                default:
                                    return Constants.IgOrderType.SimpleSellMis;
                            }
                        case AdvOrderType.RegularLot:
                            // On the sell side, a Margin RegularLot order on "CDS" maps to
                            // BracketOrderSell, and on any other exchange it maps to
                            // SimpleSellNrml. The NCDEX rule for non-Margin orders matches the buy
                            // side.
                            if (pType == ProductType.Margin)
                            {
                                if (exch == "CDS")
                                    return Constants.IgOrderType.BracketOrderSell;
                                return Constants.IgOrderType.SimpleSellNrml;
                            }
                            else
                            {
                                if (exch == "NCDEX")
                                    return Constants.IgOrderType.SimpleSellNrml;
                                return Constants.IgOrderType.BracketOrderSell;
                            }
                        case AdvOrderType.RegularLotTPB:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.BracketTrailingSlOrderSell;

                            return Constants.IgOrderType.CoverOrderSell;
                    }
                    return Constants.IgOrderType.SimpleSellCnc;
            }
            // A side that is neither Buy nor Sell ends here and is treated as a plain Buy Cnc
            // order.
            return Constants.IgOrderType.SimpleBuyCnc;
        }

        /// <summary>
        /// Same mapping as the overload above without the exchange-specific branches. RegularLot
        /// with Margin always gives Nrml, and RegularLot without Margin always gives a bracket
        /// order.
        /// </summary>
        public static Constants.IgOrderType ConvertToIgniteOrderType(AdvOrderType advOrderType, BuySellType buySellType, ProductType pType, bool isIgnite)
        {
            if (isIgnite)
            {
                if (buySellType == BuySellType.Buy)
                    return Constants.IgOrderType.SimpleBuy;
                else if (buySellType == BuySellType.Sell)
                    return Constants.IgOrderType.SimpleSell;
                else
                    return Constants.IgOrderType.SimpleBuy;
            }

            switch (buySellType)
            {
                case BuySellType.Buy:
                    switch (advOrderType)
                    {
                        case AdvOrderType.None:
                            switch (pType)
                            {
                                case ProductType.BTST:
                                    return Constants.IgOrderType.BuyBto;
                                case ProductType.Delivery:
                                    return Constants.IgOrderType.SimpleBuyCnc;
                                default:
                                    return Constants.IgOrderType.SimpleBuyMis;
                            }
                        case AdvOrderType.RegularLot:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.SimpleBuyNrml;
                            return Constants.IgOrderType.BracketOrderBuy;
                        case AdvOrderType.RegularLotTPB:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.BracketTrailingSlOrderBuy;

                            return Constants.IgOrderType.CoverOrderBuy;
                    }
                    return Constants.IgOrderType.SimpleBuyCnc;
                case BuySellType.Sell:
                    switch (advOrderType)
                    {
                        case AdvOrderType.None:
                            switch (pType)
                            {
                                case ProductType.BTST:
                                    return Constants.IgOrderType.SellBto;
                                case ProductType.Delivery:
                                    return Constants.IgOrderType.SimpleSellCnc;
                                default:
                                    return Constants.IgOrderType.SimpleSellMis;
                            }
                        case AdvOrderType.RegularLot:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.SimpleSellNrml;
                            return Constants.IgOrderType.BracketOrderSell;
                        case AdvOrderType.RegularLotTPB:
                            if (pType == ProductType.Margin)
                                return Constants.IgOrderType.BracketTrailingSlOrderSell;

                            return Constants.IgOrderType.CoverOrderSell;
                    }
                    return Constants.IgOrderType.SimpleSellCnc;
            }
            return Constants.IgOrderType.SimpleBuyCnc;
        }


        /// <summary>
        /// When isSAM is set, only Segregation.IsSAMEnabled decides and ignOrdType is ignored.
        /// Otherwise SimpleBuy/SimpleSell need an MT user with IsIgniteLive. Bracket codes need
        /// Segregation.IsBracketEnabled, and cover codes are gated by
        /// Segregation.IsBracketTslEnabled. Every other code is accepted with an empty message.
        /// </summary>
        public static Tuple<bool, string> IsValidShortcut(Constants.IgOrderType ignOrdType, bool isSAM)
        {
            if (isSAM)
            {
                if (Segregation.IsSAMEnabled)
                    return Tuple.Create(true, "");
                return Tuple.Create(false, "Smart Add Order not Enabled for selected Exchange.");
            }
            else
            {
                switch (ignOrdType)
                {
                    case Constants.IgOrderType.SimpleBuy:
                    case Constants.IgOrderType.SimpleSell:
                        if (UserInfo.UserType == Constants.UserType.MT)
                        {
                            if (UserInfo.IsIgniteLive)
                                return Tuple.Create(true, "");
                        }
                        return Tuple.Create(false, "Scaled Order not Enabled for selected Exchange or IBA Rights Suspended");

                    case Constants.IgOrderType.BracketOrderBuy:
                    case Constants.IgOrderType.BracketOrderSell:
                        if (Segregation.IsBracketEnabled)
                            return Tuple.Create(true, "");
                        return Tuple.Create(false, "Bracket Order not Enabled for selected Exchange");
                    case Constants.IgOrderType.CoverOrderBuy:
                    case Constants.IgOrderType.CoverOrderSell:
                        if (Segregation.IsBracketTslEnabled)
                            return Tuple.Create(true, "");
                        return Tuple.Create(false, "Bracket Order with TSL not Enabled for selected Exchange");
                    default:
                        return Tuple.Create(true, "");
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first that applies decides. The MTWAG AppID
        /// accepts everything, then the SAM flag is checked, then the ignite flag, then the
        /// advanced order type. AdvOrderType.None and any other unlisted type pass.
        /// </summary>
        public static bool IsValidShortcut(AdvOrderType advOrderType, bool isSAM, bool isIgnite)
        {
            if (Constants.AppID == Constants.AppIDs.MTWAG)
                return true;
            if (isSAM)
            {
                if (Segregation.IsSAMEnabled)
                    return true;
                return false;
            }
            if (isIgnite)
            {
                if (Segregation.IsIgniteEnabled)
                    return true;
                return false;
            }
            switch (advOrderType)
            {
                case AdvOrderType.RegularLot:
                    if (Segregation.IsBracketEnabled)
                        return true;
                    return false;
                case AdvOrderType.RegularLotTPB:
                    if (Segregation.IsBracketTslEnabled)
                        return true;
                    return false;
            }

            return true;
        }


        /// <summary>
        /// The Ignite plan of a trade style and its window, as IgniteUtility.GetIgnitePlan gives it;
        /// IgniteUtility sets this once it builds. Until then there is no plan and the plan-based
        /// order fails with a null message.
        /// </summary>
        public static Func<Exchange, string, Tuple<IPlan, PlanWindow>> IgnitePlanLookup;

        /// <summary>
        /// Returns null when no lookup has been assigned, because of the null-conditional invoke.
        /// ValidateOrderInfo treats that the same as a lookup that returns null.
        /// </summary>
        private static Tuple<IPlan, PlanWindow> GetBTOBTSTPlanNoSL(Exchange exch, string tradeType)
        {
            return IgnitePlanLookup?.Invoke(exch, tradeType);
        }

        /// <summary>
        /// Builds the order for igOrderType into orderInfoNew and returns (true, null) on success.
        /// On failure it returns false with a message, or with a null message when the plan is
        /// missing or the window is PRE or AMO. isShortCut makes a disabled feature fail outright;
        /// without it, several cases fall back to a plain None/Delivery order. The method can
        /// change priceDetails.PType, and the caller sees that change.
        /// </summary>
        public static Tuple<bool, string> ValidateOrderInfo(PriceDetails priceDetails, ref IOrder orderInfoNew, Constants.IgOrderType igOrderType, string recoType, string tradeType, bool isShortCut, bool isSam = false, ProductType pType = ProductType.Margin)
        {
            // The exchange string is converted to the Exchange enum for the factory and the
            // currency checks. The rights methods still receive the original string.
            Exchange exch = priceDetails.Exchange.GetExchangeById();

            // A SAM order needs both the global Segregation flag and per-exchange support from
            // IsSAMEnabled.
            if (isSam)
            {
                if (!Segregation.IsSAMEnabled || !IsSAMEnabled(priceDetails.Exchange))
                    return Tuple.Create(false, "Smart Add Order is not Enabled for Selected Exchange");
            }

            // For currency exchanges, bracket requests become the matching Nrml code before the
            // main switch, and the caller's PType is forced to Margin.
            if (OrderGroupHelper.IsCurrency(exch))
            {
                if (igOrderType == Constants.IgOrderType.BracketOrderBuy || igOrderType == Constants.IgOrderType.BracketOrderSell)
                {
                    if (igOrderType == Constants.IgOrderType.BracketOrderBuy)
                        igOrderType = Constants.IgOrderType.SimpleBuyNrml;
                    else
                        igOrderType = Constants.IgOrderType.SimpleSellNrml;
                    priceDetails.PType = ProductType.Margin;
                }
            }

            #region Ignite Order Placement
            // The later product-type block reads orderInfoNew.AdvOrderType from the built object,
            // not this local value.
            AdvOrderType advOrdType = AdvOrderType.None;

            switch (igOrderType)
            {
                case Constants.IgOrderType.BracketOrderBuy:
                case Constants.IgOrderType.BracketOrderSell:
                    if (IsBracketOrderEnabled(priceDetails.Exchange, priceDetails.ScripCode))
                    {
                        if (OrderGroupHelper.IsCurrency(exch))
                        {
                            if (SAS.IsDataInsufficient)
                                return Tuple.Create(false, "Data Insufficient!!\nPlease try again with different parameters");
                        }
                        advOrdType = AdvOrderType.RegularLot;
                        // The factory is given Delivery even for RegularLot orders. The
                        // ProductType is reassigned after the switch from the order type and
                        // exchange, so Delivery here is not the final value.
                        orderInfoNew = OrderFactory.GetOrderObject(exch, advOrdType, null, ProductType.Delivery);
                    }
                    else
                    {
                        // In shortcut mode the request is refused. Otherwise the order quietly
                        // falls back to a plain None/Delivery order.
                        if (isShortCut)
                            return Tuple.Create(false, "Bracket Order not Enabled for Exchange");
                        else
                        {
                            if (OrderGroupHelper.IsCurrency(exch))
                                return Tuple.Create(false, "Data Insufficient!!\nPlease try again with different parameters");
                            orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.Delivery);
                        }
                    }
                    break;
                case Constants.IgOrderType.CoverOrderBuy:
                case Constants.IgOrderType.CoverOrderSell:
                    // Cover codes become RegularLotTPB orders when TSL brackets are allowed for
                    // the exchange name.
                    if (IsBracketTslOrderEnabled(priceDetails.Exchange))
                    {
                        advOrdType = AdvOrderType.RegularLotTPB;
                        orderInfoNew = OrderFactory.GetOrderObject(exch, advOrdType, null, ProductType.Delivery);
                    }
                    else
                    {
                        if (isShortCut)
                            return Tuple.Create(false, "Bracket Order with TSL not Enabled for Exchange");
                        orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.Delivery);
                    }
                    break;
                case Constants.IgOrderType.SimpleBuyMis:
                case Constants.IgOrderType.SimpleSellMis:
                    // Both branches build the same None/Delivery object; they differ only in that
                    // shortcut mode fails when the exchange is not Intraday. For example,
                    // "NSE_FUTIDX" maps to Delivery in GetProductOrderTypeForExch, so a shortcut
                    // MIS order on it is refused.
                    if (GetProductOrderTypeForExch(priceDetails.Exchange).Item2 == ProductType.Intraday)
                    {
                        advOrdType = AdvOrderType.None;
                        orderInfoNew = OrderFactory.GetOrderObject(exch, advOrdType, null, ProductType.Delivery);
                    }
                    else
                    {
                        if (isShortCut)
                            return Tuple.Create(false, "MIS Order not Enabled for Exchange");
                        advOrdType = AdvOrderType.None;
                        orderInfoNew = OrderFactory.GetOrderObject(exch, advOrdType, null, ProductType.Delivery);
                    }
                    break;
                case Constants.IgOrderType.SimpleBuy:
                case Constants.IgOrderType.SimpleSell:
                    // Plain simple orders go through the plan path only when IsIgniteOrderEnabled
                    // allows them. Its message is reused below if a shortcut is refused.
                    Tuple<bool, string> isPlanBTO = IsIgniteOrderEnabled(priceDetails.Exchange);
                    if (isPlanBTO.Item1)
                    {
                        Tuple<IPlan, PlanWindow> plan = GetBTOBTSTPlanNoSL(exch, tradeType);

                        // A missing plan tuple, whether because no lookup is assigned or because
                        // the lookup returned null, fails with a null message.
                        if (plan != null)
                        {
                            // With a window but no IPlan, a CLOSE window builds a RegularLot
                            // Margin order. PRE and AMO fail with a null message.
                            if (plan.Item1 == null)
                            {
                                PlanWindow planWindow = plan.Item2;

                                if (planWindow != PlanWindow.CLOSE)
                                {
                                    if (planWindow == PlanWindow.PRE || planWindow == PlanWindow.AMO)
                                        return Tuple.Create(false, (string)null);
                                }
                                else
                                {
                                    advOrdType = AdvOrderType.RegularLot;
                                    orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.RegularLot, null, ProductType.Margin);
                                }
                            }
                            else
                            {
                                // A real plan is passed to the factory with the pType argument,
                                // which is Margin unless the caller chose otherwise.
                                advOrdType = AdvOrderType.RegularLot;
                                orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.RegularLot, plan.Item1, pType);
                            }
                        }
                        else
                            return Tuple.Create(false, (string)null);
                    }
                    else
                    {
                        // When plan orders are off, shortcut mode fails with the
                        // IsIgniteOrderEnabled message. Otherwise the order becomes RegularLot
                        // Margin if bracket orders are allowed, or plain None/Delivery if not.
                        if (isShortCut)
                            return Tuple.Create(false, isPlanBTO.Item2);
                        if (IsBracketOrderEnabled(priceDetails.Exchange, priceDetails.ScripCode))
                        {
                            advOrdType = AdvOrderType.RegularLot;
                            orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.RegularLot, null, ProductType.Margin);
                        }
                        else
                        {
                            orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.Delivery);
                        }
                    }
                    break;
                case Constants.IgOrderType.SimpleBuyCnc:
                case Constants.IgOrderType.SimpleSellCnc:
                    orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.Delivery);
                    break;
                case Constants.IgOrderType.BuyBto:
                case Constants.IgOrderType.SellBto:
                    // BTO codes are refused on the MCX, NCDEX, BSE and NSE enum values. Any other
                    // exchange gets a None order with BTST.
                    if (exch == Exchange.MCX || exch == Exchange.NCDEX || exch == Exchange.BSE || exch == Exchange.NSE)
                        return Tuple.Create(false, "Order Type not Enabled for Exchange");
                    orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.BTST);
                    break;
                case Constants.IgOrderType.SimpleBuyNrml:
                case Constants.IgOrderType.SimpleSellNrml:
                    {
                        // Nrml codes are refused on MCX and NCDEX. In shortcut mode they also need
                        // bracket rights. The order that comes out is RegularLot with Margin.
                        if (exch == Exchange.MCX || exch == Exchange.NCDEX)
                            return Tuple.Create(false, "Order Type not Enabled for Exchange");
                        if (!IsBracketOrderEnabled(priceDetails.Exchange, priceDetails.ScripCode))
                        {
                            if (isShortCut)
                                return Tuple.Create(false, "Bracket Order not Enabled for Exchange");
                            orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.None, null, ProductType.Delivery);
                        }
                        orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.RegularLot, null, ProductType.Margin);
                        // If the factory returned an IBracketOrder, one price side is cleared and
                        // the other set to 0. For SimpleBuyNrml, UpperPrice becomes null and
                        // LowerPrice 0; for SimpleSellNrml it is the reverse. An object that is
                        // not an IBracketOrder is left as built.
                        IBracketOrder bracketOrder = orderInfoNew as IBracketOrder;
                        if (bracketOrder != null && igOrderType == Constants.IgOrderType.SimpleBuyNrml)
                        {
                            bracketOrder.UpperPrice = null;
                            bracketOrder.LowerPrice = 0m;
                            break;
                        }
                        if (bracketOrder == null)
                            break;
                        bracketOrder.LowerPrice = null;
                        bracketOrder.UpperPrice = 0m;
                        break;
                    }
                case Constants.IgOrderType.BracketTrailingSlOrderBuy:
                case Constants.IgOrderType.BracketTrailingSlOrderSell:
                    // Unlike the cover codes, TSL bracket codes fail without TSL rights even
                    // outside shortcut mode, with no fallback.
                    if (!IsBracketTslOrderEnabled(priceDetails.Exchange))
                        return Tuple.Create(false, "Bracket Order with TSL not Enabled for Exchange");
                    orderInfoNew = OrderFactory.GetOrderObject(exch, AdvOrderType.RegularLotTPB, null, ProductType.Margin);
                    break;
                // No order is built, so orderInfoNew keeps whatever the caller passed in.
                case Constants.IgOrderType.None:
                    break;
                default:
                    // Unrecognised codes are logged with their name and no order is built.
                    GeneralEvents.SendExceptionLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), igOrderType.ToString());
                    break;
            }
            #endregion

            // The side is taken from BuySell here. PlaceOrder sets BuySell again after
            // validation, so on that path its buySellType argument is what finally applies.
            orderInfoNew.BuySell = priceDetails.BuySell;

            #region Set properties irrespective of order type

            // Set Product Type

            if (orderInfoNew.AdvOrderType == AdvOrderType.RegularLot || orderInfoNew.AdvOrderType == AdvOrderType.RegularLotTPB)
            {
                // RegularLot and RegularLotTPB orders on BSE or NSE always become Margin. On other
                // exchanges, Nrml, TSL bracket and simple codes become Margin and the rest,
                // meaning bracket and cover codes, become Intraday. For example, BracketOrderBuy
                // on MCX ends as RegularLot with Intraday.
                IBracketOrder bOrd = orderInfoNew as IBracketOrder;

                if (orderInfoNew.Exchange == Exchange.BSE || orderInfoNew.Exchange == Exchange.NSE)
                    orderInfoNew.ProductType = ProductType.Margin;
                else if (igOrderType == Constants.IgOrderType.SimpleBuyNrml || igOrderType == Constants.IgOrderType.SimpleSellNrml
                         || igOrderType == Constants.IgOrderType.BracketTrailingSlOrderBuy || igOrderType == Constants.IgOrderType.BracketTrailingSlOrderSell
                         || igOrderType == Constants.IgOrderType.SimpleBuy || igOrderType == Constants.IgOrderType.SimpleSell)
                    orderInfoNew.ProductType = ProductType.Margin;
                else
                    orderInfoNew.ProductType = ProductType.Intraday;

                // With trade-plus-SL, StopLoss goes to UpperPrice for a Buy or LowerPrice for a
                // Sell, and SLTriggerPrice goes to ChildSLPrice on both sides. Other sides copy
                // nothing.
                if (bOrd != null && priceDetails.IsTradePlusSL)
                {
                    switch (priceDetails.BuySell)
                    {
                        case BuySellType.Buy:
                            bOrd.UpperPrice = priceDetails.StopLoss;
                            bOrd.ChildSLPrice = priceDetails.SLTriggerPrice;
                            break;
                        case BuySellType.Sell:
                            bOrd.LowerPrice = priceDetails.StopLoss;
                            bOrd.ChildSLPrice = priceDetails.SLTriggerPrice;
                            break;
                    }
                }
            }
            else if (igOrderType == Constants.IgOrderType.SimpleBuyMis || igOrderType == Constants.IgOrderType.SimpleSellMis)
            {
                // MIS codes whose order was built as None become Margin on BSE or NSE and Intraday
                // elsewhere.
                if (orderInfoNew.Exchange == Exchange.BSE || orderInfoNew.Exchange == Exchange.NSE)
                    orderInfoNew.ProductType = ProductType.Margin;
                else
                    orderInfoNew.ProductType = ProductType.Intraday;
            }
            else if (igOrderType == Constants.IgOrderType.BuyBto || igOrderType == Constants.IgOrderType.SellBto)
            {
                orderInfoNew.ProductType = ProductType.BTST;
            }
            else
            {
                // Everything else becomes Delivery, including Cnc codes and the None/Delivery
                // fallbacks built for disabled features.
                orderInfoNew.ProductType = ProductType.Delivery;
            }

            // ValidatePriceFlage is set only for SimpleBuy/SimpleSell when trade-plus-SL is on.
            if (priceDetails.IsTradePlusSL)
            {
                if (igOrderType == Constants.IgOrderType.SimpleBuy || igOrderType == Constants.IgOrderType.SimpleSell)
                    orderInfoNew.ValidatePriceFlage = true;
            }

            // Quantity and TargetOne are copied only when positive, so a 0 leaves the value the
            // factory set. IsProfitOrder is set only together with a positive TargetOne.
            if (priceDetails.Quantity > 0)
                orderInfoNew.Quantity = priceDetails.Quantity;

            if (priceDetails.TargetOne > 0)
            {
                orderInfoNew.ProfitOrder = priceDetails.TargetOne;
                orderInfoNew.IsProfitOrder = true;
            }

            #endregion

            return Tuple.Create(true, (string)null);
        }

        /// <summary>
        /// Refuses a Buy side paired with any Sell-type code, and a Sell side paired with any
        /// Buy-type code. IgOrderType.None, and any side other than Buy or Sell, pass with (true,
        /// null). For example, Buy with CoverOrderSell returns the mismatch message.
        /// </summary>
        public static Tuple<bool, string> CanPlaceOrderNew(IOrder orderInfoNew, PriceDetails pDetails, Constants.IgOrderType igOrderType)
        {
            try
            {
                // Buy Side
                if (pDetails.BuySell == BuySellType.Buy)
                {
                    switch (igOrderType)
                    {
                        case Constants.IgOrderType.SimpleSellCnc:
                        case Constants.IgOrderType.SimpleSell:
                        case Constants.IgOrderType.BracketOrderSell:
                        case Constants.IgOrderType.SimpleSellMis:
                        case Constants.IgOrderType.CoverOrderSell:
                        case Constants.IgOrderType.SellBto:
                        case Constants.IgOrderType.SimpleSellNrml:
                        case Constants.IgOrderType.BracketTrailingSlOrderSell:
                            return Tuple.Create(false,"Selected OrderType and side mismatch.");
                    }
                }

                // Sell Side
                if (pDetails.BuySell == BuySellType.Sell)
                {
                    switch (igOrderType)
                    {
                        case Constants.IgOrderType.SimpleBuyCnc:
                        case Constants.IgOrderType.SimpleBuy:
                        case Constants.IgOrderType.BracketOrderBuy:
                        case Constants.IgOrderType.SimpleBuyMis:
                        case Constants.IgOrderType.CoverOrderBuy:
                        case Constants.IgOrderType.BuyBto:
                        case Constants.IgOrderType.SimpleBuyNrml:
                        case Constants.IgOrderType.BracketTrailingSlOrderBuy:
                            return Tuple.Create(false, "Selected OrderType and side mismatch.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as a failure with a null message.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, "Order Validation Issue", ex);
                return Tuple.Create(false, (string)null);
            }
            return Tuple.Create(true, (string)null);
        }

        /// <summary>
        /// Session and socket state are checked before any validation, and each failure is reported
        /// through Orders.UpdateOrderStatus with a null order. Validation runs in shortcut mode, so
        /// disabled features fail instead of falling back. Both outcomes go to UpdateOrderStatus;
        /// on failure the order passed along may be null or partly built.
        /// </summary>
        public static void PlaceOrder(PriceDetails pDetails, BuySellType buySellType, Constants.IgOrderType ordTradeType, bool isSAM = false)
        {
            try
            {
                if (Constants.SessionID == 0)
                {
                    Orders.UpdateOrderStatus(null, false, "Session is not Active, Unable to fetch Order Rights");
                    return;
                }
                if (!Constants.IsTSSessionConnected)
                {
                    Orders.UpdateOrderStatus(null, false, "Socket Client not Connected. Please Restart Application");
                    return;
                }

                IOrder orderInfoNew = null;

                Tuple<bool, string> results = ValidateOrderInfo(pDetails, ref orderInfoNew, ordTradeType, null, null, true, isSAM, ProductType.Margin);

                if (results.Item1 == false)
                {
                    Orders.UpdateOrderStatus(orderInfoNew, results.Item1, results.Item2);
                    return;
                }

                // These assignments run after validation and are unconditional, so a TargetOne or
                // Quantity of 0 overwrites what validation left in place.
                orderInfoNew.SetScripName(pDetails.ScripName);
                // ERMode is derived from the exchange enum's name through
                // Orders.getConvertedString.
                orderInfoNew.ERMode = Orders.getConvertedString(orderInfoNew.Exchange.ToString());
                orderInfoNew.BuySell = buySellType;
                orderInfoNew.IsSAM = isSAM;
                orderInfoNew.ProfitOrder = pDetails.TargetOne;
                orderInfoNew.PortfolioName = pDetails.Portfolio;
                orderInfoNew.Quantity = pDetails.Quantity;

                Orders.UpdateOrderStatus(orderInfoNew, results.Item1, results.Item2);
            }
            catch (Exception exception)
            {
                // An exception is only logged; no status update is sent on this path.
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, "Error In Validating Ignite Order. Reason: " + exception.GetBaseException());
            }
        }


        /// <summary>
        /// Decides per user id whether the advanced order window opens. LeT checks GenRefV1 and MT
        /// checks TokenSpecific, each needing a segment count above 0. OnlineTradingPortal first
        /// checks the user config flag, then TokenSpecific. Any other user id, and any exception,
        /// gives false.
        /// </summary>
        public static bool IsShowOrderWindow()
        {
            try
            {
                bool openAdvanceOrderWindow = false;
                switch (UserInfo.UserId)
                {
                    case Constants.User.LeT:
                        if (UserInfo.GenRefV1 != null)
                        {
                            if (UserInfo.CntExchangeSegment(Functions.GetSegmentId(UserInfo.GenRefV1)) > 0)
                                openAdvanceOrderWindow = true;
                        }
                        break;

                    case Constants.User.MT:
                        if (UserInfo.TokenSpecific != null)
                        {
                            if (UserInfo.CntExchangeSegment(Functions.GetSegmentId(UserInfo.TokenSpecific)) > 0)
                                openAdvanceOrderWindow = true;
                        }                        
                        break;
                    case Constants.User.OnlineTradingPortal:
                        if (UserInfo.HasCstUserConfig)
                        {
                            if (UserInfo.CstUserConfig.IsAdvanceOrderEnabled)
                            {
                                openAdvanceOrderWindow = true;
                                // This break leaves the whole switch, not just the if, so the
                                // method returns the true just set without checking TokenSpecific.
                                break;
                            }
                        }
                        if (UserInfo.TokenSpecific != null)
                        {
                            if (UserInfo.CntExchangeSegment(Functions.GetSegmentId(UserInfo.TokenSpecific)) > 0)
                                return true;
                        }
                        return false;
                }
                return openAdvanceOrderWindow;
            }
            catch (Exception ex)
            {
                GeneralEvents.SendExceptionLog(GeneralEvents.Reference, null, ex);
            }
            return false;
        }

        #endregion
    }
}
