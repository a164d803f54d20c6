namespace Pelralix.TradeTiger.OrderReport
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.TS.Commodity;
    using Pelralix.TradeTiger.TS.Equity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Threading;

    public partial class CashReportWindow : UserControl
    {
        #region Others

        private void ApplyPermission(bool programmaticLoad = false)
        {
            try
            {
                // dcl(false) returning true stops the whole method, and no grid gets filled.
                if (this.dcl(false))
                {
                    return;
                }

                ReportsName reportType = this.SelectedReport;

                switch (reportType)
                {
                    case ReportsName.Trading:

                        this.F(false);

                        break;

                    case ReportsName.Ledger:
                    case ReportsName.MarginLedger:

                        gridOtherReports.Columns.Clear();

                        // For a programmatic load, a Copy() of the selected item is bound, so the
                        // grid works on its own table rather than the shared cached one.
                        // User-driven loads bind the shared item directly.
                        gridOtherReports.FillGridWithEntity(programmaticLoad ? ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport).Copy() : ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport));

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.RunningLedger:
                    case ReportsName.Security:
                    case ReportsName.MarginPosition:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().GetSelectedItem(this.SelectedReport));

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.ShareObligation:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().shareOblig.lstShareObligation);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.CashObligationDate:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().cashOblig.lstObligation);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.SRDetails:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().srDetail.lstSRDetail);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.DPDetails:

                        gridOtherReports.Columns.Clear();

                        gridOtherReports.FillGridWithEntity(ReportRequest.GetReferences().dpDetail.LstDPDetail);

                        gridOtherReports.FillSummaryFooter();

                        break;

                    case ReportsName.DPReceivable:

                        // The DPReceivable and DpToPledge reports use the um grid, not ui.
                        gridEMFDetails.Columns.Clear();

                        gridEMFDetails.FillGridWithEntity(RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail);

                        gridEMFDetails.FillSummaryFooter();

                        this.BB();

                        // All rows start checked, and the select-all flag is set first to match
                        // them.
                        this.IsAllChecked = true;

                        foreach (EMFDetail obj in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                        {
                            obj.IsChecked = true;
                        }

                        break;

                    case ReportsName.DpToPledge:

                        // Unlike the other cases, um's columns are not cleared here. The columns
                        // from an earlier fill stay until FillGridWithEntity rebuilds them.
                        gridEMFDetails.FillGridWithEntity(RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail);

                        gridEMFDetails.FillSummaryFooter();

                        this.IsAllChecked = true;

                        foreach (EMFToDPDetail obj2 in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                        {
                            obj2.IsChecked = true;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.ProgramFaultedInvalidOperation), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void SetGridView()
        {
            try
            {
                if (Global.UserSettings.GetInstance().ShowSeparateReportsWnd)
                {
                    nn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    nn.Visibility = Visibility.Visible;
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                    np.Visibility = Visibility.Visible;
                }
                else
                {
                    np.Visibility = Visibility.Collapsed;
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                {
                    if (Global.UserSettings.GetInstance().DynamicRep)
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDynamic);
                    }
                    else
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDefault);
                    }
                }
                else if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice)
                {
                    if (Settings.GetReferences().IsDynCashRptEnablePB == true)
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDynamic);
                    }
                    else
                    {
                        nr.Content = Strings.Get(Labels.ReportButtonDefault);
                    }
                }
                else
                {
                    nr.Content = Strings.Get(Labels.ReportButtonDefault);
                }

                // Every report-specific panel is collapsed first. Each case below then shows only
                // its own panels, so nothing carries over from the previously selected report.
                rn.Visibility = Visibility.Collapsed;
                ns.Visibility = Visibility.Collapsed;
                qg.Visibility = Visibility.Collapsed;
                of.Visibility = Visibility.Collapsed;
                qo.Visibility = Visibility.Collapsed;
                oo.Visibility = Visibility.Collapsed;
                qt.Visibility = Visibility.Collapsed;
                rd.Visibility = Visibility.Collapsed;
                rl.Visibility = Visibility.Collapsed;
                rt.Visibility = Visibility.Collapsed;
                grdPending.Visibility = Visibility.Collapsed;
                gridOtherReports.Visibility = Visibility.Collapsed;
                grdExecuted.Visibility = Visibility.Collapsed;
                grdOthers.Visibility = Visibility.Collapsed;
                qw.Visibility = Visibility.Collapsed;
                qc.Visibility = Visibility.Collapsed;
                oz.Visibility = Visibility.Collapsed;
                rg.Visibility = Visibility.Collapsed;
                rh.Visibility = Visibility.Collapsed;
                ri.Visibility = Visibility.Collapsed;
                pe.Visibility = Visibility.Collapsed;
                pj.Visibility = Visibility.Collapsed;
                py.Visibility = Visibility.Collapsed;

                // The total summary is turned back on here because MarginPosition switches it off.
                // Without this line, the reports loaded after it would lose their totals.
                gridOtherReports.View.ShowTotalSummary = true;

                pv.Visibility = Visibility.Collapsed;
                rp.Visibility = Visibility.Collapsed;
                op.Visibility = Visibility.Collapsed;
                oa.Visibility = Visibility.Collapsed;
                rr.Visibility = Visibility.Collapsed;
                gridEMFDetails.Visibility = Visibility.Collapsed;
                pr.Visibility = Visibility.Collapsed;
                pn.Visibility = Visibility.Collapsed;
                rj.Visibility = Visibility.Collapsed;

                this.ZB();

                rw.Visibility = Visibility.Collapsed;

                this.VB();

                // The checkbox column and multi-row selection are off by default. Only Ledger and
                // MarginLedger turn them back on below.
                gvOtherReports.ShowCheckBoxSelectorColumn = false;

                gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.None;

                // This unhooks the Ledger-only summary handler before the switch. Ledger then
                // hooks it again with +=. Because -= runs on every reset, repeated Ledger loads
                // keep only one subscription and never sum twice.
                gridOtherReports.CustomSummary -= new DevExpress.Data.CustomSummaryEventHandler(gridOtherReports_CustomSummary);

                gvOtherReports.Visibility = Visibility.Collapsed;
                ro.Visibility = Visibility.Collapsed;

                switch (this.SelectedReport)
                {
                    case ReportsName.Trading:

                        rw.Visibility = Visibility.Visible;
                        ns.Visibility = Visibility.Visible;
                        qg.Visibility = Visibility.Visible;
                        grdPending.Visibility = Visibility.Visible;
                        grdExecuted.Visibility = Visibility.Visible;
                        grdOthers.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                        {
                            nw.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            nw.Visibility = Visibility.Collapsed;
                        }

                        if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice && LogInDetail.GetAdvanceOrderCount() > 0)
                        {
                            oa.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            oa.Visibility = Visibility.Collapsed;
                        }

                        if (chkOrderGroup.IsChecked == true)
                        {
                            this.UB();
                        }

                        break;

                    case ReportsName.Ledger:

                        of.Visibility = Visibility.Visible;
                        qo.Visibility = Visibility.Visible;
                        rd.Visibility = Visibility.Visible;
                        ri.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;
                        gvOtherReports.ShowCheckBoxSelectorColumn = true;

                        gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.MultipleRow;

                        gridOtherReports.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(gridOtherReports_CustomSummary);

                        gvOtherReports.Visibility = Visibility.Visible;

                        break;

                    case ReportsName.MarginLedger:

                        oo.Visibility = Visibility.Visible;
                        qt.Visibility = Visibility.Visible;

                        // The new-ledger setting swaps rd for the qx, qy, ot and ou group. Both
                        // branches set all five controls, so switching the setting and reloading
                        // leaves no stale state.
                        if (LogInDetail.IsNewLedgerEnabled())
                        {
                            rd.Visibility = Visibility.Collapsed;
                            qx.Visibility = Visibility.Visible;
                            qy.Visibility = Visibility.Visible;
                            ot.Visibility = Visibility.Visible;
                            ou.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            rd.Visibility = Visibility.Visible;
                            qx.Visibility = Visibility.Collapsed;
                            qy.Visibility = Visibility.Collapsed;
                            ot.Visibility = Visibility.Collapsed;
                            ou.Visibility = Visibility.Collapsed;
                        }

                        rl.Visibility = Visibility.Visible;
                        rg.Visibility = Visibility.Visible;
                        rh.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rp.Visibility = Visibility.Visible;

                        // op shows for BackOffice only when advance orders are disabled, and it
                        // always shows for Dealer. No branch collapses it here; the reset above
                        // does that.
                        if ((LogInDetail.GetLoginUserType() == Constants.User.BackOffice && !Global.UserSettings.GetInstance().IsAdvanceOrderEnabled) || LogInDetail.GetLoginUserType() == Constants.User.Dealer)
                        {
                            op.Visibility = Visibility.Visible;
                        }

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                        {
                            qw.Visibility = Visibility.Visible;
                        }

                        gvOtherReports.ShowFixedTotalSummary = true;
                        gvOtherReports.ShowCheckBoxSelectorColumn = true;

                        gridOtherReports.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.MultipleRow;

                        break;

                    case ReportsName.Security:

                        py.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.MarginPosition:

                        oz.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;
                        rn.Visibility = Visibility.Visible;
                        rd.Visibility = Visibility.Collapsed;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        gridOtherReports.View.ShowTotalSummary = false;

                        if (LogInDetail.GetLoginUserType() == Constants.User.Remisier && Constants.IsShowSellCreditMsg)
                        {
                            ro.Visibility = Visibility.Visible;
                        }

                        break;

                    case ReportsName.DPDetails:

                        pj.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.DPReceivable:

                        // For a Remisier with the new DP-to-pledge flow, DPReceivable shows none
                        // of its panels. They stay collapsed from the reset.
                        if (LogInDetail.GetLoginUserType() != Constants.User.Remisier || !Constants.IsNewDpToPledge)
                        {
                            pn.Visibility = Visibility.Visible;

                            gvEMFDetails.ShowFixedTotalSummary = true;

                            rj.Visibility = Visibility.Visible;
                            gridEMFDetails.Visibility = Visibility.Visible;
                            pr.Visibility = Visibility.Visible;

                            // Only the first checked option among PayIn, PayOut and All is
                            // applied. If none is checked, D is not called.
                            if (ps.IsChecked == true)
                            {
                                this.D(ReportOptions.PayIn);
                            }
                            else if (pt.IsChecked == true)
                            {
                                this.D(ReportOptions.PayOut);
                            }
                            else if (pu.IsChecked == true)
                            {
                                this.D(ReportOptions.All);
                            }

                            rt.Visibility = Visibility.Visible;

                            ru.Text = Strings.Get(Labels.AmountPayableReceivable);

                            // This overrides the Dynamic/Default caption chosen above, so
                            // DPReceivable always shows the default button text.
                            nr.Content = Strings.Get(Labels.ReportButtonDefault);
                        }
                        break;

                    case ReportsName.DpToPledge:

                        pj.Visibility = Visibility.Visible;
                        pn.Visibility = Visibility.Collapsed;

                        gvEMFDetails.ShowFixedTotalSummary = false;

                        rj.Visibility = Visibility.Visible;
                        gridEMFDetails.Visibility = Visibility.Visible;
                        pr.Visibility = Visibility.Collapsed;

                        this.D(ReportOptions.DpToPledge);

                        rt.Visibility = Visibility.Visible;

                        ru.Text = Strings.Get(Labels.TotalReceivable);

                        this.O();

                        break;

                    case ReportsName.ShareObligation:

                        gridOtherReports.Visibility = Visibility.Visible;
                        pe.Visibility = Visibility.Visible;
                        pf.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        break;

                    case ReportsName.CashObligationDate:

                        pe.Visibility = Visibility.Visible;
                        pf.Visibility = Visibility.Collapsed;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = false;

                        break;

                    case ReportsName.RunningLedger:

                        qc.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;

                    case ReportsName.SRDetails:

                        pv.Visibility = Visibility.Visible;
                        gridOtherReports.Visibility = Visibility.Visible;

                        gvOtherReports.ShowFixedTotalSummary = true;

                        break;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        /// <summary>
        /// Grid total for the Ledger grid. It is hooked up only while Ledger is the selected report
        /// and unhooked on every view reset. When a checked selection exists, the total covers the
        /// selected rows. Otherwise it covers the visible rows.
        /// </summary>
        private void gridOtherReports_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.GridSummaryItem gridSItem = e.Item as DevExpress.Xpf.Grid.GridSummaryItem;

                // Only the Finalize pass sets the total. The Start and Calculate passes are
                // ignored, so the sum is worked out in one go from the row list rather than built
                // up row by row.
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    double amount = 0;
                    double curNoDecimal = 0.0;
                    IList selectedRows;

                    // A null IsChecked (the three-state checkbox's indeterminate state) counts as
                    // checked. If nothing is selected, or the box is cleared, the total falls back
                    // to all visible rows. For example, with rows of 100, 250 and 50, selecting
                    // only the first two gives 350, and clearing the box gives 400.
                    if (gridOtherReports.SelectedItems != null && gridOtherReports.SelectedItems.Count > 0 && (uk.IsChecked == null || uk.IsChecked == true))
                    {
                        selectedRows = gridOtherReports.SelectedItems;
                    }
                    else
                    {
                        selectedRows = gridOtherReports.GetVisibleRows();
                    }

                    // Every row is cast to DataRowView. A row of any other type throws
                    // InvalidCastException, and the catch below logs it without setting
                    // TotalValue.
                    foreach (System.Data.DataRowView drView in selectedRows)
                    {
                        // This is reset on each pass because a failed TryParse writes 0 to the out
                        // value anyway. The reset keeps a skipped row from ever carrying a value
                        // over.
                        curNoDecimal = 0.0;

                        // Detached rows are no longer in a table and are left out of the total.
                        if (drView.Row.RowState != DataRowState.Detached)
                        {
                            // Cells that are empty, DBNull or non-numeric fail to parse and add
                            // nothing, so they never abort the sum. If every cell fails, the total
                            // is 0.
                            if (Double.TryParse(drView.Row[gridSItem.FieldName].ToString(), out curNoDecimal))
                            {
                                amount += curNoDecimal;
                            }

                        }
                    }

                    e.TotalValue = amount;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.NotApplicable), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        private void LoadReportView()
        {
            try
            {
                // mx stays true for the whole view rebuild and is cleared in finally even when
                // something throws. Handlers that check it can tell a programmatic change from a
                // user one.
                this.mx = true;

                this.SetGridView();

                this.D();

                // BackOffice users get Z() when advance orders are enabled. Otherwise the combo
                // goes back to its first item.
                if (LogInDetail.GetLoginUserType() == Constants.User.BackOffice)
                {
                    if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled == true)
                    {
                        this.Z();
                    }
                    else
                    {
                        this.ResetComboBox();
                    }
                }

                if (LogInDetail.GetLoginUserType() == Constants.User.Remisier)
                {
                    // Remisier users get the default option applied for every report except
                    // DPReceivable. DPReceivable picks its option from the PayIn/PayOut/All radios
                    // in SetGridView.
                    if (this.SelectedReport != ReportsName.DPReceivable)
                    {
                        this.C(ReportOptions.Default);
                    }
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
            finally
            {
                this.mx = false;
            }
        }

        public void Initialize(ReportsName report)
        {
            try
            {
                // Permissions are applied against the report that was selected before this call,
                // since SelectedReport is assigned only afterwards.
                this.ApplyPermission();

                this.ni = this.SelectedReport = report;

                // When the combo already holds a different report, the selection-changed handler
                // is called directly with synthesized event args and a null sender. The combo's
                // SelectedItem is not changed in that branch.
                if (no.SelectedItem != null && !no.SelectedItem.ToString().Equals(report.ToNString()))
                {
                    List<string> newItems = new List<string>();

                    newItems.Add(this.ni.ToNString());

                    SelectionChangedEventArgs e = new SelectionChangedEventArgs(Selector.SelectedEvent, new List<string>(), newItems);

                    cmbCashReportName_SelectionChanged((object)null, e);
                }
                else
                {
                    // When nothing is selected, or the same report is already shown, only
                    // SelectedItem is set. Any load then comes from the combo's own
                    // SelectionChanged event, which does not fire when the value is the same as
                    // before.
                    no.SelectedItem = report.ToNString();
                }

            }
            catch (Exception ex)
            {
                General.LogException(GeneralEvents.Reference, Strings.Get(Labels.FetchFailedUnsuccessful), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }
        private void ResetComboBox()
        {
            try
            {
                // With an empty combo, setting SelectedIndex is skipped, so the current selection
                // is left untouched.
                if (cmbCustomerList.Items.Count > 0)
                {
                    cmbCustomerList.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                General.LogException(Pelralix.TradeTiger.Global.GeneralEvents.Reference, Strings.Get(Labels.NotApplicable), (ex.Message + Strings.Get(Labels.TerminatingErrorColon)) + ex.GetType());
            }
        }

        #endregion
    }
}
