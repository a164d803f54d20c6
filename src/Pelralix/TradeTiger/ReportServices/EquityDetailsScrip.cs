/*
 * Plain data row for one scrip transaction of a customer. PortfolioData fills it with
 * JavaScriptSerializer, which matches JSON keys to these property names.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public class EquityDetailsScrip
    {
        public EquityDetailsScrip()
        {
        }

        public string SerialNo { get; set;}
        public string CustomerId { get; set; }
        public string ScripSector { get; set; }
        public string SKScripCode { get; set; }
        public string ScripName { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionType { get; set; }
        public string Exchange { get; set; }
        public int BalanceQty { get; set; }
        public decimal TransactionPrice { get; set; }        
        public decimal Total { get; set; }
        /// <summary>
        /// Property names act as the JSON keys, so renaming one, including the lower-case isBond
        /// and isTradable, stops that property being filled.
        /// </summary>
        public bool isBond { get; set; }
        public string isTradable { get; set; }
        public bool CanEdit { get; set; }
        public int Bo_Client_SrNo { get; set; }
        public int Bo_Scrip_SrNo { get; set; }
        public string Remark { get; set; }
    }
}
