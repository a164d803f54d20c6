using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.MarketWatch;

namespace A
{
    // Call forwarders of the main window's saved-layout load (MainWindow.LoadLayout1_Click), as the comment beside
    // their call says ("windows for which JOBB is true only have their collection entry updated; the others are rebuilt from the items
    // held for that key"), with the entry's flag that MainWindow.dockManager_GotFocus reads of a loaded watch (isLoaded): JOBB.A whether the
    // tool window still shows a market watch, so needs no rebuild; WLX.A sets the watch's loaded flag.
    internal static class JOBB { internal static bool A(ToolWindow toolWindow) { return toolWindow.Content is MarketWatchControl; } }
    internal static class WLX { internal static void A(MarketWatchControl watch, bool isLoaded) { watch.isLoaded = isLoaded; } }
}
