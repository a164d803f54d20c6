/*
 * Builds a historic chart request from an interval and a string array of exchange name, scrip code
 * and optional start and end dates, filling serializable fields that start from fixed defaults.
 * The constructor catches and logs any exception, so a bad array leaves a partly filled object
 * instead of throwing.
 */
using System;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global.DFT;
namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class HistoricChartDataDFTReqStruct : IDFTHeader
    {
        #region Constructors

        public HistoricChartDataDFTReqStruct(ChartIntervalType interval, string[] data, string reqId = null)
        {
            try
            {
                Length = 255;
                ComType = 8;
                ChartType = 1;
                Exchange = 1;
                Interval = (int)interval;
                ReqID = reqId;

                // An empty array keeps the defaults, exchange 1 and scrip code 0; otherwise
                // data[0] must be an ExchangeCode name and data[1] must exist.
                if (data.Length != 0)
                {
                    var exchange = (ExchangeCode)Enum.Parse(typeof(ExchangeCode), data[0]);
                    Exchange = (short)exchange;
                    Scripcode = data[1].TryParseInt();
                    // Dates are set only when both are present; with exactly three items, neither
                    // StartIdx nor EndIdx is set and both stay 0.
                    if (data.Length > 3)
                    {
                        StartIdx = data[2].ConvertToHost(Constants.DFT_DATE_TYPE);
                        EndIdx = data[3].ConvertToHost(Constants.DFT_DATE_TYPE);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at HistoricChartDataDFTReqStruct constructor.", ex);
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
