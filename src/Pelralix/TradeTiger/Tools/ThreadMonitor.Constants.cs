using System.Collections;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The thread monitor's texts and keys. The exchange keys are the two-character
    /// prefixes of its subscription keys, valued by the exchange codes MarketData.FetchScrip takes (NC, BC,
    /// NF, BF, NR, MX, NX); the intervals are milliseconds (DEFAULT_INTERVAL the monitor's own starting
    /// intervalTime); the rest are valued by their names.
    /// </summary>
    internal static class messages
    {
        public const string CASH = "NC";
        public const string CASH_EXCH = "BC";
        public const string DERIVATIVE = "NF";
        public const string DERIVATIVE_EXCH = "BF";
        public const string CURRENCY = "NR";
        public const string COMMODITY = "MX";
        public const string COMMODITY_EXCH = "NX";
        public const string BSECURRENCY = "BSECURRENCY";
        public const string NEW_LINE = "\r\n";
        public const string DEFAULT_INTERVAL = "5000";
        public const string MIN_INTERVAL = "1000";
        public const string DEFAULT_PROPERTY = "LastTradedPrice";
        public const string START = "START";
        public const string STOP = "STOP";
        public const string EX_CM = "EX_CM";
        public const string EX_DP = "EX_DP";
        public const string MKT_BS = "MKT_BS";
        public const string MKT_GN = "MKT_GN";
        public const string ADDITIONAL_SCRIPS = "ADDITIONAL_SCRIPS";
        public const string ALL_CHART_REQUESTS = "ALL_CHART_REQUESTS";
        public const string CHART_DATA_ERROR = "CHART_DATA_ERROR";
        public const string ERROR = "ERROR";
        public const string ERROR_THREAD = "ERROR_THREAD";
        public const string EXCD_REQUESTS = "EXCD_REQUESTS";
        public const string EXCEPTION_DETAILS = "EXCEPTION_DETAILS";
        public const string EXCM_CHART_DETAILS = "EXCM_CHART_DETAILS";
        public const string EXCM_REQUESTS = "EXCM_REQUESTS";
        public const string EXDP_REQUESTS = "EXDP_REQUESTS";
        public const string EXMC_REQUESTS = "EXMC_REQUESTS";
        public const string EXTCC_REQUESTS = "EXTCC_REQUESTS";
        public const string EXTC_CHART_DETAILS = "EXTC_CHART_DETAILS";
        public const string EXTC_REQUESTS = "EXTC_REQUESTS";
        public const string EXTD_REQUESTS = "EXTD_REQUESTS";
        public const string EXTMC_REQUESTS = "EXTMC_REQUESTS";
        public const string NOT_AVAILABLE = "NOT_AVAILABLE";
        public const string SCRIP_NAME_ERROR = "SCRIP_NAME_ERROR";
        public const string SORT_ERROR = "SORT_ERROR";
        public const string TOTAL_REQUESTS = "TOTAL_REQUESTS";
    }

    /// <summary>The thread monitor's helpers.</summary>
    internal static partial class CommonMethods
    {
        /// <summary>Empties a list the monitor shows before it is filled again.</summary>
        public static void EmptyList(IList list)
        {
            list.Clear();
        }

        /// <summary>Opens the Windows on-screen keyboard.</summary>
        public static void OpenOnScreenKeyboard()
        {
            System.Diagnostics.Process.Start("osk.exe");
        }
    }
}
