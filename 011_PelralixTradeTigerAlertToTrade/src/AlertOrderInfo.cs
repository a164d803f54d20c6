using System;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Plain holder of the values for one alert-driven order; nothing here checks that the prices
    /// or codes are consistent.
    /// </summary>
    public class AlertOrderInfo
    {
        public float EntryVal { get; set; }
        public float StopLossVal { get; set; }
        public float TargetVal { get; set; }

        public String ExchCode { get; set; }
        public String ScripCode { get; set; }
        public String IgniteCallID { get; set; }

        public bool isBuy { get; set; }
    }
}
