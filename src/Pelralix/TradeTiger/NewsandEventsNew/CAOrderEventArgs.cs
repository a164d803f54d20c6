/*
 * Event data that carries an exchange name, a scrip code and an optional handling string to event
 * subscribers; each value is set only through a constructor, because every setter is private.
 */
using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class CAOrderEventArgs:EventArgs
    {
        /// <summary>
        /// ToHandle stays null when this overload is used, so handlers must check it before reading
        /// it.
        /// </summary>
        public CAOrderEventArgs(string exchangeName, string scripCode)
        {
            ExchangeName = exchangeName;
            ScripCode = scripCode;
        }

        public CAOrderEventArgs(string exchangeName, string scripCode, string toHandle)
        {
            ExchangeName = exchangeName;
            ScripCode = scripCode;
            ToHandle = toHandle;
        }
        private string _scripCode;
        public string ScripCode
        {
            get { return _scripCode; } 
            private set { _scripCode = value; }
        }

        private string _exchangeName;
        public string ExchangeName
        {
            get { return _exchangeName; }
            private set { _exchangeName = value; }
        }

        private string _toHandle;
        public string ToHandle
        {
            get { return _toHandle; }
            private set { _toHandle = value; }
        }
    }
}
