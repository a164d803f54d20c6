using System;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Releases an element the client held (its caller, TradeTigerClient.OnTrackedElementClosed, calls it on close before
    /// it forgets the element).
    /// </summary>
    internal static class ElementHelper
    {
        /// <summary>
        /// Frees what the element holds: an element that owns resources (IDisposable) is disposed; any other
        /// element holds nothing to free.
        /// </summary>
        internal static void Release(object element)
        {
            IDisposable disposable = element as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
