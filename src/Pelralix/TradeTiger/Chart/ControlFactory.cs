namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global.Subcription;

    /// <summary>
    /// Creates and opens the subscription pop-up a chart screen shows when a feature's module is not
    /// subscribed (DataListing's export).
    /// </summary>
    public static class ControlFactory
    {
        public static SubscriptionPopUp GetSubscriptionObject(string message, string content, int moduleId, bool isNew)
        {
            return new SubscriptionPopUp(message, content, moduleId, isNew);
        }

        /// <summary>
        /// Shows the pop-up as a dialog over the chart's window (the pop-up takes the main window as its
        /// owner itself); the caller keeps it in the chart's objSubscription.
        /// </summary>
        public static void OpenSubscriptionPopUp(GraphContainer chart, SubscriptionPopUp subscription)
        {
            if (subscription != null)
            {
                subscription.ShowDialog();
            }
        }
    }
}
