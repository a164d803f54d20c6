/*
 * Holds an exchange's id, full name and short name. The only constructor sets all three, and the
 * public setters allow later changes.
 */
using System;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class StockExchangeMaster
    {
        public StockExchangeMaster(int exchangeId, string exchangeName, string exchangeShortName)
        {
            ExchangeId = exchangeId;
            ExchangeName = exchangeName;
            ExchangeShortName = exchangeShortName;
        }

        public int ExchangeId { get; set; }
        public string ExchangeName { get; set; }
        public string ExchangeShortName { get; set; }
    }
}
