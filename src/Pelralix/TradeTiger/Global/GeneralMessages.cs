namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The instrument categories the option chain sorts instrument types into; the values are
    /// the ones Constants gives the same names (FutureIndex, FutureStock, OptionIndex,
    /// OptionStock), the rest hold their own names.
    /// </summary>
    public static class GeneralMessages
    {
        public const string FutureIndex = "FutureIndex", FutureStock = "FutureStock", OptionIndex = "OPTIONIndex", OptionStock = "OptionStock";
        public const string Futures = "Futures", FuturesTradingType = "FuturesTradingType", Options = "Options", OptionsTradingType = "OptionsTradingType", GreeksOption = "GreeksOption";
    }

    public static class GeneralMethod
    {
        /// <summary>
        /// The market type the index entries carry for an exchange name: the MCX names all stand
        /// for the MCX market; any other name is its own.
        /// </summary>
        public static string ConvertExchToMktType(string exchange)
        {
            switch (exchange)
            {
                case ExchangeNames.MCX:
                case ExchangeNames.MCXFuture:
                case ExchangeNames.MCXOption:
                    return Exchange.MCX.ToString();
                default:
                    return exchange;
            }
        }
    }
}
