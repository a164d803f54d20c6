using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Control = System.Windows.Controls.Control;
using DataGridColumn = DevExpress.Xpf.Grid.GridColumn;
using Keys = System.Windows.Forms.Keys;
using TableView = DevExpress.Xpf.Grid.TableView;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBox = System.Windows.MessageBox;
using Pelralix.TradeTiger.TS.Equity;
using MessageBoxButton = System.Windows.MessageBoxButton;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        /// <summary>
        /// Left-click drill-down dispatcher for the report grid. Every path bails out quietly when
        /// the focused row or clicked column is missing, and any exception is logged rather than
        /// rethrown.
        /// </summary>
        private void gridControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {               
                // A negative handle means the focus is on a group or header row, so there is no
                // data row to read from.
                if (gv.FocusedRowHandle < 0 || gv.FocusedRow == null)
                    return;

                // The client code is copied into fh only when bv is at index 2. Any other index
                // clears fh, so stale text never survives a change of selection.
                if (bv.SelectedIndex == 2)
                {
                    if (dy.GetCellValue(gv.FocusedRowHandle, col_ClientCode) != null)
                    {
                        fh.Text = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_ClientCode));
                    }
                }
                else
                {
                    fh.Text = "";
                }

                if (e.ChangedButton == MouseButton.Left)
                {
                    // A "7" selection routes clicks to the drill-down popups, and this branch
                    // always returns. The symbol fill for NSECM further down is never reached from
                    // here.
                    if (bv.SelectedValue != null && bv.SelectedItem.Equals("7"))
                    {
                        // ApplyDrillDownFilterForCategory is true only for category indexes 0 and
                        // 3, and bz must also be visible.
                        if (bz.Visibility == Visibility.Visible && ApplyDrillDownFilterForCategory())
                        {
                            if (gv.FocusedRowHandle < 0)
                                return;

                            var grdDataColumn = gv.GetColumnByMouseEventArgs(e) as DataGridColumn;
                            // All four numeric cells must be non-null before any column is
                            // checked. A null in any one of them blocks every drill-down in this
                            // row, even one for a different column.
                            if (dy.GetFocusedRowCellValue(col_Message) == null)
                                return;
                            // Convert.ToDecimal throws on non-numeric text. The catch below then
                            // logs the failure and the click does nothing.
                            decimal _msg = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, col_Message));
                            if (dy.GetFocusedRowCellValue(col_Status) == null)
                                return;
                            decimal statCode = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, col_Status));
                            if (dy.GetFocusedRowCellValue(col_ORejectReasonDesc) == null)
                                return;
                            decimal rejDesc = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, col_ORejectReasonDesc));
                            // This stays 0 when the table has no LClientCode column, so the
                            // square-off branch can never fire in that case.
                            decimal _clientCode = 0;
                            if (aa.Columns.Contains("LClientCode"))
                            {
                                if (dy.GetFocusedRowCellValue("LClientCode") == null)
                                    return;
                                _clientCode = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, "LClientCode"));
                            }
                            if (dy.GetFocusedRowCellValue(col_RejectReasonCode) == null)
                                return;
                            decimal rejCode = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, col_RejectReasonCode));

                            // bf holds the raw client code of the clicked row. Each branch copies
                            // it into ba or az before raising the event, so handlers can read it
                            // back.
                            bf = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code));

                            if (grdDataColumn == null)
                                return;

                            // Only a nonzero cell value opens a popup. Zero means there is nothing
                            // to drill into, and the click falls through to the next column test.
                            if (grdDataColumn.FieldName == col_Message)
                            {
                                if (_msg < 0 || _msg > 0)
                                {
                                    AdminEventArgs evntCEF = new AdminEventArgs();
                                    evntCEF.Action = AdminEvents.CheckRejectionDescription;
                                    ba = bf;
                                    // ao maps the raw client code to the customer code. An indexer
                                    // lookup with a key it doesn't hold throws
                                    // KeyNotFoundException, which ends in the catch.
                                    evntCEF.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))];
                                    cc.Text = evntCEF.Custcode;
                                    AdminEvent(this, evntCEF);
                                    return;
                                }
                            }

                            if (grdDataColumn.FieldName == col_Status)
                            {
                                if (statCode < 0 || statCode > 0)
                                {
                                    AdminEventArgs evntCEF = new AdminEventArgs();
                                    evntCEF.Action = AdminEvents.CheckRemark;
                                    az = bf;
                                    evntCEF.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))];
                                    cc.Text = evntCEF.Custcode;
                                    AdminEvent(this, evntCEF); 
                                    return;
                                }
                            }

                            if (grdDataColumn.FieldName == col_ORejectReasonDesc)
                            {
                                if (rejDesc < 0 || rejDesc > 0)
                                {
                                    AdminEventArgs evntCEF = new AdminEventArgs();
                                    evntCEF.Action = AdminEvents.OpenOutcallremarkref;
                                    az = bf;
                                    evntCEF.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))];
                                    cc.Text = evntCEF.Custcode;
                                    AdminEvent(this, evntCEF); 
                                    return;
                                }
                            }

                            if (grdDataColumn.FieldName == col_RejectReasonCode)
                            {
                                if (rejCode < 0 || rejCode > 0)
                                {
                                    AdminEventArgs evntCEF = new AdminEventArgs();
                                    evntCEF.Action = AdminEvents.CheckMessage;
                                    evntCEF.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))];
                                    cc.Text = evntCEF.Custcode;
                                    az = bf;
                                    AdminEvent(this, evntCEF);
                                    return;
                                }
                            }

                            // The square-off branch is last and falls through to the shared
                            // return, so at most one event is raised per click.
                            if (grdDataColumn.FieldName == "LClientCode" && (_clientCode < 0 || _clientCode > 0))
                            {
                                AdminEventArgs evntManualSquareoff = new AdminEventArgs();
                                evntManualSquareoff.Action = AdminEvents.OpenManualSquareOFF;
                                az = bf;
                                evntManualSquareoff.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))]; 
                                cc.Text = evntManualSquareoff.Custcode;
                                AdminEvent(this, evntManualSquareoff);
                            }
                            return;
                        }

                        // ca.SelectedItem.ToString() throws NullReferenceException when nothing is
                        // selected. The catch absorbs it.
                        if (bz.Visibility == Visibility.Visible && ca.SelectedItem.ToString() == "3")
                        {
                            // Category "3" only drills into the Remark column, and only when its
                            // value is nonzero.
                            if (dy.GetCellValue(gv.FocusedRowHandle, col_Remark) == null)
                                return;
                            decimal remarkCode = Convert.ToDecimal(dy.GetCellValue(gv.FocusedRowHandle, col_Remark));
                            bf = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code));

                            var grdDataColumn = gv.GetColumnByMouseEventArgs(e) as DataGridColumn;
                            if (grdDataColumn == null)
                                return;

                            if (grdDataColumn.FieldName == col_Remark && (remarkCode < 0 || remarkCode > 0))
                            {
                                AdminEventArgs evntCEF = new AdminEventArgs();
                                evntCEF.Action = AdminEvents.OpenOutcallremarkref;
                                evntCEF.Custcode = ao[Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Client_Code))];
                                cc.Text = evntCEF.Custcode;
                                AdminEvent(this, evntCEF);
                            }
                        }
                        return;
                    }

                    // For NSECM with a derivative segment, a click copies the row's symbol into
                    // fh. This overwrites the client code set above.
                    if (Convert.ToString(bv.SelectedValue) == "NSECM")
                    {
                        string _cmbSegWork = Convert.ToString(bx.SelectedValue);
                        if (_cmbSegWork == "NSEFO" || _cmbSegWork == "NSECDS" || _cmbSegWork == "BSEFO")
                        {
                            fh.Text = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, col_Symbol));
                        }
                    }
                }
                else if (e.ChangedButton == MouseButton.Right)
                {
                    // Right-click rebuilds the context menu instead of opening a drill-down.
                    AddPopUpMenu(false);
                }
            }

            catch (Exception ex)
            {
                // The message still names the MouseDown handler, so log searches must use that
                // text.
                GeneralEvents.Reference.OnNewMessage(this, "gridControl_MouseDown - Exception " + Environment.NewLine + ex.Message);
            }
        }

        private void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // Both combos must have a selection. During a reload one of them can be -1
                // briefly, and the symbol list must not be rebuilt from half a selection.
                if (bv.SelectedIndex == -1 || bx.SelectedIndex == -1)
                    return;
                GetAllSymbolForReports(bv.SelectedIndex);
                dw.Height = new GridLength(0.0001, GridUnitType.Star);
                dx.Height = new GridLength(0, GridUnitType.Pixel);
                cr.Visibility = System.Windows.Visibility.Collapsed;

                if (bv.SelectedIndex == 0)
                {
                    if (bx.SelectedValue.ToString() == "NSEFO" || bx.SelectedValue.ToString() == "NSECDS" || bx.SelectedValue.ToString() == "BSEFO")
                    {
                        // The cr panel is shown only for derivative segments when at least one
                        // client is loaded.
                        if (TradeTigerTradingClass.ClientCount > 0)
                            cr.Visibility = System.Windows.Visibility.Visible;
                    }
                }
                else if (bv.SelectedIndex == 1)
                {
                    string _cmbSegWork = Convert.ToString(bx.SelectedValue);
                    // A derivative segment swaps cy in for dd, clears fi and fh, and shows fe.
                    // Every other segment reverses this, so the two panels are never visible
                    // together.
                    if (_cmbSegWork != null && (_cmbSegWork == "NSEFO" || _cmbSegWork == "NSECDS" || _cmbSegWork == "BSEFO"))
                    {
                        cy.Visibility = System.Windows.Visibility.Visible;
                        dd.Visibility = System.Windows.Visibility.Collapsed;
                        fi.Content = "";
                        fj.Visibility = System.Windows.Visibility.Hidden;
                        fh.Text = "";
                        fe.Visibility = System.Windows.Visibility.Visible;
                        fj.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        cy.Visibility = System.Windows.Visibility.Collapsed;
                        dd.Visibility = System.Windows.Visibility.Visible;
                        fe.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnNewMessage(this, "cmbExchange_SelectionChanged - Exception " + Environment.NewLine + ex.Message);
            }
        }
    }
}
