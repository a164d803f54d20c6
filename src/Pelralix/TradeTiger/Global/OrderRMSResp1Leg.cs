namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Result of the risk check on a single-leg order. It carries the RMS code and, when the check
    /// fails, an error code and message.
    /// </summary>
    public class OrderRMSResp1Leg
    {
        public OrderRMSResp1Leg()
        {
        }

        #region Properties
        /// <summary>
        /// SheruId is an int, while TTSheruID is a string. The two are stored separately and this
        /// class never converts one into the other.
        /// </summary>
        int _iSheruId;
        /// <summary>
        /// Unique ID for each order
        /// </summary>
        public int SheruId
        {
            get
            {
                return _iSheruId;
            }
            set
            {
                _iSheruId = value;
            }
        }
        string _strTTSheruID;
        /// <summary>
        /// TTSheru ID
        /// </summary>
        public string TTSheruID
        {
            get
            {
                return _strTTSheruID;
            }
            set
            {
                _strTTSheruID = value;
            }
        }
        /// <summary>
        /// The property name objRMSCode differs from its field name. Code that binds to it by name
        /// must use objRMSCode.
        /// </summary>
        string _strRMSCode;
        /// <summary>
        /// RMS Code for application.
        /// </summary>
        public string objRMSCode
        {
            get
            {
                return _strRMSCode;
            }
            set
            {
                _strRMSCode = value;
            }
        }
        /// <summary>
        /// Both error fields start as null, not an empty string, so callers should check for null
        /// before reading them.
        /// </summary>
        string _strRMSErrorCode;
        /// <summary>
        /// Error RMS Code
        /// </summary>
        public string RMSErrorCode
        {
            get
            {
                return _strRMSErrorCode;
            }
            set
            {
                _strRMSErrorCode = value;
            }
        }
        string _strErrMsg;
        /// <summary>
        /// Error message for application 
        /// Different error message  for RMS Code
        /// </summary>
        public string ErrMsg
        {
            get
            {
                return _strErrMsg;
            }
            set
            {
                _strErrMsg = value;
            }
        }
        #endregion
    }
}
