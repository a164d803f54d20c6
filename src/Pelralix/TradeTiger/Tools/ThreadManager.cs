using System;
using System.Threading.Tasks;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Starts report work off the calling (UI) thread.
    /// </summary>
    public static class ThreadManager
    {
        public static Task CreateThreadStartTaskAction(Action action)
        {
            return Task.Factory.StartNew(action);
        }
    }
}
