using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure HistoricalDeliveryPerNQtyDataDFTReqStruct for the dft type
    /// </summary>
    public class HistoricalDeliveryPerNQtyDataDFTReqStruct : IDFTHeader
    {
        #region MEMBER VARIABLE

        private Int64 _req;
        private Int32 _digits;

        private Int16 _exchange;
        private Int32 _scripcode;
        private Int64 _startdt;
        private Int64 _endDt;
        private string _reqid;

        #endregion 

        #region CONSTRUCTOR
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="reqStruct">the string array containing the exchange, scripcode, and (startdate and enddate optionaly)</param>
        /// <param name="reqid">the request id</param>
        public HistoricalDeliveryPerNQtyDataDFTReqStruct( string[] reqStruct , string reqid )
        {
            // reqStruct holds the exchange name and scrip code, optionally followed by start and
            // end dates in MM/dd/yyyy. Errors are only logged, leaving later fields at their
            // defaults.
            try
            {
                // 127 is 2^7 - 1, the seven low bits set, which matches Digits 7.
                Req = 127;
                Digits = 7;
                ReqID = reqid;

                Exchange = (Int16)Utility.ParseEnumValue<ExchangeCode>(reqStruct[0], true);
                ScripCode = Int32.Parse(reqStruct[1]);
                // With exactly three elements, EndDate defaults to the current exchange time.
                if ( reqStruct.Length > 2 )
                {
                    StartDate = Utility.TimeSpantoNum(reqStruct[2], "MM/dd/yyyy");
                    EndDate = reqStruct.Length > 3
                        ? Utility.TimeSpantoNum( reqStruct[3] , "MM/dd/yyyy" )
                        : Utility.ConvertDateTimetoNum( Constants.ExchangeTime );
                }
                // When no start date is supplied, or it parsed to 0, StartDate stays 0 and EndDate
                // defaults to the current exchange time.
                if ( this.StartDate == 0 )
                {
                    EndDate = Utility.ConvertDateTimetoNum( Constants.ExchangeTime );
                    GlobalConstant.WriteToReferenceLog(" HistoricalDeliveryPerNQtyDataDFTReqStruct Constructor ExchangeCode =[ " + this.Exchange + " ]  ScripCode =[ " + this.ScripCode);
                }
            }
            catch ( Exception ex )
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for historical delivery per N quantity - " + ex );
            }
        }
        #endregion 

        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the request id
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
        public Int16 Exchange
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
        /// get or set hte value for the scrip code
        /// </summary>
        public Int32 ScripCode
        {
            get
            {
                return _scripcode;
            }
            set
            {
                _scripcode = value;
            }
        }

        /// <summary>
        /// get or set the value for the start date
        /// </summary>
        public Int64 StartDate
        {
            get
            {
                return _startdt;
            }
            // StartDate and EndDate have private setters, so only the constructor's date handling
            // decides them.
            private set
            {
                _startdt = value;
            }
        }

        /// <summary>
        /// get or set the value of the enddate
        /// </summary>
        public Int64 EndDate
        {
            get
            {
                return _endDt;
            }
            private set
            {
                _endDt = value;
            }
        }

        /// <summary>
        /// get or set the request id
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
