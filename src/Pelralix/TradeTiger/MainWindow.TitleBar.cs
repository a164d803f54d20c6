using System;
using System.Windows;
using System.Windows.Input;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the title bar's handlers (MainWindow.TitleBar_MouseLeftButtonDown, btnMaximize_Click,
    /// btnRestore_Click, wired by InitializeTitleBar) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The subscription refresh queued after the window has been sized to the work area: the chart hosts are given
        /// the window's state again, as on a state change (MainWindow_StateChanged), since sizing to the work area
        /// changes no WindowState.
        /// </summary>
        private void SubscribeAllExchange()
        {
            MainWindow_StateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The subscription refresh queued after the window has taken its restored size: the same refresh as
        /// SubscribeAllExchange.
        /// </summary>
        private void RestoreSubscribeAllExchange()
        {
            SubscribeAllExchange();
        }

        /// <summary>
        /// The title bar's window moves: a left press on the title bar drags the window while the button is held
        /// (DragMove, which throws InvalidOperationException when the button is not down; the handler catches it).
        /// </summary>
        private static class WindowExtensions
        {
            /// <summary>The press on the title bar of the restored window: the window is set to its normal state and dragged.</summary>
            internal static void RestoreWindow(Window window)
            {
                if (window.WindowState != WindowState.Normal)
                    window.WindowState = WindowState.Normal;
                window.DragMove();
            }

            /// <summary>The press on the title bar of the window that fills the work area: the window under the press is dragged.</summary>
            internal static void DragWindowfun(MouseButtonEventArgs e, bool isDrag)
            {
                Window window = Window.GetWindow(e.Source as DependencyObject);
                if (isDrag && window != null && e.LeftButton == MouseButtonState.Pressed)
                    window.DragMove();
            }
        }
    }
}
