namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The servers the load balancer picked last, by kind (feed or trade), that ProxySettings.SetServerReconnect
    /// takes the address, port and multicast value from when it reconnects.
    /// </summary>
    public static class Caching
    {
        /// <summary>
        /// The latest picked server of the kind. The load balancer's picks are not kept, so it returns
        /// null and the caller keeps the server it has.
        /// </summary>
        public static ProxySet GetLatestFeedServer(Constants.BestServer server)
        {
            return null;
        }
    }
}
