using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// The MF report requests the MF report window sends: the header text followed by each field as
    /// "key=value|" in the order the request seeds them, and "eor=y", as LedgerReport writes its
    /// request. Each field key is its property's name, as
    /// LedgerReport's are.
    /// </summary>
    public abstract class MFReportRequest
    {
        protected readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        protected MFReportRequest(params string[] keys)
        {
            properties["CustomerCode"] = string.Empty;
            foreach (string key in keys)
                properties[key] = string.Empty;
        }

        /// <summary>
        /// Must be set before ToString; without it ToString returns an empty string.
        /// </summary>
        public OrderReportHeader OrderReportHeader { get; set; }

        public string CustomerCode
        {
            get { return properties["CustomerCode"]; }
            set { properties["CustomerCode"] = value; }
        }

        public override string ToString()
        {
            try
            {
                StringBuilder str = new StringBuilder(OrderReportHeader.ToString());
                foreach (var pair in properties)
                    str.Append(pair.Key + "=" + pair.Value + "|");
                return str.Append("eor=y").ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this, ex.ToString());
                return string.Empty;
            }
        }
    }

    /// <summary>The last orders of one scheme.</summary>
    public class SIPOrderHistoryReport : MFReportRequest
    {
        public SIPOrderHistoryReport() : base("MFSchmemCode", "ReportName") { }
        public string MFSchmemCode { get { return properties["MFSchmemCode"]; } set { properties["MFSchmemCode"] = value; } }
        public string ReportName { get { return properties["ReportName"]; } set { properties["ReportName"] = value; } }
    }

    /// <summary>The customer's nominee details.</summary>
    public class NamineeRequest : MFReportRequest
    {
    }

    /// <summary>A transfer of funds between the MF account and an exchange account.</summary>
    public class FundTransfer : MFReportRequest
    {
        public FundTransfer() : base("AccountNO", "Amount", "TransferFrom", "TransferTo", "Remarks") { }
        public string AccountNO { get { return properties["AccountNO"]; } set { properties["AccountNO"] = value; } }
        public string Amount { get { return properties["Amount"]; } set { properties["Amount"] = value; } }
        public string TransferFrom { get { return properties["TransferFrom"]; } set { properties["TransferFrom"] = value; } }
        public string TransferTo { get { return properties["TransferTo"]; } set { properties["TransferTo"] = value; } }
        public string Remarks { get { return properties["Remarks"]; } set { properties["Remarks"] = value; } }
    }

    /// <summary>The MF order report of a date range.</summary>
    public class OrderReport : MFReportRequest
    {
        public OrderReport() : base("OperationType", "FromDate", "ToDate") { }
        public string OperationType { get { return properties["OperationType"]; } set { properties["OperationType"] = value; } }
        public string FromDate { get { return properties["FromDate"]; } set { properties["FromDate"] = value; } }
        public string ToDate { get { return properties["ToDate"]; } set { properties["ToDate"] = value; } }
    }

    /// <summary>The customer's MF portfolio from a date.</summary>
    public class Portfolio : MFReportRequest
    {
        public Portfolio() : base("OperationType", "ReportFrom", "MFSPFlag") { }
        public string OperationType { get { return properties["OperationType"]; } set { properties["OperationType"] = value; } }
        public string ReportFrom { get { return properties["ReportFrom"]; } set { properties["ReportFrom"] = value; } }
        public string MFSPFlag { get { return properties["MFSPFlag"]; } set { properties["MFSPFlag"] = value; } }
    }

    /// <summary>The customer's SIP orders of one SIP type.</summary>
    public class SIPOrderReport : MFReportRequest
    {
        public SIPOrderReport() : base("SipType") { }
        public string SipType { get { return properties["SipType"]; } set { properties["SipType"] = value; } }
    }

    /// <summary>The customer's MF positions.</summary>
    public class PositionReport : MFReportRequest
    {
    }
}
