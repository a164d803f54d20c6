using System;

namespace Pelralix.TradeTiger.TickQuery
{
    /// <summary>
    /// Arguments of the tick query's OnAction event.
    /// </summary>
    public class TickQueryEventArgs : EventArgs
    {
    }
}
