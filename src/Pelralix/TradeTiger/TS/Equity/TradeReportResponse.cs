using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    public class TradeReportResponse
    {

        #region constructor

        /// <summary>
        /// Seeded defaults apply only to objects built here. The numeric tags start at "0" or
        /// "0.0000" so the typed getters have a number to convert.
        /// </summary>
        public TradeReportResponse()
        {
            resp = new Dictionary<string, string>();
            resp.SetValue("3438", string.Empty);
            resp.SetValue("15", string.Empty);
            resp.SetValue("111", string.Empty);
            resp.SetValue("65", string.Empty);
            resp.SetValue("72", string.Empty);
            resp.SetValue("46", string.Empty);
            resp.SetValue("3477", "0");
            resp.SetValue("3518", "0.0000");
            resp.SetValue("3537", "0.0000");
            resp.SetValue("3561", string.Empty);
            resp.SetValue("3394", string.Empty);
            resp.SetValue("1001", string.Empty);
            resp.SetValue("1002", string.Empty);
        }

        /// <summary>
        /// This constructor seeds nothing, so tags missing from the reply read through the getters
        /// as whatever GetValue returns for an absent key. IsParsed becomes true once any
        /// "key=value" piece is stored. It is reset to false, and reading stops, if a piece throws,
        /// so keys stored before the failure stay in the dictionary.
        /// </summary>
        public TradeReportResponse(string param)
        {
            string[] properties = param.Split('|');
            resp = new Dictionary<string, string>();
            this.IsParsed = false;
            foreach (var info in properties)
            {
                try
                {
                    // Pieces without '=' are skipped, including the empty piece after a trailing
                    // '|'.
                    if (info.Contains("="))
                    {
                        // Only the first two parts are used. "k=a=b" stores "a" for k, and
                        // anything after the second '=' is dropped.
                        string[] value = info.Split('=');
                        // A repeated key overwrites the earlier value, so the last occurrence
                        // wins.
                        resp.SetValue(value[0].ToTrim(), value[1].ToTrim());
                        this.IsParsed = true;
                    }
                }
                catch (Exception)
                {
                    this.IsParsed = false;
                    break;
                }
            }
        }

        #endregion constructor

        #region properties

        public bool IsParsed { get; set; }

        public string TradeID //Tlv - 3438
        {
            get { return this.resp.GetValue("3438"); }
            set { this.resp.SetValue("3438", value); }
        }

        public string OrderID //Tlv - 15
        {
            get { return this.resp.GetValue("15"); }
            set { this.resp.SetValue("15", value); }
        }

        public string OrderType
        {
            get { return this.resp.GetValue("111"); }
            set { this.resp.SetValue("111", value); }
        }

        public string Exchange
        {
            get { return this.resp.GetValue("65"); }
            set { this.resp.SetValue("65", value); }
        }

        public string Segment
        {
            get { return this.resp.GetValue("72"); }
            set { this.resp.SetValue("72", value); }
        }

        public string ScripCode
        {
            get { return this.resp.GetValue("46"); }
            set { this.resp.SetValue("46", value); }
        }

        public long TradeExecQty
        {
            get { return this.resp.GetValue("3477").ToLong(); }
            set { this.resp.SetValue("3477", value.ToString()); }
        }

        public float TradeExecPrice
        {
            get { return this.resp.GetValue("3518").ToSingle(); }
            // Written with four decimals to match the seeded "0.0000" form. Stored as float, so
            // large prices lose precision, for example 123456.789 stores as about 123456.8.
            set { this.resp.SetValue("3518", value.ToString("0.0000")); }
        }

        public float TradeExecValue
        {
            get { return this.resp.GetValue("3537").ToSingle(); }
            set { this.resp.SetValue("3537", value.ToString("0.0000")); }
        }

        public string TradeDateTime
        {
            get { return this.resp.GetValue("3561"); }
            set { this.resp.SetValue("3561", value); }
        }

        public string ExchangeOrderId
        {
            get { return this.resp.GetValue("3394"); }
            set { this.resp.SetValue("3394", value); }
        }

        public string ErrorStatus
        {
            get { return this.resp.GetValue("1001"); }
            set { this.resp.SetValue("1001", value); }
        }

        public string ErrorMsg
        {
            get { return this.resp.GetValue("1002"); }
            set { this.resp.SetValue("1002", value); }
        }
        #endregion  properties

        #region private

        /// <summary>
        /// member variable
        /// </summary>
        private Dictionary<string, string> resp;

        #endregion  private

        #region ToString()

        /// <summary>
        /// Emits "tag=value|" for each stored tag, with no header and no terminator. Any error is
        /// logged and an empty string is returned.
        /// </summary>
        public override string ToString()
        {
            var sbreq = new StringBuilder();
            var line = string.Empty;

            try
            {
                foreach (var info in resp)
                {
                    sbreq.Append(info.Key).Append("=").Append(info.Value).Append("|");
                }

                line = sbreq.ToString();
                sbreq.Remove(0, sbreq.Length);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DebugMsg(this, ex.ToString());
                return "";
            }
            return line;
        }

        #endregion ToString()
    }
}
