/*
 * Keeps the cash report's EMF check box and the bracket grid's context menu in step with the
 * loaded data. When a check editor's value changes, EnableDisableCheckBox picks the EMF or
 * EMF-to-DP detail list by ReportType and sets CheckEMF to a three-state value from the entries'
 * Blocked flags. When the bracket grid's context menu opens, gvBracket_ContextMenuOpening reads
 * AmendCancelServiceStatus and Status from the focused DataRow. It then uses CollapseMenuItems to
 * enable or disable menu items and SetMenuItemVisibility to hide one, finding items by their
 * header text. Each method catches its own exceptions and reports them through
 * GeneralEvents.InvokeEvent instead of letting them reach the UI.
 */
#region Using Directives

using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Utils;

#endregion Using Directives

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Report Window for displaying reports related to Cash of TradeTiger.
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Recomputes the EMF check box state whenever a bound check editor changes value, so the
        /// box follows the current Blocked flags.
        /// </summary>
        private void CheckEdit_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                EnableDisableCheckBox();
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, (this.Reference() + "CheckEdit_EditValueChanged"), ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        private void EnableDisableCheckBox()
        {
            try
            {
                switch (ReportType)
                {
                    // The three-state value is computed as follows: true when every entry is
                    // Blocked "0", false when not all are "0" but none is "1", and null when at
                    // least one is "1". For example, {"0","0"} gives true, {"0","2"} gives false
                    // and {"0","1"} gives null. An empty list gives true because both counts are
                    // 0, and a null list leaves the box unchanged.
                    case ReportsName.AllCashEMF:
                        if (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail != null)
                        {
                            if (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail.Count(emf => emf.Blocked == "0") == RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail.Count)
                            {
                                this.CheckEMF.IsChecked = true;
                            }
                            else if (RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail.Count(emf => emf.Blocked == "1") == 0)
                            {
                                this.CheckEMF.IsChecked = false;
                            }
                            else
                            {
                                this.CheckEMF.IsChecked = null;
                            }
                        }
                        break;
                    // Applies the same rule to the EMF-to-DP list; any other report type leaves
                    // CheckEMF as it is.
                    case ReportsName.AllCashEMFToDP:
                        if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                        {
                            if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Count(emf => emf.Blocked == "0") == RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Count)
                            {
                                this.CheckEMF.IsChecked = true;
                            }
                            else if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.Count(emf => emf.Blocked == "1") == 0)
                            {
                                this.CheckEMF.IsChecked = false;
                            }
                            else
                            {
                                this.CheckEMF.IsChecked = null;
                            }

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, (this.Reference() + "EnableDisableCheckBox"), ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        private void gvBracket_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                // Only table views are handled; a menu opened from any other source changes
                // nothing.
                var gridViewOrder = e.OriginalSource as TableView;
                if (gridViewOrder == null)
                {
                    return;
                }
                DataRow drCurrentFocusRow = null;
                // When no row is focused, for example in an empty grid, the menu keeps whatever
                // state it already has.
                var orderRow = gridViewOrder.FocusedRow as DataRowView;
                if (orderRow != null)
                {
                    drCurrentFocusRow = orderRow.Row;
                    // For "Disabled" or "Full" rows the three retry items are collapsed rather
                    // than disabled, and the handler returns before any enabling below can run.
                    if (drCurrentFocusRow["AmendCancelServiceStatus"].ToString().Equals("Disabled") || drCurrentFocusRow["AmendCancelServiceStatus"].ToString().Equals("Full"))
                    {
                        var gc = gridViewOrder.DataControl as DevExpress.Xpf.Grid.GridControl;
                        if (gc != null)
                        {
                            // Items are found by comparing Header with fixed strings, so an item
                            // whose header text differs, or is not a string, is never touched.
                            for (int i = 0; i < gc.ContextMenu.Items.Count; i++)
                            {
                                var item = gc.ContextMenu.Items[i] as MenuItem;
                                if (item != null)
                                {
                                    if (item.Header.Equals("Try Single Order") || item.Header.Equals("Retry Order") || item.Header.Equals("Try Triggered Order"))
                                        item.Visibility = Visibility.Collapsed;
                                }
                            }
                        }
                        return;
                    }
                    var g = (gridViewOrder.DataControl as DevExpress.Xpf.Grid.GridControl);
                    // Re-enables the retry items first so that state left from the previously
                    // focused row does not carry over. The second call touches only Try Single
                    // Order and Retry Order.
                    CollapseMenuItems(g, true);
                    CollapseMenuItems(g, true, true);
                    // For rows with status "IN" (compared case-insensitively), Try Single Order
                    // and Retry Order are disabled, while Try Triggered Order stays enabled.
                    if (drCurrentFocusRow["Status"].ToString().ToUpper().Equals("IN"))
                    {
                        CollapseMenuItems(g, false, true);
                    }
                    if (drCurrentFocusRow["AmendCancelServiceStatus"].ToString().Equals("Disabled") || drCurrentFocusRow["AmendCancelServiceStatus"].ToString().Equals("Full"))
                    {
                        // When the extended-attribute menu setup returns false for a queued or
                        // "IN" row, the menu is set from the first child row of the row's group
                        // instead.
                        if ((!this.SetContextMenuForExtendedAttribute(drCurrentFocusRow, g))
                            && (drCurrentFocusRow["Status"].ToString().ToUpper().Equals("QUEUE") || drCurrentFocusRow["Status"].ToString().ToUpper().Equals("IN")))
                        {
                            string strGroupID = drCurrentFocusRow["GroupID"].ToString();
                            DataRow[] datarows = null;
                            // A GroupID of "0" on this row means the group is looked up in
                            // dtOrderReport, using the row whose GroupID equals this OrderID. If
                            // that lookup also gives "0", all three items are disabled. If no row
                            // matches, indexing [0] throws and the catch logs it.
                            if (strGroupID.Equals("0"))
                            {
                                strGroupID = (((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select("GroupID = '" + drCurrentFocusRow["OrderID"].ToString() + "'")[0])["GroupID"].ToString();
                                if (strGroupID.Equals("0"))
                                {
                                    CollapseMenuItems(g, false);
                                    return;
                                }
                            }
                            // Builds the DataTable.Select filter by concatenating strGroupID
                            // inside single quotes. Only the first matching child row is used.
                            datarows = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtReportChildTemp.Select("GroupID = '" + strGroupID + "'");
                            if (datarows.Length > 0)
                            {
                                var flag = this.SetContextMenuForExtendedAttribute(datarows[0], g);
                            }
                        }
                    }
                    else
                    {
                        // For every other status value, Try Triggered Order is hidden for this
                        // row.
                        SetMenuItemVisibility(g, "Try Triggered Order", false);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, (this.Reference() + "gvBracket_ContextMenuOpening"), ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        /// <summary>
        /// Sets IsEnabled to status on Try Single Order and Retry Order, and also on Try Triggered
        /// Order unless ignoreTrigger is true. No other item is changed. A null grid or context
        /// menu throws inside the try, and the exception is logged.
        /// </summary>
        private static void CollapseMenuItems(DevExpress.Xpf.Grid.GridControl gc, bool status, bool ignoreTrigger = false)
        {
            try
            {
                for (int i = 0; i < gc.ContextMenu.Items.Count; i++)
                {
                    var item = gc.ContextMenu.Items[i] as MenuItem;
                    if (item != null)
                    {
                        if (ignoreTrigger)
                        {
                            if (item.Header.Equals("Try Single Order") || item.Header.Equals("Retry Order"))
                                item.IsEnabled = status;
                        }
                        else
                        {
                            if (item.Header.Equals("Try Single Order") || item.Header.Equals("Retry Order") || item.Header.Equals("Try Triggered Order"))
                                item.IsEnabled = status;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, GlobalHelper.Reference() + "CollapseMenuItems", ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        /// <summary>
        /// Shows or hides the first item whose header equals strHeader and then stops, so later
        /// items with the same header keep their visibility.
        /// </summary>
        private static void SetMenuItemVisibility(DevExpress.Xpf.Grid.GridControl gc, string strHeader, bool status)
        {
            try
            {
                for (int i = 0; i < gc.ContextMenu.Items.Count; i++)
                {
                    var item = gc.ContextMenu.Items[i] as MenuItem;
                    if (item != null)
                    {
                        if (item.Header.Equals(strHeader))
                        {
                            item.Visibility = status ? Visibility.Visible : Visibility.Collapsed;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged under the "CollapseMenuItems" label, not this method's
                // own name.
                GeneralEvents.InvokeEvent(GeneralEvents.Reference, GlobalHelper.Reference() + "CollapseMenuItems", ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
