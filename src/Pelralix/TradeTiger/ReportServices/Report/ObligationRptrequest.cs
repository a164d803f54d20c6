/*
 * Plain data holder for one obligation report row: exchange, segment, scrip and settlement
 * identifiers, with dates kept as strings, quantities as longs, plus error fields and a parsed
 * flag.
 */
using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices.Report
{
    public class ObligationRptrequest
    {
        public ObligationRptrequest()
        {
        }
        public string Action { get; set; } 
        /// <summary>
        /// Both error properties are hidden from property grids by Browsable(false).
        /// </summary>
        [Browsable(false)]
        public string ErrorMsg { get; set; }
        [Browsable(false)]
        public string ErrorStatus { get; set; }
        public string Exchange { get; set; }
        public bool IsParsed { get; set; }
        public string ObligationDate { get; set; }
        public long Quantity { get; set; }
        public string ScripCode { get; set; }
        public string Segment { get; set; }
        public string SettlementDate { get; set; }
        public string SettlementNo { get; set; }
        public long Unsettledquantity { get; set; }
    }
}
