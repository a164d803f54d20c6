using System.Collections.Generic;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that no file declares, written from its callers (MainWindow.9, .10, .11, .21, .58, .aml and .80.Pending).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The browser pane opened last: each opening creates a new one and docks it in the document tabs.
        /// </summary>
        public ToolWindow BrowserWindow;

        /// <summary>
        /// The browser panes that are disabled while the terminal is locked or the user is logged off, and enabled again
        /// after; created on the first such pane.
        /// </summary>
        public List<ToolWindow> LstBrowserWndwWithLockUnlock;

        /// <summary>
        /// The message line above the fund transfer and EMF dashboard browsers (MainWindow.10), made anew with each pane.
        /// </summary>
        TextBlock hd;

        /// <summary>
        /// Set once the "NPS is not available" warning has been shown in a survey run; the survey run clears it
        /// (MainWindow.21).
        /// </summary>
        bool hr;

        /// <summary>
        /// The heatmap built last: CreateHeatMapToolWindow makes a new one on each call, wires it, registers it in the
        /// feed under its tool window key and hosts it (MainWindow.58).
        /// </summary>
        NewHitMap hitMap;

        /// <summary>
        /// The Ignite risk position dialog opened last (OpenPlan, OpenControlledPlane): made anew and shown modally on
        /// each call, then read for the plan and position chosen (MainWindow.aml).
        /// </summary>
        RiskPositionAnalyzer hl;

        /// <summary>
        /// The server's market watch lists, as the last list response gave them (null until one came or when it could not
        /// be read); each name also becomes a ribbon item (MainWindow.80.Pending, read by MainWindow.11).
        /// </summary>
        ResRetMarketWatch[] hg;
    }
}
