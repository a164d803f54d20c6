namespace Pelralix.TradeTiger.Global
{
    public partial class OptionChainInfo
    {
        /// <summary>
        /// Sets the instrument the option chain opens on (045 SSOptionChain passes
        /// StringConstant.OPTION_CHAIN_INDICES, the index options instrument that 054's SSOptionChain
        /// writes into Instrument).
        /// </summary>
        public void Set(string instrument)
        {
            Instrument = instrument;
        }
    }
}
