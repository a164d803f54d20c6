namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// What the smart search handlers take from the search: the option chain details they fill.
    /// </summary>
    public static partial class SmartSearchHelper
    {
        /// <summary>
        /// A new option chain's details for the option chain handler to fill.
        /// </summary>
        public static OptionChainInfo InitOptionChainInfo()
        {
            return new OptionChainInfo();
        }
    }
}
