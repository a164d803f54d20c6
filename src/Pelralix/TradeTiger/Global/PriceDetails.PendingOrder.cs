namespace Pelralix.TradeTiger.Global
{
    public partial class PriceDetails
    {
        /// <summary>
        /// Whether the order opens as a pending one (the flag MainWindow's order openers hand to
        /// OpenNormalOrder); the smart search's BUY and SELL hunters set it false.
        /// </summary>
        public bool IsPendingOrder { get; set; }
    }
}
