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
        /// <summary>
        /// The order report utility's (RequestUtility) report handlers by the numeric slot it registers
        /// each under (0 cash orders, 1 cash net position, 2 limit statement, 7 F&amp;O net position, 9 MX
        /// limit statement, 22 currency limit …), which oOrderData reads.
        /// </summary>
        public static readonly Dictionary<int, object> PreReqInstances = new Dictionary<int, object>();

        public static void AddPreReqInstance(object preRequest, int slot)
        {
            PreReqInstances[slot] = preRequest;
        }

        private static object PreReqInstance(int slot)
        {
            object preRequest;
            PreReqInstances.TryGetValue(slot, out preRequest);
            return preRequest;
        }

        public static class oOrderData
        {
            public static object oLimitstatement { get { return PreReqInstance(2); } }
            public static object oMXLimitstatement { get { return PreReqInstance(9); } }
            public static object oNCCurrencyLimit { get { return PreReqInstance(22); } }
            public static object oNFNetPostion { get { return PreReqInstance(7); } }
            public static object oNetposition { get { return PreReqInstance(1); } }
        }
    }
}
