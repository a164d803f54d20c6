/*
 * Handles the chart's call-mode menu clicks: one handler switches the chart into XLTCalls mode and
 * the other into IgniteLevels mode for the column index stored in the clicked item's Tag. When no
 * current call or hit list exists for that column, a temporary call list is built and its entries
 * are filtered by chart type and status flags. The user is then asked to confirm before the chart
 * is reloaded. When one does exist, the handler sets the mode, builds triggers, hides the
 * drawing-tool menus, syncs RetainApplyChanges and refreshes the menu check marks. Helper methods
 * clear and restore those check marks, forward save commands to the parent container, and copy
 * zone or trend rectangles.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using System.Security.Cryptography;

using Pelralix.TradeTiger.CustomMessageBox;
using System.Xml.Linq;
using System.Drawing.Printing;
using System.Linq;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ignite;


#region "UC2G.UserControl"
namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {

        #region AppPerfectCalls Events

        /// <summary>
        /// Runs when an XLT calls submenu item is clicked, with the item's Tag holding the column
        /// index. It takes one of two paths depending on whether SetCurrentItemAppPrefectChart
        /// yields a current IgniteCall. With no call, it builds and filters a temporary list and
        /// reloads the chart only after the user confirms. With a call, it applies the call to the
        /// chart directly and updates the menus and toolbars.
        /// </summary>
        public void mnuXltCallsSubMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Both casts throw if the sender is not a ToolStripMenuItem or its Tag is not a
                // boxed int; the catch block below logs such failures as warnings.
                ToolStripMenuItem appPrefectsSubMenu = (ToolStripMenuItem)sender;
                int colIndex = (int)appPrefectsSubMenu.Tag;
                // anz is re-read from the parent container on every click, so the rest of the
                // method works on the current GraphContainer; the cast throws if the parent is of
                // another type.
                anz = (GraphContainer)this.svBaseParentContainer;
                string configurePath = string.Empty;
                IgniteCall igc = null;
                // The 34 passed here is also passed to CreateIgniteCallTemp and CreateCallTriggers
                // below. Only the out value igc decides which path runs.
                bool bl = this.SetCurrentItemAppPrefectChart(out igc, colIndex, 34);

                if (igc == null)
                {
                    // No current call exists for this column, so a temporary call list is built
                    // from the global call list for the same column and the same 34 argument.
                    lstTempCalls = Ignite.Ignite.CreateIgniteCallTemp(Ignite.Ignite._LstCalls, colIndex, 34);
                    // The empty check runs on the unfiltered list. An empty list only shows a
                    // message and falls through to the return, leaving the mode and chart
                    // unchanged.
                    if (lstTempCalls.Count == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(appPrefectsSubMenu.Text + " Appperfect filter doesn't have any chart object.");
                    }
                    else
                    {
                        // Iterating over a ToList() copy allows items to be removed from
                        // lstTempCalls inside the loop; enumerating the list itself while removing
                        // would throw.
                        foreach (IgniteCallTemp _IgniteCallTemp in lstTempCalls.ToList())
                        {
                            string strCharType = _IgniteCallTemp.ChartType;
                            // Each pair of labels maps to one status flag, for example "Buy" and
                            // "UpArrow" both check UpArrowStatus. An entry is removed only when
                            // that flag equals TradeStatus.Room. Chart types not listed, or listed
                            // flags with any other status, stay in the list.
                            switch (strCharType)
                            {
                                case "Trendline":
                                case "Trendlines":
                                    if (Constants.TrendlineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Free lines":
                                case "Lines":
                                    if (Constants.LinesStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Rectangle":
                                case "Zone":
                                    if (Constants.ZoneRectangleStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;

                                case "Trend-rectangle":
                                case "TrendRectangle":
                                    if (Constants.TrendRectangleStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;

                                case "Horizontal":
                                case "HorizontalLine":
                                    if (Constants.HorizontalLineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Buy":
                                case "UpArrow":
                                    if (Constants.UpArrowStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;

                                case "Sell":
                                case "DownArrow":
                                    if (Constants.DownArrowStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Text":
                                    if (Constants.TextStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);                                
                                    break;
                                case "Vertical":
                                    if (Constants.VerticalLineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;

                            }
                        }
                        // The confirmation box title comes from the application ID and is either
                        // the ComTiger or the TradeTiger message header.
                        if (Constants.AppID == Constants.AppIDs.SolvetixTigerTrader)
                        {
                            configurePath = Constants.ComTigerMsgHeader;
                        }
                        else
                        {
                            configurePath = Constants.TradeTigerMsgHeader;
                        }
                        // Only a Yes answer reloads the chart; any other answer leaves everything
                        // as it was and the method returns.
                        if (CustomMessageBox.CustomMessageBox.Show(appPrefectsSubMenu.Text + " Appperfect chart load time may vary according to available chart objects. Do you want to load chart with " + appPrefectsSubMenu.Text + " Appperfect filter?", configurePath, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {

                            // Order of steps: caption, busy indicator, mode switch, dropdown
                            // index, and then the indicator load and refresh, which run with the
                            // new mode and column already set.
                            aoj.Text = String.Concat(anz.tsCurrentModeChild.ToString(), "-", appPrefectsSubMenu.Text);
                            ChartLoadBusy();
                            if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.XLTCalls)
                            {
                                anz.tsCurrentModeChild = WinFormChartConstant.Mode.XLTCalls;
                            }
                            anz.CurrentDropDownItem = colIndex;
                            newIndicatorLoad(this, 0);
                            ChartRefreshTwo(this, true, null, false);

                        }
                    }
                    // Returning here keeps the apply-call path below limited to the case where a
                    // current call was found.
                    return;
                }
                // From here on igc is the current call for the column, and the chart is put into
                // XLTCalls mode before anything that reads the mode.
                if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.XLTCalls)
                {
                    anz.tsCurrentModeChild = WinFormChartConstant.Mode.XLTCalls;

                }
                // CurrentDropDownItem is set before newIndicatorLoad so the load sees the selected
                // column.
                anz.CurrentDropDownItem = colIndex;
                newIndicatorLoad(this);
                aoj.Text = String.Concat(anz.tsCurrentModeChild.ToString(), "-", appPrefectsSubMenu.Text);
                // tsCurrentMode.Text is later compared with menu item texts by
                // CheckCurrentModeMenuItem when it restores check marks.
                tsCurrentMode.Text = "Appprefect Call-" + appPrefectsSubMenu.Text;

                // The update button is shown and enabled only in this path, where a call is
                // actually applied.
                tsUpdate.Enabled = true;
                tsUpdate.Visible = true;
                SetIndicatorItem();
                // The call is stored in igcUpdateCall before its triggers are created and before
                // it is sent to UpdateCallsAll, so later updates can reach the same call.
                this.igcUpdateCall = igc; this.CreateCallTriggers(igc, 34);
                ChartIgniteCommunication.UpdateCallsAll(this, anz, igc, true);
                List<ITool> toolList = Analysis.GetHitTools(anz, igc);
                // In call mode the drawing-tool menus are all hidden; the same list of controls is
                // hidden in the Ignite path.
                tsHorizontalLineMain.Visible = false;
                tsTrendLineMain.Visible = false;
                tsFibonacciLineMain.Visible = false;
                tsFreeLineMain.Visible = false;
                tsParallelMain.Visible = false;
                tsMeasureToolMain.Visible = false;
                tsFibonacciArcMain.Visible = false;
                tsFibonacciFanMain.Visible = false;
                tsParallelMain_tsToolsMain.Visible = false;
                tsRetracementLineMain.Visible = false;
                tVerticalLineMain.Visible = false;
                apo.Visible = false;
                app.Visible = false;
                ChartPropertyWindowModeSet(this);
                // The mode was set to XLTCalls above, so the MyAnalysis checks always pass here.
                // As a result, RetainApplyChanges ends up false when the toolbar module is not
                // defined and true when it is.
                if (!UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.SolvetixTigerTraderToolBar))
                {
                    if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        if (anz.RetainApplyChanges)
                        {
                            anz.RetainApplyChanges = false;
                        }
                    }
                }
                if (UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.SolvetixTigerTraderToolBar))
                {
                    if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        if (!anz.RetainApplyChanges)
                        {
                            anz.RetainApplyChanges = true;
                        }
                    }
                }
                // UnCheckedMenuItem clears every mode submenu and may re-check an item by text.
                // The clicked item is then checked explicitly a few lines below.
                UnCheckedMenuItem();
                // For chart titles containing "-Phantom", ArrowtoAlert is run after the call is
                // applied.
                if (anz.graphInstContainer.Title.Contains("-Phantom"))
                {
                    ArrowtoAlert(this);
                }
                appPrefectsSubMenu.CheckState = CheckState.Checked;
                ToolStrip tsStrip = toolStripChartToolsMenuVisible;
                // The tool strip grows by 10 pixels on every successful click, so repeated clicks
                // keep widening it.
                tsStrip.Width = tsStrip.Width + 10;
            }
            catch (Exception ex)
            {
                // Exceptions are logged as warnings with the full exception text and are not
                // rethrown, so a failed click leaves the chart partly updated.
                GeneralEvents.Reference.Warning(this, "Container >> mnuXltCallsSubMenu_Click >>" + ex.ToString());
            }
        }
        /// <summary>
        /// Runs when an Ignite levels submenu item is clicked. It follows the same two-path pattern
        /// as the XLT handler, with a hit list in place of a call and IgniteLevels as the target
        /// mode.
        /// </summary>
        private void mnuAll_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tempAllMnu = (ToolStripMenuItem)sender;
                int colIndex = (int)tempAllMnu.Tag;
                anz = (GraphContainer)this.svBaseParentContainer;
                // The initial value is discarded because the out parameter below always assigns
                // igc.
                Ignite.IgniteHitList igc = Ignite.Ignite._AllHitList;
                bool bl = this.SetCurrentItemHitChart(out igc, colIndex);
                if (igc == null)
                {
                    // As in the XLT path, an empty temporary list for the column only shows a
                    // message; otherwise entries are filtered by the same chart-type status rules.
                    lstTempCalls = Ignite.Ignite.CreateIgniteCallTemp(Ignite.Ignite._LstCalls, colIndex);
                    if (lstTempCalls.Count == 0)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(tempAllMnu.Text + " Ignite filter doesn't have any chart object.");
                    }
                    else
                    {
                        // The loop walks a copy of the list so entries can be removed while
                        // iterating.
                        foreach (IgniteCallTemp _IgniteCallTemp in lstTempCalls.ToList())
                        {
                            string strCharType = _IgniteCallTemp.ChartType;

                            switch (strCharType)
                            {
                                case "Trendline":
                                case "Trendlines":
                                    if (Constants.TrendlineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Free lines":
                                case "Lines":
                                    if (Constants.LinesStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Rectangle":
                                case "Zone":
                                    if (Constants.ZoneRectangleStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Trend-rectangle":
                                case "TrendRectangle":
                                    if (Constants.TrendRectangleStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Horizontal":
                                case "HorizontalLine":
                                    if (Constants.HorizontalLineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;

                                case "Buy":
                                case "UpArrow":
                                    if (Constants.UpArrowStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Sell":
                                case "DownArrow":
                                    if (Constants.DownArrowStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Text":
                                    if (Constants.TextStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                                case "Vertical":
                                    if (Constants.VerticalLineStatus == Constants.TradeStatus.Room)
                                        lstTempCalls.Remove(_IgniteCallTemp);
                                    break;
                            }
                        }

                        // The prompt uses a fixed "Ignite" title. Unlike the XLT path, no busy
                        // indicator is shown before reloading.
                        if (CustomMessageBox.CustomMessageBox.Show(tempAllMnu.Text + " Ignite chart load time may vary according to available chart objects. Do you want to load chart with " + tempAllMnu.Text + " Ignite filter?", "Ignite", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            aoj.Text = String.Concat(anz.tsCurrentModeChild.ToString(), "-", tempAllMnu.Text);
                            if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.IgniteLevels)
                            {
                                anz.tsCurrentModeChild = WinFormChartConstant.Mode.IgniteLevels;

                            }
                            anz.CurrentDropDownItem = colIndex;
                            newIndicatorLoad(this, 0);
                            ChartRefreshTwo(this, true, null, false);
                        }
                    }
                    return;
                }
                {
                    // A hit list exists for this column, so it is applied directly. The update
                    // button is shown first, and the mode is switched to IgniteLevels before
                    // anything reads it.
                    tsUpdate.Visible = true;
                    tsUpdate.Enabled = true;
                    if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.IgniteLevels)
                    {
                        anz.tsCurrentModeChild = WinFormChartConstant.Mode.IgniteLevels;

                    }
                    tsCurrentMode.Text = "Ignite-" + tempAllMnu.Text;
                    aoj.Text = String.Concat(anz.tsCurrentModeChild.ToString(), "-", tempAllMnu.Text);

                    anz.CurrentDropDownItem = colIndex;
                    SetIndicatorItem();
                    // The hit list is stored in igcUpdateHL before its triggers are created, so
                    // later updates use the same list. ArrangeToolsOrder then orders the chart
                    // tools for it.
                    this.igcUpdateHL = igc; this.CreateOtherCallHitTrigger(igc);
                    List<ITool> hitToolList = Analysis.GetOtherHitTools(anz, igc);
                    ChartIgniteCommunication.ArrangeToolsOrder(anz, igc, true);
                    tsHorizontalLineMain.Visible = false;
                    tsTrendLineMain.Visible = false;
                    tsFibonacciLineMain.Visible = false;
                    tsFreeLineMain.Visible = false;
                    tsParallelMain.Visible = false;
                    tsMeasureToolMain.Visible = false;
                    tsFibonacciArcMain.Visible = false;
                    tsFibonacciFanMain.Visible = false;
                    tsParallelMain_tsToolsMain.Visible = false;

                    tsRetracementLineMain.Visible = false;
                    tVerticalLineMain.Visible = false;
                    apo.Visible = false;
                    app.Visible = false;

                    // The mode is IgniteLevels at this point, so RetainApplyChanges simply follows
                    // whether the Ignite toolbar module is defined.
                    if (!UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.IgniteToolBar))
                    {
                        if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.MyAnalysis)
                        {
                            if (anz.RetainApplyChanges)
                            {
                                anz.RetainApplyChanges = false;
                            }
                        }
                    }
                    if (UserInfo.DicModule.CheckModuleNameDefined(Constants.eAccessModule.IgniteToolBar))
                    {
                        if (anz.tsCurrentModeChild != WinFormChartConstant.Mode.MyAnalysis)
                        {
                            if (!anz.RetainApplyChanges)
                            {
                                anz.RetainApplyChanges = true;
                            }
                        }
                    }
                    UnCheckedMenuItem();
                    // Here the busy indicator is started after the menus are reset and before the
                    // clicked item is checked.
                    ChartLoadBusy();
                    tempAllMnu.CheckState = CheckState.Checked;
                    if (anz.graphInstContainer.Title.Contains("-Phantom"))
                    {
                        ArrowtoAlert(this);
                    }
                    // The chart is saved after the hit list is applied; the string is passed to
                    // SaveChart as a label for this call site.
                    anz.SaveChart(anz, "Container.cs L Ignite");

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> mnu_All_Click >>" + ex.ToString());
            }
        }
        #endregion


        /// <summary>
        /// Clears the check state of every item in the mode submenus and then lets
        /// CheckCurrentModeMenuItem re-check the item matching the current mode text.
        /// </summary>
        private void UnCheckedMenuItem()
        {
            try
            {
                tsMyAnalysis.Checked = false;
                // Each foreach casts every dropdown entry to ToolStripMenuItem. An entry of
                // another type throws, the exception is logged, and the later loops and the
                // re-check are skipped.
                foreach (ToolStripMenuItem tm in aom.DropDownItems)
                    tm.CheckState = CheckState.Unchecked;
                foreach (ToolStripMenuItem tm in iGLevelsToolStripMenuItem.DropDownItems)
                    tm.CheckState = CheckState.Unchecked;
                foreach (ToolStripMenuItem tm in tsMyAnalysis.DropDownItems)
                    tm.CheckState = CheckState.Unchecked;
                foreach (ToolStripMenuItem tm in aor.DropDownItems)
                    tm.CheckState = CheckState.Unchecked;
                foreach (ToolStripMenuItem tm in aos.DropDownItems)
                    tm.CheckState = CheckState.Unchecked;
                // aoh is the only menu tested for null before its items are cleared.
                if (aoh != null)
                    foreach (ToolStripMenuItem tm in aoh.DropDown.Items)
                        tm.CheckState = CheckState.Unchecked;

                CheckCurrentModeMenuItem();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> UnCheckedMenuItem >>" + ex.ToString());
            }
        }
        /// <summary>
        /// Re-checks the first submenu item whose text equals tsCurrentMode.Text. It looks only in
        /// the menu belonging to the current mode, IgniteLevels or XLTCalls; any other mode leaves
        /// everything unchecked.
        /// </summary>
        private void CheckCurrentModeMenuItem()
        {
            try
            {
                // anz is refreshed here too, because this can run before either click handler has
                // assigned it.
                anz = (GraphContainer)this.svBaseParentContainer;
                if (anz.tsCurrentModeChild == WinFormChartConstant.Mode.IgniteLevels)
                {
                    foreach (ToolStripMenuItem tm in iGLevelsToolStripMenuItem.DropDownItems)
                    {

                        if (tsCurrentMode.Text == tm.Text) { tm.CheckState = CheckState.Checked; break; }
                    }
                }
                if (anz.tsCurrentModeChild == WinFormChartConstant.Mode.XLTCalls)
                {
                    foreach (ToolStripMenuItem tm in aom.DropDownItems)
                    {
                        if (tsCurrentMode.Text == tm.Text) { tm.CheckState = CheckState.Checked; break; }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> UnCheckedMenuItem >>" + ex.ToString());
            }
        }

        private void mnuChangeColor_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Forwards Save to the container held in anz, which is whatever a previous handler last
        /// assigned; anz is not refreshed here.
        /// </summary>
        private void mnuSave_Click(object sender, System.EventArgs e)
        {

            try
            {
                anz.Save(null, null);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> mnu_Save >>" + ex.ToString());
            }

        }
        /// <summary>
        /// Forwards Save As to the same container; exceptions are logged and not rethrown.
        /// </summary>
        private void mnuSaveAs_Click(object sender, System.EventArgs e)
        {

            try
            {
                anz.SaveAs(null, null);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> GetCopiedTool >>" + ex.ToString());
            }

        }

        /// <summary>
        /// Returns a new copy only for zone and trend rectangles, built through CreateZoneRectangle
        /// from the source tool's getters. Every other tool type, and any failure, returns the
        /// original instance unchanged. A null tool throws on the first access, the exception is
        /// logged, and null is returned.
        /// </summary>
        public ITool GetCopiedTool(ITool tool)
        {
            try
            {
                anz = (GraphContainer)this.svBaseParentContainer;
                Constants.ToolType tooltype = tool.ToolType;
                switch (tooltype)
                {
                    case Constants.ToolType.ZoneRectangle:
                    case Constants.ToolType.TrendRectangle:
                        {
                            ZoneRectangleNew z = (ZoneRectangleNew)tool;
                            bool b;
                            // Trend rectangles report selection through their own getter, so the
                            // selection flag is read differently for the two types before it is
                            // passed to the copy.
                            if (z.ToolType == Constants.ToolType.TrendRectangle)
                                b = z.GetIsTrendSelected();
                            else
                                b = z.GetIsSelected();

                            // The copy takes its values from the source's getters, plus the
                            // chart's current mode name, a literal true and false, and two empty
                            // strings passed as given.
                            ZoneRectangleNew z1 = ChartAnalysisItems.CreateZoneRectangle(z.GetToolId(), z.GetIsFibDisplay(), z.GetIsExtendLeft(), z.GetIsLinksExtend(),
                                z.GetIsExtendLeftLeft(), z.GetIsExtendProfitLine(), z.GetLineExtended(), true,
                                z.GetIsAlert(), z.GetAlertString(),
                                z.GetLinkId(), z.GetProfitPrice(), z.GetProfitOrigPrice(), z.GetStopLossPrice(), z.GetIsExtendLeft(), z.GetStopLossOrgPrice(),
                                z.GettlstartVPortion(), z.GetToolStartValue(), z.GetManual(),
                                z.GetBorderColor(),
                                z.GetZoneColor(), z.GetInnerBorderColor(), z.GetIsStopLossVisible(), z.GetIsProfitLineVisible(),
                                z.GetLineColor(), z.GetLineStyle(), z.GetLineThick(), z.GetPatternColor(), z.GetPatternStyle(),
                                b, z.GetNegativeColor(), z.GetPostiveColor(), z.GetGBvalue(),
                                z.GetExtraPoint(), z.GetExtraPointList(), z.GetStopLossLineStyle(), z.GetConnectingLine(), z.GetIsPreUploaded(),
                                anz.tsCurrentModeChild.ToString(), false, string.Empty, string.Empty, z.GetLinkType());
                        // Whether the copy needs its Fibonacci display is decided from the source
                        // tool's update-needed flag.
                        ChartAnalysisItems.IsFibDisplayNeeded(z1, z.GetIsUpdateNeeded());
                        return z1;
                            }
                    default:
                        break;
                    }
                }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Warning(this, "Container >> GetCopiedTool >>" + ex.ToString());
            }
            // Reached by the default case and after any caught exception, so callers get back the
            // tool they passed in.
            return tool;

        }



    }
}
#endregion
