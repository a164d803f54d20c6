using System.Collections.Generic;

namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class EMFDetail
    {
        /// <summary>
        /// The id of the line's margin funding entry, as the cash report's less-to-margin option
        /// (CashReportWindow's option handlers) filters on it. No reply fills it.
        /// </summary>
        public string EMFID { get; set; }

        /// <summary>The funding kind of the line (Constants.MTF for margin trade funding). No reply fills it.</summary>
        public string EMF { get; set; }

        /// <summary>The line's margin collateral: the lots that can go back from margin.</summary>
        public MarginEMFCollateral MarginEMFCollateral { get; } = new MarginEMFCollateral();
    }

    /// <summary>
    /// The margin collateral of an EMF line: the lots that the less-to-margin option can take back.
    /// No reply fills it.
    /// </summary>
    public class MarginEMFCollateral
    {
        /// <summary>The lots that can go back from margin.</summary>
        public List<EMFDetail> LstMarginEMFForLess { get; } = new List<EMFDetail>();
    }

    public partial class EMFToDPDetail
    {
        /// <summary>
        /// The id of the line's margin-to-depository entry, as the cash report's margin-to-DP option
        /// filters on it. No reply fills it.
        /// </summary>
        public string EMFToDPID { get; set; }
    }
}
