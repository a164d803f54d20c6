using System;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The name CashReportWindow's HighlightNetTurnover, HighlightDerivativesSummary and SelectDeliveryBookedOrders read their hidden texts and cell values through: GetSafeString(offset)
    /// is the program's StringTable.Get(offset) (as NEGB.A is), GetString a value as text.
    /// </summary>
    internal static class Utils
    {
        public static string GetSafeString(int offset) { return global::TradeTiger.StringTable.Get(offset); }

        public static string GetString(object value) { return Convert.ToString(value); }

        /// <summary>
        /// The entry of the client list that stands for the given client (null when it is no longer listed),
        /// which the client box then selects.
        /// </summary>
        public static AdminUserInfo GetAdminUserInfo(AdminUserInfo client)
        {
            return UserInfo.ClientListObserver.FirstOrDefault(entry => entry == client);
        }
    }
}
