namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Members AdminReportRep's drill-down (AdminReportRep.gridControl_MouseUp) sets before it raises AdminEvent.
    /// </summary>
    public partial class AdminEventArgs
    {
        /// <summary>The drill-down asked for.</summary>
        public AdminEvents Action { get; set; }

        /// <summary>The customer code of the clicked row (the value ao gives for its client code).</summary>
        public string Custcode { get; set; }
    }
}
