namespace Pelralix.TradeTiger.StockBoard
{
    using System.Collections.Generic;

    public partial class StockViewCoreData
    {
        /// <summary>
        /// The subscribed news scrips.
        /// </summary>
        public List<NewsView> lstNewsScripsSubscribed = new List<NewsView>();
    }
}
