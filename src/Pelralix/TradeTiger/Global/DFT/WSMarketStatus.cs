/*
 * Lists exchange names for a market-status payload, given either as strings or as ExchangeCode
 * values converted through ToString.
 */
using System.Linq;

namespace Pelralix.TradeTiger.Global.DFT
{
    internal class WSMarketStatus
    {
        public string[] exchanges { get; set; }

        public WSMarketStatus(string[] exchanges)
        {
            this.exchanges = exchanges;
        }

        public WSMarketStatus(ExchangeCode[] exchCodes)
        {
            this.exchanges = exchCodes.Select(e => e.ToString()).ToArray();
        }
    }
}
