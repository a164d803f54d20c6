using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The opening of a call watch pane (the Ignite or XLT calls, MainWindow.CreateIgniteCallWatchToolWindow):
    /// the event a pane raises when it opens, with the module of the calls watch that is open (the flags the
    /// opener sets, IsIgniteCallsWatchOpen and IsXltCallWatchOpen).
    /// </summary>
    public partial class Constants
    {
        public static event Action<TTModules> CallsWindowOpened;

        public static void IsCallsWindowOpenEvent(TTModules module)
        {
            if (CallsWindowOpened != null)
            {
                CallsWindowOpened(module);
            }
        }

        /// <summary>The module of the open calls watch: XLT when only the XLT calls watch is open, else Ignite.</summary>
        public static TTModules GetTTModule()
        {
            return IsXltCallWatchOpen && !IsIgniteCallsWatchOpen ? TTModules.XLT : TTModules.Ignite;
        }
    }
}
