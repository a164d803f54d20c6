using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Order
{
    // OrderConfirmationWindow is their one caller.

    /// <summary>The idle timeouts the trader's activity restarts, by number.</summary>
    internal static class TimeoutHelper
    {
        private static readonly Dictionary<int, DateTime> lastReset = new Dictionary<int, DateTime>();

        /// <summary>Restarts the timeout of that number from now.</summary>
        public static void Reset(int timeout) { lastReset[timeout] = DateTime.Now; }
    }

    internal static class WindowExtension
    {
        /// <summary>True while the window is among the application's open windows.</summary>
        public static bool IsWindowOpen(Window window)
        {
            return Application.Current != null && Application.Current.Windows.OfType<Window>().Contains(window);
        }
    }

    internal static class ThemeConstant
    {
        /// <summary>The confirmation window's background, the theme's brush of that key.</summary>
        public static Brush CONFIRMORDER_WINDOW_BACKGROUND
        {
            get { return Application.Current == null ? null : Application.Current.TryFindResource("CONFIRMORDER_WINDOW_BACKGROUND") as Brush; }
        }
    }
}
