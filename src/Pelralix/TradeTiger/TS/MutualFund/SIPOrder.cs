using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// A systematic investment plan order. Its fields are keyed by FormConstants names, and it
    /// serialises as the header text followed by the fields.
    /// </summary>
    public class SIPOrder
    {
        /// <summary>
        /// This field is public, so callers can add or remove keys. Any extra key is serialised
        /// too, and a removed key makes its property throw.
        /// </summary>
        public Dictionary<string, string> data;
        private OrderReportHeader _header;

        /// <summary>
        /// Seeds every key the properties use, so a new order's getters never throw and ToString
        /// emits all fields, even empty ones.
        /// </summary>
        public SIPOrder()
        {
            data = new Dictionary<string, string>();

            data.Add(FormConstants.CUSTOMERID, string.Empty);
            data.Add(FormConstants.MUTCODE, string.Empty);
            data.Add(FormConstants.SCHCODE, string.Empty);
            data.Add(FormConstants.SCHTYPE, string.Empty);
            data.Add(FormConstants.FOLIONO, string.Empty);
            data.Add(FormConstants.TRANTYPE, string.Empty);
            data.Add(FormConstants.ORDER_AMOUNT, "");
            data.Add(FormConstants.INVESTOR_TYPE, string.Empty);
            data.Add(FormConstants.REQUESTTYPE, string.Empty);
            data.Add(FormConstants.REQUESTSTATUS, string.Empty);
            data.Add(FormConstants.DIVREINVEST, string.Empty);
            data.Add(FormConstants.SIPStartDate, string.Empty);
            data.Add(FormConstants.SIPEndDate, string.Empty);
            data.Add(FormConstants.SIPTYPE, string.Empty);
            data.Add(FormConstants.SIPFREQUENCY, string.Empty);
            data.Add(FormConstants.SIPINSTALLMENTS, string.Empty);
            data.Add(FormConstants.PrevInstallmentDate, string.Empty);
            data.Add(FormConstants.NextInstallmentDate, string.Empty);
            data.Add(FormConstants.InitialAmt, "");
            data.Add(FormConstants.InstallmentAmt, "");
            data.Add(FormConstants.ChannelCode, string.Empty);
            data.Add(FormConstants.ChannelUser, string.Empty);
            data.Add(FormConstants.UPDATEUSER, string.Empty);
            data.Add(FormConstants.REMARKS, string.Empty);
            data.Add(FormConstants.REASONCODE, string.Empty);

        }

        /// <summary>
        /// Must be set before ToString. A null header makes ToString return an empty string.
        /// </summary>
        public OrderReportHeader Header
        {
            get { return this._header; }
            set { this._header = value; }
        }
        public string CustomerID
        {
            get { return data[FormConstants.CUSTOMERID]; }
            // Calling ToString on the value means a null assignment throws here instead of storing
            // null. The same applies to MutCode, SchCode, SchemeType and TranType.
            set { data[FormConstants.CUSTOMERID] = value.ToString(); }
        }

        public string MutCode
        {
            get { return data[FormConstants.MUTCODE]; }
            set { data[FormConstants.MUTCODE] = value.ToString(); }
        }

        public string SchCode
        {
            get { return data[FormConstants.SCHCODE]; }
            set { data[FormConstants.SCHCODE] = value.ToString(); }
        }

        public string SchemeType
        {
            get { return data[FormConstants.SCHTYPE]; }
            set { data[FormConstants.SCHTYPE] = value.ToString(); }
        }

        public string FolioNo
        {
            get { return data[FormConstants.FOLIONO]; }
            set { data[FormConstants.FOLIONO] = value; }
        }

        public string TranType
        {
            get { return data[FormConstants.TRANTYPE]; }
            set { data[FormConstants.TRANTYPE] = value.ToString(); }
        }

        /// <summary>
        /// Stored as text through Utility, so the string written by ToString is in DoubleToString's
        /// format.
        /// </summary>
        public double Amount
        {
            get { return Utility.StringToDouble(data[FormConstants.ORDER_AMOUNT]); }
            set { data[FormConstants.ORDER_AMOUNT] = Utility.DoubleToString(ref value); }
        }

        public string InvestorType
        {
            get { return data[FormConstants.INVESTOR_TYPE]; }
            set { data[FormConstants.INVESTOR_TYPE] = value; }
        }

        public string RequestType
        {
            get { return data[FormConstants.REQUESTTYPE]; }
            set { data[FormConstants.REQUESTTYPE] = value; }
        }

        public string RequestStatus
        {
            get { return data[FormConstants.REQUESTSTATUS]; }
            set { data[FormConstants.REQUESTSTATUS] = value; }
        }

        public string DividendReinvestment
        {
            get { return data[FormConstants.DIVREINVEST]; }
            set { data[FormConstants.DIVREINVEST] = value; }
        }

        public string SipStartDate
        {
            get { return data[FormConstants.SIPStartDate]; }
            set { data[FormConstants.SIPStartDate] = value; }
        }

        public string SipEndDate
        {
            get { return data[FormConstants.SIPEndDate]; }
            set { data[FormConstants.SIPEndDate] = value; }
        }

        public string SipType
        {
            get { return data[FormConstants.SIPTYPE]; }
            set { data[FormConstants.SIPTYPE] = value; }
        }

        public string SipFrequency
        {
            get { return data[FormConstants.SIPFREQUENCY]; }
            set { data[FormConstants.SIPFREQUENCY] = value; }
        }

        public string SipInstallments
        {
            get { return data[FormConstants.SIPINSTALLMENTS]; }
            set { data[FormConstants.SIPINSTALLMENTS] = value; }
        }

        public string PrevInstallmentDate
        {
            get { return data[FormConstants.PrevInstallmentDate]; }
            set { data[FormConstants.PrevInstallmentDate] = value; }
        }

        public string NextInstallmentDate
        {
            get { return data[FormConstants.NextInstallmentDate]; }
            set { data[FormConstants.NextInstallmentDate] = value; }
        }

        public string InitialAmt
        {
            get { return data[FormConstants.InitialAmt]; }
            set { data[FormConstants.InitialAmt] = value; }
        }

        public string InstallmentAmt
        {
            get { return data[FormConstants.InstallmentAmt]; }
            set { data[FormConstants.InstallmentAmt] = value; }
        }

        public string ChannelCode
        {
            get { return data[FormConstants.ChannelCode]; }
            set { data[FormConstants.ChannelCode] = value; }
        }

        public string ChannelUser
        {
            get { return data[FormConstants.ChannelUser]; }
            set { data[FormConstants.ChannelUser] = value; }
        }

        public string UpdateUser
        {
            get { return data[FormConstants.UPDATEUSER]; }
            set { data[FormConstants.UPDATEUSER] = value; }
        }

        public string Remarks
        {
            get { return data[FormConstants.REMARKS]; }
            set { data[FormConstants.REMARKS] = value; }
        }

        /// <summary>
        /// This property is backed by the REASONCODE key, not a key matching its name.
        /// </summary>
        public string RMSCode
        {
            get { return data[FormConstants.REASONCODE]; }
            set { data[FormConstants.REASONCODE] = value; }
        }

        /// <summary>
        /// Output is the header text, then "key=value|" for each field, then ";", e.g.
        /// "&lt;header&gt;1=C01|...|;". Any exception, including a null header, yields string.Empty
        /// after the error is reported.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbData = new StringBuilder();
            string resultString = string.Empty;
            try
            {
                sbData = sbData.Append(this._header.ToString());
                foreach (KeyValuePair<string, string> kvp in data)
                {
                    sbData.Append(kvp.Key).Append("=").Append(kvp.Value).Append("|");
                }
                sbData.Append(";");
                resultString = sbData.ToString();
                sbData.Remove(0, sbData.Length);
                return resultString;
            }
            catch (Exception ex)
            {
                MFEvents.GeneralMessageHandler(GeneralEvents.Reference, this, ex.ToString());
                return string.Empty;
            }
        }
    }
}
