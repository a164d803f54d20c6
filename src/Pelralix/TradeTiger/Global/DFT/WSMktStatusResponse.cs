/*
 * Holds the market status reported for one exchange and renders the pair as a delimited text line.
 * ToString writes a fixed method label, the client address and both values, and logs any failure
 * before returning an empty string.
 */
using System;
using System.Linq;
using System.Text;
using ws = Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// THIS CLASS HOLDS THE MARKET STATUS RESPONSE
    /// </summary>
    public class WSMktStatusResponse
    {
        #region PROPERTIES
        /// <summary>
        /// Both fields start at their type defaults until a caller sets them.
        /// </summary>
        private ExchangeCode _exchange;
        /// <summary>
        /// The ws alias names this same namespace, so this is simply the WSMKTStatus type declared
        /// alongside this class.
        /// </summary>
        private ws.WSMKTStatus _status;
        #endregion

        #region CONSTRUCTOR
        public WSMktStatusResponse()
        {

        }
        #endregion

        #region Property Definitions

        public ExchangeCode Exchange
        {
            get { return this._exchange; }
            set { this._exchange = value; }
        }
        /// <summary>
        /// A plain get/set pair with no checks, so any status value can be assigned.
        /// </summary>
        public ws.WSMKTStatus Status
        {
            get { return this._status; }
            set { this._status = value; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// THIS METHOD USED TO RETURN STRING IN SPECIFIC FORMAT
        /// </summary>
        public override string ToString()
        {
            try
            {
                StringBuilder _strbldData = new StringBuilder();

                // Unlike the order responses, the method label is the literal text GetMktStatus
                // rather than a MessageType member. Exchange and Status are printed through their
                // own string conversion, each followed by ParametersDelimiter and a space.
                _strbldData.Append(" Method: " + "GetMktStatus" + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Reference IP Addresss: " + PelralixUtilities.ReferenceClass.GetClientIP() + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Exchange: " + Exchange + PelralixConstants.ParametersDelimiter + " ")
                        .Append(" Status: " + Status + PelralixConstants.ParametersDelimiter + " ");

                string _strData = _strbldData.ToString();
                return StringUtilities.HandleNull(_strData);
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged at Error level with the client address,
                // and an empty string is returned instead of rethrowing.
                GeneralLogger.LogMessage(global::LogCategory.Log, global::LogLevel.Error, "FOOrderAckResponse64-To_String:" + ex.Message + " Reference:" + PelralixUtilities.ReferenceClass.GetClientIP(), ex);
                return string.Empty;
            }
        }
        #endregion

    }
}
