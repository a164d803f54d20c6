using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    public class UnsettledPosition
    {
        #region constructor

        /// <summary>
        /// Quantity tags are seeded with "0" and money tags with "0.0000", so the typed getters
        /// work on a fresh object; only 46, 65, 1001 and 1002 start empty.
        /// </summary>
        public UnsettledPosition()
        {
            resp = new Dictionary<string, string>();
            resp.SetValue("46", string.Empty);
            resp.SetValue("65", string.Empty);
            resp.SetValue("3462", "0");
            resp.SetValue("3484", "0.0000");
            resp.SetValue("3504", "0");
            resp.SetValue("3520", "0.0000");
            resp.SetValue("3538", "0");
            resp.SetValue("3549", "0");
            resp.SetValue("3634", "0.0000");
            resp.SetValue("3578", "0.0000");
            resp.SetValue("3654", "0.0000");
            resp.SetValue("3672", "0.0000");
            resp.SetValue("3691", "0.0000");
            resp.SetValue("1001", String.Empty);
            resp.SetValue("1002", String.Empty);
        }

        /// <summary>
        /// No defaults are seeded here. Any "key=value" piece sets IsParsed. An exception clears
        /// IsParsed and ends parsing, but any tags already read are kept.
        /// </summary>
        public UnsettledPosition(string param)
        {
            string[] properties = param.Split('|');
            resp = new Dictionary<string, string>();
            this.IsParsed = false;
            foreach (var info in properties)
            {
                try
                {
                    // Pieces without '=' are ignored, so a trailing '|' is harmless.
                    if (info.Contains("="))
                    {
                        // Only text between the first and second '=' becomes the value; a repeated
                        // key keeps its last value.
                        string[] value = info.Split('=');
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

        public string ScripCode //Tlv - 46
        {
            get { return this.resp.GetValue("46"); }
            set { this.resp.SetValue("46", value); }
        }

        public string Exchange //Tlv - 65
        {
            get { return this.resp.GetValue("65"); }
            set { this.resp.SetValue("65", value); }
        }

        public long BuyQty //Tlv - 3462
        {
            get { return this.resp.GetValue("3462").ToLong(); }
            set { this.resp.SetValue("3462", value.ToString()); }
        }

        public float BuyVal //Tlv - 3484
        {
            get { return this.resp.GetValue("3484").ToSingle(); }
            set { this.resp.SetValue("3484", value.ToString("0.0000")); }
        }

        public long SellQty //Tlv - 3504
        {
            get { return this.resp.GetValue("3504").ToLong(); }
            set { this.resp.SetValue("3504", value.ToString()); }
        }

        public float SellVal //Tlv - 3520
        {
            get { return this.resp.GetValue("3520").ToSingle(); }
            set { this.resp.SetValue("3520", value.ToString("0.0000")); }
        }

        /// <summary>
        /// Read and written as a whole number. A reply value such as "12.50" depends on how ToLong
        /// handles decimals, unlike the float fields.
        /// </summary>
        public long BPL //Tlv - 3538
        {
            get { return this.resp.GetValue("3538").ToLong(); }
            set { this.resp.SetValue("3538", value.ToString()); }
        }

        public long NetPos //Tlv - 3549
        {
            get { return this.resp.GetValue("3549").ToLong(); }
            set { this.resp.SetValue("3549", value.ToString()); }
        }

        /// <summary>
        /// Written with four decimals; a float keeps about seven significant digits, so 1234567.89
        /// comes back near 1234568.
        /// </summary>
        public float PosVal
        {
            get { return this.resp.GetValue("3634").ToSingle(); }
            set { this.resp.SetValue("3634", value.ToString("0.0000")); }
        }

        public float Margin //Tlv - 3578
        {
            get { return this.resp.GetValue("3578").ToSingle(); }
            set { this.resp.SetValue("3578", value.ToString("0.0000")); }
        }

        public float LimitOnPos //Tlv - 3654
        {
            get { return this.resp.GetValue("3654").ToSingle(); }
            set { this.resp.SetValue("3654", value.ToString("0.0000")); }
        }

        public float NetLimit //Tlv - 3672
        {
            get { return this.resp.GetValue("3672").ToSingle(); }
            set { this.resp.SetValue("3672", value.ToString("0.0000")); }
        }

        public float TotalLimitUsed //Tlv - 3691
        {
            get { return this.resp.GetValue("3691").ToSingle(); }
            set { this.resp.SetValue("3691", value.ToString("0.0000")); }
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
        /// Same "tag=value|" layout as the trade report, with no header and no terminator; on
        /// failure it logs the error and returns an empty string.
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
