/*
 * Static helpers that turn raw order fields, enum values and status strings into typed values and
 * display text for the trading client. They compute a risk-to-reward ratio from an OrderPrice,
 * read DescriptionAttribute text, check membership in MarketData.IndexValues under a lock, and
 * build the category list for a feedback combo box. The remaining methods map short codes or words
 * onto AdvOrderType, BuySellType, OrderValidity, OrderCurrentStatus, OrderTrackStatus and
 * ProductType, and falling back to a default value on unknown text. Methods wrapped in try blocks
 * log failures through GeneralEvents.Reference and return a fallback (zero, null, empty string or
 * Normal) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Contains methods which will be required by more than one client
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// To Get Risk Reward
        /// </summary>
        public static decimal GetRiskReward(OrderPrice orderPrice)
        {
            // Any exception is logged and reported as a ratio of zero rather than propagating to
            // the caller.
            try
            {
                var risk = decimal.Zero;
                var reward = decimal.Zero;
                // riskReward is never reassigned; it is the zero returned whenever either leg
                // could not be computed.
                var riskReward = decimal.Zero;

                // One reference price is picked by priority: SLLTPExecPrice if non-zero, else
                // BuyStopPrice if non-zero, else PriceStopLoss. Risk is its gap to BuyLimitPrice.
                // If the chosen branch finds BuyLimitPrice not positive, risk stays zero; later
                // branches are not tried.
                if (orderPrice.SLLTPExecPrice != decimal.Zero)
                {
                    if (orderPrice.BuyLimitPrice > decimal.Zero)
                    {
                        risk = (orderPrice.SLLTPExecPrice - orderPrice.BuyLimitPrice).Absolute();
                    }
                }
                else if (orderPrice.BuyStopPrice != decimal.Zero)
                {
                    if (orderPrice.BuyLimitPrice > decimal.Zero)
                    {
                        risk = (orderPrice.BuyStopPrice - orderPrice.BuyLimitPrice).Absolute();
                    }
                }
                else if (orderPrice.BuyLimitPrice > decimal.Zero)
                {
                    risk = (orderPrice.PriceStopLoss - orderPrice.BuyLimitPrice).Absolute();
                }

                // Reward uses the same priority, so the same reference price appears in both legs.
                // E.g. SLLTPExecPrice 100, BuyLimitPrice 96 and ProfitLimitPrice 106 give risk
                // from 100-96 and reward from 106-100, so the ratio is 6/4 = 1.5.
                if (orderPrice.SLLTPExecPrice != decimal.Zero)
                {
                    if (orderPrice.ProfitLimitPrice > decimal.Zero)
                    {
                        reward = (orderPrice.ProfitLimitPrice - orderPrice.SLLTPExecPrice).Absolute();
                    }
                }
                else if (orderPrice.BuyStopPrice != decimal.Zero)
                {
                    if (orderPrice.ProfitLimitPrice > decimal.Zero)
                    {
                        reward = (orderPrice.ProfitLimitPrice - orderPrice.BuyStopPrice).Absolute();
                    }
                }
                else if (orderPrice.ProfitLimitPrice > decimal.Zero)
                {
                    reward = (orderPrice.ProfitLimitPrice - orderPrice.PriceStopLoss).Absolute();
                }

                // Guards the division and returns zero when either leg is missing, e.g. a non-zero
                // SLLTPExecPrice with no positive BuyLimitPrice.
                if (reward == decimal.Zero || risk == decimal.Zero)
                {
                    return riskReward;
                }
                return (reward / risk).RoundTo(2);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Exception in Utility.GetRiskReward()", ex.Message + Environment.NewLine + ex.StackTrace);
                return decimal.Zero;
            }
        }

        /// <summary>
        /// To convert enum to string
        /// </summary>
        public static string GetDescription(this Enum currentEnum)
        {
            // desc starts empty, so a value with no matching field (an undefined number or a
            // combined flags value, whose ToString is not a member name) returns an empty string.
            string desc = string.Empty;
            try
            {
                // Get the Description attribute value for the enum value
                FieldInfo fieldInfo = currentEnum.GetType().GetField(currentEnum.ToString());
                if (fieldInfo != null)
                {
                    // Prefers the DescriptionAttribute text and falls back to the member name when
                    // the field carries no such attribute.
                    var attribute = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(System.ComponentModel.DescriptionAttribute));
                    if (attribute != null)
                        desc = attribute.Description;
                    else // If description is not specified
                        desc = currentEnum.ToString();
                }
                return desc;
            }
            catch (Exception ex)
            {
                // On failure whatever desc held so far is returned, normally the empty string.
                GeneralEvents.Reference.Log("Exception in Utility.GetDescription()", ex.Message + Environment.NewLine + ex.StackTrace);
                return desc;
            }
        }

        /// <summary>
        /// Function to check whether the script exists in index master,This property setting is applicable only for trade medium, segment is cash
        /// as per requirement
        /// </summary>
        /// <param name="exchange">Exchange</param>
        /// <param name="scripCode">Scrip Code</param>
        /// <returns>true or false</returns>
        public static bool? IsLiesinIndexMaster(string exchange, string scripCode)
        {
            // Returns true when found, false when not, and null when anything throws. For example,
            // exchange text that Enum.Parse does not accept as an Exchange name (the parse is
            // case-sensitive) ends in the general catch.
            try
            {
                var dictIndices = MarketData.IndexValues;
                var blnLock = false;
                try
                {
                    // The ref overload sets blnLock only once the monitor is actually taken, so
                    // the finally block releases only a lock this call holds.
                    System.Threading.Monitor.Enter(dictIndices, ref blnLock);
                    var exch = (Exchange)Enum.Parse(typeof(Exchange), exchange);
                    // A match needs both the dictionary key to equal scripCode and the entry's
                    // Exchange to equal the parsed exchange.
                    var matchingIndexes = (from b in MarketData.IndexValues
                                           where b.Value.Exchange == exch && b.Key == scripCode
                                           select b).FirstOrDefault();
                    // With no match, FirstOrDefault yields a default KeyValuePair whose Value is
                    // null, which is how "not found" is detected.
                    if (matchingIndexes.Value != null)
                    {
                        return true;
                    }

                    return false;
                }
                finally
                {
                    if (blnLock)
                    {
                        System.Threading.Monitor.Exit(dictIndices);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // InvalidOperationException is logged and answered the same way as every other
                // exception, with null.
                GeneralEvents.Reference.Log(null, "Exception in IsLiesinIndexMaster : " + ex.ToString());
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception in IsLiesinIndexMaster : " + ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Method used to fetch combobox items
        /// </summary>
        public static List<string> FetchCategoryComboBoxItemsForFeelItSayIt(string wndName)
        {
            try
            {
                // List order is the display order; "Select" is always the first item.
                List<string> categoryItems = new List<string>();
                categoryItems.Add("Select");
                // A null or unrecognised window name gets only "Select" plus the common items that
                // follow the switch.
                if (wndName != null)
                {
                    switch (wndName)
                    {
                        case "SettingsWindow":
                            categoryItems.Add("Trade " + Constants.ProductName);
                            categoryItems.Add("Mobile App");
                            break;
                        case "HomeWindow":
                            categoryItems.Add("Login");
                            categoryItems.Add("Order Placement");
                            // MTF is left out when the app ID is COMM; Derivatives and Option
                            // chain below follow the same rule.
                            if (Constants.AppID != Constants.AppIDs.COMM)
                                categoryItems.Add("MTF");

                            break;
                        case "DashBoard":
                            categoryItems.Add("Portfolio");
                            categoryItems.Add("Market Review");
                            categoryItems.Add("Stock Detail");
                            categoryItems.Add("Top Picks");
                            categoryItems.Add("Order Placement");
                            categoryItems.Add("Live Updates (Buy/Sell)");
                            categoryItems.Add("Intra Day Tips (Buy/Sell)");
                            break;
                    }
                }
                // Common items are appended for every window after the window-specific ones.
                // HomeWindow on a non-COMM app gives 20 items: Select, 3 window items and 16
                // common ones. On COMM it gives 16.
                categoryItems.Add("Positions");
                if (Constants.AppID != Constants.AppIDs.COMM)
                {
                    categoryItems.Add("Derivatives");
                }
                categoryItems.Add("P & L");
                categoryItems.Add("Watchlist");
                categoryItems.Add("Orders");
                categoryItems.Add("Trades");
                categoryItems.Add("Charts");
                if (Constants.AppID != Constants.AppIDs.COMM)
                {
                    categoryItems.Add("Option chain");
                }
                categoryItems.Add("Messages");
                categoryItems.Add("Notifications");
                categoryItems.Add("Reports");
                categoryItems.Add("Letters");
                categoryItems.Add("TradeTiger Web");
                categoryItems.Add("Feel it/ Say it");
                categoryItems.Add("Others");
                categoryItems.Add("Recommend to improve");
                return categoryItems;
            }
            catch (Exception ex)
            {
                // Failure yields null rather than an empty list, so callers must handle null.
                GeneralEvents.Reference.Log(null, "Exception in FetchCategoryComboBoxItemsForFeelItSayIt : " + ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Method to convert the string to proper case
        /// </summary>
        public static string IsProperCase(this string data)
        {
            // The builder lives outside the try so that words converted before a failure are still
            // returned.
            StringBuilder sbldData = new StringBuilder();
            try
            {
                // Empty items from repeated, leading or trailing spaces are dropped, so the words
                // are joined by single spaces.
                foreach (var item in data.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Upper-cases the first character and lower-cases the rest of each word, so
                    // "hELLO wORLD" becomes "Hello World"; both calls use the current culture.
                    sbldData.Append(item.Substring(0, 1).ToUpper());
                    sbldData.Append(item.Substring(1, item.Length - 1).ToLower());
                    // Every word gets a trailing space, and the final Trim removes the last one.
                    sbldData.Append(" ");
                }
            }
            catch (Exception ex)
            {
                // A null input throws on Split; the exception is logged and an empty string is
                // returned.
                GeneralEvents.Reference.LogProcessError("Exception in string extension class - Extensions.IsProperCase()", ex);
            }
            return sbldData.ToString().Trim();
        }

        /// <summary>
        /// To get plan name by exchange id
        /// </summary>
        public static string GetPlanName(int exchangeId)
        {
            try
            {
                // Each cash exchange and its FO counterpart share one plan name; MCXSX and MCXSXFO
                // map to "CDX". Any other id returns null.
                switch (exchangeId)
                {
                    case (int)Exchange.NSE:
                    case (int)Exchange.NSEFO:
                        return "NSE";
                    case (int)Exchange.BSE:
                    case (int)Exchange.BSEFO:
                        return "BSE";
                    case (int)Exchange.MCXSX:
                    case (int)Exchange.MCXSXFO:
                        return "CDX";
                    case (int)Exchange.MCX:
                    case (int)Exchange.MCXFO:
                        return "MCX";
                    default: return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogProcessError("Exception in extension method -  DevExpressHelper.GetPlanName()", ex);
                return null;
            }
        }

        /// <summary>
        /// To Get Advance Order Type
        /// </summary>
        public static AdvOrderType GetAdvOrderTradeType(System.Data.DataRow data, bool isCash)
        {
            try
            {
                // For non-cash rows the OrderTradeType column takes precedence over OrdTradeType,
                // and a row with neither column is Normal.
                if (isCash == false)
                {
                    if (data.Table.Columns.Contains("OrderTradeType"))
                    {
                        // ExchCode must hold an Exchange member name; parse failure or a missing
                        // column falls to the catch and yields Normal.
                        Exchange exch = (Exchange)Enum.Parse(typeof(Exchange), Convert.ToString(data["ExchCode"]));
                        // "BO" in OrderTradeType counts as Bracket only on NSEFO and BSEFO; on
                        // other exchanges the row is Normal.
                        if (exch == Exchange.NSEFO || exch == Exchange.BSEFO)
                        {
                            if (Convert.ToString(data["OrderTradeType"]).Equals("BO"))
                            {
                                return AdvOrderType.Bracket;
                            }
                        }
                        return AdvOrderType.Normal;
                    }
                    else if (data.Table.Columns.Contains("OrdTradeType"))
                    {
                        // Under OrdTradeType, "BO" means Bracket on any exchange. The comparison
                        // is exact and case-sensitive.
                        if (Convert.ToString(data["OrdTradeType"]).Equals("BO"))
                        {
                            return AdvOrderType.Bracket;
                        }
                        return AdvOrderType.Normal;
                    }
                    return AdvOrderType.Normal;
                }

                // The cash path reads OrderTradeType without checking that the column exists; a
                // missing column throws and ends as Normal.
                switch (Convert.ToString(data["OrderTradeType"]))
                {
                    case "N":
                        return AdvOrderType.Normal;
                    case "TSL":
                        return AdvOrderType.TSL;
                    case "BO":
                        {
                            // A null field in a DataRow is DBNull.Value, not null.
                            // Convert.ToString turns it into an empty string, which still ends as
                            // Bracket below.
                            if (data["TrailingStopLoss"] == null) { return AdvOrderType.Bracket; }

                            string strTrailingForBracket = Convert.ToString(data["TrailingStopLoss"]);
                            if (!strTrailingForBracket.IsNullOrEmpty())
                            {
                                // A positive trailing value upgrades the order to BracketTSL, e.g.
                                // "0.5" gives BracketTSL while "0" stays Bracket. Non-numeric text
                                // throws and ends as Normal.
                                if (Convert.ToDecimal(strTrailingForBracket) > 0)
                                    return AdvOrderType.BracketTSL;
                            }
                            return AdvOrderType.Bracket;
                        }
                    default:
                        return AdvOrderType.Normal;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, ex.ToString());
                return AdvOrderType.Normal;
            }
        }

        /// <summary>
        /// To Get Advance Order Type
        /// </summary>
        public static AdvOrderType GetAdvOrderType(string orderType)
        {
            try
            {
                // Matching is case-insensitive via ToUpper. Any other text, including an empty
                // string, gives BracketTSL, while a null input throws and is logged as Normal.
                switch (orderType.ToUpper())
                {
                    case "N":
                        return AdvOrderType.Normal;
                    case "TSL":
                        return AdvOrderType.TSL;
                    case "BO":
                        return AdvOrderType.Bracket;
                    default:
                        return AdvOrderType.BracketTSL;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, ex.ToString());
                return AdvOrderType.Normal;
            }
        }

        /// <summary>
        /// To get buy sell type
        /// </summary>
        public static BuySellType GetBuySellType(string orderTradeType)
        {
            // "bo", "cob" and "sl-m" fall through to Buy together with "buy", "tsl" and "b". Only
            // "sell" and "s" give Sell, and any unmatched text also gives Buy.
            switch (orderTradeType.IsEmpty().ToLower())
            {
                case "bo":
                case "cob":
                case "sl-m":

                case "buy":
                case "tsl":
                case "b":
                    return BuySellType.Buy;
                case "sell":
                case "s":
                    return BuySellType.Sell;
            }
            return BuySellType.Buy;
        }

        /// <summary>
        /// To get Square Off OrderTradeType
        /// </summary>
        public static string GetSqrOffBuySellType(string parentOrderTradeType)
        {
            // Returns the opposite side, keeping the short or long form in upper case: "b" gives
            // "S" and "Buy" gives "SELL". Unmatched text gives "B".
            switch (parentOrderTradeType.IsEmpty().ToLower())
            {
                case "b":
                    return "S";
                case "buy":
                    return "SELL";
                case "s":
                    return "B";
                case "sell":
                    return "BUY";
            }
            return "B";
        }

        /// <summary>
        /// To get order validity
        /// </summary>
        public static OrderValidity GetOrderValidity(string validity)
        {
            // Null, empty and "0" are treated as GFD before the switch runs.
            if (validity.IsNullOrEmpty() || validity.Equals("0"))
            {
                return OrderValidity.GFD;
            }

            // "myday" maps to MyGTD. Unknown text falls back to GFD, the same as an empty value.
            switch (validity.IsEmpty().ToLower())
            {
                case "gfd":
                    return OrderValidity.GFD;
                case "myday":
                    return OrderValidity.MyGTD;
                case "gtd":
                    return OrderValidity.GTD;
                case "gtc":
                    return OrderValidity.GTC;
                case "ioc":
                    return OrderValidity.IOC;
            }
            return OrderValidity.GFD;
        }

        /// <summary>
        /// To get current order status
        /// </summary>
        public static OrderCurrentStatus GetOrdertatus(string currentStatus)
        {
            // Both single-letter codes and full words are accepted, case-insensitively. The
            // pending/amend/cancel-in-progress words map to InProcess, and any unmatched text maps
            // to Pending, the same as "o" or "new".
            switch (currentStatus.IsEmpty().ToLower())
            {
                case "o":
                case "new":
                    return OrderCurrentStatus.Pending;
                case "c":
                case "canceled":
                    return OrderCurrentStatus.Cancelled;
                case "filled":
                case "f":
                    return OrderCurrentStatus.FullyExecuted;
                case "partiallyfilled":
                case "p":
                    return OrderCurrentStatus.PartlyExecuted;
                case "processing":
                case "pending":
                case "i":
                case "m":
                case "pendingcancel":
                case "pendingcancelquantity":
                case "pendingamendquantity":
                    return OrderCurrentStatus.InProcess;
                case "e":
                case "expired":
                    return OrderCurrentStatus.Expired;
                case "r":
                case "rejected":
                    return OrderCurrentStatus.Rejected;
                case "t":
                case "transview":
                case "pendingrevise":
                case "l":
                case "triggered":
                    return OrderCurrentStatus.Triggered;
                case "h":
                case "afterhours":
                    return OrderCurrentStatus.Afterhour;
                case "notsentocg":
                    return OrderCurrentStatus.NotSentToExch;
                case "freezed":
                    return OrderCurrentStatus.Freezed;
            }

            return OrderCurrentStatus.Pending;
        }

        /// <summary>
        /// To get order track status
        /// </summary>
        public static OrderTrackStatus GetOrderTrackStatus(string trackStatus)
        {
            // "f" means TrackCancelled here, not filled. Unknown text defaults to TrackInProcess.
            switch (trackStatus.IsEmpty().ToLower())
            {
                case "o":
                    return OrderTrackStatus.TrackInProcess;
                case "c":
                    return OrderTrackStatus.TrackCompleted;
                case "f":
                    return OrderTrackStatus.TrackCancelled;
            }
            return OrderTrackStatus.TrackInProcess;
        }

        /// <summary>
        /// To get order track status
        /// </summary>
        public static string GetOrderTrackStatus(OrderTrackStatus trackStatus)
        {
            // Inverse of the string overload, so "o", "c" and "f" round-trip; any other enum value
            // gives "o".
            switch (trackStatus)
            {
                case OrderTrackStatus.TrackInProcess:
                    return "o";
                case OrderTrackStatus.TrackCompleted:
                    return "c";
                case OrderTrackStatus.TrackCancelled:
                    return "f";
            }
            return "o";
        }

        /// <summary>
        /// To get product type
        /// </summary>
        public static ProductType GetProductType(string type, Exchange exchange, bool isBracket = false)
        {
            // Platform and device names map to EMF, the big4/bt4 names to BigTradePlus, and the
            // feed and investment names to Investment. Any unmatched text also gives Investment.
            switch (type.IsEmpty().ToLower())
            {
                case "exchangemobile":
                case "ios":
                case "android":
                case "windowsmobile":

                case "ios_ipad":
                case "android_tablet":
                case "windowsmobile_tablet":

                case "tt":
                case "ttweb":
                case "jstrader":
                case "flathood":
                    return ProductType.EMF;

                case "big4":
                case "bt4":
                case "bigtrade4":
                    return ProductType.BigTradePlus;

                case "minimasterfeed":
                case "feedexchange":
                case "emobile":
                case "investment":
                    return ProductType.Investment;

                case "bigtrade":
                case "bt":
                    {
                        // For bigtrade/bt the exchange decides: NSEFO and BSEFO give BigTradePlus,
                        // and MCX gives BigTradePlus only when isBracket is set. E.g. "BT" on MCX
                        // with isBracket false gives BigTrade, as does every other exchange.
                        switch (exchange)
                        {
                            case Exchange.NSEFO:
                            case Exchange.BSEFO:
                                return ProductType.BigTradePlus;
                            case Exchange.MCX:
                                if (isBracket)
                                    return ProductType.BigTradePlus;
                                return ProductType.BigTrade;
                            default:
                                return ProductType.BigTrade;
                        }
                    }
            }
            return ProductType.Investment;
        }

        /// <summary>
        /// To Get ScripCode from Trade Symbol List
        /// </summary>
        public static string GetScripCode(Exchange exchange, string scripName)
        {
            try
            {
                // Passes the exchange's enum name as text to the lookup; any exception is logged
                // and yields an empty string.
                return XMLSerializationHelper.GetSymbolDataIsinfromSymbol(exchange.ToString(), scripName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception in Utility.GetScripCode() : " + ex.ToString());
                return string.Empty;
            }
        }
    }
}
