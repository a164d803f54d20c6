/*
 * Request with one AdminId field held in a dictionary, plus a Header kept apart from it; ToString
 * turns the field into type-name-prefixed Key:Value| text.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.OrderReport
{
    public class PBDetailsRequest
    {
        private Dictionary<string, string> ReportRequest;

        public PBDetailsRequest()
        {
            //ReportRequest
            ReportRequest = new Dictionary<string, string>();
            ReportRequest.Add("AdminId", string.Empty);
        }

        private OrderReportHeader reportHeader;
        public OrderReportHeader Header
        {
            get { return reportHeader; }
            set { reportHeader = value; }
        }
        public string AdminID
        {
            get { return ReportRequest["AdminId"]; }
            set { ReportRequest["AdminId"] = value; }
        }

        /// <summary>
        /// An AdminID of "X" gives "Pelralix.TradeTiger.OrderReport.PBDetailsRequestAdminId:X|}"
        /// and a newline; Header is not included.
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
                sb.Remove(0, sb.Length);
                return fileData;
            }
            catch (Exception ex)
            {
                // Unlike LoginRequest, a failure is logged before the empty string is returned.
                General.WriteToFile(GeneralEvents.Reference, this, ex.ToString());
                return "";
            }
        }
    }

}
