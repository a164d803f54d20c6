using System.Windows;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Tells whether a window has lost the keyboard focus (no element inside it holds it).
    /// </summary>
    public static class LostFocusTrigger
    {
        public static bool IsFocusLost(Window window)
        {
            return window == null || !window.IsKeyboardFocusWithin;
        }
    }
}
