namespace Pelralix.TradeTiger.Global
{
    /// <summary>Exchange name of a downloaded record to its exchange code.</summary>
    public static class ExCodeConvertor
    {
        public static Constants.ExCode GetExCode(string exchange)
        {
            return Utility.GetExchangeCode(exchange == null ? null : exchange.Trim());
        }

        /// <summary>The exchange code of an exchange name (the order report's market watch items read it so).</summary>
        public static Constants.ExCode ToExchangeValue(this string exchange) { return GetExCode(exchange); }

        /// <summary>The price quote key of a scrip: its exchange code and scrip code.</summary>
        public static string PriceKey(this Constants.ExCode exchange, string scripCode) { return exchange.ToString() + "_" + scripCode; }
    }
}
