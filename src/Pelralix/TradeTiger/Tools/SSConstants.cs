/*
 * Defines the numeric constants for keyword kinds, modules, exchanges, order and option
 * attributes, news and earnings filters, parameters and commands, each as an enum nested in the
 * static SSConstants class and reached as, for example, SSConstants.SS_Modules.CHART. Every member
 * is given an explicit value, so the stored numbers do not change if members are reordered. The
 * enums are independent of each other, and names that appear in more than one carry different
 * numbers in each.
 */
namespace Pelralix.TradeTiger.Tools
{
    #region Namespaces
    using System;
    #endregion

    public static class SSConstants
    {
        /// <summary>
        /// Exchange is 3 here but 1 in SS_Params, and ScripName is 5 here but 2 there, so an
        /// integer cast between the two enums does not keep the name.
        /// </summary>
        public enum KeyWordType
        {
            None = 0,
            ModuleName = 1,
            Action = 2,

            Exchange = 3,
            ScripCode = 4,
            ScripName = 5,
            UText = 6,
            ExpiryType = 7,
            OptionType = 8,
            ExpiryDate = 9,
            StrikePrice = 10,
            MoneyType = 11,
        }

        /// <summary>
        /// Values run without gaps from NONE = 0 to ORDERBOOK = 79, so a new member should take 80.
        /// C# accepts a repeated value without warning, and the two names would then compare equal.
        /// </summary>
        public enum SS_Modules
        {
            NONE = 0,

            REPORT = 1,
            DPSR = 2,
            ORDER = 3,
            NETPOSITION = 4,
            LIMITSTATEMENT = 5,
            FUNDTRANSFER = 6,
            DPDETAIL = 7,
            SHARETRANSFER = 8,
            TRANSACTIONREPORT = 9,
            CAPITALGAINREPORT = 10,
            REPORTSETTING = 11,
            SHORTCUTFORREPORT = 12,
            PORTFOLIO = 13,

            MARKETWATCH = 14,
            MARKETWATCHSETTING = 15,
            PREDEFINEDMARKETWATCH = 16,
            LOCALMARKETWATCH = 17,
            GLOBALMARKETWATCH = 18,
            INDICES = 19,
            GLOBALINDICES = 20,
            OPTIONCHAIN = 21,
            MARKETDEPTH = 22,
            PRICEALERT = 23,

            CHART = 24,
            CHARTSETTING = 25,
            INDICATOR = 26,
            RSI = 27,
            CHARTINGTOOLS = 28,
            CHARTINTERVAL = 29,
            CHARTTYPE = 30,
            CHARTLINKING = 31,
            CHARTBOOK = 32,
            CHARTTEMPLATE = 33,
            HIDESTUDY = 34,
            REMOVETOOLS = 35,
            REMOVEALLTOOLS = 36,
            HIDETOOL = 37,
            TRACKERBALL = 38,
            CROSSHAIR = 39,
            ALERTTOTRADE = 40,

            ONECLICKFILTER = 41,
            TOPTRADED = 42,
            TOPTRADEDEDVOLUME = 43,
            TOPTRADEDEDVALUE = 44,
            BEST20 = 45,
            WORST20 = 46,
            HIGHESTGAINER = 47,
            HIGHESTLOSSER = 48,
            /// <summary>
            /// A leading underscore is needed because a C# identifier cannot begin with a digit.
            /// </summary>
            _52WEEKHIGH = 49,
            _52WEEKLOW = 50,
            _52WEEKHIGHLOW = 51,
            OIGAINER = 52,
            OILOSSER = 53,
            HIGHOFTHEDAY = 54,
            LOWOFTHEDAY = 55,
            ALLTIMEHIGH = 56,
            ALLTIMELOW = 57,

            TICKQUERY = 58,
            TRENDING = 59,
            IV = 60,
            DYNAMICONECLICKFILTER = 61,

            OPTIONCALCULATOR = 62,
            SPANCALCULATOR = 63,

            HEATMAP = 64,
            SCANNER = 65,
            NEWS = 66,

            FNA = 67,
            EARNINGS = 68,
            CORPORATEACTIONS = 69,
            IPO = 70,
            EVENTS = 71,

            RESEARCH = 72,
            INVESTMENT = 73,
            TOPPICKS = 74,
            TODAYSCALL = 75,
            RESEARCHREPORTS = 76,

            FAQ = 77,
            LAYOUT = 78,
            ORDERBOOK=79
        }

        /// <summary>
        /// NONE = 0 is the default, and BM and SM follow B and S as 3 and 4.
        /// </summary>
        public enum SS_BuySellType
        {
            NONE = 0,
            B = 1,
            S = 2,
            BM = 3,
            SM = 4,
        }

        /// <summary>
        /// There is no NONE member, so default(SS_EarningStatus) or an unset field reads as AWAITED
        /// (0).
        /// </summary>
        public enum SS_EarningStatus
        {
            AWAITED = 0,
            DECLEARED = 1,
            AWAITEDANDDECLEARED = 2,
        }

        /// <summary>
        /// The zero value is TODAYSEARNINGS, so an unset value selects it rather than ALLEARNINGS
        /// (3).
        /// </summary>
        public enum SS_EarningType
        {
            TODAYSEARNINGS = 0,
            LASTWEEKEARNINGS = 1,
            NEXTWEEKEARNINGS = 2,
            ALLEARNINGS = 3,
        }

        /// <summary>
        /// None = 0 is the default, and the eight exchange codes run 1 to 8.
        /// </summary>
        public enum SS_Exchange
        {
            None = 0,
            NC = 1,
            BC = 2,
            NF = 3,
            BF = 4,
            RN = 5,
            RM = 6,
            MX = 7,
            NX = 8
        }

        /// <summary>
        /// NEAR, NEXT and FAR are 1 to 3, and NONE (0) is the default.
        /// </summary>
        public enum SS_ExpiryType
        {
            NONE = 0,
            NEAR = 1,
            NEXT = 2,
            FAR = 3
        }

        /// <summary>
        /// The zero value is TODAYSEVENTS, so an unset value means today's events.
        /// </summary>
        public enum SS_MacroStatus
        {
            TODAYSEVENTS = 0,
            NEXTWEEKEVENTS = 1,
            LASTWEEKEVENTS = 2,
        }

        public enum SS_MoneyType
        {
            NONE = 0,
            ITM = 1,
            ATM = 2,
            OTM = 3,
        }

        /// <summary>
        /// With no NONE member, the default is TODAY (0).
        /// </summary>
        public enum SS_NewsPeriod
        {
            TODAY = 0,
            TWODAY = 1,
            SEVENDAY = 2,
        }

        /// <summary>
        /// ALL is 0, so an unset news type covers every type.
        /// </summary>
        public enum SS_NewsType
        {
            ALL = 0,
            GENERALNEWS = 1,
            MYDPSTOCKNEWS = 2,
            SCRIPS = 3,
        }

        /// <summary>
        /// CEPE = 4 is a separate member, not the bitwise combination of CE (2) and PE (3), because
        /// the enum is not a flags enum.
        /// </summary>
        public enum SS_OptionType
        {
            NONE = 0,
            FUT = 1,
            CE = 2,
            PE = 3,
            CEPE = 4,
        }

        public enum SS_OrderStatus
        {
            NONE = 0,
            PENDING = 1,
            FULLYEXECUTED = 2,
            CANCELLED = 3,
            TRIGGERED = 4,
        }

        public enum SS_OrderType
        {
            NONE = 0,
            NORMAL = 1,
            BRACKET = 2,
        }

        /// <summary>
        /// Members 1 to 16 name parameter kinds; None = 0 is the default.
        /// </summary>
        public enum SS_Params
        {
            None = 0,
            Exchange = 1,
            ScripName = 2,
            OrderStatus = 3,
            OrderType = 4,
            BuySellType = 5,
            ProductType = 6,
            MarketWatchItems = 7,
            PredefinedMarketWatchName = 8,
            OptionChainInfo = 9,
            LoadLocalScriplist = 10,
            LoadGlobalScriplist = 11,
            NewsType = 12,
            NewsPeriod = 13,
            EarningsType = 14,
            EarningStatus = 15,
            MacroStatus = 16,
        }

        public enum SS_ProductType
        {
            NONE = 0,
            INVESTMENT = 1,
            BIGTRADE = 2,
        }

        /// <summary>
        /// Search is 0, so an unset command value reads as Search and not as a no-op.
        /// </summary>
        public enum SS_Command
        {
            Search = 0,
            Open = 1,
            Close = 2,
            Clear = 3,
            Login = 4,
            Logoff = 5,
            Buy = 6,
            Sell = 7,
        }
    }
}
