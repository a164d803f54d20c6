using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the dock site's events dockManager_WindowActivated and dockManager_GotFocus read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// True while a layout closes its windows; window activations are then ignored.
        /// </summary>
        internal bool isLayoutClosing;

        /// <summary>
        /// True while the focused window is the advance add-scrip (scrip search) window rather than a market watch.
        /// </summary>
        internal bool IsAdvanceAddScrip;

        /// <summary>
        /// Auto-hidden windows that wait to be shown again when a window of the dock site is activated.
        /// </summary>
        internal List<ToolWindow> hm = new List<ToolWindow>();

        /// <summary>
        /// The appSettings entry IsLaunchMiscellanousInNewWindow: whether the miscellaneous report opens in a window
        /// of its own (null when unset).
        /// </summary>
        internal bool? IsLaunchMiscellanousInNewWindow
        {
            get
            {
                bool value;
                return bool.TryParse(ConfigurationManager.AppSettings["IsLaunchMiscellanousInNewWindow"], out value) ? value : (bool?)null;
            }
        }

        /// <summary>
        /// Whether the market watch's auto refresh can be used (the focused watch holds scrips).
        /// </summary>
        internal bool IsMWAutoRefreshEnabled { get; private set; }

        /// <summary>
        /// Whether the strategy watch's auto refresh can be used (the focused watch holds scrips).
        /// </summary>
        internal bool IsStgyMWAutoRefreshEnabled { get; private set; }

        /// <summary>
        /// Whether the mutual fund watch's auto refresh can be used (the focused watch shows rows).
        /// </summary>
        internal bool IsMFMWAutoRefreshEnabled { get; private set; }

        /// <summary>
        /// Adds the learn button to the header of an activated window, keyed by the window's own key.
        /// </summary>
        public ButtonBase AddLearnIconInHeader(ToolWindow toolWindow)
        {
            return AddLearnIconInHeader(toolWindow, toolWindow == null ? null : toolWindow.Key, string.Empty);
        }

        /// <summary>
        /// Shows the order book (the ribbon's order report).
        /// </summary>
        private void DisplayOrderBook()
        {
            ROrders_Click(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Shows the segment of an order window in its header.
        /// </summary>
        private void UpdateOrderTitle(ToolWindow toolWindow, string segment)
        {
            toolWindow.Header = toolWindow.Title + " - " + segment;
        }

        /// <summary>
        /// Makes the chart of the activated window, when the graph collection holds it, the client's focused chart.
        /// </summary>
        private void ActivateChart(string title)
        {
            GraphContainer graph;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.TryGetValue(title, out graph))
            {
                TradeTigerClient.Reference.LastFocusChart = graph;
            }
        }

        /// <summary>
        /// Shows again the auto-hidden windows held in hm and empties it.
        /// </summary>
        private void RestoreAutoHideWindows()
        {
            foreach (ToolWindow toolWindow in hm.ToList())
            {
                toolWindow.Activate();
            }
            hm.Clear();
        }

        /// <summary>
        /// Logs the activation step and the document window focused last, which the activation's switch then reads.
        /// </summary>
        private void SetToolWindowFocusToLastFocusedDocument(string source)
        {
            Logger.Logger.WriteToLogDebug(source + ": " + Constants.LastFocusedDocumentWindow);
        }

        /// <summary>
        /// Enables or disables the market watch's auto refresh.
        /// </summary>
        private void ToggleAutoRefreshMWControls(bool isEnabled)
        {
            IsMWAutoRefreshEnabled = isEnabled;
        }

        /// <summary>
        /// Enables or disables the strategy watch's auto refresh.
        /// </summary>
        private void ToggleAutoRefreshStgymwControls(bool isEnabled)
        {
            IsStgyMWAutoRefreshEnabled = isEnabled;
        }

        /// <summary>
        /// Enables or disables the mutual fund watch's auto refresh.
        /// </summary>
        private void ToggleAutoRefreshMFMWControls(bool isEnabled)
        {
            IsMFMWAutoRefreshEnabled = isEnabled;
        }

        /// <summary>
        /// Floats a docked window into a window of its own (isDocked false) or docks it again.
        /// </summary>
        private void SetWindowState(ToolWindow toolWindow, bool isDocked)
        {
            if (isDocked)
            {
                toolWindow.Dock(tabbedMdiContainer, Direction.Content);
            }
            else
            {
                toolWindow.Float(new Point(), toolWindow.FloatingSize);
            }
        }

        /// <summary>
        /// The company details window's key and its reveal, as the activation reads them.
        /// </summary>
        private static class CommonControlUtility
        {
            /// <summary>
            /// The key of the company details window ("COM_DETAIL_PANEL", as the client opens it).
            /// </summary>
            internal static string LogoColorChange()
            {
                return "COM_DETAIL_PANEL";
            }
        }

        /// <summary>
        /// The company details window's chart, shown again when its window is focused again.
        /// </summary>
        private sealed class ShareHolderPattern
        {
            private static readonly ShareHolderPattern instance = new ShareHolderPattern();

            internal static ShareHolderPattern GetInstance()
            {
                return instance;
            }

            /// <summary>
            /// Activates the company details window when it is open.
            /// </summary>
            internal void revealChart()
            {
                ToolWindow toolWindow = Reference.dockSiteMain.ToolWindows.FirstOrDefault(window => window.Name == CommonControlUtility.LogoColorChange());
                if (toolWindow != null)
                {
                    toolWindow.Activate();
                }
            }
        }
    }
}
