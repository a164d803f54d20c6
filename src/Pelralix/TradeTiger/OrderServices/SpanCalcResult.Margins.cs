using System;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The margin figures of a trade server's span reply that the F&amp;O trade exchanges fill in
    /// beside ScanRisk..GEMargin, kept as text as received.
    /// </summary>
    public partial class SpanCalcResult
    {
        /// <summary>Span margin of the reply (field 9).</summary>
        public String SpanMargin { get; set; }

        /// <summary>Premium margin of the reply (field 11).</summary>
        public String PremiumMargin { get; set; }

        /// <summary>Status of the span calculation (field 13 of the NSE reply).</summary>
        public String Status { get; set; }

        /// <summary>Message text of the span calculation (field 14 of the NSE reply).</summary>
        public String Message { get; set; }

        /// <summary>Margin benefit of the reply (field 13 of the BSE reply).</summary>
        public String MarginBenefit { get; set; }

        /// <summary>Net margin of the reply (field 14 of the BSE reply).</summary>
        public String NetMargin { get; set; }
    }
}
