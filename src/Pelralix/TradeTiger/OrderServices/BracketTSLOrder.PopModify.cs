using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial class BracketTSLOrder
    {
        /// <summary>
        /// IOrder.TraderID ... IsConfirmed: the report values RptModifyCancelOrder copies onto a modify,
        /// cancel or square-off order (see IOrder.TraderID).
        /// </summary>
        public string TraderID { get; set; }
        public int BoardLot { get; set; }
        public string DealerCode { get; set; }
        public string DealerId { get; set; }
        public string ReferenceNo { get; set; }
        public int OriginalQuantity { get; set; }
        public string ProductName { get; set; }
        public string PourSPrice { get; set; }
        public string ExchangeOrderNumber { get; set; }
        public bool IsConfirmed { get; set; }

        /// <summary>
        /// IBracketOrder.BuySLRate ... PriceorStopPrice: the leg stop-loss rates, the bracket's side and its price
        /// or stop price as the order report gives them (see IBracketOrder.BuySLRate).
        /// </summary>
        public decimal? BuySLRate { get; set; }
        public decimal? SellSLRate { get; set; }
        public BuySellType BracketBuySell { get; set; }
        public decimal PriceorStopPrice { get; set; }

        /// <summary>
        /// ITSLOrder.TSLTriggerPrice and TrailingGap: the trailing stop loss's trigger price and gap as the order
        /// report gives them (see IOrder.TSLTriggerPrice).
        /// </summary>
        public decimal TSLTriggerPrice { get; set; }
        public decimal TrailingGap { get; set; }
    }
}
