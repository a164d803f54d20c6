/*
 * Builds a span calculator request from a dictionary of labelled form values: header fields come
 * from fixed keys, and each basket leg comes from keys ending in its index, read by
 * SpanCalcDFTReqData. The constructor counts the legs first, and GetDetails then builds one leg
 * per index up to that count. A failure in any leg empties the whole list and resets the count,
 * and the legs are exposed as an array copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global.DFT
{
    [DataContract]
    public class SpanCalculatorDFTReqStruct : IDFTHeader
    {
        #region Fields
        /// <summary>
        /// Backs SpanRequestData; null after the parameterless constructor, an empty list once the
        /// dictionary constructor runs.
        /// </summary>
        private List<SpanCalcDFTReqData> _spanRequestDataList;

        #endregion

        #region Constructors

        public SpanCalculatorDFTReqStruct()
        {
            
        }

        public SpanCalculatorDFTReqStruct(Dictionary<string, string> reqStruct)
        {
            try
            {
                _spanRequestDataList = new List<SpanCalcDFTReqData>();
                // The list is created before this check, so a null dictionary yields an empty leg
                // array rather than null.
                if (reqStruct == null) return;
                Length = 127;
                ComType = 7;
                Exchange = (short)Utility.GetEnumValueFromDescription<ExchangeCode>(reqStruct[@"Exchange"]);
                Custid = reqStruct[@"Customer ID"].ToLong();
                DPid = reqStruct[@"DP ID"].ToLong();
                Dpclientid = reqStruct[@"DP Client ID"].ToLong();
                // Scripcount is the number of consecutive legs, numbered from 1, that have a
                // "Scrip Name" key, such as "Scrip Name1" to "Scrip Name12".
                int scount = 0;
                // Counting stops at the first gap: keys for legs 1, 2 and 4 give a count of 2, and
                // leg 4 is ignored.
                while (reqStruct.ContainsKey(string.Format("Scrip Name{0}", scount + 1)))
                    scount++;
                Scripcount =scount;
                GetDetails(reqStruct);
            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at SpanCalculatorDFTReqStruct constructor.", ex);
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
        public long Custid { get; set; }

        [DataMember]
        public long DPid { get; set; }

        [DataMember]
        public long Dpclientid { get; set; }

        [DataMember]
        public int Scripcount { get; set; }

        /// <summary>
        /// Each read returns a new array built from the list, so adding or replacing items in that
        /// array does not change the request. It has no DataMember attribute, so
        /// DataContractSerializer leaves it out, as it does ReqID.
        /// </summary>
        public SpanCalcDFTReqData[] SpanRequestData {
            get
            {
                if (_spanRequestDataList != null)
                    return _spanRequestDataList.ToArray();
                return null;    
            }
            private set
            {
                if (value != null)
                    _spanRequestDataList = value.ToList();
                else
                    _spanRequestDataList = null;
            }
        }

        public string ReqID { get; set; }

        #endregion

        #region  Private Methods

        private void GetDetails(Dictionary<string, string> reqStruct)
        {
            try
            {
                var i = 1;
                // Indices run from 1 to Scripcount, matching the key suffixes counted in the
                // constructor.
                while (i <= Scripcount)
                {
                    _spanRequestDataList.Add(new SpanCalcDFTReqData(reqStruct, i));
                    i++;
                }
            }catch(System.Exception ex)
            {
                // A leg rethrows on any missing or bad key, so one bad leg drops every leg built
                // so far and sets Scripcount to 0, keeping count and list in step.
                _spanRequestDataList.Clear();
                Scripcount = 0;
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at SpanCalculatorDFTReqStruct GetDetails constructor.", ex);
            }
        }

        #endregion
    }

    [DataContract]
    public class SpanCalcDFTReqData
    {
        /// <summary>
        /// Fills one leg of the basket from keys suffixed with index. A missing key throws; the
        /// exception is logged and rethrown.
        /// </summary>
        public SpanCalcDFTReqData(Dictionary<string, string> reqStruct, int index)
        {
            try
            {
                if (reqStruct == null) return;
                Scripname = reqStruct[string.Format("Scrip Name{0}", index)];
                ScripCode = reqStruct[string.Format("Scrip Code{0}", index)].TryParseInt();
                InstrumentType = (short)Utility.GetEnumValue<InstrumentType>(reqStruct[string.Format("Instrument Type{0}", index)]);
                OptionType = (short)Utility.ParseEnumValue<OptionTypeCode>(reqStruct[string.Format("Option Type{0}", index)], true);
                StrikePrice = reqStruct[string.Format("Strike Price{0}", index)].TryParseInt();
                Transtype = (short)Utility.GetEnumValueFromDescription<TransType>(reqStruct[string.Format("Trans Type{0}", index)]);
                Quantity = reqStruct[string.Format("Quantity{0}", index)].TryParseInt();
                Orderprice = reqStruct[string.Format("Order Price{0}", index)].ToLong();
                // The expiry key has no index suffix, so every leg gets the same expiry, parsed as
                // day, short month name and four-digit year using the current culture.
                Expirydate = System.DateTime.ParseExact(reqStruct[@"Expiry Date"], @"dd MMM yyyy", null).ConvertToHost();

            }
            catch (System.Exception ex)
            {
                GeneralLogger.SendToLogFile(GeneralEvents.Reference, @"Error at SpanCalcDFTReqData constructor.", ex);
                throw;
            }
        }

        [DataMember]
        public string Scripname { get; set; }

        [DataMember]
        public int ScripCode { get; set; }

        [DataMember]
        public long Expirydate { get; set; }

        [DataMember]
        public short InstrumentType { get; set; }

        [DataMember]
        public short OptionType { get; set; }

        [DataMember]
        public int StrikePrice { get; set; }

        [DataMember]
        public short Transtype { get; set; }

        [DataMember]
        public long Quantity { get; set; }

        [DataMember]
        public long Orderprice { get; set; }
    }
}
