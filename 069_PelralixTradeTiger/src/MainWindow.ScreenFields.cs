using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that no file declares, written from its callers (MainWindow.9, .10, .11, .12, .21, .43, .54, .58, .69, .71, .72, .75, .aml and .80.Pending).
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

        /// <summary>
        /// The chart menu items marked last: chart type (lg), data setting (lh) and period (li); each is unmarked (its
        /// header set back) before the next is marked (MainWindow.71 WPFChartContextMenuHighLights, MainWindow.72).
        /// </summary>
        MenuItem lg, lh, li;

        /// <summary>
        /// The option calculator pane: made and docked on first opening, found again by its key after (MainWindow.43).
        /// </summary>
        ToolWindow jn;

        /// <summary>
        /// The currency fundamental watch pane (kl) and the stock view dashboard pane (kn): made and docked on first
        /// opening, found again by their keys after (MainWindow.54).
        /// </summary>
        ToolWindow kl, kn;

        /// <summary>
        /// The ribbon item of the Ignite condition set being added to the Ignite menus (MainWindow.75).
        /// </summary>
        RibbonMenuItem jf;

        /// <summary>
        /// The folder being listed for saved workspaces or layouts (gp its path, gl the folder), the files found in it,
        /// and the count behind the "Group : n" headers of the workspace menu items (MainWindow.10, .11, .12).
        /// </summary>
        string gp;
        DirectoryInfo gl;
        FileInfo[] files;
        int gn;

        /// <summary>
        /// The hidden grid that holds the chart colour pickers, built on the UI thread at start (MainWindow.69).
        /// </summary>
        Grid xvisiblityGrid;
    }
}
