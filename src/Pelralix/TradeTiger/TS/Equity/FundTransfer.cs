using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class FundTransfer
    {
        #region Private Fields
        /// <summary>
        /// Holds the message fields. Every key is seeded so the getters never throw.
        /// </summary>
        Dictionary<String, String> data;
        private OrderReportHeader header;
        #endregion

        #region Constructor
        public FundTransfer()
        {
            this.data = new Dictionary<string, string>();
            this.data[DataValue.CUSTOMER_ID] = String.Empty;
            this.data[DataValue.AMOUNT] = String.Empty;
            this.data[DataValue.FROM] = String.Empty;
            this.data[DataValue.TO] = String.Empty;
            this.data[DataValue.USER_ID] = String.Empty;
        }
        #endregion

        #region Public Properties
        public OrderReportHeader Header
        {
            get { return this.header; }
            set
            {
                this.header = value;
            }
        }
        public String CustomerID
        {
            get { return this.data[DataValue.CUSTOMER_ID]; }
            set
            {
                this.data[DataValue.CUSTOMER_ID] = value;
            }
        }
        public String Amount
        {
            get { return this.data[DataValue.AMOUNT]; }
            set
            {
                this.data[DataValue.AMOUNT] = value;
            }
        }
        public String From
        {
            get { return this.data[DataValue.FROM]; }
            set
            {
                this.data[DataValue.FROM] = value;
            }
        }
        public String To
        {
            get { return this.data[DataValue.TO]; }
            set
            {
                this.data[DataValue.TO] = value;
            }
        }
        public String User
        {
            get { return this.data[DataValue.USER_ID]; }
            set
            {
                this.data[DataValue.USER_ID] = value;
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Message layout: header text, then key=value entries each followed by SEPARATOR, then
        /// RESPONSE_END. If Header is null, the call throws, is caught, and an empty string is
        /// returned.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            String strResult = String.Empty;

            try
            {
                sb.Append(this.header.ToString());

                foreach (KeyValuePair<String, String> key in this.data)
                {
                    sb.Append(key.Key + EQUAL + key.Value + SEPARATOR);
                }

                sb.Append(RESPONSE_END);
                strResult = sb.ToString();
                // Clearing the builder after copying out the result does not change the returned
                // string.
                sb.Remove(0, sb.Length);
                return strResult;
            }

            catch (Exception ex)
            {
                ReferenceLibrary.SendMessage(GeneralEvents.Reference, this, ex.ToString());
                return "";
            }
        }
        #endregion

    }
}
