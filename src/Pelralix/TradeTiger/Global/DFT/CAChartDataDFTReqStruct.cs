using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure for the ca chart data dft type
    /// </summary>
    public class CAChartDataDFTReqStruct : IDFTHeader
    {
        #region PRIVATE MEMBER VARRIABLE

        private Int64 _req;
        private Int32 _digits;
        private Int32 _noOfEx;
        private CAReqData[] _exversion;
        private string _reqId;

        #endregion 

        #region CONSTRUCTOR
        /// <summary>
        /// Each string in data must parse as an Int32 version. An unparsable entry is only logged,
        /// and ExchangeNVersion then stays null.
        /// </summary>
        public CAChartDataDFTReqStruct( string[] data , string reqid )
        {
            try
            {
                Req = 127;
                Digits = 7;
                ReqID = reqid;
                // NoOfEx counts the input versions, but the array gets two entries per version.
                // For example, 3 versions give NoOfEx 3 and ExchangeNVersion.Length 6.
                NoOfEx = data.Length;
                List<CAReqData> exversion = new List<CAReqData>();
                for ( int i = 0 ; i < data.Length ; i++ )
                {
                    // Every version is sent twice, once with exchange code 11 and once with 21, in
                    // that order.
                    exversion.Add( new CAReqData() { Exchange = 11 , Version = Int32.Parse(data[i]) } );
                    exversion.Add( new CAReqData() { Exchange = 21, Version = Int32.Parse(data[i]) } );
                }

                 ExchangeNVersion = exversion.ToArray();
            }
            catch ( Exception ex )
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for ca chart data - " + ex );
            }
        }

        #endregion
 
        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the value for the request
        /// </summary>
        public Int64 Req
        {
            get
            {
                return _req;
            }
            private set
            {
                _req = value;
            }
        }

        /// <summary>
        /// get or set the value for the digits
        /// </summary>
        public Int32 Digits
        {
            get
            {
                return _digits;
            }
            private set
            {
                _digits = value;
            }
        }

        /// <summary>
        /// get or set the value for the no of exchange
        /// </summary>
        public Int32 NoOfEx
        {
            get
            {
                return _noOfEx;
            }
            set
            {
                _noOfEx = value;
            }
        }

        /// <summary>
        /// get or set the value for the array containing exchange and the version
        /// </summary>
        public CAReqData[] ExchangeNVersion
        {
            get
            {
                return _exversion;
            }
            set
            {
                _exversion = value;
            }
        }

        /// <summary>
        /// get or set the value for the req id 
        /// </summary>
        public string ReqID
        {
            get
            {
                return _reqId;
            }
            set
            {
                _reqId = value;
            }
        }
        #endregion 
    }
}
