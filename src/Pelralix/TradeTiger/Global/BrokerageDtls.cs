/*
 * Holds one order line (price, quantity, exchange, buy/sell side and token) as public fields that
 * JSON serialization writes out under these names.
 */
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// BrokerageDtls Class for GetBrokerageDetails
    /// </summary>
    public class BrokerageDtls
    {
        public BrokerageDtls()
        {

        }

        public decimal orderprice;
        public int qty;
        public string exchange;
        public string buy_sell;
        public string token;   
    }
}
