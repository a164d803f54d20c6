using System;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.View
{
    /// <summary>
    /// The hit list watch's interval tabs, as IgniteHitListWatch.tbcSelector_SelectionChanged uses them: the tab state
    /// (MainVM), the interval a tab stands for and the watch's refresh for a tab.
    /// </summary>
    internal static class MClient
    {
        /// <summary>The watch's tab state: the active interval tab and the one before it.</summary>
        internal static IgniteWatchTabs MainVM = new IgniteWatchTabs();

        /// <summary>The interval a tab stands for: its header number (the watch's tab headers are numbers).</summary>
        internal static int GetTimeInterval(IgniteWatchTabs vm, string tab)
        {
            return Convert.ToInt32(tab);
        }

        /// <summary>
        /// Refreshes the watch of module and tab for the active tab: the level subscriptions are sifted again
        /// (IgniteBusinessObjects.AddSubsUnsubForLevels, as IgniteHitsVM.LoadHLData refreshes the level watch).
        /// </summary>
        internal static void Enqueue(IgniteWatchTabs vm, Constants.eAccessModule module, eIgnitetabs tab)
        {
            IgniteBusinessObjects.IgcBusinessObjects.AddSubsUnsubForLevels(module, tab);
        }
    }

    /// <summary>
    /// The tab state of the hit list watch (MClient.MainVM): the active and previous interval tabs.
    /// </summary>
    internal class IgniteWatchTabs
    {
        public string ActiveIgniteTab { get; set; }
        public string PreviousIgniteTab { get; set; }
    }

    /// <summary>
    /// The hit list grid's saved layout, as IgniteHitListWatch.grdIndra_Loaded uses it: restored under the grid's
    /// Name as the other Ignite watches restore theirs (IgniteGlobalMethods.RestoreGridLayout).
    /// </summary>
    internal static class MIgnite
    {
        /// <summary>The layout settings of a grid.</summary>
        internal static IgniteGridSettings GetGridSettings(GridControl grid)
        {
            return new IgniteGridSettings();
        }
    }

    /// <summary>The saved layout of an Ignite grid (MIgnite.GetGridSettings).</summary>
    internal class IgniteGridSettings
    {
        /// <summary>Restores the grid's saved layout under its Name.</summary>
        public void ApplySettings(GridControl grid)
        {
            IgniteGlobalMethods.RestoreGridLayout(grid.Name, grid);
        }
    }
}
