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
    }
}
