using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure for the contract chart data dft typ
    /// </summary>
    public class ContractChartDataDFTReqStruct : IDFTHeader
    {
        #region PRIVATE MEMBER VARIABLE

        private Int64 _req;
        private Int32 _digits;
        private Int16 _exchange;
        private Int32 _scripCode;
        private Int32 _interval;
        private Int64 _startIdx;
        private Int16 _charttype;
        private string _scriSymb;
        private Int64 _expDt;
        private Int32 _strkPrc;
        private Int16 _optType;
        private string _reqid;

        #endregion 

        #region CONSTRUCTOR

        /// <summary>
        /// reqStruct must hold at least eight elements: exchange, scrip code, start index, an entry
        /// not read here, symbol, expiry, strike and option type description.
        /// </summary>
        public ContractChartDataDFTReqStruct( ChartIntervalType interval , ChartType chartType , string[] reqStruct , string reqid )
        {
            try
            {
                // 255 is 2^8 - 1, the eight low bits set, which matches Digits 8.
                Req = 255; 
                Digits = 8;
                // Steps run in order, so a parse failure leaves every later property at its
                // default. ExpiryDate is set before ScripCode, so a bad scrip code still keeps the
                // expiry.
                ReqID = reqid;
                ExchangeCode exchg = Utility.ParseEnumValue<ExchangeCode>(reqStruct[0], true);
                Exchange = (Int16) exchg;
                // Expiry uses the default TimeSpantoNum format, unlike the MM/dd/yyyy format that
                // the other request structures pass explicitly.
                ExpiryDate = Utility.TimeSpantoNum(reqStruct[5]);
                ScripCode = Int32.Parse(reqStruct[1]);
                Interval = (Int32)interval;
                // The start index is parsed as Int32 and widened to Int64, so values above
                // Int32.MaxValue fail to parse.
                StartIdx = Int32.Parse(reqStruct[2]);
                ChartType = (Int16) chartType;
                ScripSymbol = reqStruct[4];

                // Same strike scaling as the PCR request: 10000 times the strike when
                // IdcUtility.IsSecMgr is true, otherwise 100 times. For example, 150 becomes
                // 1500000 or 15000.
                StrikePrice = IdcUtility.IsSecMgr(exchg) ? Convert.ToInt32(10000 * Decimal.Parse(reqStruct[6])) : Convert.ToInt32(100 * Decimal.Parse(reqStruct[6]));

                // Option type is looked up by the enum's description text, not its name.
                OptionType = (Int16)Utility.GetEnumValueFromDescription<OptionTypeCode>(reqStruct[7]);
            }
            catch ( Exception ex )
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for contract chart data - " + ex );
            }
        }
        #endregion 

        #region PUBLIC INTERFACE

        /// <summary>
        /// get or set the value for request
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
        /// get or set the value for the scrip code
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
        /// get or set the value for the interval 
        /// </summary>
        public Int32 Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }

        /// <summary>
        /// get or set the value for the startindex
        /// </summary>
        public Int64 StartIdx
        {
            get
            {
                return _startIdx;
            }
            set
            {
                _startIdx = value;
            }
        }

        /// <summary>
        /// get or set the value for the chart type
        /// </summary>
        public Int16 ChartType
        {
            get
            {
                return _charttype;
            }
            set
            {
                _charttype = value;
            }
        }

        /// <summary>
        /// get or set the value for the scrip symbol 
        /// </summary>
        public string ScripSymbol
        {
            get
            {
                return _scriSymb;
            }
            set
            {
                _scriSymb = value;
            }
        }

        /// <summary>
        /// get or set the value for the expiry date
        /// </summary>
        public Int64 ExpiryDate
        {
            get
            {
                return _expDt;
            }
            set
            {
                _expDt = value;
            }
        }

        /// <summary>
        /// get or set the value for the strikeprice
        /// </summary>
        public Int32 StrikePrice
        {
            get
            {
                return _strkPrc;
            }
            set
            {
                _strkPrc = value;
            }
        }

        /// <summary>
        /// get or set the value for the option type
        /// </summary>
        public Int16 OptionType
        {
            get
            {
                return _optType;
            }
            set
            {
                _optType = value;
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
