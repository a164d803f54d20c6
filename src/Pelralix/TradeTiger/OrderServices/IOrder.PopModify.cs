using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface IOrder
    {
        /// <summary>
        /// The values RptModifyCancelOrder copies from an order report row onto the order it builds for a
        /// modify, cancel or square-off: the trading user's id ("User Id"), the symbol ("Symbol", IOrder.InstrumentIdentifier), the board lot,
        /// the dealer's code and id (dealer log-ins), the "REF" reference number, the quantity first ordered
        /// ("Qty"), the product's name ("PrdtTyp"), the price or stop price as shown ("PourSPrice"), the
        /// exchange's order number ("Exchange Order No.") and whether the order is confirmed at the exchange.
        /// </summary>
        string TraderID { get; set; }
        int BoardLot { get; set; }
        string DealerCode { get; set; }
        string DealerId { get; set; }
        string ReferenceNo { get; set; }
        int OriginalQuantity { get; set; }
        string ProductName { get; set; }
        string PourSPrice { get; set; }
        string ExchangeOrderNumber { get; set; }
        bool IsConfirmed { get; set; }
    }

    public partial interface IBracketOrder
    {
        /// <summary>
        /// The stop-loss rates of a bracket order's buy and sell legs (null: no stop loss on that leg), the
        /// bracket's own side and its price or stop price, as RptModifyCancelOrder fills them from the
        /// report's "Buy SL", "Sell SL", "PrdtTyp" and "PourSPrice" columns.
        /// </summary>
        decimal? BuySLRate { get; set; }
        decimal? SellSLRate { get; set; }
        BuySellType BracketBuySell { get; set; }
        decimal PriceorStopPrice { get; set; }
    }

    public partial interface ITSLOrder
    {
        /// <summary>
        /// The trigger price of a trailing stop loss and the gap it trails by, as RptModifyCancelOrder fills
        /// them from the report's "TriggrePrice" and "TrailingSL" columns.
        /// </summary>
        decimal TSLTriggerPrice { get; set; }
        decimal TrailingGap { get; set; }
    }
}
