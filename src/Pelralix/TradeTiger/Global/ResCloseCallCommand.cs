/*
 * Holds one close-call response as 24 named string fields and builds it from a split message
 * array. The parameterless constructor seeds every key with an empty string. The array constructor
 * runs it first, then copies trimmed elements 1 through 24 over those defaults and records success
 * in IsParsed. Each property reads or writes one dictionary entry, so a value set through a
 * property shows up in ToString. ToString puts the Header text first, then lists each key with its
 * value, and logs and returns an empty string if anything throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public class ResCloseCallCommand
    {
        /// <summary>
        /// Keyed by the CCRsp member names as text. The properties and ToString both read from it,
        /// and a getter would throw KeyNotFoundException for a key the constructor did not seed.
        /// </summary>
        private Dictionary<string, string> _fields;

        public ResCloseCallCommand()
        {
            // All 24 keys are added here, which is what lets every property getter succeed even
            // when the array constructor copies nothing.
            _fields = new Dictionary<string, string>()
            {
                {CCRsp.SENDER.ToString(), string.Empty},
                {CCRsp.EXCHANGE.ToString(), string.Empty},
                {CCRsp.INSTTYPE.ToString(), string.Empty},
                {CCRsp.SCRIPCODE.ToString(), string.Empty},
                {CCRsp.SCRIPNAME.ToString(), string.Empty},
                {CCRsp.ORD_TYPE.ToString(), string.Empty},
                {CCRsp.BUYRANGE.ToString(), string.Empty},
                {CCRsp.BUYPRICE.ToString(), string.Empty},
                {CCRsp.SELLRANGE.ToString(), string.Empty},
                {CCRsp.SELLPRICE.ToString(), string.Empty},
                {CCRsp.CMP.ToString(), string.Empty},
                {CCRsp.TARGET1.ToString(), string.Empty},
                {CCRsp.TARGET2.ToString(), string.Empty},
                {CCRsp.STOPLOSS.ToString(), string.Empty},
                {CCRsp.RECOMBY.ToString(), string.Empty},
                {CCRsp.RECCHANNEL.ToString(), string.Empty},
                {CCRsp.RECTYPE.ToString(), string.Empty},
                {CCRsp.CALLVALIDITY.ToString(), string.Empty},
                {CCRsp.TIMEFRAME.ToString(), string.Empty},
                {CCRsp.MSG.ToString(), string.Empty},
                {CCRsp.CREATEDDATE.ToString(), string.Empty},
                {CCRsp.UPDATEDDATE.ToString(), string.Empty},
                {CCRsp.HOT_FLAG.ToString(), string.Empty},
                {CCRsp.CLOSE_CALL_TYPE.ToString(), string.Empty},
            };
        }
        /// <summary>
        /// This constructor chains to the parameterless one, so every key starts as an empty
        /// string and a shorter array leaves those empty values in place.
        /// </summary>
        public ResCloseCallCommand(string[] param) : this()
        {
            // Set false up front so any early exit, whether from a short array or an exception,
            // leaves the object marked unparsed.
            IsParsed = false;
            // A null array throws at param.Length and a null element throws at Trim, and both land
            // in the catch. Fields assigned before the failing element keep their new values while
            // IsParsed stays false.
            try
            {
                // Requires at least 25 elements because indexes up to 24 are read. For example, a
                // 24-element array copies nothing and leaves IsParsed false, while a 30-element
                // array fills every field and ignores elements 25 to 29.
                if (param.Length > 24)
                {
                    if (_fields == null) _fields = new Dictionary<string, string>();
                    // Element 0 is skipped and the mapping starts at index 1, so param[1] goes to
                    // SENDER and param[24] to CLOSE_CALL_TYPE.
                    _fields[CCRsp.SENDER.ToString()] = param[1].Trim();
                    _fields[CCRsp.EXCHANGE.ToString()] = param[2].Trim();
                    _fields[CCRsp.INSTTYPE.ToString()] = param[3].Trim();
                    _fields[CCRsp.SCRIPCODE.ToString()] = param[4].Trim();
                    _fields[CCRsp.SCRIPNAME.ToString()] = param[5].Trim();
                    _fields[CCRsp.ORD_TYPE.ToString()] = param[6].Trim();
                    _fields[CCRsp.BUYRANGE.ToString()] = param[7].Trim();
                    _fields[CCRsp.BUYPRICE.ToString()] = param[8].Trim();
                    _fields[CCRsp.SELLRANGE.ToString()] = param[9].Trim();
                    _fields[CCRsp.SELLPRICE.ToString()] = param[10].Trim();
                    _fields[CCRsp.CMP.ToString()] = param[11].Trim();
                    _fields[CCRsp.TARGET1.ToString()] = param[12].Trim();
                    _fields[CCRsp.TARGET2.ToString()] = param[13].Trim();
                    _fields[CCRsp.STOPLOSS.ToString()] = param[14].Trim();
                    _fields[CCRsp.RECOMBY.ToString()] = param[15].Trim();
                    _fields[CCRsp.RECCHANNEL.ToString()] = param[16].Trim();
                    _fields[CCRsp.RECTYPE.ToString()] = param[17].Trim();
                    _fields[CCRsp.CALLVALIDITY.ToString()] = param[18].Trim();
                    _fields[CCRsp.TIMEFRAME.ToString()] = param[19].Trim();
                    _fields[CCRsp.MSG.ToString()] = param[20].Trim();
                    _fields[CCRsp.CREATEDDATE.ToString()] = param[21].Trim();
                    _fields[CCRsp.UPDATEDDATE.ToString()] = param[22].Trim();
                    _fields[CCRsp.HOT_FLAG.ToString()] = param[23].Trim();
                    _fields[CCRsp.CLOSE_CALL_TYPE.ToString()] = param[24].Trim();
                    // Reached only after all 24 assignments succeed without throwing.
                    IsParsed = true;
                }
            }
            catch (Exception)
            {
                // Partial assignments made before the exception are not rolled back.
                IsParsed = false;
            }
        }

        /// <summary>
        /// True only when the array constructor copied every field. The parameterless constructor
        /// leaves it false, and since the setter is public, callers can overwrite it either way.
        /// </summary>
        public bool IsParsed { get; set; }

        /// <summary>
        /// Neither constructor sets this, so ToString logs and returns an empty string until a
        /// caller assigns it.
        /// </summary>
        public MessengerHeader Header { get; set; }

        public string Sender
        {
            get { return _fields[CCRsp.SENDER.ToString()]; }
            set { _fields[CCRsp.SENDER.ToString()] = value; }
        }

        public string Exchange
        {
            get { return _fields[CCRsp.EXCHANGE.ToString()]; }
            set { _fields[CCRsp.EXCHANGE.ToString()] = value; }
        }

        public string InstType
        {
            get { return _fields[CCRsp.INSTTYPE.ToString()]; }
            set { _fields[CCRsp.INSTTYPE.ToString()] = value; }
        }

        public string ScripCode
        {
            get { return _fields[CCRsp.SCRIPCODE.ToString()]; }
            set { _fields[CCRsp.SCRIPCODE.ToString()] = value; }
        }

        public string ScripName
        {
            get { return _fields[CCRsp.SCRIPNAME.ToString()]; }
            set { _fields[CCRsp.SCRIPNAME.ToString()] = value; }
        }

        public string OrdType
        {
            get { return _fields[CCRsp.ORD_TYPE.ToString()]; }
            set { _fields[CCRsp.ORD_TYPE.ToString()] = value; }
        }

        public string BuyRange
        {
            get { return _fields[CCRsp.BUYRANGE.ToString()]; }
            set { _fields[CCRsp.BUYRANGE.ToString()] = value; }
        }

        public string BuyPrice
        {
            get { return _fields[CCRsp.BUYPRICE.ToString()]; }
            set { _fields[CCRsp.BUYPRICE.ToString()] = value; }
        }

        public string SellRange
        {
            get { return _fields[CCRsp.SELLRANGE.ToString()]; }
            set { _fields[CCRsp.SELLRANGE.ToString()] = value; }
        }

        public string SellPrice
        {
            get { return _fields[CCRsp.SELLPRICE.ToString()]; }
            set { _fields[CCRsp.SELLPRICE.ToString()] = value; }
        }

        public string CMP
        {
            get { return _fields[CCRsp.CMP.ToString()]; }
            set { _fields[CCRsp.CMP.ToString()] = value; }
        }

        public string Target1
        {
            get { return _fields[CCRsp.TARGET1.ToString()]; }
            set { _fields[CCRsp.TARGET1.ToString()] = value; }
        }

        public string Target2
        {
            get { return _fields[CCRsp.TARGET2.ToString()]; }
            set { _fields[CCRsp.TARGET2.ToString()] = value; }
        }

        public string StopLoss
        {
            get { return _fields[CCRsp.STOPLOSS.ToString()]; }
            set { _fields[CCRsp.STOPLOSS.ToString()] = value; }
        }

        public string RecomBy
        {
            get { return _fields[CCRsp.RECOMBY.ToString()]; }
            set { _fields[CCRsp.RECOMBY.ToString()] = value; }
        }

        public string RecChannel
        {
            get { return _fields[CCRsp.RECCHANNEL.ToString()]; }
            set { _fields[CCRsp.RECCHANNEL.ToString()] = value; }
        }

        public string RecType
        {
            get { return _fields[CCRsp.RECTYPE.ToString()]; }
            set { _fields[CCRsp.RECTYPE.ToString()] = value; }
        }

        public string CallValidity
        {
            get { return _fields[CCRsp.CALLVALIDITY.ToString()]; }
            set { _fields[CCRsp.CALLVALIDITY.ToString()] = value; }
        }

        public string TimeFrame
        {
            get { return _fields[CCRsp.TIMEFRAME.ToString()]; }
            set { _fields[CCRsp.TIMEFRAME.ToString()] = value; }
        }

        public string Msg
        {
            get { return _fields[CCRsp.MSG.ToString()]; }
            set { _fields[CCRsp.MSG.ToString()] = value; }
        }

        public string CreatedDate
        {
            get { return _fields[CCRsp.CREATEDDATE.ToString()]; }
            set { _fields[CCRsp.CREATEDDATE.ToString()] = value; }
        }

        public string UpdatedDate
        {
            get { return _fields[CCRsp.UPDATEDDATE.ToString()]; }
            set { _fields[CCRsp.UPDATEDDATE.ToString()] = value; }
        }

        /// <summary>
        /// Reads and writes the HOT_FLAG entry, which the array constructor fills from element 23.
        /// </summary>
        public string Status
        {
            get { return _fields[CCRsp.HOT_FLAG.ToString()]; }
            set { _fields[CCRsp.HOT_FLAG.ToString()] = value; }
        }

        /// <summary>
        /// Filled from element 24, the last index the array constructor reads.
        /// </summary>
        public string CloseCallType
        {
            get { return _fields[CCRsp.CLOSE_CALL_TYPE.ToString()]; }
            set { _fields[CCRsp.CLOSE_CALL_TYPE.ToString()] = value; }
        }
        
        /// <summary>
        /// String representation of this object.
        /// </summary>
        /// <returns>String representation of this object.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            string retString = string.Empty;
            try
            {
                // A null Header throws here, before any field is appended, and control falls to
                // the catch.
                builder.Append(Header.ToString());
                // Fields come out in the dictionary's enumeration order. A value set to null
                // through a property appears as nothing after its colon, because string
                // concatenation treats null as empty.
                foreach (var pair in _fields)
                {
                    builder.Append(pair.Key + ": " + pair.Value + ", ");
                }
                // Each pair already ends with a comma and space, so with Sender set to "A" the
                // text reads "SENDER: A, EXCHANGE: , ..." and, with the last field empty, finishes
                // "CLOSE_CALL_TYPE: , , Output: ".
                builder.Append(", Output: ");
                retString = builder.ToString();
                // The builder is cleared only after retString has taken its copy, so the returned
                // text is unaffected.
                builder.Remove(0, builder.Length);
            }
            catch (Exception ex)
            {
                // Logs the exception text with this instance as the source, and the caller gets an
                // empty string rather than an exception.
                RuntimeEvents.Write(GeneralEvents.Reference, this, ex.ToString());
                retString = string.Empty;
            }
            return retString;
        }
    }
}
