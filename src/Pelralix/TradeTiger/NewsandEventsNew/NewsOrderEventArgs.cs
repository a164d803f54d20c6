using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Event data for opening the market depth of a scrip from a news item, like the
    /// corporate-action and earnings ones.
    /// </summary>
    public class NewsOrderEventArgs : EventArgs
    {
        public string ScripCode { get; private set; }
        public string ExchangeName { get; private set; }
        public string ToHandle { get; private set; }

        public NewsOrderEventArgs(string exchangeName, string scripCode, string toHandle)
        {
            this.ExchangeName = exchangeName;
            this.ScripCode = scripCode;
            this.ToHandle = toHandle;
        }
    }
}
