/*
 * Pairs a websocket transaction code with a feed data structure, both set only by the constructor
 * because the setters are private.
 */
namespace A
{
    class WSFeedRequest
    {
        private Pelralix.TradeTiger.Global.DFT.WSTransCode _transCode;
        public Pelralix.TradeTiger.Global.DFT.WSTransCode TransCode
        {
            get { return _transCode; }
            private set
            {
                _transCode = value;
            }
        }
        private Pelralix.TradeTiger.Global.DFT.WSFeedDataStruct _data;
        public Pelralix.TradeTiger.Global.DFT.WSFeedDataStruct Data
        {
            get { return _data; }
            private set
            {
                _data = value;
            }
        }

        /// <summary>
        /// The parameters reuse the backing fields' names, so the assignments below pass the
        /// argument values through the private setters.
        /// </summary>
        public WSFeedRequest(Pelralix.TradeTiger.Global.DFT.WSTransCode _transCode, Pelralix.TradeTiger.Global.DFT.WSFeedDataStruct _data)
        {
            this.TransCode = _transCode;
            this.Data = _data;
        }
    }
}
