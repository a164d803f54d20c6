/*
 * Two plain data holders, OIUpdateData and PCRUpdateData, each carry the same five string values:
 * date, time, last value, exchange and scrip code. Neither class parses, validates or converts
 * anything; every property reads or writes its backing field directly, and all fields start as
 * null. The two types share no base class, so code that handles both must treat them separately
 * even though their shapes match.
 */
namespace  Pelralix.TradeTiger.Global
{
    public class OIUpdateData
    {
        string date, time, lastVal, exchange, scripCode;

        public string Date
        {
          get { return date; }
          set { date = value; }
        }

        public string Time
        {
          get { return time; }
          set { time = value; }
        }

        public string LastVal
        {
          get { return lastVal; }
          set { lastVal = value; }
        }

        public string Exchange
        {
          get { return exchange; }
          set { exchange = value; }
        }

        public string ScripCode
        {
          get { return scripCode; }
          set { scripCode = value; }
        }                    
    }

    public class PCRUpdateData
    {
        string date, time, lastVal, exchange, scripCode;

        public string Date
        {
        get { return date; }
        set { date = value; }
        }

        public string Time
        {
        get { return time; }
        set { time = value; }
        }

        public string LastVal
        {
        get { return lastVal; }
        set { lastVal = value; }
        }

        public string Exchange
        {
        get { return exchange; }
        set { exchange = value; }
        }

        public string ScripCode
        {
        get { return scripCode; }
        set { scripCode = value; }
        }
    }
}
