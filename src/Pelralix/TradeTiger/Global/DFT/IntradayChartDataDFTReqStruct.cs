/*
 * Builds an intraday chart request from an interval and a string array, turning optional
 * time-of-day strings into full exchange-day timestamps. Exceptions from parsing are caught and
 * logged, leaving whatever fields were set before the failure.
 */
using System.Runtime.Serialization;
using System;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class IntradayChartDataDFTReqStruct : IDFTHeader
    {
        #region Constructors

        /// <summary>
        /// data holds exchange name, scrip code, and optionally start and end time-of-day. When
        /// data has fewer than 4 items, no start or end time is set.
        /// </summary>
        public IntradayChartDataDFTReqStruct(ChartIntervalType interval, string[] data, string reqId = null)
        {
            try
            {
                Length = 255;
                ComType = 8;
                ChartType = 0;
                // This default survives only when the Enum.Parse below throws, since a successful
                // parse overwrites it; the catch then leaves Scripcode and Interval at 0.
                Exchange = 1;
                Exchange = (short)(ExchangeCode)Enum.Parse(typeof(ExchangeCode), data[0]);
                Scripcode = data[1].TryParseInt();
                Interval = (int)interval;

                if (data.Length > 3)
                {
                    // Each time is prefixed with today's exchange date in DFT_DATE_TYPE format and
                    // a space, so a time such as 09:15 becomes that date plus the time before
                    // conversion.
                    StartIdx = (Constants.ExchangeTime.Date.ToString(Constants.DFT_DATE_TYPE) + @" " + data[2]).ConvertToHost();

                    EndIdx =  (Constants.ExchangeTime.Date.ToString(Constants.DFT_DATE_TYPE) + @" " + data[3]).ConvertToHost();
                }
                // ReqID is assigned last, so any earlier exception leaves it null even when reqId
                // was supplied.
                ReqID = reqId;
            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at IntradayChartDataDFTReqStruct constructor.", ex);
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public short ChartType { get; set; }

        [DataMember]
        public short Exchange { get; set; }

        [DataMember]
        public int Scripcode { get; set; }

        [DataMember]
        public int Interval { get; set; }

        [DataMember]
        public long StartIdx { get; set; }

        [DataMember]
        public short ComType { get; set; }

        [DataMember]
        public long Req { get; private set; }

        [DataMember]
        public int Digits { get; private set; }

        [DataMember]
        public long EndIdx { get; set; }

        [DataMember]
        public string ReqID { get; set; } 

        #endregion
    }
}
