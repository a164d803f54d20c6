using System.Collections.Generic;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that no file declares, written from its callers (MainWindow.9, .10, .21 and .80.Pending).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The browser pane opened last: each opening creates a new one and docks it in the document tabs.
        /// </summary>
        public ToolWindow BrowserWindow;

        /// <summary>
        /// The browser panes that are disabled while the terminal is locked or the user is logged off, and enabled again
        /// after; created on the first such pane.
        /// </summary>
        public List<ToolWindow> LstBrowserWndwWithLockUnlock;

        /// <summary>
        /// The message line above the fund transfer and EMF dashboard browsers (MainWindow.10), made anew with each pane.
        /// </summary>
        TextBlock hd;

        /// <summary>
        /// Set once the "NPS is not available" warning has been shown in a survey run; the survey run clears it
        /// (MainWindow.21).
        /// </summary>
        bool hr;
    }
}
