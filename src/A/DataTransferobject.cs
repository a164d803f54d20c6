/*
 * Holds open-interest data for one scrip on one exchange; setting the raw timestamp or
 * open-interest values also fills derived display fields through Utility helpers. Each derived
 * value is computed in its setter from the current Exchange, so Exchange should be set before OI
 * and OIStrike. ToString joins the exchange, scrip code, derived values and formatted time into
 * one delimited line.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace A
{
    class OpenInterestData
    {
        public ExchangeCode Exchange { get; set; }
        public int ScripCode { get; set; }

        private Int64 _timeStamp;

        public Int64 TimeStamp
        {
            get { return _timeStamp; }
            set
            {
                // ITime is recomputed only when the value changes; on a new object, setting 0
                // matches the default, so ITime stays null.
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    ITime = Utility.ConvertLongToDateString(_timeStamp, "dd/MM/yyyy HH:mm:ss");
                }
            }
        }
        [SkipProperty]
        public string ITime { get; set; }

        private int _oi;

        public int OI
        {
            get { return _oi; }
            set
            {
                if (_oi != value)
                {
                    _oi = value;
                    // This uses Exchange as it is at this moment; changing Exchange later does not
                    // refresh Pcr.
                    Pcr = Utility.GetDecimalValue(Exchange, _oi);
                }
            }
        }
        [SkipProperty]
        public float Pcr { get; set; }

        private int _oiStrike;

        public int OIStrike
        {
            get { return _oiStrike; }
            set
            {
                if (_oiStrike != value)
                {
                    _oiStrike = value;
                    PcrStrike = Utility.GetDecimalValue(Exchange, _oiStrike);
                }
            }
        }
        [SkipProperty]
        public float PcrStrike { get; set; }

        public override string ToString()
        {
            try
            {
                string delimiter = Constants._defaultDelimiter.ToString();

                StringBuilder sb = new StringBuilder();
                // Each pair is written as name, Constants._delimiterSign, then value, with
                // Constants._defaultDelimiter before every pair after the first; the raw OI values
                // are not included.
                sb.Append(string.Concat("Exchange", Constants._delimiterSign));
                sb.Append(Exchange);
                sb.Append(string.Concat(delimiter, "ScripCode", Constants._delimiterSign));
                sb.Append(this.ScripCode);
                sb.Append(string.Concat(delimiter, "PCR", Constants._delimiterSign));
                sb.Append(this.Pcr);
                sb.Append(string.Concat(delimiter, "PCR Strike", Constants._delimiterSign));
                sb.Append(this.PcrStrike);
                sb.Append(string.Concat(delimiter, "TimeStamp", Constants._delimiterSign));
                sb.Append(this.ITime);

                return (sb.ToString());
            }
            catch (Exception ex)
            {
                // Any failure is reported through the shared exception event and yields an empty
                // string instead of propagating.
                GeneralEvents.Reference.RaiseOnException(this, ex);
                return string.Empty;
            }
        }
    }
}
