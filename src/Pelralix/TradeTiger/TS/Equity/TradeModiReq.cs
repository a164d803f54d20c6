using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    public class TradeModiReq
    {
        #region constructor

        /// <summary>
        /// Only these five tags are sent, in this order, after the header.
        /// </summary>
        public TradeModiReq()
        {
            req = new Dictionary<string, string>();
            req.SetValue("3438", string.Empty);
            req.SetValue("3463", string.Empty);
            req.SetValue("6", string.Empty);
            req.SetValue("112", string.Empty);
            req.SetValue("135", string.Empty);
        }

        #endregion

        #region properties

        /// <summary>
        /// Must be set before ToString; a null Header makes ToString log the error and return an
        /// empty string.
        /// </summary>
        public OrderReportHeader Header { get; set; }

        public string TradeDetail //Tlv - 3438
        {
            get { return this.req.GetValue("3438"); }
            set { this.req.SetValue("3438", value); }
        }

        public string ModiToCustomer //Tlv - 3463
        {
            get { return this.req.GetValue("3463"); }
            set { this.req.SetValue("3463", value); }
        }
        public string RequestCode//MSGFLAG
        {
            get { return this.req.GetValue("6"); }
            set { this.req.SetValue("6", value); }
        }

        public string ChannelCode
        {
            get { return this.req.GetValue("112"); }
            set { this.req.SetValue("112", value); }
        }

        public string ChannelUser
        {
            get { return this.req.GetValue("135"); }
            set { this.req.SetValue("135", value); }
        }
        #endregion  properties

        #region private

        /// <summary>
        /// member variable
        /// </summary>
        private Dictionary<string, string> req;

        #endregion  private

        #region ToString()

        /// <summary>
        /// Same layout as the place-order request: header, then "tag=value|" per tag, then "30=#".
        /// For example, with header H and all tags empty, it gives
        /// "H3438=|3463=|6=|112=|135=|30=#".
        /// </summary>
        public override string ToString()
        {
            var sbreq = new StringBuilder();
            var line = string.Empty;
            try
            {
                sbreq.Append(this.Header.ToString());

                foreach (var info in req)
                {
                    sbreq.Append(info.Key).Append("=").Append(info.Value).Append("|");
                }

                sbreq.Append("30=#");
                line = sbreq.ToString();
                sbreq.Remove(0, sbreq.Length);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DebugMsg(this, ex.ToString());
                return string.Empty;
            }

            return line;
        }

        #endregion ToString()

    }
}
