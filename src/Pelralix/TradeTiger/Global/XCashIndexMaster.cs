using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A node of the index trees that the heat map and the scanner offer: a group holds its
    /// indices under Items (or StocksList), a leaf has none. StocksList stays null on a leaf.
    /// </summary>
    public class XCashIndexMaster
    {
        public string symbol { get; set; }
        public string indexname { get; set; }
        public string lastPrice { get; set; }
        public string pricechange { get; set; }
        public string IndexGroup { get; set; }
        public string IndexName { get; set; }
        public string IndexToken { get; set; }
        public string ExchListIndexCode { get; set; }
        public ObservableCollection<XCashIndexMaster> Items { get; } = new ObservableCollection<XCashIndexMaster>();
        public List<XCashIndexMaster> StocksList { get; set; }
    }
}
