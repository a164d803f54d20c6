/*
 * Plain settable data row for one scrip transaction. It carries its own Id, a short EditStatus and
 * a ScripID instead of customer and sector fields.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public class VirtualEquityDetailsScrip
    {
        public VirtualEquityDetailsScrip()
        {
        }

        public string Id { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionType { get; set; }
        public string Exchange { get; set; }
        public int BalanceQty { get; set; }
        public decimal TransactionPrice { get; set; }
        public decimal Total { get; set; }
        public short EditStatus { get; set; }
        public string ScripID { get; set; }
    }
}
