namespace TTConnectionInfo
{
    /// <summary>
    /// The servers of the connection info, by ISP: ProxySettings keeps one CServerInfo per ISP and
    /// takes the feed and trade server names of the one chosen.
    /// </summary>
    public class ServerList
    {
        public class CServerInfo
        {
            public string FServerName { get; set; }

            public string TServerName { get; set; }
        }
    }
}
