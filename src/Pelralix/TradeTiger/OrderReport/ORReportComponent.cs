using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The state of one order-details panel (CashOrderRptDetailsOld): the report kind, the order's
    /// identifiers and the row values it shows, and which of its detail lists are loaded.
    /// RptComponentHelper reads and writes it.
    /// </summary>
    public class ORReportComponent
    {
        public ReportsName ReportsName { get; set; }
        public string OrderID { get; set; } = string.Empty;
        public string OrderNo { get; set; } = string.Empty;
        public string RowDetails { get; set; } = string.Empty;
        public string TransactionType { get; set; } = string.Empty;
        public string Scrip { get; set; } = string.Empty;
        public string LimitPrice { get; set; } = string.Empty;
        public string ExpiryDate { get; set; } = string.Empty;
        public string Product { get; set; } = string.Empty;
        public string StopLoss { get; set; } = string.Empty;
        public long Qty { get; set; }
        public string Exchange { get; set; } = string.Empty;
        public string ExchangeCode { get; set; } = string.Empty;
        public string ExchangeGroup { get; set; } = string.Empty;
        public string InstrumentToken { get; set; } = string.Empty;
        public string Token { get; set; } = string.Empty;
        public string ClientCode { get; set; } = string.Empty;
        public string SpecialOrderStatus { get; set; } = string.Empty;
        public bool OrderDetailsLoaded { get; set; }
        public bool TradeDetailsLoaded { get; set; }
        public bool TrailDetailsLoaded { get; set; }
    }
}
