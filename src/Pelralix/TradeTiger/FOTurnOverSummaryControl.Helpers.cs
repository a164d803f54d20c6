using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The visibility a small always-available window starts with (FOTurnOverSummaryControl's constructor): shown.
    /// </summary>
    internal static class SetControlVisibility
    {
        internal static Visibility SetVisibility()
        {
            return Visibility.Visible;
        }
    }

    /// <summary>
    /// Gives a window the visibility its setup asks for.
    /// </summary>
    internal static class ControlVisibility
    {
        internal static void SetVisibility(Window window, Visibility visibility)
        {
            window.Visibility = visibility;
        }
    }

    /// <summary>
    /// A single click on a borderless window: back to its normal state, then dragged with the mouse.
    /// </summary>
    internal static class WindowResizeDrag
    {
        internal static void ResetWindowState(Window window)
        {
            window.WindowState = WindowState.Normal;
            window.DragMove();
        }
    }
}
