using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The search action's helpers (SmartSearchViewModel.OnSearchAction calls them).
    /// </summary>
    internal static class SmartSearchUtility
    {
        /// <summary>
        /// What Enter does with a selected result of a module when no action was asked for: a scrip goes to the market
        /// watch, a research holding is sold, a position squared off, a pending order modified.
        /// </summary>
        internal static SS_ActionType GetDetaultWindowAction(SmartSearchViewModel viewModel, SS_Modules module, string selectedText)
        {
            switch (module)
            {
                case SS_Modules.SCRIP:
                case SS_Modules.CURRSCRIP:
                    return SS_ActionType.AddToMarketwatch;
                case SS_Modules.DPSR:
                    return SS_ActionType.SellFromDPSR;
                case SS_Modules.NETPOSITION:
                    return SS_ActionType.SquareOff;
                case SS_Modules.ORDERBOOK:
                    return SS_ActionType.Modify;
                default:
                    return SS_ActionType.None;
            }
        }

        /// <summary>The module a tool of the tools list opens.</summary>
        internal static SS_Modules GetModule(SS_ToolsModel item)
        {
            return item.Module;
        }
    }
}
