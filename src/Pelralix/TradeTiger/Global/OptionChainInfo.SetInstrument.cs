namespace Pelralix.TradeTiger.Global
{
    public partial class OptionChainInfo
    {
        /// <summary>
        /// Sets the instrument the option chain opens on (SmartSearch.SSOptionChain passes
        /// StringConstant.OPTION_CHAIN_INDICES, the index options instrument that Tools.SSOptionChain
        /// writes into Instrument).
        /// </summary>
        public void Set(string instrument)
        {
            Instrument = instrument;
        }
    }
}
