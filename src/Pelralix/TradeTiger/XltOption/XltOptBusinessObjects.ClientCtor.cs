namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>The client that the XLT option business objects are handed by the client's constructor, and the state of their server.</summary>
    public partial class XltOptBusinessObjects
    {
        /// <summary>The client, set by its constructor before the request and update handlers are attached.</summary>
        public static Pelralix.TradeTiger.TradeTigerClient TTClient;

        /// <summary>The state of the XLT option server's connection; Disconnected until it is set.</summary>
        public Pelralix.TradeTiger.TradeTigerClient.ServerConnectionStatus ServerStatus { get; set; }
    }
}
