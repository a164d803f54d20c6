namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Tells the parts of the running program of a selection made in one of them (MainWindow.SetAsTopBar publishes
    /// "scripSelected" once the top bar's scrips are set).
    /// </summary>
    public static class CommonRunningProject
    {
        /// <summary>
        /// A topic published by the running client.
        /// </summary>
        public delegate void PublishedHandler(TradeTigerClient application, string topic);

        /// <summary>
        /// Raised on each Publish.
        /// </summary>
        public static event PublishedHandler Published;

        /// <summary>
        /// Tells every subscriber of the topic.
        /// </summary>
        public static void Publish(TradeTigerClient application, string topic)
        {
            PublishedHandler handler = Published;
            if (handler != null)
                handler(application, topic);
        }
    }
}
