/*
 * Holds a commodity bulk order request and turns it into one delimited string. Most request fields
 * are strings kept in one dictionary keyed by field name, which the string properties read and
 * write; the order items sit in a public list and the header in a separate field. ToString joins
 * the header text, the orders separated by <FS>, and every dictionary value followed by <RS>, then
 * closes with a </BULKORDERREQUEST> tag. Clone copies the dictionary and the header but starts
 * with an empty order list.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    public partial class BulkOrderRequestCommodity : ICloneable
    {
        #region class members

        /// <summary>
        /// Backing store for the string properties; every key present here is also written out by
        /// ToString, so adding a key adds a field to the output.
        /// </summary>
        Dictionary<string, string> htBctTable;
        private OrderReportHeader ds;
        public List<BulkorderItemComm> Orders;

        #endregion
        #region class Constructors
        /// <summary>
        /// Seeds six keys with empty strings so their getters work before any set and each one
        /// always yields an &lt;RS&gt; field, even when empty.
        /// </summary>
        public BulkOrderRequestCommodity()
        {
            htBctTable = new Dictionary<string, string>();
            Orders = new List<BulkorderItemComm>();
            htBctTable["OrderType"] = string.Empty;
            htBctTable["Exchange"] = string.Empty;
            htBctTable["ChannelCode"] = string.Empty;
            htBctTable["ChannelUser"] = string.Empty;
            htBctTable["DateTime"] = string.Empty;
            htBctTable["ClientType"] = string.Empty;
        }

        #endregion

        #region Properties
        public OrderReportHeader Header
        {
            get
            {
                return ds;
            }
            set
            {
                ds = value;
            }
        }
        public string OrderType
        {
            get
            {
                return htBctTable["OrderType"];
            }
            set
            {
                htBctTable["OrderType"] = value;
            }
        }
        public string Exchange
        {
            get
            {
                return htBctTable["Exchange"];
            }
            set
            {
                htBctTable["Exchange"] = value;
            }

        }
        public string ChannelCode
        {
            get
            {
                return htBctTable["ChannelCode"];
            }
            set
            {
                htBctTable["ChannelCode"] = value;
            }

        }
        public string ChannelUser
        {
            get
            {
                return htBctTable["ChannelUser"];
            }
            set
            {
                htBctTable["ChannelUser"] = value;
            }

        }
        public string DateTime
        {
            get
            {
                return htBctTable["DateTime"];
            }
            set
            {
                htBctTable["DateTime"] = value;
            }

        }
        public string ClientType
        {
            get
            {
                return htBctTable["ClientType"];
            }
            set
            {
                htBctTable["ClientType"] = value;
            }
        }

        /// <summary>
        /// This key is not seeded by the constructor, so the getter throws KeyNotFoundException
        /// until the setter has run once; setting it also adds a field to the output.
        /// </summary>
        public string MsgrSeperator
        {
            get
            {
                return htBctTable["MsgrSeperator"];

            }
            set
            {
                htBctTable["MsgrSeperator"] = value;

            }
        }

        /// <summary>
        /// Same as above: unset until assigned, and only added to the output after the setter runs.
        /// </summary>
        public string MsgrData
        {
            get
            {
                return htBctTable["MsgrData"];

            }
            set
            {
                htBctTable["MsgrData"] = value;

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null Header or any other exception lands in the catch block, so callers get an empty
        /// string rather than an exception.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sbComm = new StringBuilder();
            string dtString = string.Empty;

            try
            {

                sbComm.Append(Header.ToString());
                foreach (BulkorderItemComm ord in Orders)
                {
                    sbComm.Append(ord.ToString());
                    sbComm.Append("<FS>");
                }

                // With orders A and B, the loop gives "A<FS>B<FS>", and this step trims that to
                // "A<FS>B<RS>"; when there are no orders, no <RS> is added here.
                if (Orders.Count > 0)
                {
                    // remove the last separator
                    sbComm.Remove(sbComm.Length - "<FS>".Length, "<FS>".Length);
                    sbComm.Append("<RS>");
                }

                // Writes only the values, not the keys, so the receiver must rely on field
                // position.
                foreach (var item in htBctTable)
                {
                    sbComm.Append(item.Value).Append("<RS>");
                }

                sbComm.Append("</BULKORDERREQUEST>");

                string result = sbComm.ToString();
                sbComm.Remove(0, sbComm.Length);
                return result;
            }
            catch (Exception ex)
            {
                // Logs the full exception text before returning the empty string.
                GeneralEvents.OnGeneralLogAdded(GeneralEvents.Reference, this, ex.ToString());
                return string.Empty;
            }
        }

        #endregion

        #region Private Methods

        #endregion

        public object Clone()
        {
            BulkOrderRequestCommodity obj = new BulkOrderRequestCommodity();

            obj.htBctTable = new Dictionary<string, string>(this.htBctTable);
            // Throws if Header is null; Orders is not copied, so the clone keeps the empty list
            // made by its constructor.
            obj.Header = (OrderReportHeader)this.Header.Clone();

            return obj;
        }

    }
}
