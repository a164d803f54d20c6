/*
 * Builds the chart toolbar and handles the clicks and drop-down openings of its items.
 * ArrangeToolBar collects items into a list in display order. That order is fixed mode and update
 * items, then licence-dependent items, then strip items matched against a ToolMenus collection,
 * then apr, with tsSettingsMain always last. It then replaces the strip's items with that list on
 * the UI thread. The event handlers mostly re-read the parent GraphContainer into the shared field
 * anz and forward the action to it. ArrangeToolBar itself reads the parent into a local instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.XltOption;

using Timer = System.Timers.Timer;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        #region Private Member Functions

        /// <summary>
        /// Entry order in octmp decides button order, and it is the strip's current items that get
        /// matched. An item dropped by one call is therefore not found by a later call. The method
        /// may insert entries into octmp, which changes the caller's collection and raises its
        /// change notifications.
        /// </summary>
        public void ArrangeToolBar(ObservableCollection<ToolMenus> octmp)
        {
            try
            {
                List<ToolStripItem> ti = new List<ToolStripItem>();
                // The cast throws if Parent is another control type, and the catch block below
                // logs that. The finally block still shows the strip.
                GraphContainer gc = (GraphContainer)this.Parent;
                // This marshals the change to the UI thread only when the call comes from another
                // thread. When the call is already on the UI thread, the item is hidden directly.
                if (InvokeRequired)
                    Invoke(new MethodInvoker(
                                                      delegate
                                                      {
                                                          tsCurrentMode.Visible = false;
                                                      }));
                else
                    tsCurrentMode.Visible = false;

                // The mode items always come first, ahead of every other item.
                ti.Add(tsMode);
                ti.Add(tsCurrentMode);
                // When the chart cannot be updated, these two items are disabled and left out of
                // ti. The Clear further down then removes them from the strip.
                if (UserInfo.IsChartUpdatable || UserInfo.IsChartUpdatableOneTimeSent)
                {
                    ti.Add(tsUpdate);
                    ti.Add(tsIGTools);
                }
                else
                {
                    tsUpdate.Enabled = false;
                    tsIGTools.Enabled = false;
                }
                // With the alerts module, the order report button is added in every mode except
                // MyAnalysis. In a mode other than ATC it is added but hidden.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ATC_Alerts))
                {
                    if (gc.ChartMode != WinFormChartConstant.Mode.MyAnalysis)
                    {
                        ti.Add(tsATCOrderReport);
                        if (gc.ChartMode != WinFormChartConstant.Mode.ATC)
                        {
                            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.ATC_Alerts))
                            {
                                tsATCOrderReport.Visible = false;
                            }
                        }
                    }
                }
                else
                {
                    tsATCOrderReport.Enabled = false;
                }
                #region Strategy Builder
                // The rights mask is ANDed with the strategy builder flag. Any nonzero result
                // converts to true, so play and pause are added only when that bit is set.
                if (Convert.ToBoolean(StaticGlobals.sgIntAssociationRights & Constants.IG_STRATEGY_BUILDER))
                {
                    ti.Add(tsPlay);
                    ti.Add(tsPause);
                }
                #endregion
                #pragma warning disable 219
                // These are declared outside the loop. tsi is cleared for each menu entry, so a
                // match found for one entry is not reused for the entries after it.
                ToolStripItem tsi = null;
                // tm is reassigned only when a strip item matches, and it is read only when tsi is
                // non-null. Its initial value is therefore never used for an item.
                ToolMenus tm = new ToolMenus();
                #pragma warning restore 219
                // Inserting three leading entries gives the pointer and links tools the first
                // positions. The count check includes the Tag values these inserts set, so a
                // second call with the same collection does not insert them again or shift the
                // indexes twice.
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite_Scanner) || UserInfo.IsChartUpdatable || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.LiveLogChart))
                {
                    // The Text values are checked here, and so are the Tag values that the entries
                    // inserted below set.
                    if (octmp.Count(r => r.Text == Constants.BT_MOUSEPOINTER || r.Text == Constants.BT_LINKSMENU || r.Tag == Constants.C_MOUSEPOINTER || r.Tag == Constants.C_LINKSMENU) == 0)
                    {
                        int icount = 0;
                        // Inserting twice at position 0 puts C_MOUSEPOINTER ahead of
                        // BT_MOUSEPOINTER, and C_LINKSMENU then goes between them at position 1.
                        octmp.Insert(icount, new ToolMenus { Tag = Constants.BT_MOUSEPOINTER, IsVisible = true, Index = icount });
                        octmp.Insert(icount, new ToolMenus { Tag = Constants.C_MOUSEPOINTER, IsVisible = true, Index = icount });
                        icount = icount + 1;
                        octmp.Insert(icount, new ToolMenus { Tag = Constants.C_LINKSMENU, IsVisible = true, Index = icount });
                        icount = icount + 1;
                        var k = octmp;
                        // Every Index, including the three new entries, is raised by 2. For
                        // example, an existing entry with Index 0 ends at 2, C_MOUSEPOINTER and
                        // BT_MOUSEPOINTER end at 2, and C_LINKSMENU ends at 3.
                        for (int i = 0; i < octmp.Count; i++)
                            k[i].Index = k[i].Index + 2;
                    }
                }
                foreach (ToolMenus tsmenu in octmp)
                {
                    tsi = null;
                    // && binds tighter than ||. Pointer and links entries are processed only with
                    // the scanner module or a live log chart, while all other entries are always
                    // processed.
                    if (tsmenu.Tag != Constants.C_MOUSEPOINTER && tsmenu.Tag != Constants.C_LINKSMENU || UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Ignite_Scanner) || Constants.IsLiveLogChart)
                    {
                        foreach (ToolStripItem currentToolInfo in toolStripChartToolsMenuVisible.Items)
                        {
                            // Items with these four names are never matched here, so they can
                            // reach ti only through the fixed additions above.
                            if (currentToolInfo.Name != Constants.C_UPDATE && currentToolInfo.Name != Constants.C_MOUSEMODE && currentToolInfo.Name != Constants.C_MODEMENU && currentToolInfo.Name != Constants.C_CURRENTMODE)
                            {
                                // These visibility changes run on every pass over the strip for
                                // each menu entry, whether or not this item matches. They are
                                // applied before any match is checked.
                                if (currentToolInfo.Name == Constants.C_MOUSEPOINTER || currentToolInfo.Name == Constants.C_LINKSMENU || currentToolInfo.Name == Constants.C_LINESMENU)
                                {
                                    if (gc.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                                    {
                                        if (!currentToolInfo.Visible)
                                        {
                                            currentToolInfo.Visible = true;
                                        }
                                    }
                                    if (gc.ChartMode == WinFormChartConstant.Mode.AnalysisTab || gc.ChartMode == WinFormChartConstant.Mode.IgniteLevels || gc.ChartMode == WinFormChartConstant.Mode.ATC)
                                    {
                                        // In these modes the pointer, links and lines items are
                                        // hidden when no workspace number is set, that is, when it
                                        // is zero or negative.
                                        if (StaticGlobals.sgIntWorkSpaceNo <= 0)
                                        {
                                            currentToolInfo.Visible = false;
                                        }
                                    }
                                }

                                if (currentToolInfo != null)
                                {
                                    if (currentToolInfo.Tag != null)
                                    {
                                        // Only strip items whose Tag text equals C_SYSTEM_INT32
                                        // can match. The first match in strip order wins because
                                        // of the break.
                                        if (currentToolInfo.Tag.ToString() == Constants.C_SYSTEM_INT32)
                                        {
                                            // An item matches directly when its Name equals the
                                            // entry's Tag. The branches below let one strip item
                                            // stand for several entry tags. For example, an entry
                                            // tagged C_ADDLINE matches the item named C_RANGEMENU
                                            // or C_RANGEBARSMENU.
                                            if (currentToolInfo.Name == tsmenu.Tag)
                                            {
                                                tsi = currentToolInfo;
                                                tm = tsmenu;
                                                break;
                                            }
                                            else if (currentToolInfo.Name == Constants.C_PLAYLASTMINUTE || currentToolInfo.Name == Constants.C_PERIODICITYMENU)
                                            {
                                                if (tsmenu.Tag == Constants.C_PERIODICITY)
                                                {
                                                    tsi = currentToolInfo;
                                                    tm = tsmenu;
                                                    break;
                                                }
                                            }
                                            else if (currentToolInfo.Name == Constants.C_RANGEMENU || currentToolInfo.Name == Constants.C_RANGEBARSMENU)
                                            {
                                                if (tsmenu.Tag == Constants.C_RANGE || tsmenu.Tag == Constants.C_ADDLINE || tsmenu.Tag == Constants.C_RANGEBARSMENU)
                                                {
                                                    tsi = currentToolInfo;
                                                    tm = tsmenu;
                                                    break;
                                                }
                                            }
                                            else if (currentToolInfo.Name == Constants.C_TIMEFORMACT || currentToolInfo.Name == Constants.C_SETMEASUREING)
                                            {
                                                if (tsmenu.Tag == Constants.C_MEASURE || tsmenu.Tag == Constants.C_MULTIPLETIMEFRAME)
                                                {
                                                    tsi = currentToolInfo;
                                                    tm = tsmenu;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (tsi != null)
                        {
                            // A nonnegative Index makes the item enabled and allowed to overflow.
                            // A negative Index still adds the item, but disabled.
                            if (tm.Index >= 0)
                            {
                                tsi.Overflow = ToolStripItemOverflow.AsNeeded;
                                tsi.Enabled = true;
                                // Outside ATC mode, the periodicity, range and add-line items are
                                // forced visible. Multiple timeframe and update are forced visible
                                // only in StockInvestor or MyAnalysis modes.
                                if (gc.ChartMode != WinFormChartConstant.Mode.ATC)
                                {
                                    if (tm.Tag == Constants.C_PERIODICITY)
                                        tsi.Visible = true;
                                    if (tm.Tag == Constants.C_RANGE)
                                        tsi.Visible = true;
                                    if (tm.Tag == Constants.C_ADDLINE)
                                        tsi.Visible = true;
                                    if (tm.Tag == Constants.C_MULTIPLETIMEFRAME || tm.Tag == Constants.C_UPDATE)
                                    {
                                        if (gc.ChartMode == WinFormChartConstant.Mode.StockInvestor || gc.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                                        {
                                            tsi.Visible = true;
                                        }
                                    }
                                }
                                // The ATC form and order entry items are made visible in every
                                // mode, ATC included.
                                if (tm.Tag == Constants.C_ATC_FORM || tm.Tag == Constants.C_OEDERENTRY)
                                {
                                    tsi.Visible = true;
                                }
                                ti.Add(tsi);
                            }
                            else
                            {
                                tsi.Enabled = false;
                                ti.Add(tsi);
                            }
                        }
                    }
                }
                // apr is appended once, after all matched items, and is then forced enabled and
                // visible.
                if (!ti.Contains(apr))
                    ti.Add(apr);

                apr.Enabled = true;
                apr.Visible = true;
                // The strip is rebuilt on its own UI thread. Clear runs before AddRange, so only
                // the items in ti remain.
                if (toolStripChartToolsMenuVisible.InvokeRequired)
                    toolStripChartToolsMenuVisible.Invoke(new MethodInvoker(
                                                     delegate
                                                     {
                                                         toolStripChartToolsMenuVisible.Items.Clear();
                                                         // tsSettingsMain is added inside the rebuild, so it
                                                         // always ends up as the last item.
                                                         ti.Add(tsSettingsMain);
                                                         toolStripChartToolsMenuVisible.Items.AddRange(ti.ToArray());
                                                         // The strip is widened to the container's width but
                                                         // never narrowed.
                                                         if (toolStripChartToolsMenuVisible.Width < gc.Width)
                                                             toolStripChartToolsMenuVisible.Width = gc.Width;
                                                     }));
                else
                {
                    toolStripChartToolsMenuVisible.Items.Clear();
                    ti.Add(tsSettingsMain);
                    toolStripChartToolsMenuVisible.Items.AddRange(ti.ToArray());
                    if (toolStripChartToolsMenuVisible.Width < gc.Width)
                        toolStripChartToolsMenuVisible.Width = gc.Width;
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported as a system event that includes the exception text, and
                // it is not rethrown.
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_SYSTEM, this, "ArrangeToolBar(); " + ex);
            }
            finally
            {
                // The strip is made visible whether the arrangement finished or failed.
                if (toolStripChartToolsMenuVisible.InvokeRequired)
                    toolStripChartToolsMenuVisible.Invoke(new MethodInvoker(
                                                     delegate
                                                     {
                                                         toolStripChartToolsMenuVisible.Visible = true;
                                                     }));
                else
                    toolStripChartToolsMenuVisible.Visible = true;
            }
        }

        /// <summary>
        /// Method to apply tools to the toolstrip
        /// </summary>
        /// <param name="tmpOCToolMenus"></param>
        public void ApplyTools(ObservableCollection<ToolMenus> tmpOCToolMenus)
        {
            // Only forwards to ArrangeToolBar, so the same collection changes and UI-thread rules
            // apply.
            ArrangeToolBar(tmpOCToolMenus);
        }

        private void tsUpdate_Click(object a, EventArgs e)
        {
            try
            {
                // Sends the update command constant to the container stored in anz. That field is
                // set by the parent-changed handler and the other handlers below.
                anz.Invoke(Constants.C_UPDATE, e);
            }
            catch (System.Exception exp)
            {
                // Errors here are reported at critical level with the message and stack trace, not
                // the full exception text.
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_CRITICAL_ERROR_ALERTING, this, "LoadGraphToolBar" + exp.Message + " " + exp.StackTrace);
            }
        }

        private void tsSettingsMain_DropDownItemClicked(object a, ToolStripItemClickedEventArgs e)
        {
        }

        private void tsRemoveLinesSub_DropDownItemClicked(object a, EventArgs e)
        {
            try
            {
                // Null sender and event arguments are passed on to the container's RemoveAllLines.
                anz.RemoveAllLines(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_SYSTEM, this, "tsHideUnHide_DropDownOpening(); " + ex);
            }

        }

        private void tsSetting_DropDownOpening(object a, EventArgs e)
        {
            // Linking by exchange is disabled only for that one application ID. The recent watch
            // list entries are then refreshed each time the settings menu opens.
            if (Constants.AppID == Constants.AppIDs.AppTradeTiger3)
                tsLinkByExchangeSub.Enabled = false;
            else
                tsLinkByExchangeSub.Enabled = true;
            UpdateToolBarRecentWatchList(this);
        }

        private void tsRemoveLinesSub_DropDownOpening(object a, EventArgs e)
        {
            M();
        }

        void GraphBaseContainer_ParentChanged(object a, EventArgs e)
        {
            // Re-reads the container whenever the parent changes. Both items are shown or hidden
            // together, following IsShadeIntraDayRange on element zero of xc.
            anz = (GraphContainer)this.Parent;
            if (anz.xc[0].IsShadeIntraDayRange)
            {
                tsHideUnHide.Visible = true;
                tsRemoveLinesSub.Visible = true;
            }
            else
            {
                tsHideUnHide.Visible = false;
                tsRemoveLinesSub.Visible = false;
            }
        }

        void GraphBaseContainer_ClientResized(object a, EventArgs e)
        {
            // Each resize of this control asks the container to resize its canvas, passing null
            // sender and arguments.
            anz = ((GraphContainer)Parent);
            anz.ResizeCanvaswithEvents(null, null);
        }

        private void DropDownLinksOpening(object a, EventArgs e)
        {
            try
            {
                // When Parent is null, the width adjustment is skipped. When it is another type,
                // the cast throws and the error is logged below.
                anz = (GraphContainer)Parent;
                if (anz != null)
                {
                    if (toolStripChartToolsMenuVisible != null)
                    {
                        // As in ArrangeToolBar, the strip only grows to match the container's
                        // width.
                        if (toolStripChartToolsMenuVisible.Width < anz.Width)
                            toolStripChartToolsMenuVisible.Width = anz.Width;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_SYSTEM, this, "tsHideUnHide_DropDownOpening(); " + ex);
            }
        }

        public XltOptCall XltoptUpdateCall
        {
            // Read-only access to the stored xltoptUpdateCall. No setter exists here.
            get { return xltoptUpdateCall; }
        }

        private void trackerball_Click(object a, EventArgs e)
        {
            try
            {
                anz= (GraphContainer)Parent;
                // true is passed here and false from crosshair_Click. These two flag values are
                // how ToolMenuTrackerBall tells the two menu choices apart.
                ToolMenuTrackerBall(anz, true);
            }
            catch (Exception exp)
            {
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_CRITICAL_ERROR_ALERTING, this, "ToolMenu_OnSetTouchScreen" + exp);
            }
        }

        private void crosshair_Click(object a, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)Parent;
                ToolMenuTrackerBall(anz, false);
            }
            catch (Exception exp)
            {
                GeneralEvents.OnGeneralEvents(GeneralConstants.GENERALEVENTS_CRITICAL_ERROR_ALERTING, this, "ToolMenu_OnSetTouchScreen" + exp);
            }
        }
        #endregion
    }
}
