/*
 * Builds an open-interest chart request from an exchange name, scrip code and optional start and
 * end dates, with a continuous-chart flag taken from the current time check. Exceptions are caught
 * and logged instead of thrown.
 */
using System;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global.DFT;


namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class OIChartDataDFTReqStruct : IDFTRequest
    {
        #region Constructors

        public OIChartDataDFTReqStruct(string[] data, string reqId)
        {
            try
            {
                   Length = 1001;
                   Exchange = (short)(ExchangeCode)Enum.Parse(typeof(ExchangeCode), data[0]);
                   ScripCode = data[1].ParseInt();
                   // 1 when IsCurrentTimeLessThanStartTime returns true, otherwise 0.
                   IsContinuousChart = (short) (IsCurrentTimeLessThanStartTime() ? 1 : 0);
                   ReqID = reqId;
                   if (data.Length > 2)
                    {
                        StartDate = data[2].ConvertToHost(Constants.DFT_DATE_TYPE);
                        // With three items the end date defaults to the current exchange time;
                        // with four it comes from data[3].
                        EndDate = data.Length > 3
                            ? data[3].ConvertToHost(Constants.DFT_DATE_TYPE)
                            : Constants.ExchangeTime.ConvertToHost();

                    }
                    // StartDate stays 0 when fewer than three items are given, so the end date is
                    // then set to the current exchange time and the exchange and scrip code are
                    // logged.
                    if (StartDate == 0)
                    {
                        EndDate = Constants.ExchangeTime.ConvertToHost();
                        GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Exchange:" + Exchange + @" " + ScripCode);
                    }
            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at OIChartDataDFTReqStruct constructor.", ex);
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public short Exchange { get; set; }

        [DataMember]
        public  int ScripCode { get; set; }

        [DataMember]
        public short ChannelID { get; set; }

        [DataMember]
        public short IsContinuousChart { get; set; }

        [DataMember]
        public long StartDate { get; set; }

        [DataMember]
        public long EndDate { get; set; }

        [DataMember]
        public string Parameter { get; set; }
        
        #endregion
    }
}
