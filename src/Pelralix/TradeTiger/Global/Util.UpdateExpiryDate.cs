namespace Pelralix.TradeTiger.Global
{
    public static partial class Util
    {
        /// <summary>
        /// Reads a contract's expiry back out of its trading symbol, which the currency masters write as the
        /// name, a space, the expiry and then the option type and strike ("NAME 20261229 CE 100.00"): the
        /// expiry is the word after the given name prefix. A symbol that does not start with the prefix
        /// leaves the expiry as it is. RMExchange calls it for its index contracts once the master is
        /// complete.
        /// </summary>
        public static void UpdateExpiryDate(CurrencyScripMaster scrip, string namePrefix)
        {
            string symbol = scrip.TradingSymbol;
            if (symbol == null || !symbol.StartsWith(namePrefix))
            {
                return;
            }
            string rest = symbol.Substring(namePrefix.Length);
            int end = rest.IndexOf(' ');
            scrip.ExpiryDate = end < 0 ? rest : rest.Substring(0, end);
        }
    }
}
