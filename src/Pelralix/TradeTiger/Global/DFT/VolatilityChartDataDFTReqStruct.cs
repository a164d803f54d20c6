using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request struct volatility chart data dft request structure
    /// </summary>
    public class VolatilityChartDataDFTReqStruct : IDFTHeader
    {
        #region PRIVATE MEMBER VARIABLEs

        private Int64 _req;
        private Int32 _digits;
        private Int16 _exchange;
        private Int32 _scripCode;
        private Int16 _channelID;
        private Int16 _isContinueous;
        private Int64 _startDt;
        private Int64 _endDt;
        private string _reqid;
        #endregion 

        #region CONSTRUCTOR

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="reqStruct">the string array containing the array element as exchange , scripcode and startdate and enddate optionally</param>
        /// <param name="reqid">the request id</param>
        public VolatilityChartDataDFTReqStruct( string[] reqStruct , string reqid )
        {
            try
            {
                // 15 is 2^4 - 1, the four low bits set, which matches Digits 4.
                Req = 15;
                Digits = 4;
                ChannelID = 1001;
                ReqID = reqid;
                // Continuous chart is always 0 here, unlike the PCR request, which takes it from
                // the live mode.
                ContinuousChart = 0;
                Exchange = (short)Utility.ParseEnumValue<ExchangeCode>(reqStruct[0], true);
                ScripCode = Int32.Parse( reqStruct[1] );
                // Dates are optional, in MM/dd/yyyy. A third element without a fourth takes the
                // current exchange time as EndDate.
                if ( reqStruct.Length > 2 )
                {
                    StartDate = Utility.TimeSpantoNum( reqStruct[2] , "MM/dd/yyyy" );
                    EndDate = reqStruct.Length > 3
                        ? Utility.TimeSpantoNum(reqStruct[3], "MM/dd/yyyy")
                        : Utility.ConvertDateTimetoNum( Constants.ExchangeTime );
                }
                // A missing or zero start date leaves StartDate at 0 and sets EndDate to the
                // current exchange time.
                if ( this.StartDate == 0 )
                {
                    EndDate = Utility.ConvertDateTimetoNum( Constants.ExchangeTime );
                    GlobalConstant.WriteToReferenceLog(" VolatilityChartDataDFTReqStruct Constructor ExchangeCode =[ " + this.Exchange + " ]  ScripCode =[ " + this.ScripCode);
                }
            }
            catch ( Exception ex )
            {
                // A failure is logged and rethrown, so no partially built request is used.
                GlobalConstant.WriteToReferenceLog("Error while creating request string for volatility chart data - " + ex );
                throw;
            }
        }
        #endregion 

        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the value for the req id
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
        /// get or set the value for the exchange
        /// </summary>
        public short Exchange
        {
            get
            {
                return _exchange;
            }
            set
            {
                _exchange = value;
            }
        }

        /// <summary>
        /// get or set the value for the scripcode
        /// </summary>
        public Int32 ScripCode
        {
            get
            {
                return _scripCode;
            }
            set
            {
                _scripCode = value;
            }
        }

        /// <summary>
        /// get or set the value for the channel id
        /// </summary>
        public Int16 ChannelID
        {
            get
            {
                return _channelID;
            }
            set
            {
                _channelID = value;
            }
        }

        /// <summary>
        /// get or set the value for the iscontinous
        /// </summary>
        public Int16 ContinuousChart
        {
            get
            {
                return _isContinueous;
            }
            set
            {
                _isContinueous = value;
            }
        }

        /// <summary>
        /// get or set the value for the startdate
        /// </summary>
        public Int64 StartDate
        {
            get
            {
                return _startDt;
            }
            set
            {
                _startDt = value;
            }
        }

        /// <summary>
        /// get or set the value for the enddate
        /// </summary>
        public Int64 EndDate
        {
            get
            {
                return _endDt;
            }
            set
            {
                _endDt = value;
            }
        }

        /// <summary>
        /// Request id passed in by the caller and stored unchanged.
        /// </summary>
        public string ReqID
        {
            get
            {
                return _reqid;
            }
            set
            {
                _reqid = value;
            }
        }
        #endregion 
    }
}
