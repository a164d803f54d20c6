using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The window helper the ribbon's MF items read (MainWindow.MFAddScheme_Click).
    /// </summary>
    internal static class NSBase
    {
        /// <summary>
        /// Makes the main window's tool window of the key ready before it is brought up. The MF add-scheme window
        /// (Constants.frmMFAddScheme) is the client's scheme picker (TradeTigerClient.InitializeMFAddScripWindow, made
        /// on first use and docked under its key) given the MF scheme master the feed keeps
        /// (FeedServerExchanges.MFExchange); any other open tool window of the key is redrawn.
        /// </summary>
        internal static void RefreshWindow(MainWindow window, string windowKey)
        {
            ToolWindow toolWindow = window.dockSiteMain.ToolWindows.GetToolWindow(windowKey);
            if (windowKey == Constants.frmMFAddScheme)
            {
                TradeTigerClient client = TradeTigerClient.Reference;
                client.InitializeMFAddScripWindow();
                if (client.MFAddScripWindow == null)
                    return;
                if (client.FeedServerExchanges != null && client.FeedServerExchanges.MFExchange != null)
                    client.MFAddScripWindow.SetMasterScrip(client.FeedServerExchanges.MFExchange.DicScripMaster);
                if (toolWindow == null)
                {
                    toolWindow = new ToolWindow();
                    toolWindow.Key = windowKey;
                    toolWindow.Title = windowKey;
                    toolWindow.CanClose = true;
                    toolWindow.Content = client.MFAddScripWindow;
                    window.dockSiteMain.ToolWindows.Add(toolWindow);
                }
                return;
            }
            if (toolWindow != null)
                toolWindow.InvalidateVisual();
        }
    }
}
