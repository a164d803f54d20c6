using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Place Order Request
    /// </summary>
    public class NewOrder
    {
        #region constructor

        /// <summary>
        /// Every tag is seeded here so ToString always emits the full set, even for fields never
        /// assigned; unset tags go out as "tag=" with an empty value.
        /// </summary>
        public NewOrder()
        {
            // The wire order of tags follows the order of first insertion into this dictionary, so
            // keep new tags in the position the receiver expects.
            req = new Dictionary<string, string>();
            req.SetValue("6", String.Empty);
            req.SetValue("13", String.Empty);
            req.SetValue("29", String.Empty);
            req.SetValue("3322", String.Empty);
            req.SetValue("3341", String.Empty);
            req.SetValue("46", String.Empty);
            req.SetValue("65", String.Empty);
            req.SetValue("72", String.Empty);
            req.SetValue("80", String.Empty);
            req.SetValue("84", String.Empty);
            req.SetValue("97", String.Empty);
            req.SetValue("111", String.Empty);
            req.SetValue("16", String.Empty);
            req.SetValue("145", String.Empty);
            req.SetValue("151", String.Empty);
            req.SetValue("156", String.Empty);
            req.SetValue("157", String.Empty);
            req.SetValue("3433", String.Empty);
            req.SetValue("3458", String.Empty);
            req.SetValue("3430", String.Empty);
            req.SetValue("112", String.Empty);
            req.SetValue("135", String.Empty); //ChannelUser
            req.SetValue("3434", String.Empty);
            req.SetValue("3395", String.Empty); //GoodTillDate
            // Tag 158 is the only one seeded with a non-empty value; it carries its own tag number
            // unless MsgrSeperator is set.
            req.SetValue("158", "158");
            req.SetValue("159", String.Empty);
        }

        #endregion

        #region properties

        /// <summary>
        /// Must be assigned before ToString is called; a null Header throws there and ToString
        /// returns an empty string.
        /// </summary>
        public OrderReportHeader Header { get; set; }

        /// <summary>
        /// All properties below are string views over the tag dictionary, with no validation or
        /// formatting, so callers supply values already in wire form.
        /// </summary>
        public string RequestCode//MSGFLAG
        {
            get
            {
                return req.GetValue("6");
            }
            set
            {
                req.SetValue("6", value);
            }
        }

        /// <summary>
        /// Nothing here computes this from the built text; it is sent as whatever the caller
        /// stores.
        /// </summary>
        public string Length
        {
            get
            {
                return req.GetValue("13");
            }
            set
            {
                req.SetValue("13", value);
            }
        }

        public string CustomerID
        {
            get
            {
                return req.GetValue("29");
            }
            set
            {
                req.SetValue("29", value);
            }
        }

        public string DPID
        {
            get
            {
                return req.GetValue("3322");
            }
            set
            {
                req.SetValue("3322", value);
            }
        }

        public string DPClientID
        {
            get
            {
                return req.GetValue("3341");
            }
            set
            {
                req.SetValue("3341", value);
            }
        }

        public string ScripCode
        {
            get
            {
                return req.GetValue("46");
            }
            set
            {
                req.SetValue("46", value);
            }
        }

        public string ExchangeCode
        {
            get
            {
                return req.GetValue("65");
            }
            set
            {
                req.SetValue("65", value);
            }
        }

        public string SegCode
        {
            get
            {
                return req.GetValue("72");
            }
            set
            {
                req.SetValue("72", value);
            }
        }

        public string BuySell
        {
            get
            {
                return req.GetValue("80");
            }
            set
            {
                req.SetValue("80", value);
            }
        }

        public string OrderQty
        {
            get
            {
                return req.GetValue("84");
            }
            set
            {
                req.SetValue("84", value);
            }
        }

        public string DisclosedQty
        {
            get
            {
                return req.GetValue("97");
            }
            set
            {
                req.SetValue("97", value);
            }
        }

        public string OrderPrice
        {
            get
            {
                return req.GetValue("111");
            }
            set
            {
                req.SetValue("111", value);
            }
        }

        public string TriggerPrice
        {
            get
            {
                return req.GetValue("16");
            }
            set
            {
                req.SetValue("16", value);
            }
        }

        public string TrailingPrice
        {
            get
            {
                return req.GetValue("145");
            }
            set
            {
                req.SetValue("145", value);
            }
        }

        public string TargetPrice
        {
            get
            {
                return req.GetValue("151");
            }
            set
            {
                req.SetValue("151", value);
            }
        }

        public string UpperPrice
        {
            get
            {
                return req.GetValue("156");
            }
            set
            {
                req.SetValue("156", value);
            }
        }

        public string LowerPrice
        {
            get
            {
                return req.GetValue("157");
            }
            set
            {
                req.SetValue("157", value);
            }

        }

        public string ChildSLPrice
        {
            get
            {
                return req.GetValue("3433");
            }
            set
            {
                req.SetValue("3433", value);
            }
        }

        public string ChildTrailingPrice
        {
            get
            {
                return req.GetValue("3458");
            }
            set
            {
                req.SetValue("3458", value);
            }
        }

        public string RMSCode
        {
            get
            {
                return req.GetValue("3430");
            }
            set
            {
                req.SetValue("3430", value);
            }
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

        /// <summary>
        /// GoodTillDate (3395) and GoodTill (3434) are separate tags and both are sent on every
        /// request.
        /// </summary>
        public string GoodTillDate
        {
            get { return this.req.GetValue("3395"); }
            set { this.req.SetValue("3395", value); }
        }

        public string GoodTill
        {
            get { return this.req.GetValue("3434"); }
            set { this.req.SetValue("3434", value); }
        }

        public string MsgrSeperator
        {
            get { return this.req.GetValue("158"); }
            set { this.req.SetValue("158", value); }
        }

        public string MsgrData
        {
            get { return this.req.GetValue("159"); }
            set { this.req.SetValue("159", value); }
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
        /// Builds "header" + "tag=value|" for each tag in insertion order, then "30=#" as the
        /// terminator. For example, with header H and only tags 6=N and 13=, the result is
        /// "H6=N|13=|30=#". Any failure is logged and an empty string is returned, so callers must
        /// treat an empty result as not built.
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
                    // Values are not escaped; a '|' or '=' inside a value splits the field on the
                    // reading side.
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
