/*
 * Builds request messages for the simulator. One class carries bank, transaction, date-time,
 * amount, customer and user fields plus optional cash-balance fields; the other carries only a
 * customer id. Each class keeps its fields in a string dictionary, and its ToString writes the
 * header's ToString first, then each key=value pair followed by a pipe, then the end marker.
 * Header must be assigned before ToString is called; otherwise the exception is logged and an
 * empty string is returned instead of a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class SimulatorAddCCBRequest
    {
        /// <summary>
        /// The constructor seeds this with six keys set to empty, so those fields are always
        /// written even if never assigned; cash-balance keys are added only when their setters run.
        /// </summary>
        private Dictionary<string, string> order;

        public SimulatorAddCCBRequest()
        {
            order = new Dictionary<string, string>();
            order.Add(Constants.Str_BankID, string.Empty);
            order.Add(Constants.Str_TransactionID, string.Empty);
            order.Add(Constants.Str_DateTimeRequest, string.Empty);
            order.Add(Constants.Str_Amount, string.Empty);
            order.Add(Constants.STR_CUSTOMER_ID, string.Empty);
            order.Add(Constants.Str_UserID, string.Empty);
        }

        /// <summary>
        /// Header whose ToString output prefixes the message; nothing in this class creates it, so
        /// the caller has to set it.
        /// </summary>
        private OrderReportHeader header;
        public OrderReportHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        public string BankID
        {
            get
            {
                return order[Constants.Str_BankID];
            }
            set
            {
                order[Constants.Str_BankID] = value;
            }
        }
        public string TransactionID
        {
            get
            {
                return order[Constants.Str_TransactionID];
            }
            set
            {
                order[Constants.Str_TransactionID] = value;
            }
        }
        public string DateTimeRequest
        {
            get
            {
                return order[Constants.Str_DateTimeRequest];
            }
            set
            {
                order[Constants.Str_DateTimeRequest] = value;
            }
        }
        public string Amount
        {
            get
            {
                return order[Constants.Str_Amount];
            }
            set
            {
                order[Constants.Str_Amount] = value;
            }
        }
        public string CustomerID
        {
            get
            {
                return order[Constants.STR_CUSTOMER_ID];
            }
            set
            {
                order[Constants.STR_CUSTOMER_ID] = value;
            }
        }
        public string UserID
        {
            get
            {
                return order[Constants.Str_UserID];
            }
            set
            {
                order[Constants.Str_UserID] = value;
            }
        }

        /// <summary>
        /// The cash-balance fields the simulator's welcome screen sends (WelcomeScreen); each key holds its
        /// own name and joins the pairs once set.
        /// </summary>
        public string CCB { get { return Field("CCB"); } set { order["CCB"] = value; } }
        /// <summary>
        /// Like the other cash-balance setters, assigning adds the key on first use and overwrites
        /// it afterwards, so setting a field twice still writes only one pair.
        /// </summary>
        public string CCBDate { get { return Field("CCBDate"); } set { order["CCBDate"] = value; } }
        public string CCBTime { get { return Field("CCBTime"); } set { order["CCBTime"] = value; } }
        public string CCBStatus { get { return Field("CCBStatus"); } set { order["CCBStatus"] = value; } }
        public string DPSR { get { return Field("DPSR"); } set { order["DPSR"] = value; } }
        public string Message { get { return Field("Message"); } set { order["Message"] = value; } }

        /// <summary>
        /// Returns an empty string for a cash-balance key that was never set, so reading those
        /// properties does not throw even though the key is absent from the dictionary.
        /// </summary>
        private string Field(string key)
        {
            string value;
            return order.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// Output follows the dictionary's enumeration order: the six seeded keys plus any
        /// cash-balance keys that were set. Both catch branches log the exception and return an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder retString = new System.Text.StringBuilder();
            string returnString = string.Empty;
            try
            {
                retString.Append(Header.ToString());

                foreach (KeyValuePair<string, string> pair in order)
                {
                    retString.Append(pair.Key).Append(Constants.STR_EQUALS).Append(pair.Value).Append(Constants.STR_PIPE);
                }
                retString.Append(Constants.STR_ENDPIPE);

                returnString = retString.ToString();
                retString.Remove(0, retString.Length);
            }
            catch (ArgumentOutOfRangeException aorEx)
            {
                QLogger.Instance.Fatal(LoggingConstants.LOG_EXCEPTION, this, aorEx.ToString());
                return string.Empty;
            }
            catch (Exception ex)
            {
                QLogger.Instance.Fatal(LoggingConstants.LOG_EXCEPTION, this, ex.ToString());
                return string.Empty;
            }
            return returnString;
        }
    }
    /// <summary>
    /// Reset request holding only the customer id after the header, built and serialised the same
    /// way as SimulatorAddCCBRequest.
    /// </summary>
    public class SimulatorResetCCBRequest
    {

        private Dictionary<string, string> order;

        public SimulatorResetCCBRequest()
        {
            order = new Dictionary<string, string>();
            order.Add(Constants.STR_CUSTOMER_ID, string.Empty);
        }


        private OrderReportHeader header;
        public OrderReportHeader Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        public string CustomerID
        {
            get
            {
                return order[Constants.STR_CUSTOMER_ID];
            }
            set
            {
                order[Constants.STR_CUSTOMER_ID] = value;
            }
        }

        /// <summary>
        /// Produces header, one customer-id pair, then the end marker; a missing Header is logged
        /// with no source object and yields an empty string.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder retString = new System.Text.StringBuilder();
            string returnString = string.Empty;
            try
            {
                retString.Append(Header.ToString());

                foreach (KeyValuePair<string, string> pair in order)
                {
                    retString.Append(pair.Key).Append(Constants.STR_EQUALS).Append(pair.Value).Append(Constants.STR_PIPE);
                }
                retString.Append(Constants.STR_ENDPIPE);

                returnString = retString.ToString();
                retString.Remove(0, retString.Length);
            }
            catch (Exception ex)
            {
                QLogger.Instance.Fatal(LoggingConstants.LOG_EXCEPTION, null, ex.ToString());
                return string.Empty;
            }
            return returnString;
        }
    }
}
