namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        /// <summary>
        /// The order control's numbered log and notice texts (read by IsAdvancedOrderEnabled and the
        /// note links' and trailing boxes' handlers). Each holds its own name, as ResourceOrderManager's keys do.
        /// </summary>
        private static class Messages
        {
            internal static string Message147 = "Message147";
            internal static string Message153 = "Message153";
            internal static string Message160 = "Message160";
            internal static string Message245 = "Message245";
            internal static string Message246 = "Message246";
            internal static string Message332 = "Message332";
            internal static string Message452 = "Message452";
            internal static string Message453 = "Message453";
        }

        /// <summary>
        /// Tick check of a price box on leaving it: a price that is not a whole multiple of the
        /// tick size is reported as IsOrderStockFundsAvailabilityCheck reports it. A zero tick cannot be checked.
        /// </summary>
        private void Validation(decimal price, decimal tickSize)
        {
            if (tickSize != decimal.Zero && price % tickSize != decimal.Zero)
            {
                CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            }
        }
    }
}
