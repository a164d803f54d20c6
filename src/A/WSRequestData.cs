namespace A
{
    /// <summary>
    /// One outgoing websocket request before it is wrapped; Data is the already serialised payload.
    /// </summary>
    class WSRequestData
    {
        public Pelralix.TradeTiger.Global.DFT.WSTransCode TransCode { get; set; }
        public TUD ActionType { get; set; }
        public string RequestId { get; set; }
        public string Data { get; set; }

        //Is Compressed
        public bool IsCompressed { get; set; }
    }
}
