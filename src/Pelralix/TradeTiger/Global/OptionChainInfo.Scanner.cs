namespace Pelralix.TradeTiger.Global
{
    public partial class OptionChainInfo
    {
        /// <summary>
        /// The number the ignite scanner's option chain request carries with the scrip (TradeTigerClient.ScannerCondition_OnOptionChain
        /// looks the scrip's token up in the NSE cash exchange when it is set); null when the request comes from elsewhere.
        /// </summary>
        public string No { get; set; }
    }
}
