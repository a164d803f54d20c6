using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Builds a new-order request (message 1500): the header text followed by pipe-separated "key=value" pairs and a CRLF.
    /// </summary>
    public class NewOrder
    {
        private readonly Dictionary<string, string> Detail = new Dictionary<string, string>();

        public OrderReportHeader ReportHeader { get; set; }

        public string OrderId { set { Detail["OrderId"] = value; } }
        public string BranchId { set { Detail["BranchId"] = value; } }
        public string SubBranchId { set { Detail["SubBranchId"] = value; } }
        public string Exchange { set { Detail["Exchange"] = value; } }
        public string Expiry { set { Detail["Expiry"] = value; } }
        public string TransactionType { set { Detail["TransactionType"] = value; } }
        public string ExpiryDay { set { Detail["ExpiryDay"] = value; } }
        public string Instrument { set { Detail["Instrument"] = value; } }
        public string Series { set { Detail["Series"] = value; } }
        public string ScripId { set { Detail["ScripId"] = value; } }
        public string BuySell { set { Detail["BuySell"] = value; } }
        public string TradeType { set { Detail["TradeType"] = value; } }
        public string Quantity { set { Detail["Quantity"] = value; } }
        public string LotSize { set { Detail["LotSize"] = value; } }
        public string Price { set { Detail["Price"] = value; } }
        public string TriggerPrice { set { Detail["TriggerPrice"] = value; } }
        public string DisclosedQty { set { Detail["DisclosedQty"] = value; } }
        public string AccountId { set { Detail["AccountId"] = value; } }
        public string LoginId { set { Detail["LoginId"] = value; } }
        public string Format { set { Detail["Format"] = value; } }
        public string OrderSource { set { Detail["OrderSource"] = value; } }

        /// <summary>
        /// The header text, then the set fields as "key=value|" in the order they were set, then CRLF;
        /// an empty string when the header is missing.
        /// </summary>
        public override string ToString()
        {
            try
            {
                StringBuilder data = new StringBuilder(ReportHeader.ToString());
                foreach (KeyValuePair<string, string> item in Detail)
                {
                    data.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }
                return data.Append("\r\n").ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
