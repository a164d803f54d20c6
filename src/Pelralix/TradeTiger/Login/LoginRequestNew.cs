using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Login
{
    /// <summary>
    /// A sign-in request: the session header, then the request's own fields, written as the header writes itself:
    /// Name=Value pairs joined by '|', the fields not set left out.
    /// </summary>
    public class LoginRequestNew
    {
        public OrderReportHeader SessionManager { get; set; }
        public string UserID { get; set; }
        public string LoginPassword { get; set; }
        public string TransactionType { get; set; }
        public string BuySell { get; set; }
        public string MessagePassword { get; set; }
        public string LocalIPAddress { get; set; }
        public string MACAddress { get; set; }
        public string ClientCode { get; set; }
        public string AppVersionNo { get; set; }
        public string RequestTime { get; set; }
        public string LoginAddress { get; set; }
        public string CompanyID { get; set; }
        public string LoginTime { get; set; }
        public string UserRole { get; set; }

        /// <summary>A client signs in for his own code: the user ID.</summary>
        public string DefaultClientCode => UserID;

        public override string ToString()
        {
            var fields = new Dictionary<string, string>
            {
                { nameof(UserID), UserID }, { nameof(LoginPassword), LoginPassword }, { nameof(TransactionType), TransactionType },
                { nameof(BuySell), BuySell }, { nameof(MessagePassword), MessagePassword }, { nameof(LocalIPAddress), LocalIPAddress },
                { nameof(MACAddress), MACAddress }, { nameof(ClientCode), ClientCode }, { nameof(AppVersionNo), AppVersionNo },
                { nameof(RequestTime), RequestTime }, { nameof(LoginAddress), LoginAddress }, { nameof(CompanyID), CompanyID },
                { nameof(LoginTime), LoginTime }, { nameof(UserRole), UserRole }
            };
            var parts = new List<string>();
            string header = SessionManager?.ToString();
            if (!string.IsNullOrEmpty(header)) parts.Add(header);
            parts.AddRange(fields.Where(f => !string.IsNullOrEmpty(f.Value)).Select(f => f.Key + "=" + f.Value));
            return string.Join("|", parts);
        }
    }
}
