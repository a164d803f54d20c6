using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// What the NSEFO trailing bracket order asks about its exchange and order type.
    /// </summary>
    public static class OrderGroupHelper
    {
        public static bool IsCurrency(Exchange exchange)
        {
            return exchange == Exchange.NSECURR || exchange == Exchange.MCXCURR;
        }

        /// <summary>
        /// Orders placed as a group of legs (entry with target and stop loss): bracket, trailing bracket and cover.
        /// </summary>
        public static bool IsGroupOrder(AdvOrderType advOrderType)
        {
            return advOrderType == AdvOrderType.Bracket || advOrderType == AdvOrderType.BracketTSL || advOrderType == AdvOrderType.Cover;
        }

        /// <summary>
        /// The instrument type of the exchange: currency futures, stock futures on the derivative exchanges, none for cash.
        /// </summary>
        public static string GetInstrument(Exchange exchange, ProductType productType)
        {
            if (IsCurrency(exchange)) return InstrumentType.FUTCUR.ToString();
            if (exchange == Exchange.NSEFO || exchange == Exchange.BSEFO) return InstrumentType.FS.ToString();
            return InstrumentType.None.ToString();
        }
    }
}
