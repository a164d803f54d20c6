namespace Pelralix.TradeTiger.Order
{
    using System;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// What the order converters ask of a bound value and of an exchange.
    /// </summary>
    public static class OrderConverterExtensions
    {
        /// <summary>
        /// The bound amount as a decimal.
        /// </summary>
        public static decimal DecimalFormater(this object value)
        {
            return Utility.ToDecimal(Convert.ToString(value));
        }

        /// <summary>
        /// The commodity derivative exchanges among the order exchanges (0 to 7).
        /// </summary>
        public static bool CommodityDerivative(this Exchange exchange)
        {
            return exchange == Exchange.MCX || exchange == Exchange.NCDEX;
        }

        /// <summary>
        /// The exchange a form value names, by its number (0 to 7) or its name, parsed as the
        /// order converters parse an exchange.
        /// </summary>
        public static Exchange GetExchangeById(this string exchange)
        {
            return (Exchange)Enum.Parse(typeof(Exchange), exchange);
        }
    }
}
