/*
 * Holds one customer row of a summary ready for display. It has the same counts, amounts and
 * brokerage totals as IgniteSummaryData, but keeps dates as text rather than yyyyMMdd integers.
 */
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Unlike the other data classes here, this class is not marked Serializable, so runtime binary
    /// serialization of it fails.
    /// </summary>
    public class SummaryDisplayData
    {

        public SummaryDisplayData()
        {

        }

        public string CustomerID { get;   set; }

        public string StartDate { get;   set; }

        public string EndDate { get;   set; }

        public int NoTrade { get;   set; }

        public int TradeInProfit { get; set; }

        public decimal ProfitAmount { get;   set; }

        public int TradeInLoss { get;   set; }

        public decimal LossAmount { get;   set; }

        public decimal Net { get;   set; }

        public string ExpiryDate { get; set; }

        public int TradeInNoProNoLoss { get; set; }

        // IgnitePerfData's client summary report: the customer's totals and last traded day.
        public int NoOfCFe { get; set; }

        public int NoOfInstr { get; set; }

        public int NoOfFnO { get; set; }

        public decimal CfeBrokerage { get; set; }

        public decimal CfInstrBrokerage { get; set; }

        public decimal FnOBrokerage { get; set; }

        /// <summary>
        /// MaxEntryDate and the other date properties are plain strings, and nothing here checks or
        /// formats their contents.
        /// </summary>
        public string MaxEntryDate { get; set; }

        public int TradedDays { get; set; }

        // The Ignite client summary screen's total of the customer's profit per lot.
        public decimal ProfitPerLot { get; set; }
    }
}
