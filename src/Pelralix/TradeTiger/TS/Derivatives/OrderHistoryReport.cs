using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// One history entry of an F&amp;O order, read from "key=value|" pairs keyed by field name.
    /// IsParsed is false when the record carried no pair.
    /// </summary>
    public class OrderHistoryReport
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public OrderHistoryReport() { }

        public OrderHistoryReport(string param)
        {
            IsParsed = ReportRecord.Parse(param, fields);
        }

        public bool IsParsed { get; set; }

        public string ExchOrderId { get { return Get("ExchOrderId"); } set { fields["ExchOrderId"] = value; } }
        public string ExchangeTime { get { return Get("ExchangeTime"); } set { fields["ExchangeTime"] = value; } }
        public string Qty { get { return Get("Qty"); } set { fields["Qty"] = value; } }
        public string TradedQty { get { return Get("TradedQty"); } set { fields["TradedQty"] = value; } }
        public string LimitPrice { get { return Get("LimitPrice"); } set { fields["LimitPrice"] = value; } }
        public string TradePrice { get { return Get("TradePrice"); } set { fields["TradePrice"] = value; } }
        public string StopPrice { get { return Get("StopPrice"); } set { fields["StopPrice"] = value; } }

        private string Get(string key)
        {
            return ReportRecord.Get(fields, key);
        }
    }
}
