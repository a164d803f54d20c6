using System;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Plain holder of the values for one alert-driven order; nothing here checks that the prices
    /// or codes are consistent.
    /// </summary>
    public class AlertOrderInfo
    {
        public float InitiateTradingValue { get; set; }
        public float StoplossValue { get; set; }
        public float TargetValue { get; set; }
        public float Target1Value { get; set; }
        public float Target2Value { get; set; }
        public float Target3Value { get; set; }

        public String Exchange { get; set; }
        public String ScripCode { get; set; }
        public String Segment { get; set; }
        public String IgniteCallID { get; set; }
        public String OrderId { get; set; }
        public String OrderDescription { get; set; }

        public bool IsBuy { get; set; }
    }
}
