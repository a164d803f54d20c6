using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The columns the alert-to-trade confirmation view shows for each saved alert of a scrip.
    /// </summary>
    public partial class ResponseATViewConfirmation
    {
        public string Symbol { get; set; }
        public string Type { get; set; }
        public string Tool { get; set; }
        public string Conditions { get; set; }
        public DateTime? AlertTime { get; set; }
        public string Status { get; set; }
        public string StatusDesc { get; set; }
        public string CreatedOn { get; set; }
        public DateTime? TriggerTime { get; set; }
        public string CreatedVia { get; set; }
    }
}
