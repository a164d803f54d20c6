namespace Pelralix.TradeTiger.OrderServices
{
    public partial interface IOrder
    {
        /// <summary>
        /// The average price of the position an order closes. TrailingSquareOff sets it
        /// from the position summary row's average price when it builds the square-off order.
        /// </summary>
        decimal AvgPrice { get; set; }
    }
}
