namespace Pelralix.TradeTiger.OrderServices
{
    public partial class NFBracketOrder
    {
        /// <summary>
        /// IOrder.AvgPrice: the average price of the position this order closes (set by the square-off commands).
        /// </summary>
        public decimal AvgPrice { get; set; }
    }
}
