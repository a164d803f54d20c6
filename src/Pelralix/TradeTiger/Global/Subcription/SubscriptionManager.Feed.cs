namespace Pelralix.TradeTiger.Global.Subcription
{
    public partial class SubscriptionManager
    {
        /// <summary>
        /// Set by MainWindow's closing handler to tell the feed thread to stop before the lists it fills are cleared.
        /// </summary>
        public bool StopHTFeedThread { get; set; }
    }
}
