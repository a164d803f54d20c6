using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Customer profile request. The wire layout is the same as CashStatement; only the type
    /// differs.
    /// </summary>
    public class CustomerProfileReport
    {
        #region Private Members

        Dictionary<string, string> _data;
        OrderReportHeader _OrderReportHeader;

        #endregion

        #region Constructor
        /// <summary>
        /// CustomerProfileReport Constructor
        /// </summary>
        public CustomerProfileReport()
        {
            _data = new Dictionary<string, string>();

            #region Adding CustomerId

            // The key is added in advance so that the getter works before any value is set.
            _data[StringTable.Get(1)] = string.Empty;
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
                // A null value is stored and later written as an empty value.
                _data[StringTable.Get(1)] = value;
            }
        }

        #endregion

        #region Override Members

        /// <summary>
        /// Returns string representation of CustomerProfileReport
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            // Header first, then each pair with the separators at 370 and 373, then the footer at
            // 376.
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
                // Failure is logged and yields an empty string, never an exception.
                return string.Empty;
            }
        }

        #endregion
    }
}
