using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One activity row of a cash order's detail report, keyed by field name. A record without
    /// key=value pairs is the end-of-report text: IsOrderDetailStatus is then false and
    /// ReportFlow holds it.
    /// </summary>
    public class OrderDetails
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public OrderDetails() { }

        public OrderDetails(string param)
        {
            ReportFlow = param;
            IsOrderDetailStatus = ReportRecord.Parse(param, fields);
        }

        public bool IsOrderDetailStatus { get; set; }
        public string ReportFlow { get; set; }

        public string ExchngOrderNo { get { return Get("ExchngOrderNo"); } set { fields["ExchngOrderNo"] = value; } }
        public string LastModifiedTime { get { return Get("LastModifiedTime"); } set { fields["LastModifiedTime"] = value; } }
        public string ActivityType { get { return Get("ActivityType"); } set { fields["ActivityType"] = value; } }
        public string OrderStatus { get { return Get("OrderStatus"); } set { fields["OrderStatus"] = value; } }
        public string FilledQty { get { return Get("FilledQty"); } set { fields["FilledQty"] = value; } }
        public string PendingQty { get { return Get("PendingQty"); } set { fields["PendingQty"] = value; } }
        public string OrderPrice { get { return Get("OrderPrice"); } set { fields["OrderPrice"] = value; } }
        public string StopLossPrice { get { return Get("StopLossPrice"); } set { fields["StopLossPrice"] = value; } }
        public string TategerOrderNo { get { return Get("TategerOrderNo"); } set { fields["TategerOrderNo"] = value; } }
        public string OrderPlacedTime { get { return Get("OrderPlacedTime"); } set { fields["OrderPlacedTime"] = value; } }

        private string Get(string key)
        {
            return ReportRecord.Get(fields, key);
        }
    }
}
