using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.ReportServices
{
    public static partial class Common
    {
        /// <summary>
        /// The product name of an order report row's product code ("PrdtTyp"), as RptModifyCancelOrder puts
        /// it on a modify or cancel order: the code the report shows.
        /// </summary>
        public static string GetProductName(string productType)
        {
            return productType == null ? string.Empty : productType.Trim();
        }

        /// <summary>
        /// Whether an advanced order type may be placed (RptModifyCancelOrder drops a modify whose type is
        /// not allowed): hands on to OrderTypeRights.IsValidShortcut, the built rights of an advanced order
        /// type for the selected exchange's segregation.
        /// </summary>
        public static bool IsAdvOrderTypeAllowed(AdvOrderType advOrderType, Exchange exchange)
        {
            return OrderTypeRights.IsValidShortcut(advOrderType, false, false);
        }
    }
}
