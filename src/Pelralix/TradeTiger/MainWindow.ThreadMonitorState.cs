namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of MainWindow that the status-bar clock (UpdateTime) the thread monitor button (ThreadMonitorBtn_Click) and the
    /// remove-all-layouts item (RemoveallLayout_Click) use.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Synchronization object.
        /// </summary>
        object syncLock = new object();

        /// <summary>
        /// The thread monitor window that ThreadMonitorBtn_Click opens; null while none is open.
        /// </summary>
        private Pelralix.TradeTiger.Tools.ThreadMonitor hj;

        /// <summary>
        /// Takes the saved-layout entries off the context menu when RemoveallLayout_Click deletes every layout.
        /// Those entries are put there only by AddContextTreeViewItem, which nothing calls, so there is none to take off.
        /// </summary>
        private void RemoveContextMenuItem()
        {
        }
    }
}
