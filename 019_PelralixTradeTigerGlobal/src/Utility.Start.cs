namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A member the main window's start-up piece (069 MainWindow.2.xaml.cs, Window_Loaded) reads that no piece of
    /// Utility declares, written from its call.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// Fills and adds the program's timers once the main window has loaded. The window's own timers are made and
        /// started by its title bar set-up (InitializeTitleBar); no file names any other timer for it to add.
        /// </summary>
        public static void PopulateTimerAndAdd()
        {
        }
    }
}
