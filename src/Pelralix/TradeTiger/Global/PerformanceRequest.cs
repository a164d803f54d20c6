/*
 * Request message with five string fields kept in a dictionary keyed by MsgrStringHandler names.
 * The constructor seeds all five with empty strings so each property can be read before it is set.
 * ToString renders the type name, then each key, Delimeter3, value and Delimeter1, and finally
 * Delimeter0.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class PerformanceRequest
    {
        private MessengerHeader _header;
        public MessengerHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public PerformanceRequest()
        {
            request = new Dictionary<string, string>();
            request.Add(MsgrStringHandler.Sender, string.Empty);
            request.Add(MsgrStringHandler.Channel, string.Empty);
            request.Add(MsgrStringHandler.UserType, string.Empty);
            request.Add(MsgrStringHandler.Period, string.Empty);
            request.Add(MsgrStringHandler.Subscription, string.Empty);
        }
        /// <summary>
        /// Only the five seeded keys exist; each property reads and writes one of them by name.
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
        public string Sender
        {
            get { return request[MsgrStringHandler.Sender]; }
            set { request[MsgrStringHandler.Sender] = value; }
        }
        public string Channel
        {
            get { return request[MsgrStringHandler.Channel]; }
            set { request[MsgrStringHandler.Channel] = value; }
        }
        public string UserType
        {
            get { return request[MsgrStringHandler.UserType]; }
            set { request[MsgrStringHandler.UserType] = value; }
        }
        public string Period
        {
            get { return request[MsgrStringHandler.Period]; }
            set { request[MsgrStringHandler.Period] = value; }
        }
        /// <summary>
        /// Reads and writes the Subscription entry.
        /// </summary>
        public string susbscription
        {
            get { return request[MsgrStringHandler.Subscription]; }
            set { request[MsgrStringHandler.Subscription] = value; }
        }
        /// <summary>
        /// If building the text fails, the error is reported through GeneralEvents and an empty
        /// string is returned instead of a partial message.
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

}
