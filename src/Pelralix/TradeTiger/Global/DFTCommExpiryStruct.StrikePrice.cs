namespace Pelralix.TradeTiger.Global
{
    public partial class DFTCommExpiryStruct
    {
        /// <summary>
        /// The expiry's strike, which RMExchange copies onto each contract it builds from the expiry.
        /// </summary>
        public float StrikePrice;

        /// <summary>
        /// The expiry's instrument id, which NXExchange writes as each contract's symbol.
        /// </summary>
        public long InstrumentID;
    }
}
