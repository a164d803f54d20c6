/*
 * Builds a ledger-report request string: the header's text, then CustomerID, FromDate and ToDate
 * as "key=value|" pairs, then "eor=y". The constructor seeds all three keys with empty strings, so
 * their getters never miss. Header must be assigned before ToString is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.MutualFund 
{ 
    public class LedgerReport
    {
        private Dictionary<string,string> properties;

        public LedgerReport()
        {            
            this.properties =new  Dictionary<string, string>();

            properties["CustomerID"] = string.Empty;
            properties["FromDate"] = string.Empty;
            properties["ToDate"] = string.Empty;
            

        }

        /// <summary>
        /// While this is null, ToString throws inside its try, logs the exception and returns an
        /// empty string.
        /// </summary>
        private OrderReportHeader header = null;

        public OrderReportHeader Header
        {
            get { return header; }
            set { header = value; }
        }

        public string CustomerID
        {
            get { return properties["CustomerID"]; }
            set { properties["CustomerID"] = value; }
        }

        public string FromDate
        {
            get { return properties["FromDate"]; }
            set { properties["FromDate"] = value; }
        }

        public string ToDate
        {
            get { return properties["ToDate"]; }
            set { properties["ToDate"] = value; }
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            string result = string.Empty;

            try
            {
                // No separator is placed between the header text and the first pair.
                str.Append(this.Header.ToString());

                foreach (var pair in properties)
                {
                    str.Append(pair.Key + "=" + pair.Value + "|");
                }

                // The closing marker has no trailing '|'. With header text H and CustomerID C1,
                // the result starts with H, holds the three pairs such as "CustomerID=C1|", and
                // ends in "eor=y".
                str.Append("eor=y");

                result = str.ToString();

                str.Remove(0, str.Length);

                return result;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogEvent(this,ex.ToString());

                return string.Empty;
            }

        }



    }
}
