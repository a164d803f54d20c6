using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Chart.UserControl;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UserActivity;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The check mark is flipped first, so LoadBidAskPanel receives the new state, not the old
        /// one.
        /// </summary>
        public void bidAskPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bidAskPanelToolStripMenuItem.Checked = !bidAskPanelToolStripMenuItem.Checked;
            BidControler.LoadBidAskPanel(this, "", bidAskPanelToolStripMenuItem.Checked);
        }

        public void crossHairToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                isCrossHair = true;
                Cursor = Cursors.Cross;
                CommonFunctions.UncheckGraphIndicatorMenus(this, IndicatorType.CrossHair);
                // The UI work is marshalled to the control's thread when called from another
                // thread. In that case it runs after this method has already called UpdateChart
                // below.
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        // The owning GraphBaseContainer is expected three parents up. If that
                        // ancestor is another type, the cursor and menu state are left unchanged.
                        // If a parent is null, the exception is caught and reported.
                        GraphBaseContainer gbChart = this.Parent.Parent.Parent as GraphBaseContainer;
                        if (gbChart != null)
                        {
                            DesignerConstructor.SetMouseCursorType(gbChart, Cursors.Cross);
                            crossHairToolStripMenuItem.Checked = true;
                            trackerBallToolStripMenuItem.Checked = false;
                            DesignerConstructor.SetChartStyle(gbChart);
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gbChart = this.Parent.Parent.Parent as GraphBaseContainer;
                    if (gbChart != null)
                    {
                        DesignerConstructor.SetMouseCursorType(gbChart, Cursors.Cross);
                        crossHairToolStripMenuItem.Checked = true;
                        trackerBallToolStripMenuItem.Checked = false;
                        DesignerConstructor.SetChartStyle(gbChart);
                    }
                }
                // A null sender is treated as coming from the context menu. A sender whose text is
                // "TOOLBARLINK" is passed on as "". Any other sender passes its own text.
                invokefrom = sender == null ? MenuType.ContextMenu.ToString() : (sender.ToString() == @"TOOLBARLINK" ? "" : sender.ToString());
                QuickChartController.UpdateChart(this, this, invokefrom);
            }
            catch (InvalidEnumArgumentException exc)
            {
                GeneralEvents.Reference.ShowException(null, "Error in crossHairToolStripMenuItem_Click function : " + exc.ToString());
            }
            catch (InvalidOperationException exc)
            {
                GeneralEvents.Reference.ShowException(null, "Error in crossHairToolStripMenuItem_Click function : " + exc.ToString());
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, exc.ToString() + "");
            }
        }

        /// <summary>
        /// Invoked when "Link Exchange" Top menu is checked
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void exchangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChartDataManager.Instance.UpdateLinkforSelectedChart("EXCHANGELINK");
                exchangeToolStripMenuItem.Checked = true;
                exchangeToolStripMenuItem.CheckState = CheckState.Checked;
                noneToolStripMenuItem.Checked = false;
                scripToolStripMenuItem.Checked = false;
                periodToolStripMenuItem.Checked = false;
                Constants.isEnabledGraphLinkByScrip = false;
                Constants.isEnabledGraphLinkByPeriod = false;
                Constants.isEnabledGraphLinkByExchange = true;
                DesignerConstructor.EnablePriceVolumeControl(this);
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GraphBaseContainer gbChart = Parent.Parent.Parent as GraphBaseContainer;
                        if (gbChart != null)
                        {
                            gbChart.EnableChartLinking();
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gbChart =  Parent.Parent.Parent as GraphBaseContainer;
                    if (gbChart != null)
                    {
                        gbChart.EnableChartLinking();
                    }
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in exchangeToolStripMenuItem_Click function: " + exc);
            }
        }

        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void mnuGraph_HideUnHide_Click(object sender, EventArgs e)
        {
            try
            {
                // This counts only the container entries that are studies. The hide/unhide dialog
                // opens only when there is at least one.
                var n = 0;
                foreach (var refereca in graphInstContainer.Values)
                {
                    if ((refereca as IStudy) != null)
                    {
                        n = n + 1;
                    }
                }
                if (n > 0)
                {
                    HideUnHideStudy hideUnHideStudy = new HideUnHideStudy();
                    hideUnHideStudy.InstancePriceVolume = this;
                    var dialogResult = hideUnHideStudy.ShowDialog();
                }
                else
                {
                    var result = CustomMessageBox.CustomMessageBox.Show("Studies doesn't avaiable for hiding or unhidding");
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, exc.ToString());
            }
        }

        /// <summary>
        /// If the "Previous Close Line" value is,
        ///     True    : the top &amp; context menu "Previous Close" is checked and
        ///     False   : the top &amp; context menu "Previous Close" is unchecked 
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void mnuGraph_PrevClose_Click(object sender, EventArgs e)
        {
            Toggle_PrevCloseLine("", false);
        }

        /// <summary>
        /// If the "Ticks_Average Line" value is, 
        ///     True    : the top menu "Ticks Average Line" is checked and
        ///     False   : the top menu "Ticks Average Line" is unchecked 
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void mnuGraph_TickAvgLine_Click(object sender, EventArgs e)
        {
            Toggle_TickAvgLine("", false);
        }

        /// <summary>
        /// Invoked when "Link None" Top menu is checked
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void noneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The four link menu items noneToolStripMenuItem, scripToolStripMenuItem, periodToolStripMenuItem and exchangeToolStripMenuItem act as one exclusive choice. Each
                // link handler checks its own item and clears the other three.
                ChartDataManager.Instance.UpdateLinkforSelectedChart("NONELINK");
                noneToolStripMenuItem.Checked = true;
                noneToolStripMenuItem.CheckState = CheckState.Checked;
                scripToolStripMenuItem.Checked = false;
                periodToolStripMenuItem.Checked = false;
                exchangeToolStripMenuItem.Checked = false;
                // Unlinked charts keep their price/volume control enabled. Only scrip linking
                // disables it.
                DesignerConstructor.EnablePriceVolumeControl(this);
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GraphBaseContainer gbChart = Parent.Parent.Parent as GraphBaseContainer;
                        if (gbChart != null)
                        {
                            gbChart.EnableChartLinking();
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gbChart = Parent.Parent.Parent as GraphBaseContainer;
                    if (gbChart != null)
                    {
                        gbChart.EnableChartLinking();
                    }
                }
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in noneToolStripMenuItem_Click function: " + exc);
            }
        }

        /// <summary>
        /// Invoked when "Link Period" Top menu is checked
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void periodToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChartDataManager.Instance.UpdateLinkforSelectedChart("PERIODLINK");
                periodToolStripMenuItem.Checked = true;
                periodToolStripMenuItem.CheckState = CheckState.Checked;
                noneToolStripMenuItem.Checked = false;
                scripToolStripMenuItem.Checked = false;
                exchangeToolStripMenuItem.Checked = false;
                // Period linking redesigns the chart with the current option before the global
                // flags are switched.
                CommonFunctions.DesignChart(this, CommonFunctions.GetToolWindow(this), SelectedChartOption, true);
                Constants.isEnabledGraphLinkByScrip = false;
                Constants.isEnabledGraphLinkByPeriod = true;
                Constants.isEnabledGraphLinkByExchange = false;
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GraphBaseContainer gbChart = Parent.Parent.Parent as GraphBaseContainer;
                        if (gbChart != null)
                        {
                            gbChart.EnableChartLinking();
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gbChart =  Parent.Parent.Parent as GraphBaseContainer;
                    if (gbChart != null)
                    {
                        gbChart.EnableChartLinking();
                    }
                }
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in periodToolStripMenuItem_Click function: " + exc);
            }
        }

        public void pitchForkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                PitchForkDrawingTools.AttachPitchForks(this);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.ShowException(this, "Error in mnuGraph_PitchForkTools_Click:" + exception);
            }
        }

        /// <summary>
        /// Invoked when "Link Scrip" Top menu is checked
        /// </summary>
        /// <param name="sender"> It gives all the information abour sender and parameter</param>
        /// <param name="e"> An event</param>
        public void scripToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ChartDataManager.Instance.UpdateLinkforSelectedChart("SCRIPLINK");
                scripToolStripMenuItem.Checked = true;
                scripToolStripMenuItem.CheckState = CheckState.Checked;
                noneToolStripMenuItem.Checked = false;
                periodToolStripMenuItem.Checked = false;
                exchangeToolStripMenuItem.Checked = false;
                DesignerConstructor.DisablePriceVolumeControl(this);
                // These flags are static, so they set the link mode for every chart, not just this
                // one. The "none" handler does not change them.
                Constants.isEnabledGraphLinkByScrip = true;
                Constants.isEnabledGraphLinkByPeriod = false;
                Constants.isEnabledGraphLinkByExchange = false;
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
                    {
                        GraphBaseContainer gbChart = Parent.Parent.Parent as GraphBaseContainer;
                        if (gbChart != null)
                        {
                            gbChart.EnableChartLinking();
                        }
                    }));
                }
                else
                {
                    GraphBaseContainer gbChart =  Parent.Parent.Parent as GraphBaseContainer;
                    if (gbChart != null)
                    {
                        gbChart.EnableChartLinking();
                    }
                }
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in scripToolStripMenuItem_Click function: " + exc);
            }
        }

        /// <summary>
        /// Only invokeFrom "BROADCAST" applies isEnable directly. Any other value, including "",
        /// flips the current state and ignores isEnable.
        /// </summary>
        public void Toggle_TickAvgLine(string invokeFrom, bool isEnable = false)
        {
            try
            {
                if (invokeFrom == "BROADCAST")
                {
                    IsTickAvg = isEnable;
                }
                else
                {
                    IsTickAvg = !IsTickAvg;
                }
                if (IsTickAvg)
                {
                    toolStripTickAverageLine.Checked = true;
                }
                else
                {
                    toolStripTickAverageLine.Checked = false;
                }
                CommonFunctions.BuildControlPath(this);
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in Toggle TickAvgLine function: " + e);
            }
        }

        /// <summary>
        /// Here the rule is inverted compared with Toggle_TickAvgLine. Only "" flips the state, and
        /// every non-empty invokeFrom applies isEnable.
        /// </summary>
        public void Toggle_PrevCloseLine(string invokeFrom, bool isEnable = false)
        {
            try
            {
                if (invokeFrom == "")
                {
                    IsPrevClose = !IsPrevClose;
                }
                else
                {
                    IsPrevClose = isEnable;
                }
                if (IsPrevClose)
                {
                    toolStripPrevClose.Checked = true;
                }
                else
                {
                    toolStripPrevClose.Checked = false;
                }
                CommonFunctions.BuildControlPath(this);
                QuickChartController.UpdateChart(this, this, "");
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.ShowException(this, "Exception in Toggle_PrevCloseLine function: " + e);
            }
        }
    }
}
