/*
 * Carries the details of a socket connection event to its handlers: the connection it concerns, a
 * text description and a numeric status code. All three are plain settable properties with no
 * validation. After the parameterless constructor they hold zero, null and zero until set.
 */
using System;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public class SocketConnectionEventArgs : EventArgs
    {
        private int connectionId;
        private string description;
        private int statusCode;
        
        public SocketConnectionEventArgs()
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
        
        public string Description 
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public int StatusCode
        {
            get
            {
                return statusCode;
            }
            set
            {
                statusCode = value;
            }
        }
    }
}
