namespace Pelralix.TradeTiger.Order
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using System;

    public partial class OrderControlNew
    {
        /// <summary>
        /// The window's price holder: the last traded price and tick size of the scrip the order is for.
        /// </summary>
        private OrderPrice ar = new OrderPrice();

        /// <summary>
        /// Set when the next tick only seeds the last traded price (UpdateMarketPrice clears it).
        /// </summary>
        private bool bg;

        /// <summary>
        /// Set once the scrip's price request is sent; UpdateMarketPrice drops ticks while it is false.
        /// </summary>
        private bool be;

        /// <summary>
        /// Keeps the tick as the one whose last traded price the price watermark shows.
        /// </summary>
        private void C(Tick tick)
        {
            this.LTPwaterMark = tick;
        }

        /// <summary>
        /// The state of one UpdateMarketPrice call handed to the UI thread: the window (oa) and the tick (ob).
        /// </summary>
        private sealed class LMDB
        {
            public OrderControlNew oa;
            public Tick ob;

            /// <summary>
            /// On the UI thread: takes the tick's last traded price into the window's price holder.
            /// </summary>
            public void A()
            {
                this.oa.ar.LastTradedPrice = Convert.ToDecimal(this.ob.LastTradedPrice.ToString());
            }
        }
    }
}
