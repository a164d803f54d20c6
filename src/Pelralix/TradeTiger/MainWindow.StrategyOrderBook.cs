namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>The strategy order book the feed updates; null while it is not open.</summary>
        public StrategyOrderBook StrategyOrderBook;
    }
}
