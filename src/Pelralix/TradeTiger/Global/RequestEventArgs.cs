using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A request raised by a screen, with its parameters in order.
    /// </summary>
    public class RequestEventArgs : EventArgs
    {
    }
}
