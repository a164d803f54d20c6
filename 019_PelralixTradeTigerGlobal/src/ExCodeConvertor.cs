namespace Pelralix.TradeTiger.Global
{
    /// <summary>Exchange name of a downloaded record to its exchange code.</summary>
    public static class ExCodeConvertor
    {
        public static Constants.ExCode GetExCode(string exchange)
        {
            return Utility.GetExchangeCode(exchange == null ? null : exchange.Trim());
        }
    }
}
