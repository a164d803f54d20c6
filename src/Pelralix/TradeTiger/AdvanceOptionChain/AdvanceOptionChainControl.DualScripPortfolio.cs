namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// The member of the call/put pair that FeedServerExchanges.AddRemoveScripsInAdvanceOptionChain sets.
    /// </summary>
    public partial class AdvanceOptionChainControl
    {
        public partial class dualScrip
        {
            /// <summary>
            /// Whether the pair came in from the portfolio. FeedServerExchanges.AddRemoveScripsInAdvanceOptionChain
            /// sets it false for the pairs it builds from the option chain's own scrip list.
            /// </summary>
            public bool IsFromPortfolio { get; set; }
        }
    }
}
