using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Commodity
{
    /// <summary>
    /// Holds a fund-transfer reply that is positional, not "key=value": reference, amount and error
    /// message in that order.
    /// </summary>
    public partial class FundTransferResponse
    {
        private bool _isparsed_;
        private Dictionary<string, string> Response;

        public FundTransferResponse()
        {
            this.Initialize();
        }

        public FundTransferResponse(string param)
        {
            // A null param throws here and escapes the constructor. Splitting happens before the
            // try block.
            string[] messages = param.Split('|');
            this.Initialize();
            IsParsed = false;
            try
            {
                // Fields are read by position: index 0 is the reference, 1 the amount, 2 the error
                // message. Fewer than three segments throws IndexOutOfRangeException. Fields
                // already copied keep their values while IsParsed stays false.
                Response["SKREF_NO"] = messages[0];
                Response["AMOUNT"] = messages[1];
                // Extra segments after the third are ignored.
                Response["ERROR_MSG"] = messages[2];
                IsParsed = true;
            }
            catch (Exception)
            {
                // The exception is not reported to the shared handler; only IsParsed shows the
                // failure.
                IsParsed = false;
            }
        }

        public bool IsParsed
        {
            get
            {
                return _isparsed_;
            }
            set
            {
                _isparsed_ = value;
            }
        }

        public string SKRefno
        {
            get
            {
                return Response.AddOrGet("SKREF_NO");
            }
            set
            {
                Response.Add("SKREF_NO", value);
            }
        }

        public float Amount
        {
            get
            {
                return Utility.ConvertToSingle(Response.AddOrGet("AMOUNT"));
            }
            set
            {
                Response.Add("AMOUNT", value.ToString("0.00"));
            }
        }

        public string ErrMsg
        {
            get
            {
                return Response.AddOrGet("ERROR_MSG");
            }
            set
            {
                Response.Add("ERROR_MSG", value);
            }
        }

        /// <summary>
        /// AMOUNT starts as "0" rather than empty, so Amount reads a numeric text before any reply
        /// is parsed.
        /// </summary>
        private void Initialize()
        {
            Response = new Dictionary<string, string>();
            Response.Add("SKREF_NO", string.Empty);
            Response.Add("AMOUNT", "0");
            Response.Add("ERROR_MSG", string.Empty);
        }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            string mesg = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in Response)
                {
                    data = data.Append(item.Key).Append("=").Append(item.Value).Append("|");
                }
                // Output order follows the dictionary, and each pair ends with '|'. For example, a
                // fresh instance writes "AMOUNT=0" among empty fields.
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
