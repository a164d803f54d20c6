using System;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// One signal AmiBroker sent for a strategy, as SignalHistory&lt;id&gt;.xml keeps it (see
    /// CAmiStgyHolder.AddUpdateAmiSignalsInXML and LoadAmiBrokerSignalsFromXML).
    /// </summary>
    [Serializable]
    public class SignalRequest
    {
        public int SignalID { get; set; }
        public long StgyMasterId { get; set; }
        public int CID { get; set; }
        public string BS { get; set; }
        public int Qty { get; set; }
        public decimal Price { get; set; }
        public string TimeStampHis { get; set; }
        public string ExecutionType { get; set; }
        public string Timeframe { get; set; }
        public string ScripName { get; set; }
    }
}
