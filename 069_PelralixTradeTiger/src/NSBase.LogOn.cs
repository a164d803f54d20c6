using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The window helper the ribbon's MF items read (MainWindow.8.xaml.cs, MFAddScheme_Click).
    /// </summary>
    internal static class NSBase
    {
        /// <summary>
        /// Redraws the main window's tool window of the key before it is brought up; nothing when no tool window of the
        /// key is open.
        /// </summary>
        internal static void RefreshWindow(MainWindow window, string windowKey)
        {
            ToolWindow toolWindow = window.dockSiteMain.ToolWindows.GetToolWindow(windowKey);
            if (toolWindow != null)
                toolWindow.InvalidateVisual();
        }
    }
}
