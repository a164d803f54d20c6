using System;
using System.Linq;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    ///  class for the reqest structure for the pcr data dft type 
    /// </summary>
    public class PCRDataDFTReqStruct : IDFTHeader
    {
        #region PRIVATE MEMBER VARIABLE

        /// <summary>
        /// Req and Digits are fixed by the constructor and have private setters, so callers cannot
        /// change them afterwards.
        /// </summary>
        private Int64 _req;
        private Int32 _digits;

        private Int16 _exchange;
        private string _symbol;
        private Int64 _fromdate;
        private Int64 _todate;
        private Int32 _strikeprice;
        private Int64 _expiryDt;
        private Int16 _channelid;
        private Int16 _iscontinuouschart;
        private string _reqid;

        #endregion 

        #region CONSTRUCTOR

        /// <summary>
        /// constructor which take the string array containing the value for the structure elements and request id
        /// </summary>
        /// <param name="data">array containing the value of the element for request</param>
        /// <param name="reqid">Request Id for the data request</param>
        public PCRDataDFTReqStruct( string[] data , string reqid )
        {
            // Any parse failure is only logged. The object is still built, but every field after
            // the failing step keeps its default (0 or null).
            try
            {
                Req = 225;
                Digits = 8;

                // The exchange in data[0] is parsed by enum name, ignoring case. Its numeric value
                // is what goes into the request.
                ExchangeCode exchg = Utility.ParseEnumValue<ExchangeCode>(data[0], true);

                Exchange = (short)exchg;
                Symbol = data[1];

                // Strike in data[2] may have a fractional part. It is scaled by 10000 when
                // IdcUtility.IsSecMgr is true and by 100 otherwise, so 250 becomes 2500000 or
                // 25000. Int32 overflows above 214748 in the first case.
                StrikePrice = IdcUtility.IsSecMgr( exchg ) ? Convert.ToInt32(10000 * Decimal.Parse(data[2])) : Convert.ToInt32(100 * Decimal.Parse(data[2])); 

                // data[3], data[4] and data[5] must already be numeric date values, because they
                // are not parsed from a date format here.
                FromDate = Convert.ToInt64( data[3] );
                ToDate = Convert.ToInt64( data[4] );
                ExpiryDate = Convert.ToInt64( data[5] );
                // The continuous-chart flag depends on the live mode: 0 when Globals.IsLive is
                // true and 1 otherwise.
                IsContinuousChart = (Int16)( Globals.IsLive ? 0 : 1 );
                ChannelID = 1001;
                ReqID = reqid;
            }
            catch ( Exception ex )
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for pcr data - " + ex );
            }
        }
        #endregion  

        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the value for the request id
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
        /// get or set the number of digits to use after the decimal place of the price (eg if a price is 23.5 then they would need to set it as 1)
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
        /// get or set the value for the symbol
        /// </summary>
        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                _symbol = value;
            }
        }

        /// <summary>
        /// get or set teh value for the from date
        /// </summary>
        public Int64 FromDate
        {
            get
            {
                return _fromdate;
            }
            set
            {
                _fromdate = value;
            }
        }

        /// <summary>
        /// get or set the value for the to date
        /// </summary>
        public Int64 ToDate
        {
            get
            {
                return _todate;
            }
            set
            {
                _todate = value;
            }
        }

        /// <summary>
        /// get or set the value for the strike price
        /// </summary>
        public Int32 StrikePrice
        {
            get
            {
                return _strikeprice;
            }
            set
            {
                _strikeprice = value;
            }
        }

        /// <summary>
        /// get or set the value for the expiry date
        /// </summary>
        public Int64 ExpiryDate
        {
            get
            {
                return _expiryDt;
            }
            set
            {
                _expiryDt = value;
            }
        }

        /// <summary>
        /// get or set the value for the channel id
        /// </summary>
        public Int16 ChannelID
        {
            get
            {
                return _channelid;
            }
            set
            {
                _channelid = value;
            }
        }

        /// <summary>
        /// get or set the value for the is continuous chart
        /// </summary>
        public Int16 IsContinuousChart
        {
            get
            {
                return _iscontinuouschart;
            }
            set
            {
                _iscontinuouschart = value;
            }
        }

        /// <summary>
        /// get or set the value for the req id 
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
