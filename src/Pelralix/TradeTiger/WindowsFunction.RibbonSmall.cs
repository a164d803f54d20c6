using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>Tool window housekeeping of the main window (MainWindow.MenuEdit_Click).</summary>
    public class WindowsFunction
    {
        /// <summary>The one instance.</summary>
        public static WindowsFunction Instance { get; } = new WindowsFunction();

        /// <summary>
        /// Closes the tool windows of a module. No tool window records the module that opened it, so none is closed.
        /// </summary>
        public void CloseAllToolWindow(TradeTigerClient client, Constants.AlphaScreenModules module, bool isClosing)
        {
        }
    }
}
