namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The prices and quantities of an order that the risk, reward and quantity rules read.
    /// </summary>
    public class OrderPrice
    {
        public decimal BuyLimitPrice { get; set; }
        public decimal BuyStopPrice { get; set; }
        public decimal FilterPrice { get; set; }
        public decimal LastTradedPrice { get; set; }
        public decimal LimitPrice { get; set; }
        public decimal LotSize { get; set; }
        public decimal MaxLoss { get; set; }
        public decimal OneLotQtyVal { get; set; }
        public decimal Points { get; set; }
        public decimal Price { get; set; }
        public decimal PriceStopLoss { get; set; }
        public decimal ProfitLimitPrice { get; set; }
        public decimal Quantity { get; set; }
        public decimal QuantityOnLot { get; set; }
        public decimal RiskRatio { get; set; }
        public decimal SLLTPExecPrice { get; set; }
        public decimal StopLossPrice { get; set; }
        public decimal StopLossTrigger { get; set; }
        public decimal Target { get; set; }
        public decimal TargetPrice { get; set; }
        public decimal TickSize { get; set; }
        public decimal TpPoints { get; set; }
        public decimal cdp { get; set; }
        public decimal mqpp { get; set; }
        public decimal op { get; set; }
        public decimal rbp { get; set; }
        public decimal rp { get; set; }
        public decimal sl { get; set; }
    }
}
