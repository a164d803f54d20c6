/*
 * Plain data holder for one detail report row: float prices and haircut values, long balances and
 * locked quantities, string codes, and error text, error status and a parsed flag.
 */
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.ReportServices.Report
{
    public class DPSRDetailRptRequest
    {
        public DPSRDetailRptRequest()
        {
        }
        /// <summary>
        /// Hidden from property grids that read BrowsableAttribute, as is ErrorStatus below.
        /// </summary>
        [Browsable(false)]
        public string ErrorMsg { get; set; }
        [Browsable(false)]
        public string ErrorStatus { get; set; }
        public bool IsParsed { get; set; }
        public float LTP { get; set; }
        public long NetSaleableBalance { get; set; }
        public float PurchasePrice { get; set; }
        public float ReceivablesBalanceAC { get; set; }
        public string ScripCode { get; set; }
        public string SettlementNo { get; set; }
        public long SKLocked { get; set; }
        public float SRHairCut { get; set; }
        public float ValueAfterHairCut { get; set; }
        public float ValueBeforeHairCut { get; set; }
    }
}
