namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Written for a gap (eng24): the one member of the call/put pair that 069 FeedServerExchanges.23 sets and no
    /// file holds.
    /// </summary>
    public partial class AdvanceOptionChainControl
    {
        public partial class dualScrip
        {
            /// <summary>
            /// Whether the pair came in from the portfolio. FeedServerExchanges.23's AddRemoveScripsInAdvanceOptionChain
            /// sets it false for the pairs it builds from the option chain's own scrip list.
            /// </summary>
            public bool IsFromPortfolio { get; set; }
        }
    }
}
