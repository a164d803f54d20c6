/*
 * Handles the chart's main tool menu clicks by finding the parent GraphContainer and asking it to
 * run a named action, logging any exception instead of letting it leave the event handler. Most of
 * the work is in the Load handler. It binds the control to its parent container and hides a group
 * of mode and call items. It then turns items back on step by step from module access flags,
 * global flags, chart mode and user settings, so later steps can override earlier ones. It also
 * fills the chart book, market watch, time frame, chart type and indicator menus and subscribes to
 * last viewed time frame changes. Public helpers resize tool strip icons, sync the linking checks,
 * rebuild the chart book list and move favorite refreshes onto the UI thread.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Form Event

        /// <summary>
        /// Raises the price alert action. Unlike most handlers here, it returns quietly when the
        /// parent is not a GraphContainer or when the container's Tag is not a docking ToolWindow.
        /// </summary>
        private void stripMenuItemAlertPriceToolBoxMain_Click(object sender, EventArgs e)
        {
            try
            {
                // The "as" cast yields null rather than throwing when the control sits under
                // another parent, which the check below relies on.
                graphContainer = this.Parent as GraphContainer;
                if (graphContainer == null)
                {
                    return;
                }
                // The container's Tag must hold the docking ToolWindow that hosts this chart; its
                // Name is what the line below publishes.
                ActiproSoftware.Windows.Controls.Docking.ToolWindow toolWindow = (graphContainer.Tag) as ActiproSoftware.Windows.Controls.Docking.ToolWindow;
                if (toolWindow == null)
                {
                    return;
                }

                // Must be set before PerformAction so the action can find which chart window
                // raised the alert.
                Constants.RecentlyOpenedGraph = toolWindow.Name;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.ScanPriceAlert);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemAlertPriceToolBoxMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Uses the same null-checked parent lookup as the alert handler but skips the ToolWindow
        /// step, because nothing is published before this action.
        /// </summary>
        private void stripMenuItemTargetToolBoxMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = this.Parent as GraphContainer;
                if (graphContainer == null)
                {
                    return;
                }

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.TargetToolbox);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemTargetToolBoxMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Casts the parent directly. A parent of another type throws InvalidCastException, which
        /// is logged, rather than returning silently.
        /// </summary>
        private void stripMenuItemTrendLineToolBoxMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;
                // SelectedTool is cast through object to TTTrendLineNew. A non-null selection of
                // any other type throws here, so the action below is skipped and only a log entry
                // remains. A null selection passes through as null.
                GeneralMethods.SetSelectedTrendLine(graphContainer, (TTTrendLineNew)(object)graphContainer.SelectedTool);

                // Runs only after SetSelectedTrendLine has returned, so the selection is
                // registered before the trend line action starts.
                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.TrendLineToolbox);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemTrendLineToolBoxMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// The handlers from here down share one shape: a direct parent cast, one PerformAction
        /// call with its own action name, and a catch that logs the exception text.
        /// </summary>
        private void stripMenuItemStopLossToolBoxMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.SLToolbox);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemStopLossToolBoxMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Entry tool action; a non-GraphContainer parent ends in the catch.
        /// </summary>
        private void stripMenuItemEntryToolBoxMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.EntryToolbox);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemEntryToolBoxMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Removes drawn tools through the container's RemoveToolBox action.
        /// </summary>
        private void stripMenuItemRemoveToolMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.RemoveToolBox);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'stripMenuItemRemoveToolMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Demand and supply zones are separate actions, each with its own handler.
        /// </summary>
        private void tsDemandZoneMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.DemandZone);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsDemandZoneMain_Click'. " + ex.ToString());
            }
        }

        private void tsSupplyZoneMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.SupplyZone);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsSupplyZoneMain_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Chart timer action, started from the main menu.
        /// </summary>
        private void tsMainMenuChartTimer_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.Timer);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsMainMenuChartTimer_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Indicator removal and indicator addition are two distinct actions on the same container.
        /// </summary>
        private void tsMainMenuChartRemoveInd_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.RemoveIndicator);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsMainMenuChartRemoveInd_Click'. " + ex.ToString());
            }
        }

        private void tsMainMenuChartIndicator_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;

                bool isExecuted = graphContainer.PerformAction(Constants.ActionName.Indicator);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsMainMenuChartIndicator_Click'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Opens the add-note flow through GeneralMethods directly instead of PerformAction,
        /// passing null for both of its other arguments.
        /// </summary>
        private void tsAddNoteMain_Click(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;
                GeneralMethods.ShowAddNote(graphContainer, null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'tsMainMenuChartTimer_Click'. " + ex.ToString());
            }
        }

        #endregion Form Event

        #region Disable Controls
        /// <summary>
        /// Hides the mode, update and IG and XLT call items for every user. The Load handler calls
        /// this first and then shows items per access right, so any item added here starts hidden
        /// unless a later step turns it on.
        /// </summary>
        private void DisableControlsPerMode()
        {
            tsMode.Visible = false;
            tsCurrentMode.Visible = false;
            tsUpdate.Visible = false;
            tsIGTools.Visible = false;
            tsGenerateIGCall.Visible = false;
            tsUpdateIGCall.Visible = false;
            tsGenerateIGLevel.Visible = false;
            tsUpdateIGLevel.Visible = false;
            tsGenerateXltCall.Visible = false;
            tsUpdateXLTCall.Visible = false;
        }
        #endregion Disable Controls

        /// <summary>
        /// Reads TopBarSize from user settings and sets the tool strip icons five pixels smaller on
        /// each side. For example, a setting of 30 gives 25 by 25 images.
        /// </summary>
        public void SetTopBarSize()
        {
            try
            {
                int size;
                decimal topBarSize = UserSettings.Instance.TopBarSize;
                // Converting through the string means a fractional setting such as 30.5 fails to
                // parse as an Int32. It then lands in the catch, and the previous image size stays
                // in place.
                size = Convert.ToInt32(topBarSize.ToString());

                toolStripChartToolsMenuVisible.ImageScalingSize = new Size(size - 5, size - 5);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'SetTopBarSize'. " + ex.ToString());
            }
        }

        #region Load Event

        /// <summary>
        /// Runs when the control loads and assumes its parent is a GraphContainer. Any exception,
        /// including a failed cast or a missing module key, stops the rest of the setup at that
        /// point and is only logged. Items further down then keep their designer defaults.
        /// </summary>
        private void GraphBaseContainer_Load(object sender, EventArgs e)
        {
            try
            {
                graphContainer = (GraphContainer)this.Parent;
                // Registers this container as the active graph before any menu state is built.
                GeneralMethods.SetActiveGraph(graphContainer);
                tsUpdate.Enabled = true;
                graphContainer = (GraphContainer)this.Parent;
                GeneralMethods.SetFormProperties(this);
                // The date range submenu is shown only for historical chart data and hidden for
                // every other data type.
                if (graphContainer.GraphKey.DataType == Constants.GraphDataType.Historical)
                {
                    tsDateRangeSub.Visible = true;
                }
                else
                {
                    tsDateRangeSub.Visible = false;
                }
                // Resetting here means the access blocks below start from hidden items and only
                // hide one again where they say so.
                DisableControlsPerMode();

                // With CHART_TOOLS access, MyAnalysis mode gets the generate IG level item, while
                // every other mode gets the update IG level item.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.CHART_TOOLS))
                {
                    tsMode.Visible = true;
                    tsCurrentMode.Visible = true;
                    tsUpdate.Visible = true;
                    if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        tsGenerateIGLevel.Visible = true;
                    }
                    else
                    {
                        tsUpdateIGLevel.Visible = true;
                        tsUpdate.Visible = true;
                    }
                }
                else if (!UserInfo.HasModuleAccess(Constants.eAccessModule.CHART_TOOLS))
                {
                    // This branch reads the DicModule entry directly, whereas SetModeVisibility
                    // guards the same kind of lookup with ContainsKey.
                    if (UserInfo.DicModule[Constants.eAccessModule.CHART_TOOLS])
                    {
                        tsMode.Visible = true;
                        tsCurrentMode.Visible = true;
                        tsUpdate.Visible = true;
                        if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                        {
                            tsUpdate.Visible = false;
                        }
                        else
                        {
                            tsUpdate.Visible = true;
                        }
                    }
                }
                // With XLT_COSTAR access, MyAnalysis shows generate, XLTCalls shows update, and
                // any other mode hides both XLT call items.
                if (UserInfo.HasModuleAccess(Constants.eAccessModule.XLT_COSTAR))
                {
                    tsMode.Visible = true;
                    tsCurrentMode.Visible = true;
                    tsUpdate.Visible = true;
                    if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        tsGenerateXltCall.Visible = true;
                    }
                    else if (graphContainer.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                    {
                        tsUpdateXLTCall.Visible = true;
                    }
                    else
                    {
                        tsGenerateXltCall.Visible = false;
                        tsUpdateXLTCall.Visible = false;
                    }
                }
                // This block runs when PARAMETERS access is absent. In MyAnalysis it hides
                // tsUpdate again, overriding what the blocks above set.
                if (!UserInfo.HasModuleAccess(Constants.eAccessModule.PARAMETERS))
                {
                    tsMode.Visible = true;
                    tsCurrentMode.Visible = true;
                    tsUpdate.Visible = true;
                    if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                    {
                        tsUpdate.Visible = false;
                    }
                    else
                    {
                        tsUpdate.Visible = true;
                    }
                }

                // The IG tools item is always visible; only its Enabled state follows the global
                // IsIGToolsEnabled flag.
                tsIGTools.Visible = true;
                if (Constants.IsIGToolsEnabled)
                {
                    tsIGTools.Enabled = true;
                }
                else
                {
                    tsIGTools.Enabled = false;
                }
                // The setting is compared with the exact string "True", so "true" or any other
                // value takes the else branch.
                if (UserSettings.Instance.MousePointer == "True")
                {
                    tsMousePointerMain.Text = "Hide Pointer";
                    tsMousePointerMain.Image = Pelralix.TradeTiger.Chart.Properties.Resources.showpointer;
                }
                else
                {
                    tsMousePointerMain.Text = "True";
                    tsMousePointerMain.Image = Pelralix.TradeTiger.Chart.Properties.Resources.hidepointer;
                }

                // The zone and remove items are hidden only when all three flags are false.
                // Otherwise, each main item's visibility comes from IsToolMenuVisible, which
                // receives the item's Text, so changing a Text changes the lookup it gets.
                if (!Constants.IsAllToolsEnabled
                    && !UserInfo.DicModule[Constants.eAccessModule.XLT_IGNITE_CHART]
                    && !UserInfo.DicModule[Constants.eAccessModule.XLT_MAK_CHART])
                {
                    tsDemandZoneMain.Visible = false;
                    tsSupplyZoneMain.Visible = false;
                    tsDemandZoneSub.Enabled = false;
                    tsSupplyZoneSub.Enabled = false;

                    tsRemoveToolsMain.Visible = false;
                }
                else
                {
                    tsDemandZoneMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsDemandZoneMain.Text);
                    tsSupplyZoneMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsSupplyZoneMain.Text);
                    tsDemandZoneSub.Enabled = true;
                    tsSupplyZoneSub.Enabled = true;

                    tsEntryM1.Visible = GeneralMethods.IsToolMenuVisible(this, tsEntryM1.Text);
                    tsStoplossMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsStoplossMain.Text);
                    tsTargetMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsTargetMain.Text);
                    tsEntrySub.Visible = true;
                    tsStopLossSub.Visible = true;
                    tsTargetSub.Visible = true;

                    tsRemoveToolsMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsRemoveToolsMain.Text);
                }

                string scripName = graphContainer.ScripName;
                // Templates are reloaded and the temporary call list is emptied, so a reloaded
                // chart starts with no temporary calls.
                LoadChartTemplates();
                lstTempCalls.Clear();
                tsMTM.Visible = false;
                // Reassigns zone, entry, stop loss and target visibility, overriding the block
                // above. For example, a user with only XLT_MAK_CHART passes that check, but here
                // evaluates false || (false || false). The zone items therefore end hidden.
                if (UserInfo.DicModule[Constants.eAccessModule.XLT_IGNITE_CHART] || (Constants.IsResearchUser || UserInfo.DicModule[Constants.eAccessModule.IGNITE_CHART]))
                {
                    tsDemandZoneMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsDemandZoneMain.Text);
                    tsSupplyZoneMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsSupplyZoneMain.Text);
                    tsEntryM1.Visible = GeneralMethods.IsToolMenuVisible(this, tsEntryM1.Text);
                    tsStoplossMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsStoplossMain.Text);
                    tsTargetMain.Visible = GeneralMethods.IsToolMenuVisible(this, tsTargetMain.Text);
                    tsDemandZoneSub.Visible = true;
                    tsSupplyZoneSub.Visible = true;
                    tsRemoveIgniteToolsSub.Visible = true;
                }
                else
                {
                    tsDemandZoneMain.Visible = false;
                    tsSupplyZoneMain.Visible = false;
                    tsEntryM1.Visible = false;
                    tsStoplossMain.Visible = false;
                    tsTargetMain.Visible = false;
                    tsDemandZoneSub.Visible = false;
                    tsSupplyZoneSub.Visible = false;
                    tsRemoveIgniteToolsSub.Visible = false;
                }
                // Chart books are added only when at least one book has an ApplicationId. Inside,
                // every preconfigured book is added, including one whose own ApplicationId is
                // empty.
                if (UserSettings.Instance.ocChartBooks.Count(booklet => (!string.IsNullOrEmpty(booklet.ApplicationId))) > 0)
                {
                    foreach (ChartBooklet booklet in UserSettings.Instance.ocChartBooks)
                    {
                        if (booklet.IsPreconfigured)
                        {
                            ToolStripMenuItem menuItem = new ToolStripMenuItem();
                            menuItem.Tag = booklet;
                            // The parts are joined with no separator. For example, name "BookA"
                            // and id "12" give "BookAPreconfigured Link-12".
                            menuItem.Text = booklet.ChartBookName + "Preconfigured Link-" + booklet.ApplicationId;
                            menuItem.Click += new EventHandler(ChartBookMenuItem_Click);
                            int matchCount = 0;
                            // The foreach casts each drop-down item to ToolStripMenuItem, so a
                            // separator or other item type in this list would throw.
                            foreach (ToolStripMenuItem existingItem in tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems)
                            {
                                if (existingItem.Text == menuItem.Text)
                                    matchCount++;
                            }
                            // ContainsKey matches item Names, and the new item has none. The text
                            // count is therefore what keeps a second Load from adding the same
                            // book twice.
                            if (!tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.ContainsKey(menuItem.Text) && matchCount == 0)
                            {
                                int index = tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.Add(menuItem);
                            }
                        }
                    }
                }

                // When the current market watch reads "Fullscreen", the container's page list is
                // replaced with the saved last viewed charts. A null saved list leaves it empty.
                if (tsCurrentMarketWatch.Text == "Fullscreen")
                {
                    graphContainer.lstChartPage.Clear();
                    if (UserSettings.Instance.lstLastViewd10Charts != null)
                    {
                        foreach (ChartPage chartPage in UserSettings.Instance.lstLastViewd10Charts)
                        {
                            graphContainer.lstChartPage.Add(chartPage);
                        }
                    }
                }
                // ChartPlayEnabled must equal "Y" exactly. When play is enabled, the play and
                // pause buttons mirror whether the container's timer is running.
                if (string.Equals(UserSettings.Instance.ChartPlayEnabled, "Y"))
                {
                    if (!graphContainer.aTimer.Enabled)
                    {
                        tsPlay.Visible = true;
                        tsPause.Visible = false;
                        // The mode is set to true when the timer is stopped or play is disabled.
                        // It is set to false only when the timer runs in MyAnalysis. A running
                        // timer in another mode leaves the mode unchanged.
                        GeneralMethods.SetChartMode(this, true);
                    }
                    else
                    {
                        tsPause.Visible = true;
                        tsPlay.Visible = false;
                        if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                        {
                            GeneralMethods.SetChartMode(this, false);
                        }
                    }
                }
                else
                {
                    tsPlay.Visible = false;
                    tsPause.Visible = false;
                    GeneralMethods.SetChartMode(this, true);
                }
                // Needs graphContainer already assigned, because it reads ChartMode to decide
                // whether the saved market watch submenu is enabled.
                FillChartMarketWatchMenuList();
                if (ChartSettings.Instance.ocLastViewed4TimeFrames != null)
                {
                    // Each Load run adds another handler to this shared collection. The
                    // subscription also keeps this control reachable from the settings object for
                    // as long as it stays attached.
                    ChartSettings.Instance.ocLastViewed4TimeFrames.CollectionChanged += new NotifyCollectionChangedEventHandler(LastViewedTimeFrames_CollectionChanged);
                }
                // SetModeVisibility runs between the menu fills and makes the final choice for
                // tsMode and tsCurrentMode, replacing the access-based choices above. Only the
                // CHART_TOOLS step below can show tsMode again.
                GeneralMethods.FillTimeFrameMenus(this);
                GeneralMethods.FillChartTypeMenus(this);
                SetModeVisibility();
                GeneralMethods.FillIndicatorMenus(this);
                // Copies text, tooltip and image from the container's own volume menu, so this
                // item shows that menu's state at load time.
                mnuVolumeMain.Text = graphContainer.mnuVolume.Text;
                mnuVolumeMain.ToolTipText = graphContainer.mnuVolume.Text;
                mnuVolumeMain.Image = graphContainer.mnuVolume.Image;
                // Reads the CHART_TOOLS entry of DicModule rather than HasModuleAccess. It decides
                // IG levels and copy-to, and shows tsMode even if SetModeVisibility hid it.
                if (UserInfo.DicModule[Constants.eAccessModule.CHART_TOOLS])
                {
                    tsMode.Visible = true;
                    iGLevelsToolStripMenuItem.Visible = true;
                    tsCopyTo.Visible = true;
                }
                else
                {
                    iGLevelsToolStripMenuItem.Visible = false;
                    tsCopyTo.Visible = false;
                }
                // The first panel holding a strip decides the alignment, checked top, bottom,
                // left, then right. Horizontal panels get TopLeft and vertical ones get
                // MiddleCenter. If no panel holds a strip, the alignment is unchanged.
                if (ChartContentContainer.TopToolStripPanel.Controls.Count > 0)
                {
                    tsCurrentMode.TextAlign = ContentAlignment.TopLeft;
                }
                else if (ChartContentContainer.BottomToolStripPanel.Controls.Count > 0)
                {
                    tsCurrentMode.TextAlign = ContentAlignment.TopLeft;
                }
                else if (ChartContentContainer.LeftToolStripPanel.Controls.Count > 0)
                {
                    tsCurrentMode.TextAlign = ContentAlignment.MiddleCenter;
                }
                else if (ChartContentContainer.RightToolStripPanel.Controls.Count > 0)
                {
                    tsCurrentMode.TextAlign = ContentAlignment.MiddleCenter;
                }
                // Hides the zone and ignite removal sub items only when XLT_IGNITE_CHART is false,
                // the user is not a research user, XLT_MAK_CHART is true and IGNITE_CHART is
                // false. This is the same case as the example above.
                if (!UserInfo.DicModule[Constants.eAccessModule.XLT_IGNITE_CHART])
                {
                    if (!Constants.IsResearchUser)
                    {
                        if (UserInfo.DicModule[Constants.eAccessModule.XLT_MAK_CHART])
                        {
                            if (!UserInfo.DicModule[Constants.eAccessModule.IGNITE_CHART])
                            {
                                tsDemandZoneSub.Visible = false;
                                tsSupplyZoneSub.Visible = false;
                                tsRemoveIgniteToolsSub.Visible = false;
                            }
                        }
                    }
                }
                // ShowChartTools is nullable, and null counts as false. It then hides the tool
                // strip and unchecks the container's show tools item.
                toolStripChartToolsMenuVisible.Visible = UserSettings.Instance.ShowChartTools.GetValueOrDefault();
                graphContainer.ChartToolsVisible = UserSettings.Instance.ShowChartTools.GetValueOrDefault();
                graphContainer.toolStripShowToolMenu.Checked = UserSettings.Instance.ShowChartTools.GetValueOrDefault();
                // With no template, tool menus come from user settings. A template supplies its
                // own menus, and a template with null ocToolMenus skips this step.
                if (graphContainer.objGraphTemplate == null)
                {
                    AssignChartSetting(this, UserSettings.Instance.ToolMenus);
                }
                else if (graphContainer.objGraphTemplate.ocToolMenus != null)
                {
                    AssignChartSetting(this, graphContainer.objGraphTemplate.ocToolMenus);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'fill_chartMarketWatchMenuList'. " + ex.ToString());
            }
        }

        #endregion Load Event

        /// <summary>
        /// Maps the saved ChartLinking string onto the four link items, checking exactly one of
        /// them for each recognised value. Comparisons are ordinal and case-sensitive. A null or
        /// unrecognised value leaves the current checks as they are.
        /// </summary>
        public void SyncroniseChartLinkingMenus()
        {
            try
            {
                string linkType = UserSettings.Instance.ChartLinking;
                if (linkType != null)
                {
                    if (string.Equals(linkType, "Script"))
                    {
                        tsLinkByScripSub.Checked = false;
                        tsLinkByPeriodSub.Checked = false;
                        tsLinkByExchangeSub.Checked = true;
                        tsLinkByNoneSub.Checked = false;
                    }
                    else if (string.Equals(linkType, "Period"))
                    {
                        tsLinkByScripSub.Checked = true;
                        tsLinkByPeriodSub.Checked = false;
                        tsLinkByExchangeSub.Checked = false;
                        tsLinkByNoneSub.Checked = false;
                    }
                    else if (string.Equals(linkType, "Exchange"))
                    {
                        tsLinkByScripSub.Checked = false;
                        tsLinkByPeriodSub.Checked = true;
                        tsLinkByExchangeSub.Checked = false;
                        tsLinkByNoneSub.Checked = false;
                    }
                    else if (string.Equals(linkType, "None"))
                    {
                        tsLinkByScripSub.Checked = false;
                        tsLinkByPeriodSub.Checked = false;
                        tsLinkByExchangeSub.Checked = false;
                        tsLinkByNoneSub.Checked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Error while Syncronizing Chart Linkage Menus" + ex.ToString());
            }
        }

        /// <summary>
        /// Shows the mode items for research users, or when the XLT_IGNITE_CHART key exists with a
        /// true value; a missing key counts as false. For example, a missing key and a non-research
        /// user hide them, while a key set to true shows them.
        /// </summary>
        private void SetModeVisibility()
        {
            try
            {
                if ((!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLT_IGNITE_CHART) && !Constants.IsResearchUser)
                    || (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XLT_IGNITE_CHART)
                        && !UserInfo.DicModule[Constants.eAccessModule.XLT_IGNITE_CHART]
                        && !Constants.IsResearchUser))
                {
                    tsMode.Visible = false;
                    tsCurrentMode.Visible = false;
                }
                else
                {
                    tsMode.Visible = true;
                    tsCurrentMode.Visible = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'SetModeVisibility'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Refreshes the time frame list only in MyAnalysis mode. It reads the graphContainer field
        /// assigned during Load, so it relies on Load having run first.
        /// </summary>
        private void LastViewedTimeFrames_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    RefreshLastViewedTimeFrames(true);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'LastViewedTimeFrames_CollectionChanged'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the saved market watch submenu from scratch, so repeated calls never duplicate
        /// entries. An entry is checked when its name equals the current market watch text. A null
        /// name list throws after the clear and leaves the submenu empty.
        /// </summary>
        private void FillChartMarketWatchMenuList()
        {
            try
            {
                List<string> marketWatchNames = UserSettings.Instance.SavedMarketWatchNames;
                tsSavedMarketWatchSub.DropDownItems.Clear();
                foreach (string marketWatchName in marketWatchNames)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Text = marketWatchName;
                    if (tsCurrentMarketWatch.Text == marketWatchName)
                    {
                        menuItem.Checked = true;
                    }
                    else
                    {
                        menuItem.Checked = false;
                    }
                    int index = tsSavedMarketWatchSub.DropDownItems.Add(menuItem);
                    tsSavedMarketWatchSub.DropDownDirection = ToolStripDropDownDirection.Right;

                    menuItem.Click += new EventHandler(SavedMarketWatch_Click);
                }

                // The submenu's Enabled state changes only in MyAnalysis, where it depends on
                // whether any names exist. Other modes keep whatever state it had.
                if (graphContainer.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    if (marketWatchNames.Count == 0)
                    {
                        tsSavedMarketWatchSub.Enabled = false;
                    }
                    else
                    {
                        tsSavedMarketWatchSub.Enabled = true;
                    }
                }
                // The clear layout button is added even when there are no saved market watches.
                GeneralMethods.AddClearLayoutButton_Active(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(this, "Exception in Method 'fill_chartMarketWatchMenuList'. " + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the chart book list before refilling it, so no duplicate check is needed here.
        /// The same ApplicationId gate as in Load decides whether any book is added.
        /// </summary>
        public void ApplyChartBookChanges()
        {
            try
            {
                tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.Clear();
                if (UserSettings.Instance.ocChartBooks.Count(booklet => (!string.IsNullOrEmpty(booklet.ApplicationId))) > 0)
                {
                    foreach (ChartBooklet booklet in UserSettings.Instance.ocChartBooks)
                    {
                        if (booklet.IsPreconfigured)
                        {
                            ToolStripMenuItem menuItem = new ToolStripMenuItem();
                            menuItem.Tag = booklet;
                            menuItem.Text = booklet.ChartBookName + "Preconfigured Link-" + booklet.ApplicationId;
                            menuItem.Click += new EventHandler(ChartBookMenuItem_Click);
                            int index = tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems.Add(menuItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SendToLog(null, "Error while applying chartbook changes" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        #region SetFavoriteStatus

        /// <summary>
        /// Off the UI thread, this queues SetFavoriteStatusInvoked with BeginInvoke and returns
        /// without waiting, so the refresh happens later. On the UI thread it refreshes at once.
        /// There is no catch here, so exceptions reach the caller.
        /// </summary>
        public void SetFavoriteStatus()
        {
            if (this.InvokeRequired)
            {
                IAsyncResult asyncResult = this.BeginInvoke(new MethodInvoker(SetFavoriteStatusInvoked));
                return;
            }
            RefreshFavoriteStatus();
        }

        #endregion SetFavoriteStatus
    }
}
