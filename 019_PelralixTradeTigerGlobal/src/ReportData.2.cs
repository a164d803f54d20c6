using System;
using System.Collections.Generic;
using System.Linq;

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
        /// <summary>
        /// The limit statement's header columns, one for each header field of the reply (the row
        /// type first); empty until a header comes.
        /// </summary>
        public static class LimitHeader
        {
            public static LimitHeaderColumn[] ar_OutMessage = new LimitHeaderColumn[0];

            public static void Add(List<string> fields)
            {
                ar_OutMessage = fields.Select(field => new LimitHeaderColumn { Key = field, Description = field }).ToArray();
            }
        }
        /// <summary>
        /// One header column of the limit statement: the field as the reply names it (Key, which the
        /// segment highlight is chosen by) and as the grid shows it (Description).
        /// </summary>
        public class LimitHeaderColumn
        {
            public string Key { get; set; }
            public string Description { get; set; }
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
