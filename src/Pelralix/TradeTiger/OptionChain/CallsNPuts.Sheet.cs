namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of a call or put that the option sheet's order and key handlers read.
    /// </summary>
    public partial class CallsNPuts
    {
        /// <summary>The product code a buy order of the contract takes (the sheet turns it into a ProductType); not set, the order rights use their default.</summary>
        public string BuyTradeType { get; set; }

        /// <summary>The product code a sell order of the contract takes; not set, the order rights use their default.</summary>
        public string SellTradeType { get; set; }

        /// <summary>The contract's market watch key, as the chain that fills the row gives it.</summary>
        public string ScripKey { get; set; }
    }
}
