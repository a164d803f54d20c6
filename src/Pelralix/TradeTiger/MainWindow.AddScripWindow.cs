using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the strategy and AmiBroker ribbon handlers (MainWindow.AddScriptList_click, HomeStgyMarketWatch_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the add strategy scrip window (CreateStgyAddScripToolWindow, keyed kAddStrategyScrip) that the AmiBroker and
        /// strategy tabs' add-scrip buttons show; the arguments are unused.
        /// </summary>
        void OpenAddScripWindow(object scrip = null, object scripList = null)
        {
            CreateStgyAddScripToolWindow(Constants.kAddStrategyScrip);
        }
    }
}
