using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The openers that MainWindow's ribbon handlers (rbAggregateOI_Click, ToolsTradeHunterTradingIdea_Click, ToolsTradeHunterPerformance_Click) call: the aggregate OI screen and the TradeHunter call watch and
    /// performance screens, docked in dockSiteMain under their window keys (LcDasCollection.Controls.WindowKeys) with
    /// OpenKeyToolWindow, which brings an open one to the front instead of opening a second.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The quick access toolbar's clone counter (Ribbon_Clone): each clone's name ends with its new value.</summary>
        private int ig;

        /// <summary>Notes that the module of the window key was opened (rbAggregateOI_Click), as the other menus note theirs.</summary>
        private void AddTagsForUATGA(string windowKey)
        {
            UATLog.WriteUAT(this, windowKey);
        }

        /// <summary>
        /// Shows the screen of a window key in owner's dock site (rbAggregateOI_Click: WindowKeys.AggregateOI, the
        /// client's aggregate OI control, UCAggregateOI, made on first use). True when the key names such a screen.
        /// </summary>
        private bool ShowClientInfo(MainWindow owner, string windowKey, bool show)
        {
            if (show && windowKey == LcDasCollection.Controls.WindowKeys.AggregateOI)
            {
                TradeTigerClient client = TradeTigerClient.Reference;
                owner.OpenKeyToolWindow(windowKey, () => client.UcAggregateOI ?? (client.UcAggregateOI = new UCAggregateOI()));
                return true;
            }
            return false;
        }

        /// <summary>
        /// The TradeHunter trading idea (call watch) screen, TradeHunterCalls("CallWatch"), kept as the client's
        /// tradehunterCalls (ToolsTradeHunterTradingIdea_Click); layoutName goes with the open note.
        /// </summary>
        private void th_ToolsavedLayoutSelection(string windowKey, string layoutName)
        {
            TradeTigerClient client = TradeTigerClient.Reference;
            OpenKeyToolWindow(windowKey, () => client.tradehunterCalls = new TradeHunterCalls("CallWatch"));
            // The calls (and levels) are asked for; the screen takes them as their reply comes in.
            TradeHunterBusinessObjects.Reference.SendTHDeltaDownloadCallZoneRequest();
            UATLog.WriteUAT(this, windowKey, layoutName);
        }

        /// <summary>
        /// The TradeHunter performance screen, TradeHunterCalls("Status"), kept as the client's tradehunterPerformance
        /// (ToolsTradeHunterPerformance_Click); layoutName goes with the open note.
        /// </summary>
        private void th_ToolsavedPerformanceLayoutSelection(string windowKey, string layoutName)
        {
            TradeTigerClient client = TradeTigerClient.Reference;
            OpenKeyToolWindow(windowKey, () => client.tradehunterPerformance = new TradeHunterCalls("Status"));
            UATLog.WriteUAT(this, windowKey, layoutName);
        }
    }
}
