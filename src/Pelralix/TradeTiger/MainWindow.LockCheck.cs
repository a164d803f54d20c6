using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the help pane's lock and hide/unhide handlers (LockUnLock_Click, HideUnHide_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The show-app-name check that HideUnHide_Click flips (checked: the active watch shows its app name column).
        /// MainWindow.xaml holds no such item; the window keeps its state here.
        /// </summary>
        internal RibbonMenuItem menuItemShowAppName = new RibbonMenuItem { IsCheckable = true };

        /// <summary>
        /// Applies the lock to one tool window: while the terminal is locked, an open window is disabled. It never enables
        /// one; after an unlock the unlock flow's own steps (LockUnlockStarted.AfterUnlocked) handle the window.
        /// </summary>
        private void DisableFormsIfLocked(ToolWindow toolWindow)
        {
            if (Constants.IsTerminalLocked && toolWindow != null)
            {
                toolWindow.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shows or hides the app name column (field AppName) of a market watch grid; a grid without that column is left as it is.
        /// </summary>
        private static void ManageAppNameColumnVisibility(GridControl grid, bool isVisible)
        {
            foreach (GridColumn column in grid.Columns)
            {
                if (column.FieldName == "AppName")
                {
                    column.Visible = isVisible;
                }
            }
        }
    }
}
