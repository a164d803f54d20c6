using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A request raised by a screen, with its parameters in order (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public class RequestEventArgs : EventArgs
    {
    }
}
