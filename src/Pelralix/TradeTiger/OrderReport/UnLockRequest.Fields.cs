using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The names the unlock window fills: the login fields under their window names, and the
    /// fields it adds, which are rendered after the others once set.
    /// </summary>
    public partial class UnLockRequest
    {
        public OrderReportHeader OrderReportHeader { get { return Header; } set { Header = value; } }
        public string ClientId { get { return LoginId; } set { LoginId = value; } }
        public string Password { get { return BrowPwd; } set { BrowPwd = value; } }
        public string TradePassword { get { return TrdPwd; } set { TrdPwd = value; } }
        public string MACAddress { get { return MacID; } set { MacID = value; } }
        public string HostIP { get { return ClientIP; } set { ClientIP = value; } }
        public string ProductId { get { return Field("ProductID"); } set { ProductID = value; } }
        public string CorrelationID { get { return Field("CorrelationID"); } set { ReportRequest["CorrelationID"] = value; } }
        public string NetworkMAC { get { return Field("NetworkMAC"); } set { ReportRequest["NetworkMAC"] = value; } }
        public string MachineName { get { return Field("MachineName"); } set { ReportRequest["MachineName"] = value; } }
        public string IsAutoLogin { get { return Field("IsAutoLogin"); } set { ReportRequest["IsAutoLogin"] = value; } }
        public string ChildClientId { get { return Field("ChildClientId"); } set { ReportRequest["ChildClientId"] = value; } }
        public string OSDetails { get { return Field("OSDetails"); } set { ReportRequest["OSDetails"] = value; } }

        private string Field(string key)
        {
            string value;
            return ReportRequest.TryGetValue(key, out value) ? value : null;
        }
    }
}
