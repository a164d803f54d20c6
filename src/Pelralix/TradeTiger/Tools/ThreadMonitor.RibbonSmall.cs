using System;
using System.Windows;

namespace Pelralix.TradeTiger.Tools
{
    public partial class ThreadMonitor : Window
    {
        /// <summary>
        /// True once the monitor window has closed (MainWindow.ThreadMonitorBtn_Click then opens a new one,
        /// since a closed window cannot be shown again).
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>Marks the window as closed (IsDisposed).</summary>
        protected override void OnClosed(EventArgs e)
        {
            IsDisposed = true;
            base.OnClosed(e);
        }
    }
}
