/*
 * Holds a derivatives new-order request as a map from request-key strings to string values, and
 * turns that map into one delimited text line. The constructor seeds every field key with an empty
 * string; each string property then reads or writes exactly one of those entries, and ToString
 * walks the map to build the text. Fields can be set in any order, and any field left unset is
 * written with an empty value. The Header property is stored apart from the map, so ToString never
 * includes it.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#region NEWORDER - 03

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class NewOrder
    {
        /// <summary>
        /// Holds the header object on its own; it starts null and is not part of the serialized
        /// key/value text.
        /// </summary>
        private OrderReportHeader m_Header;
        /// <summary>
        /// Maps each OrderRequestKey string to its current value. ToString writes one pair per
        /// entry, so the keys seeded in the constructor decide which pairs appear on the wire.
        /// </summary>
        private Dictionary<string, string> m_OrderData;
        /// <summary>
        /// Seeds 25 keys so that every property getter finds its entry and returns "" rather than
        /// throwing KeyNotFoundException before any setter has run. The indexer assignment
        /// overwrites instead of throwing if the same key is assigned twice.
        /// </summary>
        public NewOrder()
        {
            // ToString emits pairs in the dictionary's enumeration order. For an insert-only
            // dictionary like this one, that order follows the order of these assignments, so
            // reordering them reorders the wire text.
            this.m_OrderData = new Dictionary<string, string>();
            this.m_OrderData[OrderRequestKey.AAI] = string.Empty;
            this.m_OrderData[OrderRequestKey.CLICODE] = string.Empty;
            this.m_OrderData[OrderRequestKey.DP_ID] = string.Empty;
            this.m_OrderData[OrderRequestKey.DP_CM_ID] = string.Empty;
            this.m_OrderData[OrderRequestKey.AON] = string.Empty;
            this.m_OrderData[OrderRequestKey.GOODTILL] = string.Empty;
            this.m_OrderData[OrderRequestKey.GTDATE] = string.Empty;
            this.m_OrderData[OrderRequestKey.ORDERTYPE] = string.Empty;
            this.m_OrderData[OrderRequestKey.ASSETCODE] = string.Empty;
            this.m_OrderData[OrderRequestKey.EXPIRYDATE] = string.Empty;
            this.m_OrderData[OrderRequestKey.INSTRUMENT] = string.Empty;
            this.m_OrderData[OrderRequestKey.OPTIONTYPE] = string.Empty;
            this.m_OrderData[OrderRequestKey.STRIKEPRICE] = string.Empty;
            this.m_OrderData[OrderRequestKey.CARGIN] = string.Empty;
            this.m_OrderData[OrderRequestKey.TRANTYPE] = string.Empty;
            this.m_OrderData[OrderRequestKey.ORDERQTY] = string.Empty;
            this.m_OrderData[OrderRequestKey.DQORDERQTY] = string.Empty;
            this.m_OrderData[OrderRequestKey.ORDERPRICE] = string.Empty;
            this.m_OrderData[OrderRequestKey.TRIGPRICE] = string.Empty;
            this.m_OrderData[OrderRequestKey.CLOSEOUTFLAG] = string.Empty;
            this.m_OrderData[OrderRequestKey.CHANNEL] = string.Empty;
            this.m_OrderData[OrderRequestKey.RMSCODE] = string.Empty;
            this.m_OrderData[OrderRequestKey.CHANNELUSER] = string.Empty;
            this.m_OrderData[OrderRequestKey.MSGRSEPERATOR] = string.Empty;
            this.m_OrderData[OrderRequestKey.MSGRDATA] = string.Empty;
        }
        /// <summary>
        /// Set by callers separately from the field map; changing it has no effect on ToString's
        /// result.
        /// </summary>
        public OrderReportHeader Header
        {
            get
            {
                return m_Header;
            }
            set
            {
                m_Header = value;
            }
        }
        #region HEADER

        /// <summary>
        /// Stored under the AAI key; the property name and the key differ, and the serialized text
        /// carries the key, not the property name.
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.AAI];
            }
            // Accepts null. StringBuilder.Append writes nothing for a null string, so a null value
            // serializes exactly like an empty one.
            set
            {
                this.m_OrderData[OrderRequestKey.AAI] = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.CLICODE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.CLICODE] = value;
            }
        }

        public string DPID
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.DP_ID];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.DP_ID] = value;
            }
        }

        public string DPClientID
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.DP_CM_ID];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.DP_CM_ID] = value;
            }
        }

        /// <summary>
        /// Like every field here, this is kept as text with no parsing or validation; the caller
        /// supplies whatever format the receiver expects.
        /// </summary>
        public string AllOrNone
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.AON];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.AON] = value;
            }
        }

        public string GoodTill
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.GOODTILL];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.GOODTILL] = value;
            }
        }

        /// <summary>
        /// Goes with GoodTill, but the two are stored and serialized as separate keys and are not
        /// checked against each other.
        /// </summary>
        public string GtDate
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.GTDATE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.GTDATE] = value;
            }
        }

        /// <summary>
        /// Backed by the ORDERTYPE key, so the wire text shows that key rather than this property's
        /// name.
        /// </summary>
        public string FutOptOrderType
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.ORDERTYPE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.ORDERTYPE] = value;
            }
        }

        #endregion
        #region BODYONE
        /// <summary>
        /// Backed by the ASSETCODE key, not one named after this property.
        /// </summary>
        public string ScripCode
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.ASSETCODE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.ASSETCODE] = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.EXPIRYDATE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.EXPIRYDATE] = value;
            }
        }

        public string InstrType
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.INSTRUMENT];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.INSTRUMENT] = value;
            }
        }

        public string OptionType
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.OPTIONTYPE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.OPTIONTYPE] = value;
            }
        }

        /// <summary>
        /// Kept as a string, so formatting such as decimal places reaches the wire exactly as set.
        /// </summary>
        public string StrikePrice
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.STRIKEPRICE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.STRIKEPRICE] = value;
            }
        }

        /// <summary>
        /// Backed by the CARGIN key; the value passes through as given.
        /// </summary>
        public string CALevel
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.CARGIN];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.CARGIN] = value;
            }
        }
        #endregion
        #region BODYORDERENTRY
        public string TranType
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.TRANTYPE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.TRANTYPE] = value;
            }
        }

        /// <summary>
        /// Quantity is stored as text; nothing here checks that it is numeric or that it is at
        /// least OrderDisQty.
        /// </summary>
        public string OrderQty
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.ORDERQTY];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.ORDERQTY] = value;
            }
        }

        /// <summary>
        /// Backed by the DQORDERQTY key.
        /// </summary>
        public string OrderDisQty
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.DQORDERQTY];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.DQORDERQTY] = value;
            }
        }

        public string OrderPrice
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.ORDERPRICE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.ORDERPRICE] = value;
            }
        }

        public string OrderTrigPrice
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.TRIGPRICE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.TRIGPRICE] = value;
            }
        }

        /// <summary>
        /// Backed by the CLOSEOUTFLAG key.
        /// </summary>
        public string OpenClose
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.CLOSEOUTFLAG];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.CLOSEOUTFLAG] = value;
            }
        }
        #endregion
        #region BODYMISC
        public string Channel
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.CHANNEL];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.CHANNEL] = value;
            }
        }

        public string RMSCode
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.RMSCODE];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.RMSCODE] = value;
            }
        }

        public string ChannelUser
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.CHANNELUSER];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.CHANNELUSER] = value;
            }
        }

        /// <summary>
        /// Only stores a value like any other field; ToString always uses its own fixed "¥" and "§"
        /// delimiters and never reads this entry as a separator.
        /// </summary>
        public string MsgrSeperator
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.MSGRSEPERATOR];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.MSGRSEPERATOR] = value;
            }
        }

        /// <summary>
        /// Last key seeded, so in the serialized text its pair comes just before the closing "ø".
        /// </summary>
        public string MsgrData
        {
            get
            {
                return this.m_OrderData[OrderRequestKey.MSGRDATA];
            }
            set
            {
                this.m_OrderData[OrderRequestKey.MSGRDATA] = value;
            }
        }

        #endregion
        /// <summary>
        /// Builds the wire text: the full type name, then one "key¥value§" pair per field, then a
        /// closing "ø". With two fields K1 = "A" and K2 empty, the result is
        /// "Pelralix.TradeTiger.TS.Derivatives.NewOrderK1¥A§K2¥§ø".
        /// </summary>
        public override string ToString()
        {
            StringBuilder l_StringBuilder = new StringBuilder();
            // Starts empty; it is only assigned once the builder has produced the full text.
            string l_String = String.Empty;
            try
            {
                // Uses the runtime type, so an instance of a derived class would begin with that
                // class's full name instead.
                l_StringBuilder.Append(this.GetType().ToString());
                foreach (KeyValuePair<string, string> l_item in this.m_OrderData)
                {
                    // Values are appended as given. A null value adds nothing between "¥" and "§",
                    // so the pair looks the same as an empty one.
                    l_StringBuilder.Append(l_item.Key).Append("¥").Append(l_item.Value).Append("§");
                }

                l_StringBuilder.Append("ø");
                // ToString on the builder creates an independent string, so clearing the builder
                // on the next line does not change what is returned.
                l_String = l_StringBuilder.ToString();
                // Empties the builder once its text has been taken. The builder is local and is
                // dropped when the method returns.
                l_StringBuilder.Remove(0, l_StringBuilder.Length);
                return l_String;
            }
            catch (Exception ex)
            {
                // Passes the full exception text, including the stack trace, to the shared
                // GeneralEvents handler, with this order as the sender.
                GeneralEvents.Reference.A(this, ex.ToString());
                // Any failure yields an empty string instead of an exception, so callers must
                // treat "" as "not built" and not as a valid message.
                return "";
            }
        }
    }
}

#endregion
