namespace Pelralix.TradeTiger.TS.Equity
{
    public partial class FundTransfer
    {
        private const string EQUAL = "=";
        private const string SEPARATOR = "|";

        /// <summary>
        /// The end of a request, as the other equity trading-server requests end it.
        /// </summary>
        private const string RESPONSE_END = "30=#";
    }
}
