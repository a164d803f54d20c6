using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the Tools ribbon's trade journal button (MainWindow.ToolsTradeJournal_Click), the market watch
    /// menu's Add Scrip, Add Blank Row and Bulk Order (MainWindow.mnuItemAddScrip_Click, mnuItemAddBlankRow_Click,
    /// mnuItemAddBulkOrder_Click, wired by MainWindow.InitializeContextMenuEvents) and the research selection centre
    /// (ProjectHelperFunctions.LoadResearchSelectionCenter, from MainWindow.ToolsGenerateCalls_Click)
    /// read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Brings the open trade journal window (keyed Constants.WT_ID_TradeJournyReport, the key the client's
        /// reconnect pass looks for) to the front; false when none is open.
        /// </summary>
        internal bool OpenTradeJournalWindow()
        {
            return GlobalMethods.ManageWindowState(this, Constants.WT_ID_TradeJournyReport, true);
        }

        /// <summary>
        /// Docks the trade journal window when none is open (else brings it up): a read-only grid of the journal's
        /// session rows, read from the journal data file the program keeps (FoldersPath.TradeJournalDataFilePath, a
        /// binary-serialized SessionData list; no rows while the file is absent). client is accepted but not used.
        /// </summary>
        internal void CreateTradeJournalWindow(TradeTigerClient client)
        {
            OpenKeyToolWindow(Constants.WT_ID_TradeJournyReport, () => new DataGrid { IsReadOnly = true, ItemsSource = LoadTradeJournalRows() });
        }

        /// <summary>The journal's session rows from FoldersPath.TradeJournalDataFilePath; empty when it is absent or unreadable.</summary>
        private static List<SessionData> LoadTradeJournalRows()
        {
            try
            {
                string path = FoldersPath.TradeJournalDataFilePath;
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        List<SessionData> rows = new BinaryFormatter().Deserialize(stream) as List<SessionData>;
                        if (rows != null)
                            return rows;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Log(Constants.MODULE_MAIN_WINDOW, ex);
            }
            return new List<SessionData>();
        }

        /// <summary>
        /// The market watch menu's Add Scrip: opens the add-scrip pane for the focused watch (CreateAddScripToolWindow,
        /// keyed Constants.AddScripWindow, as the market watch ribbon's DisplayMarketWatch opens it, for a market watch as
        /// its sender); the scrip and list arguments are unused, as in OpenAddScripWindow.
        /// </summary>
        internal void OpenResearchWindow(MainWindow window, object scrip, object scripList)
        {
            window.CreateAddScripToolWindow(Constants.AddScripWindow);
            TradeTigerClient.Reference.AddScripWindow.OpenFrom = Constants.MarketWatch;
        }

        /// <summary>
        /// The market watch menu's Add Blank Row: adds a row with no scrip (empty scrip code, no symbol: the watch's
        /// converters paint a row without Symbol as blank) at the end of the watch's rows; the row is an NCTick, as the
        /// order report's feed queue makes its placeholder tick.
        /// </summary>
        internal void addScripBlankRow(MarketWatchControl marketWatch)
        {
            marketWatch.marketWatchItems.Add(new NCTick { ScripCode = string.Empty });
        }

        /// <summary>
        /// The market watch menu's Bulk Order, first step: opens the advance bulk order window under the key with the
        /// layout name (CreateAdvanceBulkOrderToolwindow, which makes the client's AdvanceBulkOrderWindow that the next
        /// step fills).
        /// </summary>
        internal void MethodListForOldUI(MainWindow window, string toolWndKey, string layoutName)
        {
            window.CreateAdvanceBulkOrderToolwindow(toolWndKey, layoutName);
        }

        /// <summary>
        /// The market watch menu's Bulk Order, second step: hands the watch's scrips to the open advance bulk order
        /// panel through its own request (OnGraphHeadRequest, which the client answers with SendMarketWatchRequest)
        /// under Basket_Window, whose rates the feed passes back to the panel; nothing while the panel is not made.
        /// </summary>
        internal void OpenBulkOrderWindow(UCBulkOrderNew bulkOrder, List<MarketWatchItem> items)
        {
            if (bulkOrder != null && bulkOrder.OnGraphHeadRequest != null)
                bulkOrder.OnGraphHeadRequest(items, TTModules.Basket_Window);
        }

        /// <summary>
        /// Opens the client's research call screen (ResearchCallControl, made and wired once by
        /// TradeTigerClient.InitResearchCallWindow) in the dock site, keyed by the research type, as the research call
        /// opener MainWindow.OpenResearchCallWindow opens its screen, and sets the screen's research type; true when the screen is
        /// open.
        /// </summary>
        internal bool OpenResearchCallControlWindow(TradeTigerClient client, string researchType)
        {
            client.InitResearchCallWindow();
            OpenKeyToolWindow(researchType, () => client.ResearchCallControlWindow);
            ToolWindow toolWindow = dockSiteMain.ToolWindows[researchType];
            ResearchCallControl researchCallControl = toolWindow != null ? toolWindow.Content as ResearchCallControl : null;
            if (researchCallControl == null)
                return false;
            researchCallControl.researchType = researchType;
            return true;
        }
    }
}
