/*
 * Static helpers on the shared Constants class: they map feed exchange codes to display names,
 * build the exchange list for reports from each market segment's trade status, check module access
 * rights, filter and mask verbose log data, cache two theme brushes and check the installed
 * Internet Explorer version. The report exchange list in jq is shared state: AddExchangeForReports
 * rebuilds it, and ExchangeListForRpts and GetExchangeforRpts only read it, so they see an empty
 * list until it has run. The inactive-lock event keeps its delegate in jn. InactiveLockCounter
 * reads that delegate to decide whether a new value is kept. The nested types are plain data
 * carriers: event arguments, a log rule read by GetVerboseLogData and a '$'-joined market request.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Drawing;
    using System.Windows.Media;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows;
    using System.IO;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Common constants like host url, login URI, order URI...
    /// </summary>
    public partial class Constants
    {
        // Backing fields of the event and properties below.
        private static OnInactiveLockHandler jn;
        /// <summary>
        /// Value of InactiveLockCounter; its setter never stores zero, so once set it keeps the
        /// last non-zero value.
        /// </summary>
        private static int jo;
        private static AdminUserInfo jp;
        /// <summary>
        /// Exchange names for reports, in the fixed slot order of AddExchangeForReports, possibly
        /// with IndosName.NoExchn first; GetExchangeforRpts tests membership in it and
        /// ExchangeListForRpts hands out copies.
        /// </summary>
        private static List<string> jq = new List<string>();
        // Held as objects: a field of a WPF type keeps the class from loading where WPF is missing (the tests under Mono).
        private static object jrValue, jsValue;
        /// <summary>
        /// Each read casts the stored object back; the setters here only ever store a
        /// SolidColorBrush or null, so the cast does not fail.
        /// </summary>
        private static SolidColorBrush jr { get { return (SolidColorBrush)jrValue; } set { jrValue = value; } }
        private static SolidColorBrush js { get { return (SolidColorBrush)jsValue; } set { jsValue = value; } }

        /// <summary>
        /// Main class for log kind
        /// </summary>
        public class LogKind
        {
            /// <summary>
            /// Selects how GetVerboseLogData renders data for a transaction code; field is read
            /// only for MaskField, where each entry is a marker whose value is replaced.
            /// </summary>
            public VerboseLogFormat format;
            public String[] field;
        }

        /// <summary>
        /// Gets the exchange representation String
        /// </summary>
        /// <param name="excode">Coming from feed</param>
        /// <returns>Return the exchange representation String</returns>
        public static String GetExchange(String excode)
        {
            // Any exception is traced and turns into a null result, so callers only ever get a
            // name or null.
            try
            {
                string retVal = null;

                // A null code skips the lookup and yields null.
                if (excode != null)
                {
                    // Case labels must be constants, so each Mode member used here is a
                    // compile-time string; for example Mode.NSECUR maps to
                    // CashIndosName.NSECURRENCY.
                    switch (excode)
                    {
                        case Mode.NSECash:
                            retVal = Constants.CashIndosName.NSECash;
                            break;
                        case Mode.BSECash:
                            retVal = Constants.CashIndosName.BSECash;
                            break;
                        case Mode.SchemeCoverCash:
                            retVal = Constants.CashIndosName.SchemeCoverCash;
                            break;
                        case Mode.NSEFO:
                            retVal = Constants.CashIndosName.NSEFO;
                            break;
                        case Mode.NSECUR:
                            retVal = Constants.CashIndosName.NSECURRENCY;
                            break;
                        case Mode.MCXspot:
                            retVal = Constants.CashIndosName.MCXSpot;                            
                            break;
                        case Mode.NCDEXSpot:
                            retVal = Constants.CashIndosName.NCDEXSpot;
                            break;
                        case Mode.NCOMM:
                            retVal = Constants.CashIndosName.NCOMM;
                            break;
                        // This code is matched by its literal text rather than by a Mode member.
                        case "MCXDEF":
                            retVal = Constants.CashIndosName.MCXDEF;
                            break;
                    }                     
                }

                // A code that matches no case leaves retVal null.
                return retVal;
            }
            catch (Exception ex)
            {
                // Traces the full exception text; the caller sees only null.
                SpreadUtilities.WriteTrace(Global.GeneralEvents.Reference, "", ex.ToString());
                return null;
            }
        }

        #region Events

        #region InactiveLock

        /// <summary>
        /// Raised for subscribers interested in the inactive lock
        /// </summary>
        public static event OnInactiveLockHandler OnInactiveLock
        {
            // Lock-free subscribe: read the delegate, build the combined one and publish it only
            // if jn still holds what was read; otherwise retry with the newer value, so concurrent
            // adds are not lost.
            add
            {
                OnInactiveLockHandler handle = jn;
                OnInactiveLockHandler assumed;
                do
                {
                    assumed = handle;
                    OnInactiveLockHandler newValue = (OnInactiveLockHandler)System.Delegate.Combine(assumed, value);
                    // CompareExchange returns the value jn held before the call; if it differs
                    // from assumed, another thread changed jn in between and the loop runs again.
                    handle = System.Threading.Interlocked.CompareExchange(ref jn, newValue, assumed);
                } while (handle != assumed);
            }

            // Same retry loop as add; removing the last handler makes Delegate.Remove return null,
            // which the counter setter treats as no subscribers.
            remove
            {
                OnInactiveLockHandler handle = jn;
                OnInactiveLockHandler assumed;
                do
                {
                    assumed = handle;
                    // Removing a handler that is not subscribed returns the delegate unchanged, so
                    // the loop still completes.
                    OnInactiveLockHandler newValue = (OnInactiveLockHandler)System.Delegate.Remove(assumed, value);
                    handle = System.Threading.Interlocked.CompareExchange(ref jn, newValue, assumed);
                } while (handle != assumed);
            }
        }

        /// <summary>
        /// Gets or sets an int to know client that screen should be locked or not.
        /// The value is only stored while there are subscribers.
        /// </summary>
        public static int InactiveLockCounter
        {
            get
            {
                return jo;
            }

            // With no subscribers the value is dropped. With subscribers, zero is ignored and any
            // other value is stored; for example, setting 5 and then 0 leaves the counter at 5.
            set
            {
                OnInactiveLockHandler temp = jn;
                // Copying jn to a local keeps the check and the store on one snapshot, even if
                // handlers are added or removed meanwhile.
                if (temp != null)
                {
                    // A non-null delegate always has at least one entry in its invocation list, so
                    // this test reduces to value == 0.
                    if (temp.GetInvocationList().Length > 0 && value == 0)
                    {
                        return;
                    }

                    // Reached only with at least one subscriber and a non-zero value.
                    jo = value;
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Gets order types supported by an exchange
        /// </summary>
        /// <returns>Array of ordertypes</returns>
        public static ObservableCollection<string> GetOrderType()
        {
            // Each call builds a new collection, so a caller may change it without affecting later
            // calls.
            ObservableCollection<string> ordTypes = new ObservableCollection<string>();

            ordTypes.Add(Global.OrderTypes.LIMIT);
            ordTypes.Add(Global.OrderTypes.MARKET);
            ordTypes.Add(Global.OrderTypes.STOPMARKET);
            ordTypes.Add(Global.OrderTypes.STOPLIMIT);

            // The hybrid-equity setup adds five more entries between the four basic types and the
            // final entry, so the list has either 5 or 10 items.
            if (TTConfigSettings.RTConfigType == Global.RTConfigType.HybridEquity)
            {
                ordTypes.Add(Global.OrderTypes.SpreadMarket);
                ordTypes.Add(Global.OrderTypes.SpreadLimit);
                ordTypes.Add(Global.CashOrderTypes.OPSQUAREONE);
                ordTypes.Add(Global.OrderTypes.OPSQUAREOFF);
                ordTypes.Add(Global.OrderTypes.OPCancelAllTriggerOrders);
            }
            // Added for every configuration, and always as the last item.
            ordTypes.Add(Global.OrderTypes.OPSQUAREOFF1);
            return ordTypes;
        }

        /// <summary>
        /// Gets admin user information
        /// </summary>
        public static AdminUserInfo CurrentUser
        {
            get
            {
                return jp;
            }

            set
            {
                // Assigning the same reference leaves the field untouched; any other value, null
                // included, replaces the stored user.
                if (!ReferenceEquals(jp, value))
                {
                    jp = value;
                }
            }
        }

        /// <summary>
        /// Per-user settings folder under the program path.
        /// </summary>
        public static String SpecificUserPath
        {
            get
            {
                string path = string.Empty;

                string basePath = ProgramPath;
                

                // UserSettingsDirectory and LoginID are joined by plain string concatenation, so
                // no separator is put between them; Path.Combine then joins that result to
                // ProgramPath with a separator, or returns it alone if it is a rooted path.
                path = System.IO.Path.Combine(basePath, UserSettingsDirectory + LoginID);

                return path;

            }
        }

        public static string[] ExchangeListForRpts
        {
            get{
                // Returns a copy, so callers cannot change the shared list; it is empty until
                // AddExchangeForReports has run.
                return jq.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the report exchange list from the current segment trade statuses. Each of nine
        /// slots pairs a status with an exchange name, and the name is kept when the status is
        /// FeedTrade.
        /// </summary>
        public static void AddExchangeForReports()
        {
            try
            {
                TradeStatus tradeStatus = TradeStatus.Unknown;
                string exchange = string.Empty;
                // Clearing first makes a rebuild replace the old list rather than append to it; if
                // an exception is thrown later, the list holds only the slots already processed.
                jq.Clear();

                // Every value of i from 0 to 8 has a case, so each pass sets tradeStatus and
                // exchange afresh and no value carries over from the previous slot.
                for (int i = 0; i < 9; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Combined slot: kept only when both Cash and CshComq are FeedTrade.
                            // For example, Cash = FeedTrade and CshComq = Unknown gives Unknown,
                            // so SchemeCoverCash is skipped while BSECash is still added by slot
                            // 1.
                            tradeStatus = ((UserInfo.MarketSegmentStatus.Cash == TradeStatus.FeedTrade) &&
                                    (UserInfo.MarketSegmentStatus.CshComq == TradeStatus.FeedTrade))
                                    ? UserInfo.MarketSegmentStatus.CshComq
                                    : TradeStatus.Unknown;
                            exchange = Constants.CashIndosName.SchemeCoverCash;
                            break;

                        case 1: 
                            tradeStatus = UserInfo.MarketSegmentStatus.Cash;
                            exchange = Constants.CashIndosName.BSECash;
                            break;

                        case 2:
                            tradeStatus = UserInfo.MarketSegmentStatus.CshComq;
                            exchange = Constants.CashIndosName.NSECash;
                            break;

                        case 3:
                            // Same combined rule for the commodity pair: SchemeCoverComm is listed
                            // only when AlertCommodity and Comm are both FeedTrade.
                            tradeStatus = ((UserInfo.MarketSegmentStatus.AlertCommodity == TradeStatus.FeedTrade) &&
                                            (UserInfo.MarketSegmentStatus.Comm == TradeStatus.FeedTrade))
                                            ? UserInfo.MarketSegmentStatus.Comm
                                            : TradeStatus.Unknown;    
                            exchange = Constants.CashIndosName.SchemeCoverComm;
                            break;

                        case 4:
                            tradeStatus = UserInfo.MarketSegmentStatus.AlertCommodity;
                            exchange = Constants.CashIndosName.MCXSpot;
                            break;

                        case 5:
                            tradeStatus = UserInfo.MarketSegmentStatus.Comm;
                            exchange = Constants.CashIndosName.MCXDEF;
                            break;

                        case 6:
                            // Same combined rule for Fno and FnoAtv, here paired with NSECurrency.
                            tradeStatus = ((UserInfo.MarketSegmentStatus.Fno == TradeStatus.FeedTrade) &&
                                    (UserInfo.MarketSegmentStatus.FnoAtv == TradeStatus.FeedTrade))
                                    ? UserInfo.MarketSegmentStatus.FnoAtv
                                    : TradeStatus.Unknown;
                            exchange = Constants.CashIndosName.NSECurrency;
                            break;

                        case 7:
                            tradeStatus = UserInfo.MarketSegmentStatus.Fno;
                            exchange = Constants.CashIndosName.NCDEXSpot;
                            break;

                        case 8:
                            tradeStatus = UserInfo.MarketSegmentStatus.FnoAtv;
                            exchange = Constants.CashIndosName.NSEFO;
                            break;
                    }
                    // Only FeedTrade adds a name, so the list keeps slot order. For example, with
                    // Cash and CshComq both FeedTrade and nothing else, it becomes
                    // SchemeCoverCash, BSECash, NSECash.
                    if (tradeStatus  == TradeStatus.FeedTrade)
                    {
                        jq.Add(exchange);
                    }
                }

                // Outside the COMM app, NoExchn is put at index 0 even when no exchange qualified,
                // giving a one-item list in that case.
                if (AppID != AppIDs.COMM)
                jq.Insert(0, IndosName.NoExchn);
            }
            catch (Exception ex)
            {
                // Exceptions are only traced; the list keeps whatever was added before the
                // failure.
                SpreadUtilities.WriteTrace(GeneralEvents.Reference, "Function Name:AddExchangeForReports", ex.Message + " " + ex.StackTrace);
            }       

        }

        /// <summary>
        /// Picks the default exchange for a report group from the list built by
        /// AddExchangeForReports: 1 is cash, 2 is NSECurrency, NCDEXSpot and NSEFO, and 3 is MCX.
        /// The first name present in the group's priority order wins.
        /// </summary>
        public static string GetExchangeforRpts(short userClikedReports)
        {        
            switch (userClikedReports)
            {
                // Priority is SchemeCoverCash, then BSECash, then NSECash; for example a list
                // holding only BSECash and NSECash gives BSECash.
                case 1:
                    if (jq.Contains(CashIndosName.SchemeCoverCash))
                    {
                        return CashIndosName.SchemeCoverCash;
                    }
                    else if (jq.Contains(CashIndosName.BSECash))
                    {
                        return CashIndosName.BSECash;
                    }
                    else if (jq.Contains(CashIndosName.NSECash))
                    {
                        return CashIndosName.NSECash;
                    }
                    else
                        return IndosName.NoExchn;

                // Priority is NSECurrency, then NCDEXSpot, then NSEFO.
                case 2:
                    if (jq.Contains(CashIndosName.NSECurrency))
                    {
                        return CashIndosName.NSECurrency;
                    }
                    else if (jq.Contains(CashIndosName.NCDEXSpot))
                    {
                        return CashIndosName.NCDEXSpot;
                    }
                    else if (jq.Contains(CashIndosName.NSEFO))
                    {
                        return CashIndosName.NSEFO;
                    }
                    else
                        return IndosName.NoExchn;

                // Priority is MCXSpot, then MCXDEF; SchemeCoverComm is in no group, so it is never
                // returned here.
                case 3:
                    if (jq.Contains(CashIndosName.MCXSpot))
                    {
                        return CashIndosName.MCXSpot;
                    }
                    else if (jq.Contains(CashIndosName.MCXDEF))
                    {
                        return CashIndosName.MCXDEF;
                    }
                    else
                        return IndosName.NoExchn;

                // Any other group number, and any group with no match (including before the list
                // is built), gives NoExchn.
                default:
                    return IndosName.NoExchn;
            }
        }

        /// <summary>
        /// To get the current Financial Year
        /// </summary>
        /// <param name="dateTime">Enter the date time</param>
        /// <returns>Financial year text</returns>
        public static string GetPEFinancialYear(DateTime dateTime, string yearType)
        {

            try
            {
                // yearType is compared by string value; a null or unknown type matches neither
                // branch and the method returns an empty string.
                if (yearType == YearType.FYYear)
                {
                    //The financial year starts in April
                    if (dateTime.Month >= 4)
                    {
                        // April to December start the range at the current year: 10 May 2024 gives
                        // "2024" + TTHyphen + "2025", while 15 March 2024 takes the else branch
                        // and gives "2023" + TTHyphen + "2024".
                        return dateTime.Year.ToString() + TTTRouteConstants.TTHyphen + (dateTime.Year + 1).ToString();
                    }
                    else
                    {
                        return (dateTime.Year - 1).ToString() + TTTRouteConstants.TTHyphen + dateTime.Year.ToString();
                    }
                }
                else if (yearType == YearType.CYear)
                {
                    // Calendar year repeats the same year on both sides, for example "2024" +
                    // TTHyphen + "2024".
                    return dateTime.Year.ToString() + TTTRouteConstants.TTHyphen + dateTime.Year.ToString();
                }
            }
            catch (System.Exception ex)
            {
                SpreadUtilities.WriteTrace(GeneralEvents.Reference, "Function Name:GetPEFinancialYear", ex.Message + " " + ex.StackTrace);
            }
            // Shared fallback for an unmatched yearType and for a traced exception.
            return string.Empty;
        }



        /// <summary>
        /// To Check Ignite OrderPlacing RightsEnabled
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsIgniteOrderEnabledUser()
        {
            //If IgniteOrderPlacingAccessRight is true or TS is true then view Call
            if (((UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.Ignite) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.Ignite) == true)) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.OTA) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.OTA) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.XLT) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.XLT) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TradeHunter) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TradeHunter) == true))
            {
                // Reached when at least one of Ignite, OTA, XLT or TradeHunter is both defined and
                // active; the || chain stops at the first such module.
                return true;
            }
            // None of the four modules is both defined and active.
            return false;

        }

        /// <summary>
        /// To check CAll ViewingRights Enabled
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsCallViewingRights()
        {
            //If IgniteOrderPlacingAccessRight is true or TS is true then view Call
            if (((UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.Ignite) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.Ignite) == true)) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.OTA) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.OTA) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.XLT) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.XLT) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TradeHunter) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TradeHunter) == true))
            {
                // Same four-module test as IsIgniteOrderEnabledUser, so the two methods return the
                // same result for the same module state.
                return true;
            }
            return false;

        }


        /// <summary>
        /// To check AllCAll ViewingRights Enabled
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsAllCallViewingRights()
        {
            //False only when Ignite, OTA, XLT and TradeHunter are all defined and active
            if (!(((UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.Ignite) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.Ignite) == true) && (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.OTA) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.OTA) == true) && (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.XLT) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.XLT) == true) && (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TradeHunter) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TradeHunter) == true))))
            {
                // For example, Ignite, OTA and XLT all active but TradeHunter undefined still
                // gives true; only all four defined and active gives false.
                return true;
            }
            return false;

        }




        /// <summary>
        /// To Check AdvancedTradingTool Enabled
        /// </summary>
        /// <returns>bool</returns>
        public static bool IsAdvTradingToolEnabled()
        {
            // True if any of twelve tool modules is both defined and active. LevelHunter counts
            // only while TradeHunter is undefined or inactive, so LevelHunter active alongside an
            // active TradeHunter does not enable the tools by itself.
            if (((UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.AdvRiskPosAnalyze) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.AdvRiskPosAnalyze) == true)) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.AdvTradingPlan) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.AdvTradingPlan) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.AdvDATR) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.AdvDATR) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.AdvNinetyDayIntraDayChart) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.AdvNinetyDayIntraDayChart) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.RelativeStrength) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.RelativeStrength) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.IgniteScanner) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.IgniteScanner) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.LevelHunter) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.LevelHunter) == true && (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TradeHunter) == false || UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TradeHunter) == false)) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.DemandSupplyZone) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.DemandSupplyZone) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.BasingCandle) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.BasingCandle) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TZICandle) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TZICandle) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.TrendIndicator) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.TrendIndicator) == true) || (UserInfo.DicModule.CheckModuleNameDefined(eAccessModule.XLTIVAnalysis) == true && UserInfo.DicModule.CheckModuleStatusActive(eAccessModule.XLTIVAnalysis) == true))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To Get Logging Data
        /// </summary>
        /// <param name="serverType">Server serverType</param>
        /// <param name="header">OrderReportHeader header</param>
        /// <param name="reqRespData">string reqRespData</param>
        /// <returns>Response</returns> 
        public static string GetVerboseLogData(Server serverType, OrderReportHeader header, String reqRespData)
        {
            // Returns the text to log for one request or response, or null to log nothing; every
            // failure is traced and also gives null.
            try
            {
                // A null header means nothing is logged.
                if (header == null)
                    return null;

                // Only margin orders can be logged; any other header falls through to the final
                // null.
                if (header.IsMarginOrder())
                {
                    // A margin order is logged only if its Chk value is non-empty or its
                    // transaction code is listed in dicAtvLoggingTrascode.
                    if ((!string.IsNullOrEmpty(header.Chk)
                        || dicAtvLoggingTrascode.ContainsKey(header.GxsTranCd)))
                    {
                        string tranCode = header.GxsTranCd;
                        // Codes with a LogKind rule are formatted by that rule; codes without one
                        // are logged as the full unmodified data.
                        if (LogExceptionalTranCode.Keys.Contains(tranCode))
                        {
                            // A code mapped to a null rule logs nothing.
                            LogKind logKind = LogExceptionalTranCode[tranCode];
                            if (logKind == null)
                                return null;

                            // All returns the data as given, HeaderOnly returns only the header
                            // text, and None or any other format returns null.
                            switch (logKind.format)
                            {
                                case VerboseLogFormat.All:
                                    return reqRespData;
                                case VerboseLogFormat.HeaderOnly:
                                    return header.ToString();
                                // Each marker's value is replaced by "0", from just after the
                                // marker up to the next '|'; only the first occurrence of each
                                // marker is masked, and a marker not found is skipped.
                                case VerboseLogFormat.MaskField:
                                    foreach (String item in logKind.field)
                                    {
                                        int index = reqRespData.IndexOf(item);
                                        if (index >= 0)
                                        {
                                            // Example: data "A|QTY=125|B" with marker "QTY=" gives
                                            // index 2, fldEndPos 6 and the next '|' at 9, so the
                                            // result is "A|QTY=" + "0" + "|B" = "A|QTY=0|B".
                                            int fldEndPos = index + item.Length;
                                            // If no '|' follows the marker, IndexOf returns -1 and
                                            // Substring throws; the catch traces it and the method
                                            // returns null.
                                            reqRespData = reqRespData.Substring(0, fldEndPos)
                                                + "0"
                                                + reqRespData.Substring(reqRespData.IndexOf('|', fldEndPos));
                                        }
                                    }
                                    // Markers are applied in the order of field, each on the
                                    // output of the one before.
                                    return reqRespData;
                                case VerboseLogFormat.None:
                                default:
                                    return null;
                            }
                        }
                        else
                            return reqRespData;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here include a null reqRespData in MaskField and a failed Substring;
                // all of them end in the null below.
                SpreadUtilities.WriteTrace(GeneralEvents.Reference, "Function Name:GetVerboseLogData", ex);
            }
            return null;

        }

        /// <summary>
        /// To Get FocusedRow Color
        /// </summary>
        public static SolidColorBrush FocusedRowColor
        {
            get
            {
                // The resource lookup runs once and its result is cached; if the key is missing or
                // the resource is not a SolidColorBrush, the result is null and the lookup is
                // tried again on the next read.
                if (jr == null)
                    jr = System.Windows.Application.Current.TryFindResource("LO_FocuseRowBackground") as SolidColorBrush;
                return jr;
            }
        }

        /// <summary>
        /// To Get FocusedForeground Color
        /// </summary>
        public static SolidColorBrush FocusedForegroundColor
        {
            get
            {
                // Same lazy, cached lookup as FocusedRowColor, for the foreground brush.
                if (js == null)
                    js = System.Windows.Application.Current.TryFindResource("LO_FocuseRowForeground") as SolidColorBrush;
                return js;
            }
        }

        /// <summary>
        /// View Default Message Box with given title, content and usercontrol
        /// </summary>
        public class MessageEventArgs : System.EventArgs
        {
            /// <summary>
            /// Gets or sets a property to set title of message box.
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// Gets or sets a property to set content of message box.
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// Gets or sets a property to set ButtonType which shown on
            /// message box.
            /// </summary>
            public MessageBoxButton MessageBoxButtons { get; set; }

            /// <summary>
            /// Gets or sets a property to set icon of message box.
            /// </summary>
            public MessageBoxImage MessageBoxIcon { get; set; }
        }


        public class ActionEventArgs : System.EventArgs
        {
            /// <summary>
            /// Property to hold Description
            /// </summary>
            private string mDescription;

            /// <summary>
            /// Property to hold status code
            /// </summary>
            private int mStatusCode;

            /// <summary>
            /// Initializes a new instance of the ActionEventArgs class
            /// </summary>
            /// <param name="Description">To tell the condition</param>
            /// <param name="StatusCode">To dictate the state in which the control is in</param>
            public ActionEventArgs(string Description, int StatusCode)
            {
                this.mDescription = Description;
                mStatusCode = StatusCode;
            }

            #region Properties

            /// <summary>
            /// Gets or sets a value holding the description
            /// </summary>
            public string Description
            {
                get
                {
                    return this.mDescription;
                }

                set
                {
                    this.mDescription = value;
                }
            }

            /// <summary>
            /// Gets or sets a value holding the status code
            /// </summary>
            public int StatusCode
            {
                get
                {
                    return mStatusCode;
                }

                set
                {
                    mStatusCode = value;
                }
            }

            #endregion
        }

        public class LogDataEventArgs : System.EventArgs
        {
            /// <summary>
            /// Property to hold Description
            /// </summary>
            private string mDescription;

            /// <summary>
            /// Property to hold status code
            /// </summary>
            private int mStatusCode;

            /// <summary>
            /// Initializes a new instance of the LogDataEventArgs class
            /// </summary>
            /// <param name="Description">To tell the condition</param>
            /// <param name="StatusCode">To dictate the state in which the control is in</param>
            public LogDataEventArgs(string Description, int StatusCode)
            {
                this.mDescription = Description;
                mStatusCode = StatusCode;
            }

            #region Properties

            /// <summary>
            /// Gets or sets a value holding the description
            /// </summary>
            public string Description
            {
                get
                {
                    return this.mDescription;
                }

                set
                {
                    this.mDescription = value;
                }
            }

            /// <summary>
            /// Gets or sets a value holding the status code
            /// </summary>
            public int StatusCode
            {
                get
                {
                    return mStatusCode;
                }

                set
                {
                    mStatusCode = value;
                }
            }

            #endregion
        }

        /// <summary>
        /// Market request whose fields are joined with '$'
        /// </summary>
        public class MktRequest
        {
            public string Exchange;
            public string SectorID;
            public int ConditionID;
            public int GraphType;
            public string Interval;
            public int SubConditionID;
            public string FirstCompareValue;
            public string SecondCompareValue;
            public int Expiry;

            /// <summary>
            /// Builds the request text
            /// </summary>
            /// <returns>Fields separated by '$'</returns>
            public override string ToString()
            {
                // Every field is followed by '$', the last one included, and null strings add
                // nothing. For example, Exchange "X" with all other fields at their defaults gives
                // "X$$0$0$$0$$$0$".
                StringBuilder request = new StringBuilder();
                request.Append(this.Exchange).Append('$');
                request.Append(SectorID).Append('$');
                request.Append(ConditionID).Append('$');
                request.Append(GraphType).Append('$');
                request.Append(Interval).Append('$');
                request.Append(SubConditionID).Append('$');
                request.Append(FirstCompareValue).Append('$');
                request.Append(SecondCompareValue).Append('$');
                request.Append(Expiry).Append('$');
                return request.ToString();
            }
        }

        /// <summary>
        /// To check whether Microsoft IE version is compatible
        /// </summary>
        /// <returns>Boolean Value</returns>
        public static bool IsIEVersionCompatible()
        {
            try
            {
                // OpenSubKey opens the key read-only and returns null when it does not exist,
                // which the else branch below handles.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");

                // A using statement accepts a null resource and then skips disposal, so the null
                // check inside still runs; an open key is disposed on every return path.
                using (regKey)
                if (regKey != null)
                {
                    // GetValue returns null when the value is missing, which leads to the traced
                    // false below.
                    var IeVersion = regKey.GetValue("svcVersion");

                    if (IeVersion != null)
                    {
                        // Reads svcVersion as major.minor. A major below 9 is rejected and a major
                        // above 9 is accepted; for major 9 a minor below 10 is rejected. A value
                        // "9" with no dot passes the major check and falls
                        // through to the false at the end. A part that is not a number throws, the
                        // exception is traced, and the result is false.
                        var versionTemp = IeVersion.ToString().Split(new char[] { '.' });

                        if (Convert.ToInt32(versionTemp[0]) < 9)
                            return false;

                        if (Convert.ToInt32(versionTemp[0]) > 9)
                            return true;

                        if (versionTemp.Length > 1)
                        {
                            if (Convert.ToInt32(versionTemp[1]) < 10)
                                return false;
                            else
                                return true;
                        }
                    }
                    else
                    {
                        // The key exists but has no svcVersion value.
                        SpreadUtilities.WriteTrace(GeneralEvents.Reference, "Function Name: IsIEVersionCompatible", "Microsoft InternetExplorer Does not Installed this Application Require Microsoft InternetExplorer 10");
                        return false;
                    }
                }
                else
                {

                    // The Internet Explorer key itself is absent.
                    SpreadUtilities.WriteTrace(GeneralEvents.Reference, "Function Name: IsIEVersionCompatible", "Microsoft InternetExplorer Does not Installed this Application Require Microsoft InternetExplorer 10");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Builds the trace text from the full exception; the method then falls through to
                // return false.
                GeneralEvents keyEvent = GeneralEvents.Reference;
                string reqFunction = "Function Name: IsIEVersionCompatible";
                Exception exToAppend = ex;
                string appendExString = null;

                if (ex != null)
                {
                    appendExString = exToAppend.ToString();
                }

                string reqMessage = "Error \n" + "Exception Inner Message Is                " + appendExString;

                SpreadUtilities.WriteTrace(keyEvent, reqFunction, reqMessage);
            }
            // Reached after a traced exception and when svcVersion has no minor part, such as "9".
            return false;
        }
       

        /// <summary>
        /// To Set TextBoxSynchroniWithText Property Of PEZoneRow,PEPositionRow as false.
        /// </summary>
        public static void TurnOffTextBoxSynchroniWithTextProprty()
        {
            try
            {
                // Sets the static flag on IndicatorZoneRow; an exception from its setter is traced
                // and not passed on.
                IndicatorZoneRow.TextBoxSynchroniWithTextProprty = false;
            }
            catch (Exception ex)
            {
                SpreadUtilities.WriteTrace(GeneralEvents.Reference, null, ex.ToString());
            }
        }
    }
}
