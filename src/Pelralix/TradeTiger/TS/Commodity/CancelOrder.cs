using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Builds a cancel-order request: the header text followed by pipe-separated "key=value" pairs
    /// and a CRLF.
    /// </summary>
    public class CancelOrder
    {
        private Dictionary<string, string> Detail;
        private Global.OrderReportHeader _header_;

        /// <summary>
        /// All twelve keys are pre-filled with empty values, so every field appears in the request
        /// even when unset.
        /// </summary>
        public CancelOrder()
        {
            Detail = new Dictionary<string, string>();
            Detail.Add("ExchCd", string.Empty);
            Detail.Add("DPId", string.Empty);
            Detail.Add("DPClntId", string.Empty);
            Detail.Add("SKOrdNo", string.Empty);
            Detail.Add("ExchSegCd", string.Empty);
            Detail.Add("DiscQty", string.Empty);
            Detail.Add("TriggerPrice", string.Empty);
            Detail.Add("ExeQty", string.Empty);
            Detail.Add("Uniqe_Ref_No", string.Empty);
            Detail.Add("Uniqe_Ref_Id", string.Empty);
            Detail.Add("RMS_Cd", string.Empty);
            Detail.Add("CTCL_NO", string.Empty);
        }

        public Pelralix.TradeTiger.Global.OrderReportHeader Header
        {
            get
            {
                return _header_;
            }
            set
            {
                _header_ = value;
            }
        }

        /// <summary>
        /// This property is stored under "ExchCd". Likewise ExchangeCode uses "ExchSegCd",
        /// ChannelCode uses "Uniqe_Ref_No" and ChannelUser uses "Uniqe_Ref_Id", spelled as shown.
        /// </summary>
        public string CustomerID
        {
            get
            {
                return Detail.AddOrGet("ExchCd");
            }
            set
            {
                Detail["ExchCd"] = value;
            }
        }

        public string DPID
        {
            get
            {
                return Detail.AddOrGet("DPId");
            }
            set
            {
                Detail["DPId"] = value;
            }
        }

        public string DPClientID
        {
            get
            {
                return Detail.AddOrGet("DPClntId");
            }
            set
            {
                Detail["DPClntId"] = value;
            }
        }

        public string OrderID
        {
            get
            {
                return Detail.AddOrGet("SKOrdNo");
            }
            set
            {
                Detail["SKOrdNo"] = value;
            }
        }

        public string ExchangeCode
        {
            get
            {
                return Detail.AddOrGet("ExchSegCd");
            }
            set
            {
                Detail["ExchSegCd"] = value;
            }
        }

        public string DisclosedQty
        {
            get
            {
                return Detail.AddOrGet("DiscQty");
            }
            set
            {
                Detail["DiscQty"] = value;
            }
        }

        public string TriggerPrice
        {
            get
            {
                return Detail.AddOrGet("TriggerPrice");
            }
            set
            {
                Detail["TriggerPrice"] = value;
            }
        }

        public string ExecutedQty
        {
            get
            {
                return Detail.AddOrGet("ExeQty");
            }
            set
            {
                Detail["ExeQty"] = value;
            }
        }

        public string ChannelCode
        {
            get
            {
                return Detail.AddOrGet("Uniqe_Ref_No");
            }
            set
            {
                Detail["Uniqe_Ref_No"] = value;
            }
        }

        public string ChannelUser
        {
            get
            {
                return Detail.AddOrGet("Uniqe_Ref_Id");
            }
            set
            {
                Detail["Uniqe_Ref_Id"] = value;
            }
        }

        public string RMSCode
        {
            get
            {
                return Detail.AddOrGet("RMS_Cd");
            }
            set
            {
                Detail["RMS_Cd"] = value;
            }
        }

        public string CtclCode
        {
            get
            {
                return Detail.AddOrGet("CTCL_NO");
            }
            set
            {
                Detail["CTCL_NO"] = value;
            }
        }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            string mesg = string.Empty;
            try
            {
                // The header comes first. If Header was never assigned, _header_.ToString()
                // throws, and the catch then returns an empty string.
                data = data.Append(_header_.ToString());
                foreach (KeyValuePair<string, string> item in Detail)
                {
                    data = data.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }
                // CRLF ends the request after the last '|', for example "...|CTCL_NO=|\r\n".
                data.Append("\r\n");
                mesg = data.ToString();
                data.Remove(0, data.Length);
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.OnException(this, ex.ToString());
                mesg = string.Empty;
            }
            return mesg;
        }
    }
}
