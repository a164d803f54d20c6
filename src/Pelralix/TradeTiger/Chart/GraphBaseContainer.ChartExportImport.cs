/*
 * Handles chart menu actions for the graph container, and copies matching zone alerts into a
 * caller's list as analysis-mode alerts. Each click handler gets the owning GraphContainer, stores
 * it in the shared anz field and passes it to a GraphContainerUtils routine. Some handlers reuse
 * whatever anz already holds, so they depend on an earlier call having set it. SaveInGlobalList
 * reads the '$'-separated Info strings of serialized alerts and matches their fields against the
 * selected zone tool. It builds a rewritten copy of each match, adds it only when no copy with the
 * same fields exists, and then draws the collected alerts. Every method catches all exceptions and
 * reports them through GeneralEvents.Reference.OnLogReceived instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Control <c>GraphBaseContainer</c>
    /// Inherits <see cref="System.Windows.Forms.UserControl"/> container.
    /// </summary>
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region EVENTS
        /// <summary>
        /// Entries already in alerts stay in the list and count as duplicates, so a caller can seed
        /// the list and those entries are drawn even when nothing new is added. Only the TradeAlert
        /// and PositionSize tool types are handled; for any other ToolType the method adds nothing.
        /// </summary>
        private void SaveInGlobalList(ITool selectedTool, List<AlertList> alerts)
        {
            try
            {
                // Refreshes the shared anz field so that the DrawAlert call at the end draws on
                // the current container.
                anz = (GraphContainer)this.GetContainer();
                // Iterates over what GetActiveAlerts returns for a ToList snapshot of
                // SerializedAlerts, while the duplicate check below reads the live collection.
                foreach (var o in AlertUtils.GetActiveAlerts(AlertList.SerializedAlerts.ToList()))
                {
                    if (o != null)
                    {
                        if (o.Info != null)
                        {
                            // Info fields are used by position: 0 holds the tool type name, 3 is
                            // compared with the zone's T, 5 with AlertPrice, 6 with FlowDirection,
                            // 8 with AlertStoplossPrice, and 15 is the one rewritten. An Info
                            // string with fewer fields throws an index error. The catch logs it
                            // and the whole method stops, so the final DrawAlert is skipped.
                            string[] alertInfo = o.Info.Split('$');
                            // Enum.Parse is case-sensitive and throws on a name that is not a
                            // ToolType member, which also ends the method through the catch.
                            Constants.ToolType toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), alertInfo[0]);
                            // The switch tests the selected tool's type, not the parsed alert
                            // type; the parsed type is only compared after the field checks.
                            switch (selectedTool.ToolType)
                            {
                                case Constants.ToolType.TradeAlert:
                                case Constants.ToolType.PositionSize:
                                    ZoneRectangleNew Selectedzone = (ZoneRectangleNew)selectedTool;
                                    // The checks run as a chain: T, flow direction, price,
                                    // stop-loss price, then tool type. Each one must pass before
                                    // the copy is built.
                                    if (alertInfo[3] == Selectedzone.T)
                                    {
                                        if (alertInfo[6] == Selectedzone.FlowDirection)
                                        {
                                            // Prices are rounded to two decimals and compared as
                                            // strings. For example, 101.456 and 101.4601 both
                                            // become "101.46" and match, while 101.456 and
                                            // 101.4549 give "101.46" and "101.45" and do not.
                                            if (Math.Round(Convert.ToDouble(alertInfo[5]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertPrice), 2).ToString())
                                            {
                                                if (Math.Round(Convert.ToDouble(alertInfo[8]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertStoplossPrice), 2).ToString())
                                                {
                                                    if (toolType == Selectedzone.ToolType)
                                                    {
                                                        // Rebuilds the Info string with field 15 replaced by
                                                        // the MyAnalysis mode name and every other field
                                                        // kept.
                                                        string newAlertInfo = string.Empty;
                                                        for (int i = 0; i < alertInfo.Length; i++)
                                                        {
                                                            // The last-field test runs before the index-15 test.
                                                            // With 17 fields, field 15 is replaced and field 16
                                                            // ends the string with no trailing '$'. With exactly
                                                            // 16 fields, field 15 is the last one and is kept
                                                            // unchanged.
                                                            if (i == alertInfo.Length - 1)
                                                                newAlertInfo = newAlertInfo + alertInfo[i];
                                                            else if (i == 15)
                                                                newAlertInfo = newAlertInfo + Mode.MyAnalysis.ToString() + "$";
                                                            else
                                                                newAlertInfo = newAlertInfo + alertInfo[i] + "$";
                                                        }
                                                        // Counts serialized alerts whose Info is already the
                                                        // rewritten string. Any hit means this alert was
                                                        // copied before, so no new entry is made.
                                                        int existInfo = 0;
                                                        foreach (var info in AlertList.SerializedAlerts)
                                                        {
                                                            if (info.Info == newAlertInfo)
                                                                existInfo = existInfo + 1;
                                                        }
                                                        // From here a new AlertList is filled from the
                                                        // matched alert o. Its price, stop-loss, target and
                                                        // modified-date values are copied, and its identity
                                                        // fields are reset.
                                                        if (existInfo == 0)
                                                        {
                                                            AlertList newAlertList = new AlertList();
                                                            newAlertList.ToolName = "Zone Rectangle";
                                                            newAlertList.Info = newAlertInfo;
                                                            // The new AlertID is the source ID plus one.
                                                            // Uniqueness against other alerts is not checked
                                                            // here.
                                                            newAlertList.AlertID = o.AlertID + 1;
                                                            newAlertList.AlertPrice = o.AlertPrice;
                                                            newAlertList.AlertStoplossPrice = o.AlertStoplossPrice;
                                                            newAlertList.AlertStoplossActivated = o.AlertStoplossActivated;
                                                            newAlertList.AlertStoplossType = o.AlertStoplossType;
                                                            newAlertList.AlertStoplossPrice1 = o.AlertStoplossPrice1;
                                                            newAlertList.AlertStoplossPrice2 = o.AlertStoplossPrice2;
                                                            newAlertList.AlertStoplossPrice3 = o.AlertStoplossPrice3;
                                                            newAlertList.AlertSingleTargestPrice = o.AlertSingleTargestPrice;
                                                            newAlertList.AlertTargetActivated = o.AlertTargetActivated;
                                                            newAlertList.AlertTrgType = o.AlertTrgType;
                                                            newAlertList.AlertTrgPrice1 = o.AlertTrgPrice1;
                                                            newAlertList.AlertTrgPrice2 = o.AlertTrgPrice2;
                                                            newAlertList.AlertTrgPrice3 = o.AlertTrgPrice3;
                                                            newAlertList.AlertModifiedDate = o.AlertModifiedDate;
                                                            // The unique key is set to "0", the source to empty
                                                            // and the mode to MyAnalysis, which marks the entry
                                                            // as a new analysis-mode alert.
                                                            newAlertList.AlertUniqueKey = 0.ToString();
                                                            newAlertList.AlertSource = "";
                                                            newAlertList.ChartMode = Mode.MyAnalysis.ToString();
                                                            // existAlert counts duplicates from two places:
                                                            // entries in the caller's list with the same Info,
                                                            // and the zone's own alerts that match on the fields
                                                            // checked below.
                                                            int existAlert = 0;
                                                            foreach (var alert in alerts)
                                                            {
                                                                if (alert.Info == newAlertList.Info)
                                                                    existAlert = existAlert + 1;
                                                            }
                                                            // A zone alert is a duplicate when its
                                                            // target-activated flag, stop-loss price and chart
                                                            // mode equal the new entry's. Its Info fields 3, 5,
                                                            // 6 and 8 must also match the zone, with prices
                                                            // compared by the same two-decimal rounding used
                                                            // above.
                                                            foreach (AlertList toolAlert in Selectedzone.Alerts)
                                                            {
                                                                if (toolAlert.AlertTargetActivated == newAlertList.AlertTargetActivated)
                                                                {
                                                                    if (toolAlert.AlertStoplossPrice == newAlertList.AlertStoplossPrice)
                                                                    {
                                                                        if (toolAlert.ChartMode == newAlertList.ChartMode)
                                                                        {
                                                                            // Each tool alert's Info must also have at least
                                                                            // nine '$'-separated fields; fewer throws and ends
                                                                            // the method through the catch.
                                                                            string[] toolAlertInfo = toolAlert.Info.Split('$');
                                                                            if (toolAlertInfo[3] == Selectedzone.T)
                                                                            {
                                                                                if (toolAlertInfo[6] == Selectedzone.FlowDirection)
                                                                                {
                                                                                    if (Math.Round(Convert.ToDouble(toolAlertInfo[5]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertPrice), 2).ToString())
                                                                                    {
                                                                                        if (Math.Round(Convert.ToDouble(toolAlertInfo[8]), 2).ToString() == Math.Round(Convert.ToDouble(Selectedzone.AlertStoplossPrice), 2).ToString())
                                                                                            existAlert = existAlert + 1;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // The entry is added only when neither duplicate
                                                            // source matched. This keeps repeated calls for the
                                                            // same zone from adding the same alert twice.
                                                            if (existAlert == 0)
                                                                alerts.Add(newAlertList);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                // DrawAlert receives anz twice, along with its MasterScrip, and runs only when the
                // list is non-empty, whether the entries were passed in or added above.
                if (alerts.Count > 0)
                    AlertUtils.DrawAlert(anz, anz, alerts, selectedTool, anz.MasterScrip);
            }
            catch (Exception ex)
            {
                // Any failure in the loop, whether parsing, indexing, casting or conversion, lands
                // here. It is logged with this control as the sender, and nothing is drawn.
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsCopyTo_Click():" + ex.ToString()));
            }
        }
        #region tsCopyContainer_Click
        /// <summary>
        /// Copy Container.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsCopyContainer_Click(object sender, EventArgs e)
        {
            try
            {
                // Looks up the container again on each click, so the copy always works on the
                // current owner and anz is refreshed for later handlers.
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.Copy(anz);
            }
            catch (Exception ex)
            {
                // The log call passes anz as the sender. If the cast above failed, anz still holds
                // its earlier value.
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.tsCopyContainer_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region BtnChartBookName_Click
        #endregion

        #region tsClearAll_Click
        /// <summary>
        /// Clear all Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetContainer();
                // Clearing goes through GraphContainerUtils on the looked-up container; this
                // handler keeps no state of its own.
                GraphContainerUtils.ClearAllTools(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.tsClearAll_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region ToolStripMenuItem23_Click
        /// <summary>
        /// Select all Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void ToolStripMenuItem23_Click(object sender, EventArgs e)
        {
            try
            {
                anz = (GraphContainer)this.GetContainer();
                // Selection is handled entirely by GraphContainerUtils.SelectAllTools for the
                // current container.
                GraphContainerUtils.SelectAllTools(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.ToolStripMenuItem23_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region ToolStripMenuItem22_Click
        /// <summary>
        /// Copy Container.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void ToolStripMenuItem22_Click(object sender, EventArgs e)
        {
            try
            {
                // Does the same as tsCopyContainer_Click, so either menu item produces the same
                // copy.
                anz = (GraphContainer)this.GetContainer();
                GraphContainerUtils.Copy(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(anz, Convert.ToString("GraphBaseContainer.ToolStripMenuItem22_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsResetAll_Click
        /// <summary>
        /// Reset Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsResetAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses anz as already stored and does not call GetContainer first, so the reset
                // acts on the container from the last handler that set the field.
                GraphContainerUtils.TsResetAll_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsResetAll_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsExportChart_Click
        /// <summary>
        /// Export current Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsExportChart_Click(object sender, EventArgs e)
        {
            try
            {
                // Export also reads the stored anz field rather than looking the container up, so
                // it depends on an earlier assignment.
                GraphContainerUtils.tsExportChart_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsExportChart_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsImportChart_Click
        /// <summary>
        /// Import existing Chart Setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        private void tsImportChart_Click(object sender, EventArgs e)
        {
            try
            {
                // Import passes the stored anz in the same way. Any exception raised during import
                // is logged here and not shown to the user by this method.
                GraphContainerUtils.tsImportChart_Click(anz);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsImportChart_Click():" + ex.ToString()));
            }
        }
        #endregion

        #region tsLastViewd10Scrips_Click
        #endregion
        #endregion
    }
}
