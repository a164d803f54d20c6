using System;
using System.Text;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
	/*****************************************************************
	'C 81060=Request Code
	'l 16=Max length of message
	'C 29=Customer ID
	'C 50=OrderNumber
	'C 65=Exchange Code
	'C 82=Exec Quantity - work for part executed orders
	'C 97=RMS Code
	'C 112=Channel code
	'C 135=Channnel User
	'C 158=Messenger Data
	 * C 161=Messenger parameters
	******************************************************************/

    public class CancelOrder
    {
		#region Variables
        /// <summary>
        /// Holds every field as text keyed by its field number; the number of entries is fixed by
        /// the constructor, so ToString always emits the same set of fields.
        /// </summary>
        Dictionary<string, string> p_Data;
        OrderReportHeader p_orObj;
        #endregion
        public CancelOrder()
        {
            p_Data = new Dictionary<string, string>();

            // Insertion order here is the order ToString writes the fields, so adding or moving a
            // key changes the request text.
            p_Data.Add("81060", string.Empty);
            p_Data.Add("16", string.Empty);
            p_Data.Add("29", string.Empty);
            p_Data.Add("50", string.Empty);
            p_Data.Add("65", string.Empty);
            p_Data.Add("82", string.Empty);
            p_Data.Add("97", string.Empty);
            p_Data.Add("112", string.Empty);
            p_Data.Add("135", string.Empty);
            // This is the only field that starts non-empty: the key "158" is also its value, so
            // the request always carries "158=158]" unless MsgrSeperator is set.
            p_Data.Add("158", "158");
            p_Data.Add("161", string.Empty);
        }
		#region Properties
        public OrderReportHeader Header
		{
			get
			{
				return p_orObj;
			}
			set
			{
				p_orObj = value;
			}
        }
        /// <summary>
        /// Each property reads or writes one fixed key; the setters never add keys, and all keys
        /// exist from the constructor, so the getters cannot miss.
        /// </summary>
        public string RequestCode
        {
            get
            {
                return p_Data["81060"];
            }
            set
            {
                p_Data["81060"] = value;
            }
        }
        public string Length
        {
            get
            {
                return p_Data["16"];
            }
            set
            {
                p_Data["16"] = value;
            }
        }
        public string CustomerID
        {
            get
            {
                return p_Data["29"];
            }
            set
            {
                p_Data["29"] = value;
            }
        }
        public string OrderID
        {
            get
            {
                return p_Data["50"];
            }
            set
            {
                p_Data["50"] = value;
            }
        }
        public string ExchangeCode
        {
            get
            {
                return p_Data["65"];
            }
            set
            {
                p_Data["65"] = value;
            }
        }
        public string ExecQty
        {
            get
            {
                return p_Data["82"];
            }
            set
            {
                p_Data["82"] = value;
            }
        }
        public string RMSCode
        {
            get
            {
                return p_Data["97"];
            }
            set
            {
                p_Data["97"] = value;
            }
        }
        public string ChannelCode
        {
            get
            {
                return p_Data["112"];
            }
            set
            {
                p_Data["112"] = value;
            }
        }
        public string ChannelUser
        {
            get
            {
                return p_Data["135"];
            }
            set
            {
                p_Data["135"] = value;
            }
        }
        public string MsgrSeperator
        {
            get
            {
                return p_Data["158"];
            }
            set
            {
                p_Data["158"] = value;
            }
        }

        public string MsgrData
        {
            get
            {
                return p_Data["161"];
            }
            set
            {
                p_Data["161"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds the request as the header text followed by "key=value]" for each field and then
        /// the "[CancelOrder]" tag, for example "...81060=1]16=]...161=][CancelOrder]".
        /// </summary>
        public override string ToString()
        {
            StringBuilder strRequest=new StringBuilder();
            string strParamValue = string.Empty;
            try
            {
                // Header is never set by the constructor, so calling this before assigning Header
                // throws, and the catch turns that into an empty string.
                strRequest.Append(Header.ToString());
                foreach (KeyValuePair<string, string> keyValuePair in p_Data)
                {
                    strRequest.Append(keyValuePair.Key).Append("=").Append(keyValuePair.Value).Append("]");
                }
                strRequest.Append("[CancelOrder]");

                return strRequest.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
