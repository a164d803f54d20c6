using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Cancel SIP Order Formation
    /// </summary>
    public class CancelSIP
    {
        /// <summary>
        /// The field is public, so callers can add keys. Any key added here is also written out by
        /// ToString.
        /// </summary>
        public Dictionary<string, string> data;
        OrderReportHeader _OrderReportHeader;
        /// <summary>
        /// Cancel SIP Constructor
        /// </summary>
        public CancelSIP()
        {
            // Adding CustomerId
            data = new Dictionary<string, string>();
            // Numeric fields start with the string-table entry at 383 rather than empty, so that
            // double.Parse in their getters has text to read before a value is set.
            data[StringTable.Get(1)] = "";

            // Adding SIPSeqNo          
            data[StringTable.Get(22)] = StringTable.Get(383);

            // Adding Amount
            data[StringTable.Get(35)] = StringTable.Get(383);

            // Adding SIP Request Status
            data[StringTable.Get(48)] = string.Empty;

            // Adding Dividend Reinvestment
            data[StringTable.Get(75)] = string.Empty;

            // Adding SIPStart date
            data[StringTable.Get(116)] = string.Empty;

            // Adding SIP end date
            data[StringTable.Get(141)] = string.Empty;

            // Adding SIP Frequency
            data[StringTable.Get(162)] = string.Empty;

            // Adding SIP Installments
            data[StringTable.Get(187)] = string.Empty;

            // Adding Next Installment Date
            data[StringTable.Get(218)] = string.Empty;

            // Adding Initial Amount
            data[StringTable.Get(257)] = StringTable.Get(383);

            // Adding Installment Amount
            data[StringTable.Get(284)] = StringTable.Get(383);

            // Adding UpdateUser
            data[StringTable.Get(319)] = string.Empty;

            // Adding Remarks
            data[StringTable.Get(340)] = string.Empty;

            // Adding RMSCode
            data[StringTable.Get(355)] = string.Empty;

        }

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
                return data[StringTable.Get(1)];
            }
            set
            {
                // value.ToString() throws on null, so CustomerID cannot be set to null through
                // this setter.
                data[StringTable.Get(1)] = value.ToString();
            }
        }

        /// <summary>
        /// SIP Sequence Number
        /// </summary>
        public string SipSeq
        {
            get
            {
                return data[StringTable.Get(22)];
            }
            set
            {
                // As with CustomerID, a null SIP sequence throws here instead of being stored.
                data[StringTable.Get(22)] = value.ToString();
            }
        }
        
        /// <summary>
        /// SIP Amount
        /// </summary>
        public double Amount
        {
            get
            {
                // Parses with the current culture. A value written under one culture may fail to
                // parse, or read differently, under another.
                return double.Parse(data[StringTable.Get(35)]);
            }
            set
            {
                // double.ToString uses the current culture, so the decimal separator in the
                // message follows the machine's settings.
                data[StringTable.Get(35)] = value.ToString();
            }
        }

        /// <summary>
        /// SIP Request Status
        /// </summary>
        public string RequestStatus
        {
            get
            {
                return data[StringTable.Get(48)];
            }
            set
            {
                data[StringTable.Get(48)] = value;
            }
        }

        /// <summary>
        /// Dividend Reinvestment
        /// </summary>
        public string DividendReinvestment
        {
            get
            {
                return data[StringTable.Get(75)];
            }
            set
            {
                data[StringTable.Get(75)] = value;
            }
        }

        /// <summary>
        /// SIP Strat Date
        /// </summary>
        public string SipStartDate
        {
            get
            {
                return data[StringTable.Get(116)];
            }
            set
            {
                data[StringTable.Get(116)] = value;
            }
        }

        /// <summary>
        /// SIP End Date
        /// </summary>
        public string SipEndDate
        {
            get
            {
                return data[StringTable.Get(141)];
            }
            set
            {
                data[StringTable.Get(141)] = value;
            }
        }

        /// <summary>
        /// SIP Frequency
        /// </summary>
        public string SipFrequency
        {
            get
            {
                return data[StringTable.Get(162)];
            }
            set
            {
                data[StringTable.Get(162)] = value;
            }
        }

        /// <summary>
        /// SIP Installments
        /// </summary>
        public string SipInstallments
        {
            get
            {
                return data[StringTable.Get(187)];
            }
            set
            {
                data[StringTable.Get(187)] = value;
            }
        }

        /// <summary>
        /// Next Installment Date
        /// </summary>
        public string NextInstallmentDate
        {
            get
            {
                return data[StringTable.Get(218)];
            }
            set
            {
                data[StringTable.Get(218)] = value;
            }
        }

        /// <summary>
        /// Initial Amount
        /// </summary>
        public double InitialAmount
        {
            get
            {
                // Throws FormatException if the stored text is not a number, for example after the
                // field is set to empty through data.
                return double.Parse(data[StringTable.Get(257)]);
            }
            set
            {
                // Same culture-dependent formatting as Amount.
                data[StringTable.Get(257)] = value.ToString();
            }
        }

        /// <summary>
        /// Installment Amount
        /// </summary>
        public double InstallmentAmount
        {
            get
            {
                // Same parsing rule as InitialAmount: stored text must be a number in the current
                // culture.
                return double.Parse(data[StringTable.Get(284)]);
            }
            set
            {
                data[StringTable.Get(284)] = value.ToString();
            }
        }

        /// <summary>
        /// Update User
        /// </summary>
        public string UpdateUser
        {
            get
            {
                return data[StringTable.Get(319)];
            }
            set
            {
                data[StringTable.Get(319)] = value;
            }
        }

        /// <summary>
        /// Remarks
        /// </summary>
        public string Remarks
        {
            get
            {
                return data[StringTable.Get(340)];
            }
            set
            {
                data[StringTable.Get(340)] = value;
            }
        }

        /// <summary>
        /// RMS Code
        /// </summary>
        public string RMSCode
        {
            get
            {
                return data[StringTable.Get(355)];
            }
            set
            {
                data[StringTable.Get(355)] = value;
            }
        }

        /// <summary>
        /// Returns string representation of Cancel SIP
        /// </summary>
        /// <returns>String value</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                /* Adding fixed data */
                builder.Append(Header.ToString());

                /* Adding Values */
                foreach (KeyValuePair<string, string> entry in data)
                {
                    // Offsets 370 and 373 are the pair separator and terminator. They are also
                    // used by the other request classes and by the response parser, so changing
                    // them changes every message.
                    builder.Append(entry.Key).Append(StringTable.Get(370)).Append(entry.Value).Append(StringTable.Get(373));
                }

                /* Adding Footer */
                builder.Append(StringTable.Get(376));

                string result = builder.ToString();
                // Clears the builder after the string is taken. The result is unaffected.
                builder.Remove(0, builder.Length);
                return result;
            }
            catch (Exception e)
            {
                /* Retum Empty String on error */
                SebiExceptions.ExceptionHelper.StackTrace(GeneralEvents.Reference, this, e.ToString());
                // Any failure is logged and gives an empty string rather than an exception, for
                // example when Header is null. Callers must check for empty before sending.
                return string.Empty;
            }
        }

    }
}
