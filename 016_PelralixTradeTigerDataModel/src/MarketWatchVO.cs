using System;


namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Links a market watch row to the tick object that receives its updates.
    /// </summary>
    public class MarketWatchVO
    {
        /// <summary>
        /// Ref To Tick Object To Perform Update
        /// </summary>
        private Tick _tickRef;

        public MarketWatchVO()
        {
        }

        #region Properties

        public Tick CurrentTick
        {
            get { return _tickRef; }
            set { _tickRef = value; }
        }

        public Tick Tick { get { return CurrentTick; } set { CurrentTick = value; } }

        /// <summary>The row's tick as the feed's broadcast reads it (FeedServerExchanges.BroadCastMarketWatchVO).</summary>
        public Tick MWItemVO { get { return CurrentTick; } set { CurrentTick = value; } }

        #endregion

    }
}
