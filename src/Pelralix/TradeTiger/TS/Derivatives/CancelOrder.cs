/*
 * Builds a cancel request for a derivatives order as a map of five text fields, each read and
 * written through its own property. The constructor seeds all five keys from CancelRequestSpecs
 * with empty values, so every getter finds its key. ToString prefixes the full type name, writes
 * each pair followed by the delimiter and ends with a newline. An OrderReportHeader is kept in a
 * separate field and is not part of that output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    public class CancelOrder
    {
        /// <summary>
        /// Holds only the request fields; setters overwrite entries through the indexer and nothing
        /// removes a key, so the map keeps the keys seeded by the constructor.
        /// </summary>
        private Dictionary<string, string> OrderParam;
        /// <summary>
        /// Null until Header is set; nothing else in this class reads it.
        /// </summary>
        private OrderReportHeader header;

        public CancelOrder()
        {
            this.OrderParam = new Dictionary<string, string>();
            this.OrderParam.Add(CancelRequestSpecs.CANCEL_REQUEST_CustomerID, string.Empty);
            this.OrderParam.Add(CancelRequestSpecs.CANCEL_REQUEST_OrderID, string.Empty);
            this.OrderParam.Add(CancelRequestSpecs.CANCEL_REQUEST_FutOptOrderType, string.Empty);
            this.OrderParam.Add(CancelRequestSpecs.CANCEL_REQUEST_Channel, string.Empty);
            this.OrderParam.Add(CancelRequestSpecs.CANCEL_REQUEST_RMSCode, string.Empty);
        }

        public OrderReportHeader Header
        {
            set
            {
                this.header = value;
            }
            get
            {
                return this.header;
            }
        }

        public string CustomerID
        {
            set
            {
                this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_CustomerID] = value;
            }
            get
            {
                return this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_CustomerID];
            }
        }

        public string OrderID
        {
            get
            {
                return this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_OrderID];
            }
            set
            {
                this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_OrderID] = value;
            }
        }

        public string FutOptOrderType
        {
            get
            {
                return this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_FutOptOrderType];
            }
            set
            {
                this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_FutOptOrderType] = value;
            }
        }

        public string Channel
        {
            get
            {
                return this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_Channel];
            }
            set
            {
                this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_Channel] = value;
            }
        }

        public string RMSCode
        {
            set
            {
                this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_RMSCode] = value;
            }
            get
            {
                return this.OrderParam[CancelRequestSpecs.CANCEL_REQUEST_RMSCode];
            }
        }

        public override string ToString()
        {
            StringBuilder orderString = new StringBuilder();
            String retVal = string.Empty;
            try
            {
                // GetType() returns the runtime type, so a subclass would print its own full name
                // here. For this class the output starts with
                // "Pelralix.TradeTiger.TS.Derivatives.CancelOrder" followed directly by the first
                // key.
                orderString.Append(GetType().ToString());
                foreach (var entry in this.OrderParam)
                {
                    orderString.Append(entry.Key + Common.EQUALS + entry.Value + Common.DELIMITER);
                }
                // The newline comes after the last delimiter, so each request fills exactly one
                // line of text.
                orderString.Append(Environment.NewLine);
                retVal = orderString.ToString();
                orderString.Length = 0;

                return retVal;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishErrorMsg(this, ex.ToString());
                return "";
            }
        }
    }
}
