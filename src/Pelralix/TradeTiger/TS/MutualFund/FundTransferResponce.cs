/*
 * Models a fund-transfer reply as a string map filled from pipe-delimited "key=value" text and
 * written back in that shape. The parsing constructor splits on '|', stores each segment holding
 * '=' with trimmed key and value, and sets IsParsed once any pair is stored. An exception in that
 * loop clears IsParsed, is logged, and ends parsing. The default constructor seeds only Remarks,
 * and ToString emits each stored pair as "key=value|".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund 
{ 
    public class FundTransferResponce
    {
        /// <summary>
        /// Holds every key the reply carried, including ones no property exposes, and ToString
        /// writes them all.
        /// </summary>
        private Dictionary<string, string> properties;

        public FundTransferResponce()
        {
            properties = new Dictionary<string, string>();

            properties["Remarks"] = string.Empty;
        }

        bool isParsed;

        public FundTransferResponce(string param)
        {
            var pairs = param.Split('|');

            properties = new Dictionary<string, string>();

            // Stays false when no segment holds '=', as for "" or "ok|done".
            this.IsParsed = false;

            foreach (var pair in pairs)
            {
                try
                {
                    if (pair.Contains("="))
                    {
                        var keyValue = pair.Split(new[] { '=' }, 2);

                        // The split stops at the first '=', so a value that itself holds '=' is
                        // kept whole. Remarks is not seeded here; its getter gives an empty string
                        // when the reply has no Remarks key.
                        properties[keyValue[0].Trim()] = keyValue[1].Trim();

                        // One stored pair is enough, so "x|Remarks=ok" ends with IsParsed true.
                        this.IsParsed = true;
                    }
                }
                catch (Exception ex)
                {
                    this.IsParsed = false;

                    Global.GeneralEvents.Reference.FireLogEvent(this, "Parsing Failed: " + ex.Message + ", StackTrace: " + ex.StackTrace);

                    // Pairs stored before the failing segment stay in the map.
                    break;
                }

            }
        }

        [Browsable(false)]
        public bool IsParsed
        {
            get { return this.isParsed; }
            set { this.isParsed = value; }
        }

        public string Remarks
        {
            get { string value; return properties.TryGetValue("Remarks", out value) ? value : string.Empty; }
            set { properties["Remarks"] = value; }
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            string result = string.Empty;

            try
            {
                foreach (var pair in properties)
                {
                    // A repeated key was overwritten while parsing, so "Remarks=a|Remarks=b"
                    // writes only "Remarks=b|".
                    str.Append(pair.Key + "=" + pair.Value + "|");
                }

                result = str.ToString();

                str.Remove(0, str.Length);

                return result;
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.FireLogEvent(this, ex.ToString());

                return "";
            }
        }
    }
}
