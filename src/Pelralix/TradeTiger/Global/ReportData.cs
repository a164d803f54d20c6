/*
 * Holds shared report-screen state and label text: boolean flags for admin report screens, slots
 * for the last request IDs, and fixed strings for exchanges, order sides, order statuses, report
 * titles and modes. Nothing here runs logic; other code reads and assigns these values. The flags
 * and request-ID slots are static, so each has one value for the whole process. Many strings
 * repeat across groups, such as "Order Report" for the admin, dynamic and MF order titles. A
 * string on its own therefore does not show which constant it came from.
 */
using System.Diagnostics;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Static flags, request-ID slots and display labels shared by the report screens.
    /// </summary>
    public partial class ReportData
    {       
        /// <summary>
        /// Each flag starts false and is static. A value set from one screen is seen by every other
        /// reader until something sets it back.
        /// </summary>
        public static bool isAdminRptFocus = false;
        public static bool isAdminRptUnsettledPos = false;
        public static bool isAdminRptColumn = false;
        public static bool isAdminRptOrderDetail = false;
        public static bool isAdminRptTradeDetail = false;
        public static bool isAdminRptFNOOrderDetail = false;
        public static bool isAdminRptFNOTradeDetail = false;

        /// <summary>
        /// Kept apart from the per-report flags above, but it also starts false and is shared in
        /// the same way.
        /// </summary>
        public static bool isAdminRptCompleted = false;

        /// <summary>
        /// AllExchange and AllOrders share the text "All", so the value alone does not tell which
        /// filter it came from.
        /// </summary>
        public const string AllExchange = "All";
        public const string NseCash = "Nse";
        public const string BseCash = "Bse";
        public const string Mcx = "Mcx";
        public const string Ncdex = "Ncdex";

        public const string AllOrders = "All";
        public const string BuyOrder = "Buy";
        public const string SellOrder = "Sell";
        public const string ShortSellOrder = "Short Sell";
        /// <summary>
        /// Unlike the mixed-case side labels above, these two are upper case. A case-sensitive
        /// comparison against "Buy" or "Sell" will not match them.
        /// </summary>
        public const string BuyMaxOrder = "BUY BIG TRADE";
        public const string SellMaxOrder = "SELL BIG TRADE";

        /// <summary>
        /// These strings are matched against order status text. PartlyExecuted and PartlyExecuted1
        /// are identical, while InProcess and InProcessNew differ only by a space.
        /// </summary>
        public const string Pending = "Pending";
        public const string FullyExecuted = "Fully Executed";
        public const string PartlyExecuted = "Partly Executed";
        public const string PartlyExecuted1 = "Partly Executed";
        public const string InProcess = "In Process";
        public const string InProcessNew = "InProcess";
        public const string Cancelled = "Cancelled";
        public const string Freezed = "Freezed";
        public const string Expired = "Expired";
        public const string Rejected = "Rejected";
        public const string Triggered = "Triggered";
        public const string AfterHour = "AfterHour";

        /// <summary>
        /// Holds the most recent request ID per report type, so late responses to older requests
        /// can be told apart.
        /// </summary>
        public static string LastCashRequestID = string.Empty;
        public static string LastNseFnoRequestID = string.Empty;
        public static string LastNseFnoTurnOverRequestID = string.Empty;
        public static string LastCommodityRequestID = string.Empty;
        public static string LastMFRequestID = string.Empty;
        public static string LastCustomerSelectionRequestID = string.Empty;
        /// <summary>
        /// These two slots are named for a client and its details rather than for a request ID, but
        /// they start empty and are shared in the same way as the slots above.
        /// </summary>
        public static string LastCustomerSelectionClient = string.Empty;
        public static string LastCustomerSelectionClientDetails = string.Empty;

        /// <summary>
        /// Report titles repeat across segments, for example "Orders" is used for cash, FNO and
        /// commodity. Compare within one segment only.
        /// </summary>
        public const string NseCashRptOrder = "Orders";
        public const string NseCashRptTrade = "Trades";
        public const string NseCashRptTurnOver = "Turn Over";
        public const string NseCashRptNetPosition = "Net Position";
        /// <summary>
        /// Has the same text as AdminRptLimitStmt and CommRptLimitStatement. All three are "Limit
        /// Statement".
        /// </summary>
        public const string NseCashRptLimitSatement = "Limit Statement";
        public const string NseCashRptDPSR = "DPSR";
        public const string NseCashRptCashObligation = "Cash Obligation";
        public const string NseCashRptShareObligation = "Share Obligation";
        public const string NseCashRptDpDetails = "DP Details";
        public const string NseCashRptSrDetails = "SR Details";
        public const string NseCashRptIntraDayLimit = "Intraday Limit";
        public const string NseCashRptUnsettledPos = "Unsettled Position";

        public const string NseFnoRptOrder = "Orders";
        public const string NseFnoRptOrderDetails = "OrderDetails";
        public const string NseFnoRptTrade = "Trades";
        /// <summary>
        /// The FNO and commodity turnover titles are written "TurnOver" with no space, while the
        /// cash one is "Turn Over". Code that matches a title must use that segment's own constant.
        /// </summary>
        public const string NseFnoRptTurnOver = "TurnOver";
        public const string NseFnoRptTurnOverDetails = "TurnOverDetails";
        public const string NseFnoRptULMargin = "Utilize Margin";
        public const string NseFnoRptExcerciseAssign = "Excercise/Assign";
        public const string NseFnoRptPostionAnalysis = "Position Analysis";

        public const string CommRptOrder = "Orders";
        public const string CommRptOrderDetails = "OrderDetails";
        public const string CommRptTrade = "Trades";
        public const string CommRptTurnOver = "TurnOver";
        public const string CommRptLimitStatement = "Limit Statement";
        public const string CommRptULMargin = "Utilize Margin";
        /// <summary>
        /// Both titles end in "Limit Statement". A contains or ends-with match on that text would
        /// also hit these two.
        /// </summary>
        public const string CommomodityLimit = "Commodity Limit Statement";
        public const string CurrencyLimt = "Currency Limit Statement";

        /// <summary>
        /// These are short keys that differ from the display titles above, for example "Order"
        /// against "Orders". Using one set where the other is expected will not match.
        /// </summary>
        public const string RptCommOrder = "Order";
        public const string RptCommOrderDetail = "OrderDetail";
        public const string RptCommTrade = "Trade";
        public const string RptCommTO = "TO";
        public const string RptCommLimitStatement = "LimitStatement";
        public const string RptCommULWiseMargin = "ULWiseMargin";

        //Admin Report
        public const string AdminRptOrder = "Order Report";
        /// <summary>
        /// Several admin titles equal titles in other groups. "Unsettled Position", "Intraday
        /// Limit" and "Utilize Margin" match the cash and FNO ones, and "DPSR Report" equals
        /// DynaDPSRReport.
        /// </summary>
        public const string AdminRptPosition = "Position Report";
        public const string AdminRptDPSR = "DPSR Report";
        public const string AdminRptLimitStmt = "Limit Statement";
        public const string AdminRptUnsettledPos = "Unsettled Position";
        public const string AdminRptIntradayMargin = "Intraday Limit";
        public const string AdminRptULWiseMargin = "Utilize Margin";

        //Dynamic Report
        public const string DynaOrderReport = "Order Report";
        /// <summary>
        /// Dynamic names join their words without spaces before " Report". The NF- and MX-prefixed
        /// names below keep their own entries distinct from these.
        /// </summary>
        public const string DynaNetPostionReport = "NetPostion Report";
        public const string DynaDPSRReport = "DPSR Report";
        public const string DynaUnsettledPos = "UnsettledPos Report";
        public const string DynaIntradayLimit = "IntradayLimit Report";
        public const string DynaLimitStatementReport = "LimitStatement Report";

        public const string DynaNFOrderReport = "NFOrder Report";
        public const string DynaNFNetPostionReport = "NFNetPostion Report";
        public const string DynaNFULWiseMarginReport = "NFULWiseMargin Report";

        public const string DynaMXOrderReport = "MXOrder Report";
        public const string DynaMXNetPostionReport = "MXNetPostion Report";
        public const string DynaMXLimitStateReport = "MXLimitStatement Report";
        public const string DynaMXULWiseMarginReport = "MXULWiseMargin Report";



        /// <summary>
        /// Uses the NseCashRpt prefix but sits apart from that group. Its text contains a slash, so
        /// splitting titles on "/" would cut it in two.
        /// </summary>
        public const string NseCashRptEMFTransferMarginDetails = "DP To Margin/EMF";

        //MF Report
        public const string MFOrder = "Order Report";
        /// <summary>
        /// MFOrder and MFPosition have the same text as the admin order and position titles. MF
        /// titles must be checked together with the report type.
        /// </summary>
        public const string MFPortfolio = "Portfolio Report";
        public const string MFSIPOrder = "SIP Report";
        public const string MFPosition = "Position Report";
        public const string MFCashstatement = "Cash Statement";
        public const string MFProfile = "Profile Report";

        /// <summary>
        /// Two mode labels. Nothing in this class chooses between them.
        /// </summary>
        public const string LiveMode = "Live";
        public const string SimMode = "Sim";



    }
}
