using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.Utilities
{
    public static partial class Utilities
    {
        /// <summary>
        /// Makes the Advanced Market Watch cloud tab of a closing watch window (the dock site's WindowClosing,
        /// dockManager_WindowClosing, when ReferenceStore.AddMwTab finds none). No such tabs are kept, so there is none to make.
        /// </summary>
        public static void addNewAdMWTab(ToolWindow window, string title)
        {
        }
    }
}
