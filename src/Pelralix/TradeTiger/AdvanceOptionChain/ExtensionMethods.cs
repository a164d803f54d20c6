using System;
using System.Windows;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// One cached no-op delegate, so that Refresh does not allocate a new one on each call.
        /// </summary>
        private static Action EmptyDelegate = delegate() { };

        /// <summary>
        /// Invoke is synchronous at Render priority. It returns only after the dispatcher has
        /// handled everything at Render priority and above, which forces the pending redraw to
        /// happen now. Calling it from a thread other than the element's blocks that thread until
        /// then.
        /// </summary>
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, EmptyDelegate);
        }

        /// <summary>
        /// Sets the value of key, adding it when the dictionary does not hold it yet.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this System.Collections.Generic.Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            dictionary[key] = value;
        }
    }
}
