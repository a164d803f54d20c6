using System.Windows;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Closing of the Ignite dialogs that their view models reach through the window passed as the command parameter
    /// (RiskPositionAnalyze's save and cancel).
    /// </summary>
    public static class WindowUtility
    {
        /// <summary>Closes the dialog with the given result.</summary>
        public static void DialogResultClose(Window window, bool result)
        {
            window.DialogResult = result;
        }

        /// <summary>Closes the window.</summary>
        public static void Close(Window window)
        {
            window.Close();
        }
    }
}
