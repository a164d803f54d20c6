using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the add-scrip pane's opener (CreateAddScripToolWindow, MainWindow.Watch.2.cs) reads and that no piece
    /// declares, written from its calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Places a tool window at that point (its top-left margin) with that size; the add-scrip pane is sized and placed
        /// near the screen's centre this way before it is shown.
        /// </summary>
        private void ResizeControlToFitMargins(FrameworkElement control, Point location, Size size)
        {
            control.Margin = new Thickness(location.X, location.Y, 0, 0);
            control.Width = size.Width;
            control.Height = size.Height;
        }

        /// <summary>
        /// Shows a tool window that was added collapsed and activates it; true when it is then open.
        /// </summary>
        private bool ActivateForm(ToolWindow toolWindow)
        {
            toolWindow.Visibility = Visibility.Visible;
            toolWindow.Activate();
            return toolWindow.IsOpen;
        }
    }
}
