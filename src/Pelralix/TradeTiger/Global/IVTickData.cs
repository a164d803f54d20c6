/*
 * Holds one IV tick: date, time, value, exchange and scrip code. All are kept as strings with no
 * parsing or checks, so each property returns exactly what was set, and null until it is set.
 */
namespace Pelralix.TradeTiger.Global
{
    public class IVTickData
    {
        private string date;

        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        private string _Time;

        public string Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        private string _ivVal;

        public string IVVal
        {
            get { return _ivVal; }
            set { _ivVal = value; }
        }
        private string _exch;

        public string Exchange
        {
            get { return _exch; }
            set { _exch = value; }
        }

        private string _scripCode;

        public string ScripCode
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }
    }
}
