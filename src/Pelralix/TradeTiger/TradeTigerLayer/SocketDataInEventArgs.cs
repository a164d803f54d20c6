/*
 * Carries data received on a socket connection to event handlers by pairing the connection id with
 * the raw bytes. TextB keeps the array reference it is given, so later writes to that array show
 * through.
 */
using System;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class SocketDataInEventArgs : EventArgs
    {
        private int connectionId;
        private byte[] textB;
        
        public SocketDataInEventArgs()
        {}
        
        public int ConnectionId 
        {
            get
            {
                return connectionId;
            }
            set
            {
                connectionId = value;
            }
        }
        
        public byte[] TextB
        {
            get
            {
                return textB;
            }
            set
            {
                textB = value;
            }
        }
    }
}
