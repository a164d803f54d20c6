namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A member the main window's start-up (MainWindow.Window_Loaded) reads.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// Fills and adds the program's timers once the main window has loaded. The window's own timers are made and
        /// started by its title bar set-up (InitializeTitleBar); there is no other timer for it to add.
        /// </summary>
        public static void PopulateTimerAndAdd()
        {
        }
    }
}
