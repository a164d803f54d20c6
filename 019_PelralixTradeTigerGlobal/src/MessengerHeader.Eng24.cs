using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Written for a gap (eng24): the order entries of the order-book message that 069 FeedServerExchanges.22's
    /// UpdateChart builds and queues. No file held them. They are kept as the other header pairs are: one pair each,
    /// keyed by the member's own name, written out by ToString. Types follow UpdateChart's assignments (text, and
    /// DateTime.Now for TradedInitialTime, kept in Constants.DateTimeFormat as SetMessageDateTime keeps its time).
    /// </summary>
    public partial class MessengerHeader
    {
        private string OrderEntry(string key)
        {
            string value;
            return objHeaderDictionary.TryGetValue(key, out value) ? value : string.Empty;
        }

        public string ReqParam { get { return OrderEntry("ReqParam"); } set { objHeaderDictionary["ReqParam"] = value; } }
        public string ResAddress { get { return OrderEntry("ResAddress"); } set { objHeaderDictionary["ResAddress"] = value; } }
        public string StrategyToken { get { return OrderEntry("StrategyToken"); } set { objHeaderDictionary["StrategyToken"] = value; } }
        public string StrategyID { get { return OrderEntry("StrategyID"); } set { objHeaderDictionary["StrategyID"] = value; } }
        public string ScripToken { get { return OrderEntry("ScripToken"); } set { objHeaderDictionary["ScripToken"] = value; } }
        public string ScripName { get { return OrderEntry("ScripName"); } set { objHeaderDictionary["ScripName"] = value; } }
        public string OrderQty { get { return OrderEntry("OrderQty"); } set { objHeaderDictionary["OrderQty"] = value; } }
        public string OrderPrice { get { return OrderEntry("OrderPrice"); } set { objHeaderDictionary["OrderPrice"] = value; } }
        public string TriggerPrice { get { return OrderEntry("TriggerPrice"); } set { objHeaderDictionary["TriggerPrice"] = value; } }
        public string TradedQty { get { return OrderEntry("TradedQty"); } set { objHeaderDictionary["TradedQty"] = value; } }
        public string TradedPrice { get { return OrderEntry("TradedPrice"); } set { objHeaderDictionary["TradedPrice"] = value; } }
        public string Remarks { get { return OrderEntry("Remarks"); } set { objHeaderDictionary["Remarks"] = value; } }

        public DateTime TradedInitialTime
        {
            get
            {
                DateTime time;
                return DateTime.TryParseExact(OrderEntry("TradedInitialTime"), Constants.DateTimeFormat, CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out time) ? time : DateTime.MinValue;
            }
            set { objHeaderDictionary["TradedInitialTime"] = value.ToString(Constants.DateTimeFormat); }
        }
    }
}
