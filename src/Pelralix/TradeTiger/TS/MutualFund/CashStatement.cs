using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Cash statement request. It carries only the customer ID after the report header.
    /// </summary>
    public class CashStatement
    {
        #region Private Members

        Dictionary<string, string> _data;
        OrderReportHeader _OrderReportHeader;

        #endregion

        #region Constructor
        /// <summary>
        /// Cash Statement Constructor
        /// </summary>
        public CashStatement()
        {
            _data = new Dictionary<string, string>();

            #region Adding CustomerId

            // The key is added up front so that the CustomerID getter never throws
            // KeyNotFoundException.
            _data[StringTable.Get(1)] =string.Empty;
            #endregion
        }

        #endregion 

        #region Public Members

        /// <summary>
        /// User define report header instance
        /// </summary>
        public OrderReportHeader Header
        {
            get { return _OrderReportHeader; }
            set { _OrderReportHeader = value; }
        }

        /// <summary>
        /// Customer ID 
        /// </summary>
        public string CustomerID
        {
            get
            {
                return _data[StringTable.Get(1)];
            }
            set
            {
                // Unlike CancelSIP, null is stored as is and then written as an empty value.
                _data[StringTable.Get(1)] = value;
            }
        }

        #endregion

        #region Override Members

        /// <summary>
        /// Returns string representation of Cash Statement
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            // The message layout is the same as CancelSIP: header, key/value pairs using the
            // separators at 370 and 373, then the footer at 376.
            StringBuilder builder = new StringBuilder();

            try
            {
                /* Adding fixed data */
                builder.Append(Header.ToString());

                /* Adding Values */
                foreach (KeyValuePair<string, string> entry in _data)
                {
                    builder.Append(entry.Key).Append(StringTable.Get(370)).Append(entry.Value).Append(StringTable.Get(373));
                }

                /* Adding Footer */
               builder.Append(StringTable.Get(376));

                string result = builder.ToString();
                builder.Remove(0, builder.Length);
                return result;
            }
            catch (Exception ex)
            {
                /* Retum Empty String on error */
                SebiExceptions.ExceptionHelper.StackTrace(GeneralEvents.Reference, this, ex.ToString());
                // Errors, including a null Header, are logged and turned into an empty string,
                // which the caller must treat as a failed request.
                return string.Empty;
            }
        }

        #endregion

    }
}
