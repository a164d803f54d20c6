namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet
    {
        /// <summary>
        /// The underlying the chain was last loaded for (its filter: exchange, scrip, expiry); the
        /// main window's chart key reads its exchange.
        /// </summary>
        public OptionChainFilterCriteria SelectedScrip
        {
            get { return fe; }
        }
    }
}
