/*
 * Keeps the unlock request's fields as name-to-value pairs in one dictionary, and each public
 * property reads or writes its own entry by key. The constructor seeds every field with an empty
 * string and picks ProductID from the current product type. ToString turns the entries into one
 * pipe-separated line that can be sent. The header is stored in its own field, so it is not part
 * of that text and has to be sent or rendered separately.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Unlock request with the same fields, in the same order, as LoginRequest. Keep the two field
    /// lists aligned if the rendered text is expected to match in shape.
    /// </summary>
    public partial class UnLockRequest
    {
        /// <summary>
        /// Keyed by field name; the keys added in the constructor decide which properties can be
        /// read without throwing.
        /// </summary>
        private Dictionary<string, string> ReportRequest;

        public UnLockRequest()
        {
            //ReportRequest
            ReportRequest = new Dictionary<string, string>();
            // Add throws on a duplicate key, so each field name can be seeded only once; unset
            // fields render as "Key:|".
            ReportRequest.Add("RequestCode", string.Empty);
            ReportRequest.Add("Length", string.Empty);
            ReportRequest.Add("LoginId", string.Empty);
            ReportRequest.Add("BrowPwd", string.Empty);
            ReportRequest.Add("TrdPwd", string.Empty);
            ReportRequest.Add("ChannelCode", string.Empty);
            ReportRequest.Add("ClientIP", string.Empty);
            ReportRequest.Add("ServerIP", string.Empty);
            ReportRequest.Add("ITServerIP", string.Empty);
            ReportRequest.Add("MacID", string.Empty);
            ReportRequest.Add("Version", string.Empty);

            // ProductID is added only for the three listed product types. For any other product
            // type the ProductID property throws KeyNotFoundException.
            switch (Constants.TTProductType)
            {
                case Constants.ProductType.PointToPoint:
                    ReportRequest.Add("ProductID", Constants.OrderRoute_NonFast);
                    break;
                case Constants.ProductType.SingleClient:
                    ReportRequest.Add("ProductID", Constants.OrderRoute_Fast);
                    break;
                case Constants.ProductType.Complete:
                    ReportRequest.Add("ProductID", Constants.OrderRoute_NonFast);
                    break;
            }
            // ServiceID is added after ProductID so it is rendered last.
            ReportRequest.Add("ServiceID", string.Empty);
        }

        /// <summary>
        /// Held outside ReportRequest, so ToString never includes the header.
        /// </summary>
        private OrderReportHeader reportHeader;
        public OrderReportHeader Header
        {
            get { return reportHeader; }
            set { reportHeader = value; }
        }
        /// <summary>
        /// Each getter indexes ReportRequest directly, so it works only for keys the constructor
        /// added.
        /// </summary>
        public string RequestCode
        {
            get { return ReportRequest["RequestCode"]; }
            set { ReportRequest["RequestCode"] = value; }
        }

        public string Length
        {
            get { return ReportRequest["Length"]; }
            set { ReportRequest["Length"] = value; }
        }

        public string LoginId
        {
            get { return ReportRequest["LoginId"]; }
            set { ReportRequest["LoginId"] = value; }
        }

        public string BrowPwd
        {
            get { return ReportRequest["BrowPwd"]; }
            set { ReportRequest["BrowPwd"] = value; }
        }

        public string TrdPwd
        {
            get { return ReportRequest["TrdPwd"]; }
            set { ReportRequest["TrdPwd"] = value; }
        }

        public string ChannelCode
        {
            get { return ReportRequest["ChannelCode"]; }
            set { ReportRequest["ChannelCode"] = value; }
        }

        public string ClientIP
        {
            get { return ReportRequest["ClientIP"]; }
            set { ReportRequest["ClientIP"] = value; }
        }

        public string ServerIP
        {
            get { return ReportRequest["ServerIP"]; }
            set { ReportRequest["ServerIP"] = value; }
        }

        public string ITServerIP
        {
            get { return ReportRequest["ITServerIP"]; }
            set { ReportRequest["ITServerIP"] = value; }
        }

        public string MacID
        {
            get { return ReportRequest["MacID"]; }
            set { ReportRequest["MacID"] = value; }
        }

        public string Version
        {
            get { return ReportRequest["Version"]; }
            set { ReportRequest["Version"] = value; }
        }

        public string ProductID
        {
            get { return ReportRequest["ProductID"]; }
            // The indexer setter adds a missing key, so setting ProductID after the constructor
            // skipped it creates the entry instead of throwing.
            set { ReportRequest["ProductID"] = value; }
        }

        public string ServiceID
        {
            get { return ReportRequest["ServiceID"]; }
            set { ReportRequest["ServiceID"] = value; }
        }

        /// <summary>
        /// No separator follows the type name; with only LoginId set to "A1" the text starts
        /// "Pelralix.TradeTiger.OrderReport.UnLockRequestRequestCode:|Length:|LoginId:A1|".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string fileData = string.Empty;
            try
            {
                // Output is the type name, then "Key:Value|" for each field in insertion order,
                // then "}" and a newline.
                sb.Append(this.GetType().ToString());

                foreach (KeyValuePair<string, string> kvp in ReportRequest)
                {
                    sb.Append(kvp.Key + ":" + kvp.Value + "|");
                }
                sb.Append("}" + "\n");
                fileData = sb.ToString();
                // fileData already holds the built string, so clearing the builder does not change
                // what is returned.
                sb.Remove(0, sb.Length);
                return fileData;
            }
            catch (Exception ex)
            {
                // The exception is logged and an empty string returned, so a rendering failure
                // never reaches the caller.
                General.WriteToFile(GeneralEvents.Reference, this, ex);
                return "";
            }
        }
    }
}
