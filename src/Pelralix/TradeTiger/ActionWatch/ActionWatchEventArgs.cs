using System;

namespace Pelralix.TradeTiger.ActionWatch
{
    /// <summary>
    /// Carries one subscribe/unsubscribe request text of the action watch to its listener.
    /// </summary>
    public class ActionWatchEventArgs : EventArgs
    {
        public ActionWatchEventArgs(string data)
        {
            Data = data;
        }

        public string Data { get; private set; }
    }
}
