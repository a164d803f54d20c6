using System.Windows;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// The window helpers the error report window calls: closing it and setting its caption.
    /// </summary>
    public static class WindowExtensions
    {
        public static void SafeClose(this Window window)
        {
            window.Close();
        }

        public static void ChangeTitle(this Window window, string title)
        {
            window.Title = title;
        }
    }

    /// <summary>
    /// Moves the keyboard focus to the first element of a window that takes it (on opening and on F10).
    /// </summary>
    public static class FocusFirstElementInWindow
    {
        public static void SetFocusToFirstChild(Window window)
        {
            window.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }
    }
}
