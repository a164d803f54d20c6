namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The exchange of an IPO page's new listing that its feed is subscribed on (IPO.SGBold, RemoveSubscribedFeed): the
        /// item's exchange.
        /// </summary>
        public string MarketPicExchange
        {
            get { return Exchange; }
            set { Exchange = value; }
        }
    }
}
