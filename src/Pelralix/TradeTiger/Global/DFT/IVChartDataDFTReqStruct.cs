using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// class for the request structure for the iv chart data dft type 
    /// </summary>
    public class IVChartDataDFTReqStruct : IDFTRequest
    {
        #region PRIVATE MEMBER VARRIABLE

        private short _exchange;
        private Int32 _scripCode;
        private Int16 _channelID;
        private Int64 _startDt;
        private Int64 _endDt;
        private string _param;

        #endregion 

        #region CONSTRUCTOR
        /// <summary>
        /// reqStruct holds the exchange name and scrip code, optionally followed by start and end
        /// dates in MM/dd/yyyy. A failure is only logged and leaves the later fields at their
        /// defaults.
        /// </summary>
        public IVChartDataDFTReqStruct(string[] reqStruct, string reqId)
        {
            try
            {
                ReqID = reqId;
                ChannelID = 1001;
                Exchange = (Int16)Utility.ParseEnumValue<ExchangeCode>(reqStruct[0], true);
                ScripCode = Int32.Parse(reqStruct[1]);
                // With exactly three elements, EndDate falls back to the current exchange time.
                if (reqStruct.Length > 2)
                {
                    StartDate = Utility.TimeSpantoNum(reqStruct[2], "MM/dd/yyyy");
                    EndDate = reqStruct.Length > 3
                        ? Utility.TimeSpantoNum(reqStruct[3], "MM/dd/yyyy")
                        : Utility.ConvertDateTimetoNum(Constants.ExchangeTime);
                }
                // When no start date was given, or it parsed to 0, StartDate stays 0 and EndDate
                // falls back to the current exchange time.
                if (this.StartDate == 0)
                {
                    EndDate = Utility.ConvertDateTimetoNum(Constants.ExchangeTime);
                    GlobalConstant.WriteToReferenceLog(" IVChartDataDFTReqStruct   Constructor   ExchangeCode =[ " + this.Exchange + " ]  ScripCode =[ " + this.ScripCode);
                }
            }
            catch (Exception ex)
            {
                GlobalConstant.WriteToReferenceLog("Error while creating request string for iv chart data - " + ex);
            }
        }
        #endregion 

        #region PUBLIC INTERFACE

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
        /// get or set the channel id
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
        /// get or set the start date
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
        /// get or set the value for the end date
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
        /// get or set the value for the parameter
        /// </summary>
        public string Parameter
        {
            get
            {
                return _param;
            }
            set
            {
                _param = value;
            }
        }

        #endregion 
    }
}
