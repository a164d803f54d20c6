/*
 * Sets up column headers and visibility on DevExpress grid columns for this control.
 * LoadReferenceData sets the header alignment of a fixed list of columns reached through
 * ti.Columns. SetNoWrap is a static helper that works on whatever GridControl it is given: it
 * hides one set of columns, then sets header text and alignment on others. Each column is looked
 * up by field name and changed only when found, so a grid without a column is simply skipped.
 * Exceptions are not rethrown; each method reports them through
 * GeneralEvents.Reference.RaiseGeneralEvent with its own tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderReport;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// Interaction logic for UCResearchWat.xaml
    /// </summary>
    public partial class UCResearchWat : UserControl
    {
        /// <summary>
        /// Sets the header content alignment of fourteen named columns: i_trader_name is aligned
        /// left and the other thirteen right. Each block stands alone and changes only header
        /// alignment, so the blocks can be reordered or extended without affecting each other. Cell
        /// alignment, header text and visibility are not touched here.
        /// </summary>
        private void LoadReferenceData()
        {
            // One try covers every block, so an exception partway leaves the columns before it
            // aligned and the ones after it unchanged.
            try
            {

                // The indexer returns null for a field name with no column, so this check skips
                // missing columns instead of throwing. The same lookup is repeated on the next
                // line rather than held in a local.
                if (ti.Columns["i_order_id"] != null)
                {
                    ti.Columns["i_order_id"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_seg_ecode"] != null)
                {
                    ti.Columns["i_seg_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_sb_ecode"] != null)
                {
                    ti.Columns["i_sb_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_branch_id"] != null)
                {
                    ti.Columns["i_branch_id"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_trader_id"] != null)
                {
                    ti.Columns["i_trader_id"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_branch_name"] != null)
                {
                    ti.Columns["i_branch_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_sub_broker_name"] != null)
                {
                    ti.Columns["i_sub_broker_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_sbtag_ecode"] != null)
                {
                    ti.Columns["i_sbtag_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_scrip_code"] != null)
                {
                    ti.Columns["i_scrip_code"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_trader_name"] != null)
                {
                    // This is the only left-aligned header in this method; SetNoWrap gives the
                    // same field name a right-aligned header, so a grid that both methods touch
                    // keeps whichever value was set last.
                    ti.Columns["i_trader_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left;
                }

                if (ti.Columns["i_active_time"] != null)
                {
                    ti.Columns["i_active_time"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_scrip_name"] != null)
                {
                    ti.Columns["i_scrip_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_pro_cli"] != null)
                {
                    ti.Columns["i_pro_cli"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (ti.Columns["i_segment"] != null)
                {
                    ti.Columns["i_segment"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }
            }
            catch (Exception ex)
            {
                // The exception is handed off with this tag and not rethrown, so the caller
                // continues as if the alignment had finished.
                GeneralEvents.Reference.RaiseGeneralEvent("UpdateTheme.LoadReferenceData", ex);
            }
        }

        /// <summary>
        /// Works in three passes over the supplied grid. The first hides eighteen columns and
        /// removes them from the column chooser. The second sets header alignment, and for some
        /// columns header text. The last renames three headers without changing their alignment.
        /// The method is static and uses only its argument, so it can be applied to any
        /// GridControl. A null argument throws inside the try and is reported rather than thrown to
        /// the caller.
        /// </summary>
        private static void SetNoWrap(GridControl datagrid)
        {
            try
            {
                if (datagrid.Columns["i_persalcli"] != null)
                {
                    // Hiding a column is not enough by itself: ShowInColumnChooser is also cleared
                    // so the user cannot bring the column back from the chooser.
                    datagrid.Columns["i_persalcli"].Visible = false;
                    datagrid.Columns["i_persalcli"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_buy_sell"] != null)
                {
                    datagrid.Columns["i_buy_sell"].Visible = false;
                    datagrid.Columns["i_buy_sell"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_symbol"] != null)
                {
                    datagrid.Columns["i_symbol"].Visible = false;
                    datagrid.Columns["i_symbol"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_filled_qty"] != null)
                {
                    datagrid.Columns["i_filled_qty"].Visible = false;
                    datagrid.Columns["i_filled_qty"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_avg_price"] != null)
                {
                    datagrid.Columns["i_avg_price"].Visible = false;
                    datagrid.Columns["i_avg_price"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_inst_type"] != null)
                {
                    datagrid.Columns["i_inst_type"].Visible = false;
                    datagrid.Columns["i_inst_type"].ShowInColumnChooser = false;
                }

                // i_scrip_code is hidden here and still gets its header aligned further down; that
                // setting only shows if something else makes the column visible again.
                if (datagrid.Columns["i_scrip_code"] != null)
                {
                    datagrid.Columns["i_scrip_code"].Visible = false;
                    datagrid.Columns["i_scrip_code"].ShowInColumnChooser = false;
                }

                // i_sbtag_ecode is also hidden here and aligned later, the same
                // hidden-then-formatted pattern as i_scrip_code.
                if (datagrid.Columns["i_sbtag_ecode"] != null)
                {
                    datagrid.Columns["i_sbtag_ecode"].Visible = false;
                    datagrid.Columns["i_sbtag_ecode"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_inst_product"] != null)
                {
                    datagrid.Columns["i_inst_product"].Visible = false;
                    datagrid.Columns["i_inst_product"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["mkt_price"] != null)
                {
                    datagrid.Columns["mkt_price"].Visible = false;
                    datagrid.Columns["mkt_price"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["st_nst"] != null)
                {
                    datagrid.Columns["st_nst"].Visible = false;
                    datagrid.Columns["st_nst"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_qtytradedtoday"] != null)
                {
                    datagrid.Columns["i_qtytradedtoday"].Visible = false;
                    datagrid.Columns["i_qtytradedtoday"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_ltp"] != null)
                {
                    datagrid.Columns["i_ltp"].Visible = false;
                    datagrid.Columns["i_ltp"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_active_date"] != null)
                {
                    datagrid.Columns["i_active_date"].Visible = false;
                    datagrid.Columns["i_active_date"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_side"] != null)
                {
                    datagrid.Columns["i_side"].Visible = false;
                    datagrid.Columns["i_side"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_exchange"] != null)
                {
                    datagrid.Columns["i_exchange"].Visible = false;
                    datagrid.Columns["i_exchange"].ShowInColumnChooser = false;
                }

                // i_pro_cli is hidden here, yet the second pass still gives it the header
                // "Pro/Cli" and right alignment. The hiding does not undo those later settings.
                if (datagrid.Columns["i_pro_cli"] != null)
                {
                    datagrid.Columns["i_pro_cli"].Visible = false;
                    datagrid.Columns["i_pro_cli"].ShowInColumnChooser = false;
                }

                if (datagrid.Columns["i_order_type"] != null)
                {
                    datagrid.Columns["i_order_type"].Visible = false;
                    datagrid.Columns["i_order_type"].ShowInColumnChooser = false;
                }

                // The second pass starts here. Where a block sets both header text and alignment,
                // both apply to the same looked-up column, and their order inside the block does
                // not matter.
                if (datagrid.Columns["i_order_id"] != null)
                {
                    datagrid.Columns["i_order_id"].Header = "Order Id";
                    datagrid.Columns["i_order_id"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_seg_ecode"] != null)
                {
                    datagrid.Columns["i_seg_ecode"].Header = "Segment Code";
                    datagrid.Columns["i_seg_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                // i_sb_ecode only has its header alignment set, so its header text stays whatever
                // the grid already had.
                if (datagrid.Columns["i_sb_ecode"] != null)
                {
                    datagrid.Columns["i_sb_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_branch_id"] != null)
                {
                    datagrid.Columns["i_branch_id"].Header = "Branch Id";
                    datagrid.Columns["i_branch_id"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                // i_branch_name gets its alignment here, and its header text in a separate block
                // near the end. Both blocks look the column up by name independently.
                if (datagrid.Columns["i_branch_name"] != null)
                {
                    datagrid.Columns["i_branch_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_sub_broker_name"] != null)
                {
                    datagrid.Columns["i_sub_broker_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                // i_inst_type was hidden in the first pass; this alignment only matters if the
                // column is shown again.
                if (datagrid.Columns["i_inst_type"] != null)
                {
                    datagrid.Columns["i_inst_type"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_sbtag_ecode"] != null)
                {
                    datagrid.Columns["i_sbtag_ecode"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_scrip_code"] != null)
                {
                    datagrid.Columns["i_scrip_code"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_trader_name"] != null)
                {
                    // Right alignment here differs from the left alignment LoadReferenceData gives
                    // this same field name.
                    datagrid.Columns["i_trader_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_active_time"] != null)
                {
                    datagrid.Columns["i_active_time"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_scrip_name"] != null)
                {
                    datagrid.Columns["i_scrip_name"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }

                if (datagrid.Columns["i_pro_cli"] != null)
                {
                    datagrid.Columns["i_pro_cli"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                    datagrid.Columns["i_pro_cli"].Header = "Pro/Cli";
                }

                if (datagrid.Columns["i_segment"] != null)
                {
                    datagrid.Columns["i_segment"].HorizontalHeaderContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                    datagrid.Columns["i_segment"].Header = "Segment";
                }

                // The last blocks change header text only and leave alignment as it was. For
                // example, st_pending_qty shows "Remaining" with its header alignment unchanged.
                if (datagrid.Columns["st_pending_qty"] != null)
                {
                    datagrid.Columns["st_pending_qty"].Header = "Remaining";
                }

                if (datagrid.Columns["i_branch_name"] != null)
                {
                    datagrid.Columns["i_branch_name"].Header = "Branch Name";
                }

                if (datagrid.Columns["i_remarks"] != null)
                {
                    datagrid.Columns["i_remarks"].Header = "Remarks";
                }
            }
            catch (Exception ex)
            {
                // Reported with its own tag and not rethrown, so a failure in any pass leaves the
                // later columns unchanged while the caller carries on.
                GeneralEvents.Reference.RaiseGeneralEvent("UpdateTheme.SetNoWrap", ex);
            }
        }
    }
}
