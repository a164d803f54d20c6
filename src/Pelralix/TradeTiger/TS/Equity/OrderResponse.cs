using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One order confirmation item of the trading server, "key=value|key=value|". Each field is
    /// kept as its whole "key=value" piece, as its readers take the part after '=' themselves.
    /// Validation and IsOrderResponseStatus tell whether the item carried any pair.
    /// </summary>
    public partial class OrderResponse
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public OrderResponse() { }

        public OrderResponse(string param)
        {
            Validation = ReportRecord.Parse(param, fields, true);
        }

        public bool Validation { get; set; }
        public bool IsOrderResponseStatus { get { return Validation; } }

        public string CPId { get { return Get("CPId"); } }
        public string ExchangeType { get { return Get("ExchangeType"); } }
        public string ExchangeCode { get { return Get("ExchangeCode"); } }
        public string ItemToken { get { return Get("ItemToken"); } }
        public string RejectionReason { get { return Get("RejectionReason"); } }
        public string Tag { get { return Get("Tag"); } }
        public string SKOrderID { get { return Get("SKOrderID"); } }
        public string ExchangeOrderID { get { return Get("ExchangeOrderID"); } }
        public string ResponseText { get { return Get("ResponseText"); } }
        public string InitiatedBy { get { return Get("InitiatedBy"); } }
        public string LastModifiedDate { get { return Get("LastModifiedDate"); } }
        public string LastModifiedTime { get { return Get("LastModifiedTime"); } }
        public string RetryOrderID { get { return Get("RetryOrderID"); } }
        public string ReptResponseID { get { return Get("ReptResponseID"); } }
        public string ReptReferenceNo { get { return Get("ReptReferenceNo"); } }
        public string ReptResponseMessage { get { return Get("ReptResponseMessage"); } }
        public string TTSequnumber { get { return Get("TTSequnumber"); } }
        public string Status { get { return Get("Status"); } }
        public string LastActivityReference { get { return Get("LastActivityReference"); } }

        private string Get(string key)
        {
            return ReportRecord.Get(fields, key);
        }
    }
}
