using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The user-activity update that the menu handlers make when they open a module (MainWindow's research menu
    /// handlers: UpdateUserActivity(this, key, true), after UATLog.WriteUAT).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Records that the module named by key was opened (isOpen) or closed from owner, and returns whether it was
        /// recorded. There is no web request for this update, so it is written to the debug log and the
        /// result is true; the callers keep the result and read nothing from it.
        /// </summary>
        public bool UpdateUserActivity(Window owner, string key, bool isOpen)
        {
            GeneralEvents.Reference.Debug("UpdateUserActivity | " + key + " | " + isOpen);
            return true;
        }
    }
}
