using Pelralix.RawSocket;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Socket link to the trading server (TradingServer.PrimSClient and SecSClient): a raw socket
    /// with the host and port that TradingServer sets before it connects.
    /// </summary>
    public partial class CRawSClient : RawSocketClient
    {
        public string RemoteHost { get; set; }

        public int RemotePort { get; set; }
    }
}
