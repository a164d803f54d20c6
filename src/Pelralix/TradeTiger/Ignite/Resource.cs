namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Texts the Ignite performance chart shows.
    /// </summary>
    public static class Resource
    {
        /// <summary>
        /// The hover tooltip of a bar: scrip, trade plan, asset type, entry price, exit price,
        /// quantity, profit/loss and order date, in the order the chart passes them.
        /// </summary>
        public const string PERFORMANCESELECTEDTOOLTIP = "Scrip : {0}\nTrade Plan : {1}\nAsset Type : {2}\nEntry Price : {3}\nExit Price : {4}\nQty : {5}\nP/L : {6}\nOrder Date : {7}";
    }
}
