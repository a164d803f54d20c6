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
    /// Main window state that its handlers and builders read.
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
        /// The message line above the fund transfer and EMF dashboard browsers (CreateFundTransferWindow, CreateEMFDashBoardWindow), made anew with each pane.
        /// </summary>
        TextBlock hd;

        /// <summary>
        /// Set once the "NPS is not available" warning has been shown in a survey run; the survey run clears it
        /// (OpenSurveyLink, NpsSurvey).
        /// </summary>
        bool hr;

        /// <summary>
        /// The heatmap built last: CreateHeatMapToolWindow makes a new one on each call, wires it, registers it in the
        /// feed under its tool window key and hosts it.
        /// </summary>
        NewHitMap hitMap;

        /// <summary>
        /// The Ignite risk position dialog opened last (OpenPlan, OpenControlledPlane): made anew and shown modally on
        /// each call, then read for the plan and position chosen.
        /// </summary>
        RiskPositionAnalyzer hl;

        /// <summary>
        /// The server's market watch lists, as the last list response gave them (null until one came or when it could not
        /// be read); each name also becomes a ribbon item (ProcessLoadScripListResponse, AddServerScripListMenuItem).
        /// </summary>
        ResRetMarketWatch[] hg;

        /// <summary>
        /// The chart menu items marked last: chart type (lg), data setting (lh) and period (li); each is unmarked (its
        /// header set back) before the next is marked (WPFChartContextMenuHighLights, WPFChartMenuHighLightType).
        /// </summary>
        MenuItem lg, lh, li;

        /// <summary>
        /// The option calculator pane: made and docked on first opening, found again by its key after (CreateOptionCalcToolWindow).
        /// </summary>
        ToolWindow jn;

        /// <summary>
        /// The currency fundamental watch pane (kl) and the stock view dashboard pane (kn): made and docked on first
        /// opening, found again by their keys after (CreateCurrFundamentalWatchToolWindow, CreateStockViewToolWindow).
        /// </summary>
        ToolWindow kl, kn;

        /// <summary>
        /// The ribbon item of the Ignite condition set being added to the Ignite menus (LoadScansForAlphaScreen).
        /// </summary>
        RibbonMenuItem jf;

        /// <summary>
        /// The folder being listed for saved workspaces or layouts (gp its path, gl the folder), the files found in it,
        /// and the count behind the "Group : n" headers of the workspace menu items (ListWorkSpaceItemsOnRibbon, RemoveallLayout_Click).
        /// </summary>
        string gp;
        DirectoryInfo gl;
        FileInfo[] files;
        int gn;

        /// <summary>
        /// The hidden grid that holds the chart colour pickers, built on the UI thread at start (CreateGraphToolWindow).
        /// </summary>
        Grid xvisiblityGrid;
    }
}
