namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class OrderResponse
    {
        /// <summary>
        /// The value of the item's field of that name (the part after '='), empty when the item has no such field; the order
        /// book's confirmation row reads the item by the order report's column names (TradingServerExchanges.NCTradeExchange_OnOrderResponse).
        /// </summary>
        public string FieldValue(string name)
        {
            string piece = Get(name);
            int at = piece.IndexOf('=');
            return at < 0 ? piece : piece.Substring(at + 1);
        }
    }
}
