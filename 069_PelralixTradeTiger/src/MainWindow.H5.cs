namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of MainWindow that the status-bar clock (UpdateTime) uses, kept apart from the left-out
    /// MainWindow.xaml.cs.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Synchronization object.
        /// </summary>
        object syncLock = new object();
    }
}
