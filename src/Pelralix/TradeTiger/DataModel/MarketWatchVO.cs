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

        // The row's tick under the letters the ticker's route reads (FeedServerExchanges.SetValueIntoTicker): A its
        // exchange's code (EncodingHelper.DecodeExchangeCode), B its scrip code, H its last price as shown, I its change
        // in percent (TickerWindow.UpdateTicker).
        public string A { get { return CurrentTick.ExchangeName; } }
        public string B { get { return CurrentTick.ScripCode; } }
        public string H { get { return CurrentTick.LTP.ToString(); } }
        public float I { get { return CurrentTick.PerChange; } }

        #endregion

    }
}
