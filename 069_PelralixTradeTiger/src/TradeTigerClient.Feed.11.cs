using Pelralix.TradeTiger.ExchangeIndices;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>The unlock dialog of the terminal lock, which UnlockProcess shows (null until one is made).</summary>
        private Unlock Unlock;
    }
}
