using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the ribbon's handlers (MainWindow.grpShortCuts_Click, RBCapGainRpts_Click, rmiSamplePlans_Click, rmiBlankTemplates_Click) read.
    /// </summary>
    public static partial class GlobalMethods
    {
        /// <summary>Records a user action of the main window (the menu or ribbon item used) in the log.</summary>
        public static void UsedByAction(MainWindow window, string action)
        {
            TTLogger.Log("User action: " + action);
        }

        /// <summary>
        /// Brings up the main window's tool window of the key (show) or hides it; false when no tool window of the key
        /// is open.
        /// </summary>
        public static bool ManageWindowState(MainWindow window, string windowKey, bool show)
        {
            ToolWindow toolWindow = window.dockSiteMain.ToolWindows.GetToolWindow(windowKey);
            if (toolWindow == null)
                return false;
            if (show)
                toolWindow.Activate();
            else
                toolWindow.Close();
            return true;
        }

        /// <summary>Warns, before a sample or template file of the company opens, that it opens in its own program.</summary>
        public static void ShowCompanyExeWarningWindow()
        {
            CustomMessageBox.CustomMessageBox.Show("The file opens in its own program, outside " + Constants.ApplicationTitle + ".", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The window of the log-on program when it runs in this terminal (a login activated here), which the capital
        /// gain reports require. That program's window is not known here, so this returns null and the reports stay refused.
        /// </summary>
        public static Window LogOnExeNotRunningWindow()
        {
            return null;
        }
    }
}

