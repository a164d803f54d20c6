using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.Login
{
    /// <summary>
    /// The ignite scanner's panel of the main window, which the ribbon's scanner, scan edit and mentor items open
    /// (MainWindow.rbScannerNew_Click, rbMenuEdit_Click, rbMentor_Click).
    /// </summary>
    public static class MiniPanel3
    {
        /// <summary>
        /// Shows the client's ignite scanner window (TradeTigerClient.ScannerCondition) in the main window's tool window of
        /// the key, made and docked the first time, in mentor mode when isMentor is set (the mentor item only), else in the
        /// user layout (IsUser: the scan tree and the set list bound to the kept scans, the condition tab shown). The other
        /// arguments, false and null from every caller, change nothing here.
        /// </summary>
        public static void ShowIgnScannerStats(MainWindow window, string key, bool isFloating, bool isMentor, object args, bool isViaShortCut)
        {
            IgniteScanner.ScannerConditionDetWnd scanner = TradeTigerClient.Reference.ScannerCondition;
            if (scanner == null)
                return;
            scanner.IsMentor = isMentor;
            if (!isMentor)
            {
                scanner.IsUser(false);
            }
            if (window.dockSiteMain.ToolWindows.Contains(key))
                return;
            ToolWindow toolWindow = new ToolWindow();
            toolWindow.Key = key;
            toolWindow.Title = key;
            toolWindow.CanClose = true;
            toolWindow.Content = scanner;
            window.dockSiteMain.ToolWindows.Add(toolWindow);
        }
    }
}
