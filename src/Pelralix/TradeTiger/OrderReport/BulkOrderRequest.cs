/*
 * Holds a batch of order items plus a set of header fields and flattens them into one delimited
 * string. The fields live in a string dictionary keyed by EncodingDecoding constants, and each
 * property reads or writes one entry. ToString writes the items first, then every dictionary value
 * in the order the dictionary enumerates them.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Text;
    using System.Collections.Generic;

    using Global;


    public class BulkOrderRequest
    {
        public List<BulkOrderItem> Orders;

        /// <summary>
        /// Only the values are written out, never the keys, so a field is identified by its
        /// position in the output.
        /// </summary>
        private Dictionary<string, string> data;

        private OrderReportHeader header;

        public BulkOrderRequest()
        {
            data = new Dictionary<string, string>();

            this.Orders = new List<BulkOrderItem>();

            // Seeding these six keys with empty strings lets their getters be read before any
            // setter runs. It also gives each field a slot in the output even when it is unset.
            data[EncodingDecoding.type] = string.Empty;
            data[EncodingDecoding.exch] = string.Empty;
            data[EncodingDecoding.chnlcode] = string.Empty;
            data[EncodingDecoding.chnluser] = string.Empty;
            data[EncodingDecoding.datetmie] = string.Empty;
            data[EncodingDecoding.ClientType] = string.Empty;
        }

        /// <summary>
        /// The header is held alongside the request, but ToString does not write it.
        /// </summary>
        public OrderReportHeader Header
        {
            get { return this.header; }
            set { this.header = value; }
        }

        public string OrderType
        {
            get { return this.data[EncodingDecoding.type]; }
            set { this.data[EncodingDecoding.type] = value; }
        }

        public string Exchange
        {
            get { return this.data[EncodingDecoding.exch]; }
            set { this.data[EncodingDecoding.exch] = value; }
        }

        public string ChannelCode
        {
            get { return this.data[EncodingDecoding.chnlcode]; }
            set { this.data[EncodingDecoding.chnlcode] = value; }
        }

        public string ChannelUser
        {
            get { return this.data[EncodingDecoding.chnluser]; }
            set { this.data[EncodingDecoding.chnluser] = value; }
        }

        public string DateTime
        {
            get { return this.data[EncodingDecoding.datetmie]; }
            set { this.data[EncodingDecoding.datetmie] = value; }
        }

        public string ClientType
        {
            get { return this.data[EncodingDecoding.ClientType]; }
            set { this.data[EncodingDecoding.ClientType] = value; }
        }

        public string MsgrSeperator
        {
            // This key is not seeded by the constructor, so the property must be set before it is
            // read. The same holds for MsgrData.
            get { return this.data[EncodingDecoding.MsgrSeperator]; }
            set { this.data[EncodingDecoding.MsgrSeperator] = value; }
        }

        public string MsgrData
        {
            get { return this.data[EncodingDecoding.MsgrData]; }
            set { this.data[EncodingDecoding.MsgrData] = value; }
        }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();

            string result = string.Empty;

            try
            {
                buffer.Append(this.GetType().ToString());

                foreach (BulkOrderItem order in this.Orders)
                {
                    buffer.Append(order.ToString()).Append(EncodingDecoding.ValueDelimiter);
                }

                // Every item is followed by ValueDelimiter, so the last character is removed and
                // RecordDelimiter is added. With items A and B the output so far is the type name,
                // A, delimiter, B, RecordDelimiter. With no items nothing is removed and no
                // RecordDelimiter is written.
                if (this.Orders.Count > 0)
                {
                    buffer.Remove(buffer.Length - 1, 1);
                    buffer.Append(EncodingDecoding.RecordDelimiter);
                }

                // Every value, including the empty defaults, is followed by IndexDelimiter, so the
                // field list ends with a delimiter just before TerminatorChar.
                foreach (KeyValuePair<string, string> item in this.data)
                {
                    buffer.Append(item.Value).Append(EncodingDecoding.IndexDelimiter);
                }

                buffer.Append(EncodingDecoding.TerminatorChar);

                result = buffer.ToString();

                buffer.Remove(0, buffer.Length);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and an empty string is returned instead of a
                // partial message.
                ErrorLog.WriteLog(GeneralEvents.Reference, this, ex.ToString());
                result = string.Empty; 
            }

            return result;
        }
    }
}
