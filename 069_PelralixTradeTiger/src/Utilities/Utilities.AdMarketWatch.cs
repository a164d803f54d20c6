using ActiproSoftware.Windows.Controls.Docking;

namespace Pelralix.TradeTiger.Utilities
{
    public static partial class Utilities
    {
        /// <summary>
        /// Makes the Advanced Market Watch cloud tab of a closing watch window (the dock site's WindowClosing, .25, when
        /// ReferenceStore.AddMwTab finds none). No file keeps such tabs (ReferenceStore finds none), so there is none to make.
        /// </summary>
        public static void addNewAdMWTab(ToolWindow window, string title)
        {
        }
    }
}
