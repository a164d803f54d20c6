using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's handlers (MainWindow.TTRemoteSupport_Click, MenuEdit_Click, rbMentor_Click and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Path of the remote support package (TTRemoteSupport_Click: its MD5 must equal Constants.ReomtezipEncde before
        /// RemoteSupport.zip beside ij is extracted). Nothing gives it a value.
        /// </summary>
        string ik;

        /// <summary>
        /// Fills the key of the chart a new chart opens on when no market watch is open (btnNewChart_Click): the cash
        /// segment's default scrip that InitiateCashSegmentGraphKey gives, its token as the scrip code.
        /// </summary>
        private static void SetDefaultGraphKey(GraphKey graphKey)
        {
            InitiateCashSegmentGraphKey(graphKey);
            graphKey.ScripCode = graphKey.Token;
        }

        /// <summary>
        /// Opens a dynamic one click filter (screener) pane in dockSiteMain under the key, titled with the screener's
        /// name (DynamicOneClickFilters_Click): a DOCFView that the client makes, wires and keeps by the key
        /// (TradeTigerClient.CreateDocfView); the pane of a key already open is returned as it is.
        /// </summary>
        private ToolWindow CreateDOCFWindow(string key, string title, object settings, bool isFloating, string channel, string fileName, object args)
        {
            if (dockSiteMain.ToolWindows.Contains(key))
                return dockSiteMain.ToolWindows[key];
            ToolWindow toolWindow = new ToolWindow();
            toolWindow.Key = key;
            toolWindow.Title = title;
            toolWindow.CanClose = true;
            toolWindow.Content = TradeTigerClient.Reference.CreateDocfView(key);
            dockSiteMain.ToolWindows.Add(toolWindow);
            toolWindow.Activate();
            return toolWindow;
        }

        /// <summary>
        /// The record of the alpha screen modules (the ignite scanner) the ribbon's scanner and mentor items open and
        /// leave (MenuEdit_Click, rbMentor_Click), kept in the program's log.
        /// </summary>
        private static class AlphaScreenModuleHelper
        {
            /// <summary>Logs that the scanner module (its window given) opens.</summary>
            internal static void WriteModulesOpened(IgniteScanner.ScannerConditionDetWnd scanner)
            {
                TTLogger.Log("Module opened: scanner");
            }

            /// <summary>Logs that the scanner module (its window given) is left.</summary>
            internal static void WriteModulesClosed(IgniteScanner.ScannerConditionDetWnd scanner)
            {
                TTLogger.Log("Module closed: scanner");
            }
        }
    }
}
