using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Order
{
    public static partial class CommonFunctions
    {
        /// <summary>
        /// Shows the wait cursor while a request is being sent (MainWindow.WB, before the client selection request);
        /// it goes back to the normal cursor once the application is idle again.
        /// </summary>
        public static void ShowBusy()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new System.Action(() => Mouse.OverrideCursor = null));
        }

        /// <summary>
        /// Whether the workspace, the layout saved or loaded last (GlobalChartSettings.saveLayout), is there to hold what a
        /// watch command changed (MainWindow.mnuItemMFHideUnHide_Click, which saves into it first); the window, the command and
        /// the flag are not read.
        /// </summary>
        public static bool IsWorkSpaceSynchronized(System.Windows.Window window, string command, bool isSynchronize)
        {
            return !string.IsNullOrEmpty(Pelralix.TradeTiger.Global.GlobalChartSettings.saveLayout);
        }
    }
}
