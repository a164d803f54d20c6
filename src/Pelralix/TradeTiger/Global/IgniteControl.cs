/*
 * Message types for one request and response exchange. IgniteControlOrderRequest keeps its fields
 * in a string dictionary keyed by MsgrStringHandler names. Its constructor seeds empty login and
 * customer IDs so both properties can be read before they are set, and ToString flattens the
 * dictionary into delimited text. IgnitecontrolOrderResponce is built from an already split reply
 * array and maps each position to a typed property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class IgniteControlOrderRequest
    {
        private MessengerHeader _header;
        public MessengerHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public IgniteControlOrderRequest()
        {
            request = new Dictionary<string, string>();
            request.Add(MsgrStringHandler.LoginID, string.Empty);
            request.Add(MsgrStringHandler.CustomerID, string.Empty);
        }
        /// <summary>
        /// Holds every field that ToString sends; only the keys added in the constructor exist, and
        /// the properties read and write those entries.
        /// </summary>
        private Dictionary<string, string> request;

        /// <summary>
        /// Flag kept for callers; nothing in this class reads or sets it.
        /// </summary>
        private bool _isParsed;

        public bool IsParsed
        {
            get { return _isParsed; }
            set { _isParsed = value; }
        }
        public string LoginId
        {
            get { return request[MsgrStringHandler.LoginID]; }
            set { request[MsgrStringHandler.LoginID] = value; }
        }
        public string CustomerId
        {
            get { return request[MsgrStringHandler.CustomerID]; }
            set { request[MsgrStringHandler.CustomerID] = value; }
        }

        
        /// <summary>
        /// Produces the type name, then key, Delimeter3, value and Delimeter1 for each entry, then
        /// a closing Delimeter0. On any error it reports the error and returns an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                result = result.Append(this.GetType().ToString());
                foreach (KeyValuePair<string, string> rqst in request)
                {
                    result = result.Append(rqst.Key).Append(MsgrStringHandler.Delimeter3).Append(rqst.Value).Append(MsgrStringHandler.Delimeter1);
                }
                result = result.Append(MsgrStringHandler.Delimeter0);
                string message = result.ToString();
                result = result.Remove(0, result.Length);
                return message;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseException(this, e.ToString());
                return string.Empty;
            }

        }

    }
    public class IgnitecontrolOrderResponce
    {

        /// <summary>
        /// Expects at least eight elements: login, customer, trade type, start date, end date,
        /// total count, ignite count and control plan. Fields are assigned in order, so a short
        /// array or a non-numeric value leaves that field and all later ones at their defaults
        /// (null or 0) once the error is reported.
        /// </summary>
        public IgnitecontrolOrderResponce(string[] actualData)
        {
            try
            {
                this.LoginId = actualData[0].ToString();
                this.CustomerId = actualData[1].ToString();
                this.TradeTypeId = actualData[2].ToString();
                // Dates are held as integers, so they must arrive as plain digits.
                this.StartDate = Convert.ToInt32(actualData[3].ToString());
                this.EndDate = Convert.ToInt32(actualData[4].ToString());
                this.TotalCount = Convert.ToInt32(actualData[5]);
                this.IgniteCount = Convert.ToInt32(actualData[6]);
                this.ControlPlanID = actualData[7];
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.RaiseException(this, string.Concat(MethodInfo.GetCurrentMethod().Name, Ex.Message, Ex.StackTrace));
            }
        }

        private string _LoginId;

        public string LoginId
        {
            get { return _LoginId; }
            set { _LoginId = value; }
        }

        private string _CustomerId;

        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        private string _TradeTypeId;

        public string TradeTypeId
        {
            get { return _TradeTypeId; }
            set { _TradeTypeId = value; }
        }
        private int _StartDate;

        public int StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        private int _EndDate;

        public int EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        private int _TotalCount;

        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }
        private int _IgniteCount;

        public int IgniteCount
        {
            get { return _IgniteCount; }
            set { _IgniteCount = value; }
        }

        private string _ControlPlanID;

        public string ControlPlanID
        {
            get { return _ControlPlanID; }
            set { _ControlPlanID = value; }
        }
    }
}
