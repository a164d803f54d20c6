/*
 * Bundles one connection's id, its socket and a fixed 1024-byte receive buffer so they can be
 * passed around as one object.
 */
using System.Net.Sockets;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class StateObject 
    {
        public int ConnectionID;
        public Socket workSocket;
        public const int BufferSize = 1024;
        // Received data buffer. 
        public byte[] buffer = new byte[BufferSize];
    }
}
