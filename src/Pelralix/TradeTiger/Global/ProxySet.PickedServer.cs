namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members of ProxySet that ProxySettings (SetServerReconnect, GetServers) reads from the server
    /// the load balancer picked: the port and multicast value it copies
    /// into FeedServerPort/MCastIP and TradeServerPort/MCastPort (the address is the set's ServerIP).
    /// </summary>
    public partial class ProxySet
    {
        /// <summary>The picked server's port, as text (ProxySettings keeps ports as strings).</summary>
        public string ActName { get; set; }

        /// <summary>The picked server's multicast value: the address for a feed server, the port (as text) for a trade server.</summary>
        public string ActMCast { get; set; }
    }
}
