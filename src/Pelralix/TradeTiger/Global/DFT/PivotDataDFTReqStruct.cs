/*
 * Builds a pivot data request from a numeric exchange string and a scrip code, with fixed length,
 * command and chart type values. Parsing errors are caught and logged.
 */
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class PivotDataDFTReqStruct : IDFTHeader
    {
        #region Constructors

        public PivotDataDFTReqStruct(string[] data,string reqId)
        {
            try
            {
                Length = 255;
                ComType = 8;
                ChartType = 1;
                // Unlike the chart requests, data[0] is parsed as a number, not an ExchangeCode
                // name; if short.Parse throws, Exchange stays 0 and Scripcode and ReqID stay
                // unset.
                Exchange = 0;
                Exchange = short.Parse(data[0]);
                Scripcode = data[1].TryParseInt();
                ReqID = reqId;
            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at PivotDataDFTReqStruct constructor.", ex);
            }
        }

        #endregion

        #region Properties

        [DataMember]
        public short Length { get; private set; }

        [DataMember]
        public short ChartType { get; private set; }

        [DataMember]
        public short Exchange { get; set; }

        [DataMember]
        public int Scripcode { get; set; }

        [DataMember]
        public short ComType { get; private set; }

        [DataMember]
        public long Req { get; private set; }

        [DataMember]
        public int Digits { get; private set; }

        [DataMember]
        public string ReqID { get; set; }

        #endregion
    }
}
