using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The opening of a call watch pane (the Ignite or XLT calls, MainWindow.CreateIgniteCallWatchToolWindow), written from
    /// its one call: the event a pane raises when it opens, with the usage module of the calls windows (the Ignite calls'
    /// ideas, under which the same opener notes its usage).
    /// </summary>
    public partial class Constants
    {
        public static event Action<Pelralix.TradeTiger.Global.TTModules> CallsWindowOpened;

        public static void IsCallsWindowOpenEvent(Pelralix.TradeTiger.Global.TTModules module)
        {
            if (CallsWindowOpened != null)
            {
                CallsWindowOpened(module);
            }
        }

        public static Pelralix.TradeTiger.Global.TTModules GetTTModule()
        {
            return Pelralix.TradeTiger.Global.TTModules.IgniteCallsIdeas;
        }
    }
}
