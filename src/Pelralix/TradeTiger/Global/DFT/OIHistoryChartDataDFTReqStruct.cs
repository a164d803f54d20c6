/*
 * Builds an open-interest history request that picks a daily or an intraday chart from the length
 * of the start and end strings in the array. Date strings are converted directly, while short time
 * strings are first joined to today's exchange date; an unset end falls back to the current
 * exchange time. Exceptions are caught and logged.
 */
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class OIHistoryChartDataDFTReqStruct : IDFTHeader
    {
        #region Constructors

        public OIHistoryChartDataDFTReqStruct(string[] data, string reqId)
        {
            try
            {
                Length = 3;
                ComType = 2;
                var exchange = Utility.ParseEnumValue<ExchangeCode>(data[0], true);
                Exchange = (short)exchange;
                Scripcode = data[1].TryParseInt();
                ReqID = reqId;
                ChartType = 1;
                continuousChart = (short)(IsCurrentTimeLessThanStartTime() ? 1 : 0);
                if (data.Length > 2)
                {
                    // A string longer than six characters in either position is read as a date and
                    // keeps ChartType 1; otherwise both are read as times and ChartType becomes 0.
                    // For example, a five-character 09:15 with no longer end string takes the time
                    // branch.
                    if (data[2].Length > 6 || (data.Length > 3 && data[3].Length > 6))
                    {
                        StartIndex = data[2].ConvertToHost(Constants.DFT_DATE_TYPE);
                        if (data.Length > 3)
                            EndIndex = data[3].ConvertToHost(Constants.DFT_DATE_TYPE);
                    }
                    else
                    {
                        ChartType = 0;
                        StartIndex = (Constants.ExchangeTime.Date.ToString(Constants.DFT_DATE_TYPE) + @" " + data[2])
                            .ConvertToHost();
                        if (data.Length > 3)
                            EndIndex =(Constants.ExchangeTime.Date.ToString(Constants.DFT_DATE_TYPE) + @" " + data[3]).ConvertToHost();
                    }

                }
                // EndIndex is still 0 when only two or three items are given or the end converts
                // to 0; it is then set to the current exchange time and the exchange and scrip
                // code are logged.
                if (EndIndex == 0)
                {
                    EndIndex = Constants.ExchangeTime.ConvertToHost();
                    GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Exchange:" + Exchange + @" " + Scripcode);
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
        public long Req { get; private set; }

        [DataMember]
        public int Digits { get; private set; }

        [DataMember]
        public short Exchange { get; set; }

        [DataMember]
        public int Scripcode { get; set; }

        [DataMember]
        public long StartIndex { get; private set; }

        [DataMember]
        public long EndIndex { get; private set; }

        [DataMember]
        public short ChartType { get; private set; }

        [DataMember]
        public string ReqID { get; set; }

        [DataMember]
        public short continuousChart { get; set; } 
        #endregion
    }
}
