namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Global;
    /// <summary>
    /// UpdateStatusBar, which CRawClient's callbacks and the client call; it is not compiled, as the OnUpdateStatusBar it
    /// queues is not.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Always queued through the dispatcher, even from the UI thread, so the status bar changes
        /// after the current work completes, not during this call.
        /// </summary>
        public void UpdateStatusBar(bool isSet, bool isAbrupt = false)
        {
            try
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                            new ThreadStart(() => OnUpdateStatusBar(isSet, isAbrupt)));
            }
            catch (Exception exc)
            {
                Logger.Logger.WriteLogFile(exc.ToString());
            }

        }
    }
}
