using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The share-movement report request DPtoMargin and MargintoDP send: its
    /// header, then each field as Name=Value, '|'-separated as OrderReportHeader writes its own.
    /// </summary>
    public class ShareMovement
    {
        public OrderReportHeader RptHeader { get; set; }
        public ReportOptions MessageType { get; set; }
        public string ServiceType { get; set; }
        public string MessageVersion { get; set; }
        public string Flag { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string transType { get; set; }

        public override string ToString()
        {
            return string.Join("|", RptHeader, "MessageType=" + MessageType, "ServiceType=" + ServiceType, "MessageVersion=" + MessageVersion,
                "Flag=" + Flag, "FromDate=" + FromDate, "ToDate=" + ToDate, "transType=" + transType);
        }
    }
}
