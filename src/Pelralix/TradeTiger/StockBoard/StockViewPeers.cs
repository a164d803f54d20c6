using System;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// One peer row: the scrip's code and name, and the name of a peer stock.
    /// </summary>
    [Serializable]
    public class StockViewPeers
    {
        public StockViewPeers()
        {
        }
        /// <summary>
        /// API Declaration: public var ScripCode:Number = 0;
        /// Set:Yes- Get:Yes
        /// </summary>
        public int ScripCode
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var ScripName:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string ScripName
        {
            get;
            set;
        }

        /// <summary>
        /// API Declaration: public var PeerName:String = "";
        /// Set:Yes- Get:Yes
        /// </summary>
        public string PeerName
        {
            get;
            set;
        }

    }
}
