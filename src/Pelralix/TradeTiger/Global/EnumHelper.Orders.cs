using System.Collections.Generic;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The order rules the order classes read through EnumHelper: which products an exchange
    /// offers to a bracket order, and on which exchanges the margin is the derivative (span and
    /// exposure) calculation that a change of exchange makes stale.
    /// </summary>
    public static partial class EnumHelper
    {
        /// <summary>
        /// An order is valid when its product is one the exchange offers, the list that the
        /// order window's product box shows (FillProductTypeConverter).
        /// </summary>
        public static bool IsOrderValid(Exchange exchange, ProductType productType)
        {
            var offered = new FillProductTypeConverter().Convert(new object[] { exchange, AdvOrderType.Bracket }, typeof(List<ProductType>), null, CultureInfo.InvariantCulture) as List<ProductType>;
            return offered != null && offered.Contains(productType);
        }

        public static bool IsNotionalMarginCalculationValid(Exchange exchange)
        {
            return Globals.IsDerivativeOrder(Globals.GetMarginType(exchange, ProductType.None));
        }

        /// <summary>
        /// The member of T with the given name (the report windows' buttons and menu items are named
        /// after the report option they stand for); an unknown name throws.
        /// </summary>
        public static T Parse<T>(string name) where T : struct
        {
            return (T)System.Enum.Parse(typeof(T), name);
        }
    }
}
