namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// Constants of the WPF chart's data. A study's key is the name of its GraphType, so
    /// FundamentalIndicator parses its key back into one.
    /// </summary>
    public static class MyConstant
    {
        public enum GraphType
        {
            FUNDAMENTAL, ADRBUYSELL, MACDBUYSELL, SRSIBUYSELL, CCIBUYSELL,
            Area, Bar, BusinessClock, CandleStick, CorporateAction, DELIVERYPERCENTAGEGRAPH, DPCandleStick, GraphicExplorer, HLOC, Line, LineGraph,
            NewsWindow, OPENINTERESTGRAPH, OtherNewsWindow, PUTCALLRATIOGRAPH, PolyLine, Sar, ScreenerList, StockBar, VOLATILITYGRAPH, Volume, WEIGHTEDAVERAGEGRAPH
        }

        /// <summary>
        /// The WPF chart's interval kinds; the names are the ones its callers use.
        /// </summary>
        public enum GraphIntervalType
        {
            None, Minutes, Days, Daily, Weekly, Monthly, Quaterly, Yearly, OneD, FiveD, TDY, Max
        }
    }
}
