using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Report values the parts read from ReportData; empty until the reports set them.
    /// </summary>
    public partial class ReportData
    {
        public static string CashPositionAdvisoryId = string.Empty;
        public static string CashPositionDHBuyStatusId = string.Empty;
        public static string CashPositionDHId = string.Empty;
        public static string CashPositionNeutralId = string.Empty;
        public static string CashPositionTradeStyle = string.Empty;
        public static int LiveOrderCount = 0;
        public static string LoginId = string.Empty;
        public static string Payin = string.Empty;
        public static string UserLoginId = string.Empty;
        public static class BrokerConfig
        {
            public static bool IsPayInProcees = false;
        }
        public static class LimitHeader
        {
            public static string ar_OutMessage = string.Empty;
        }
        public static class oOrderData
        {
            public static string oLimitstatement = string.Empty;
            public static string oMXLimitstatement = string.Empty;
            public static string oNCCurrencyLimit = string.Empty;
            public static string oNFNetPostion = string.Empty;
            public static string oNetposition = string.Empty;
        }
    }
}
