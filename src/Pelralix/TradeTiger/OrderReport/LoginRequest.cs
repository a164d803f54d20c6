/*
 * Login request message whose fields live as named strings in a dictionary. The constructor adds
 * every key with an empty value, and it picks ProductID from the configured product type. Each
 * property reads or writes one dictionary entry. ToString flattens the entries into pipe-separated
 * text prefixed by the type name. The Header property is stored separately and is left out of that
 * text.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.OrderReport
{
    public class LoginRequest
    {
        /// <summary>
        /// Backing store for every request field except Header; the keys are set in the
        /// constructor.
        /// </summary>
        private Dictionary<string, string> ReportRequest;

        public LoginRequest()
        {
            //ReportRequest
            ReportRequest = new Dictionary<string, string>();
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

            // ProductID is added only for the three listed product types: PointToPoint and
            // Complete use the non-fast route, SingleClient uses the fast one. For any other type
            // the key is absent, so reading ProductID throws KeyNotFoundException until the setter
            // adds it.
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
            ReportRequest.Add("ServiceID", string.Empty);

        }

        /// <summary>
        /// Header is held outside the dictionary and so never appears in ToString's output.
        /// </summary>
        private OrderReportHeader reportHeader;
        public OrderReportHeader Header
        {
            get { return reportHeader; }
            set { reportHeader = value; }
        }
        /// <summary>
        /// Each field property maps to its own dictionary key. The getters index the dictionary
        /// directly and the setters overwrite the entry, or add it if absent.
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
            set { ReportRequest["ProductID"] = value; }
        }

        public string ServiceID
        {
            get { return ReportRequest["ServiceID"]; }
            set { ReportRequest["ServiceID"] = value; }
        }

        /// <summary>
        /// Writes the type's full name, then Key:Value| for each entry in the dictionary's
        /// enumeration order, then "}" and a newline. For example, LoginId "A" with every other
        /// field empty gives
        /// "Pelralix.TradeTiger.OrderReport.LoginRequestRequestCode:|Length:|LoginId:A|..." ending
        /// in "}\n". Any exception returns an empty string without logging.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string fileData = string.Empty;
            try
            {
                sb.Append(this.GetType().ToString());

                foreach (KeyValuePair<string, string> kvp in ReportRequest)
                {
                    sb.Append(kvp.Key + ":" + kvp.Value + "|");
                }
                sb.Append("}" + "\n");
                fileData = sb.ToString();
                // Clearing the builder does not change fileData, which already holds its own
                // string.
                sb.Remove(0, sb.Length);
                return fileData;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
