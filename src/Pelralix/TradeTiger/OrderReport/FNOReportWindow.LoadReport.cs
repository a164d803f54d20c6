/*
 * Sets up and fills an order report control for one chosen report type. Initialize stores the
 * report and an optional exchange key and then runs the report combo's selection logic. Load
 * configures the visible elements through LoadReportComboEvents, then binds data through
 * GenerateReport, then does user-specific setup. GCFNOGS is filled from ReportService for each
 * report type, and for NetPosition4 its totals come from gridOtherReports_CustomSummary. Each
 * method catches its own exceptions and passes the message and stack trace to
 * GeneralEvents.Reference instead of rethrowing.
 */
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;


#region using_decl
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
#endregion

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Chooses a data source by ReportType, but only after SetReportParams(false) has run. A
        /// true result from that call ends the method with the grid left as it was.
        /// </summary>
        private void GenerateReport(bool headerPreview = false)
        {
            try
            {
                if (SetReportParams(false))
                {
                    return;
                }

                switch (ReportType)
                {
                    // The Sauda report is loaded by Sauda(false) and does not bind GCFNOGS here.
                    case TradeTiger.Global.ReportsName.Sauda:
                        {
                            Sauda(false);
                            break;
                        }

                    // The four position reports share one service call, and ReportType is passed
                    // through unchanged. Report types with no case here leave the grid untouched.
                    case TradeTiger.Global.ReportsName.NetPosition4:
                    case TradeTiger.Global.ReportsName.SettPosition4:
                    case TradeTiger.Global.ReportsName.SettPosition5:
                    case TradeTiger.Global.ReportsName.NetPosition5:
                        {
                            // The grid is emptied before the service call. If the call throws, the
                            // catch leaves the grid empty rather than showing the previous
                            // report's rows.
                            this.GCFNOGS.ItemsSource = null;
                            this.GCFNOGS.EndInit();
                            this.GCFNOGS.ItemsSource = ReportService.GetCashReport(ReportType);
                            this.GCFNOGS.EndInit();
                            break;
                        }

                    // DuplicateConfirmation is bound from GetDetailSalesTax, and DuplicateSTT
                    // below is bound from GetToNetPosition.
                    case TradeTiger.Global.ReportsName.DuplicateConfirmation:
                        {
                            this.GCFNOGS.ItemsSource = null;
                            this.GCFNOGS.EndInit();
                            this.GCFNOGS.ItemsSource = ReportService.GetDetailSalesTax(ReportType);
                            this.GCFNOGS.EndInit();
                            break;
                        }

                    case TradeTiger.Global.ReportsName.DuplicateSTT:
                        {
                            this.GCFNOGS.ItemsSource = null;
                            this.GCFNOGS.EndInit();
                            this.GCFNOGS.ItemsSource = ReportService.GetToNetPosition(ReportType);
                            this.GCFNOGS.EndInit();
                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                // The error is reported with an empty first argument and the text "message --
                // stack trace", and the method then returns normally.
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }

        /// <summary>
        /// Records the report in both ReportsName and iw, and records exchange in ix (null when
        /// omitted). Setting SelectedValue to the value jb already holds does not raise WPF's
        /// SelectionChanged, so that case calls the handler directly. For example, if jb shows
        /// Sauda, Initialize(Sauda) calls cbReport_SelectionChanged. Initialize(NetPosition4)
        /// instead changes SelectedValue and relies on the combo's own event.
        /// </summary>
        public void Initialize(ReportsName report, string exchange = null)
        {
            try
            {
                this.ReportsName = report;
                this.iw = report;
                this.ix = exchange;
                if ((this.jb.SelectedItem != null) && (this.jb.SelectedItem.ToString() == report.ToString()))
                {
                    List<string> oldval = new List<string>();
                    oldval.Add(this.iw.ToString());
                    // The synthetic event args have no added items and list the report name as the
                    // removed item, and the handler receives a null sender.
                    SelectionChangedEventArgs cs = new SelectionChangedEventArgs(Selector.SelectedEvent, new List<string>(), oldval);
                    this.cbReport_SelectionChanged(null, cs);
                }
                else
                {
                    this.jb.SelectedValue = report.ToString();
                }
            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }

        /// <summary>
        /// Works in stages. Settings-driven toggles come first, then every optional element is
        /// reset to hidden and the grid to its defaults, then elements are shown for ReportType,
        /// and finally jm and jl are set from the exchange key.
        /// </summary>
        private void LoadReportComboEvents()
        {
            try
            {
                if (UserInfo.SettingsPB.ShowSeparateReportsWnd)
                {
                    this.ja.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.ja.Visibility = Visibility.Visible;
                }

                // jc is shown only when the user is End and advance orders are enabled in the
                // UserSettings instance.
                if (TradeTiger.Global.Constants.MyUser == TradeTiger.Global.Constants.User.End && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                    this.jc.Visibility = Visibility.Visible;
                }
                else
                {
                    this.jc.Visibility = Visibility.Collapsed;
                }

                if (TradeTiger.Global.Constants.MyUser == TradeTiger.Global.Constants.User.Dealer)
                {
                    // For a Dealer, the two duplicate reports always get "Detail Wise". For other
                    // reports, DynamicRep chooses between "Static Reports" and "Detail Wise".
                    if (ReportType == ReportsName.DuplicateConfirmation || ReportType == ReportsName.DuplicateSTT)
                    {
                        this.je.Content = "Detail Wise";
                    }
                    else if (UserInfo.SettingsPB.DynamicRep)
                    {
                        this.je.Content = "Static Reports";
                    }
                    else
                    {
                        this.je.Content = "Detail Wise";
                    }
                }
                else if (TradeTiger.Global.Constants.MyUser == TradeTiger.Global.Constants.User.End)
                {
                    // A null IsDynCashRptEnablePB counts as disabled and gives "Detail Wise".
                    if (UserInfo.SettingsPB.IsDynCashRptEnablePB.HasValue && UserInfo.SettingsPB.IsDynCashRptEnablePB.Value)
                    {
                        this.je.Content = "Static Reports";
                    }
                    else
                    {
                        this.je.Content = "Detail Wise";
                    }

                    // This check runs after the flag check, so it wins. With the flag true, the
                    // label is "Static Reports" for NetPosition4 but "Detail Wise" for
                    // DuplicateSTT.
                    if (ReportType == ReportsName.DuplicateConfirmation || ReportType == ReportsName.DuplicateSTT)
                    {
                        this.je.Content = "Detail Wise";
                    }
                }
                else
                {
                    this.je.Content = "Detail Wise";
                }

                // This reset runs before the per-report switch so that elements shown for a
                // previously selected report do not stay visible.
                this.kw.Visibility = Visibility.Collapsed;
                this.jf.Visibility = Visibility.Collapsed;
                this.km.Visibility = Visibility.Collapsed;
                this.jq.Visibility = Visibility.Collapsed;
                this.ks.Visibility = Visibility.Collapsed;
                this.jz.Visibility = Visibility.Collapsed;
                this.kx.Visibility = Visibility.Collapsed;
                this.kc.Visibility = Visibility.Collapsed;
                this.ke.Visibility = Visibility.Collapsed;
                this.ki.Visibility = Visibility.Collapsed;
                this.GCFNOOrderGS.Visibility = Visibility.Collapsed;
                this.GCFNOGS.Visibility = Visibility.Collapsed;
                this.gvOtherReports.AllowGrouping = false;
                this.lb.Visibility = Visibility.Collapsed;
                this.gvOtherReports.ShowTotalSummary = false;
                this.GCFNOGS.SelectionMode = MultiSelectMode.None;
                // Removing a delegate that is not subscribed does nothing in C#. Because the
                // handler is removed before it is re-added, repeated calls leave at most one
                // subscription, and only while NetPosition4 is selected.
                this.GCFNOGS.CustomSummary -= new CustomSummaryEventHandler(gridOtherReports_CustomSummary);
                this.lx.Visibility = Visibility.Collapsed;

                switch (ReportType)
                {
                    case TradeTiger.Global.ReportsName.Sauda:
                        {
                            this.jf.Visibility = Visibility.Visible;
                            this.km.Visibility = Visibility.Visible;
                            this.GCFNOOrderGS.Visibility = Visibility.Visible;
                            this.lb.Visibility = Visibility.Visible;
                            break;
                        }

                    case TradeTiger.Global.ReportsName.NetPosition4:
                        {
                            // kw is shown only when DicModule has an UpdateSecCode entry set to
                            // true. A missing key counts as no access.
                            if (UserInfo.DicModule.ContainsKey(TradeTiger.Global.Constants.eAccessModule.UpdateSecCode) && UserInfo.DicModule[TradeTiger.Global.Constants.eAccessModule.UpdateSecCode])
                            {
                                this.kw.Visibility = Visibility.Visible;
                            }
                            this.jq.Visibility = Visibility.Visible;
                            this.ks.Visibility = Visibility.Visible;
                            this.GCFNOGS.Visibility = Visibility.Visible;
                            this.lb.Visibility = Visibility.Visible;
                            // Only NetPosition4 turns on total summaries, multi-row selection and
                            // the custom summary handler. That handler totals the selected rows.
                            this.gvOtherReports.AllowGrouping = true;
                            this.gvOtherReports.ShowTotalSummary = true;
                            this.GCFNOGS.SelectionMode = MultiSelectMode.MultipleRow;
                            this.GCFNOGS.CustomSummary += new CustomSummaryEventHandler(gridOtherReports_CustomSummary);
                            this.lx.Visibility = Visibility.Visible;
                            break;
                        }

                    case TradeTiger.Global.ReportsName.SettPosition4:
                        {
                            this.jz.Visibility = Visibility.Visible;
                            this.kx.Visibility = Visibility.Visible;
                            this.GCFNOGS.Visibility = Visibility.Visible;
                            this.gvOtherReports.AllowGrouping = true;
                            break;
                        }

                    case TradeTiger.Global.ReportsName.NetPosition5:
                        {
                            this.ke.Visibility = Visibility.Visible;
                            this.GCFNOGS.Visibility = Visibility.Visible;
                            break;
                        }

                    case TradeTiger.Global.ReportsName.SettPosition5:
                        {
                            this.ki.Visibility = Visibility.Visible;
                            this.GCFNOGS.Visibility = Visibility.Visible;
                            // SettPosition5 turns off editing on the GCFNOGS view.
                            this.GCFNOGS.View.AllowEditing = false;
                            break;
                        }

                    // The default case covers DuplicateConfirmation, DuplicateSTT and any other
                    // type not listed above.
                    default:
                        {
                            this.kc.Visibility = Visibility.Visible;
                            this.GCFNOGS.Visibility = Visibility.Visible;
                            this.gvOtherReports.AllowGrouping = true;
                            break;
                        }

                }

                // ix is compared case-sensitively with six keys. A null ix, the default from
                // Initialize, matches none of them, so jm and jl are shown.
                if ((ix == "depository") || ((ix == "dpcontrol") || ((ix == "delsummary") || ((ix == "ddepository") || ((ix == "voutreport") || (ix == "delpending"))))))
                {
                    this.jm.Visibility = Visibility.Collapsed;
                    this.jl.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.jm.Visibility = Visibility.Visible;
                    this.jl.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }

        /// <summary>
        /// Computes the total only at the Finalize stage, so the Start and Calculate stages leave e
        /// untouched. Rows come from SelectedItems when at least one row is selected and ly is not
        /// explicitly unchecked (a null IsChecked counts as checked). Otherwise rows come from
        /// ItemsSource read as an IList.
        /// </summary>
        private void gridOtherReports_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            try
            {
                GridSummaryItem item = e.ItemThatCalculatedSummary as GridSummaryItem;
                if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                {
                    double val = 0;
                    double b;

                    IList enumValues = (((this.GCFNOGS.SelectedItems != null) && ((this.GCFNOGS.SelectedItems.Count > 0)))
                                && (!this.ly.IsChecked.HasValue || this.ly.IsChecked.Value)) ? this.GCFNOGS.SelectedItems : this.GCFNOGS.ItemsSource as IList;
                    IEnumerator enumValue = enumValues.GetEnumerator();
                    try
                    {
                        while (enumValue.MoveNext())
                        {
                            // Each item must be a DataRowView; any other item makes the cast
                            // throw, and the catch then leaves TotalValue unset.
                            System.Data.DataRowView row = ((System.Data.DataRowView) (enumValue.Current));
                            b = 0;

                            // Detached rows are skipped so that rows removed from their table add
                            // nothing.
                            if ((row.Row.RowState != System.Data.DataRowState.Detached))
                            {
                                // The cell is parsed from its ToString text with current-culture
                                // Double.TryParse. Text that does not parse, such as an empty
                                // DBNull, adds zero. For example, cells "10", "" and "2.5" give a
                                // total of 12.5.
                                if (System.Double.TryParse(((row[item.FieldName]).ToString()), out b))
                                {
                                    val = (val + b);
                                }

                            }
                        }
                    }

                    finally
                    {
                        // The enumerator is disposed the way foreach would dispose it.
                        IDisposable disposable = (enumValue as IDisposable);
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }

                    // The total is assigned only after every row has been read. An exception
                    // partway through leaves TotalValue unset.
                    e.TotalValue = val;
                }

            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }

        /// <summary>
        /// Elements are configured before data is bound, so the NetPosition4 summary handler is
        /// attached before the new rows arrive. End users then get LoadAdvanceOrder or
        /// BindClientCombobox depending on SettingsPB.IsAdvanceOrderEnabled. Other user types get
        /// neither.
        /// </summary>
        private void Load()
        {
            try
            {
                // xPageLoad stays true for the whole load and is cleared in the finally block, so
                // it is false again even after an exception.
                this.xPageLoad = true;
                LoadReportComboEvents();
                this.GenerateReport();
                if (TradeTiger.Global.Constants.MyUser == TradeTiger.Global.Constants.User.End)
                {
                    if (UserInfo.SettingsPB.IsAdvanceOrderEnabled)
                    {
                        this.LoadAdvanceOrder();
                    }
                    else
                    {
                        this.BindClientCombobox();
                    }
                }
            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
            finally
            {
                this.xPageLoad = false;
            }

        }

        /// <summary>
        /// Selects the first entry of CBAdminUserInfo. An empty list leaves the selection
        /// unchanged.
        /// </summary>
        private void BindClientCombobox()
        {
            try
            {
                if (this.CBAdminUserInfo.Items.Count > 0)
                {
                    this.CBAdminUserInfo.SelectedIndex = 0;
                }

            }
            catch (Exception ex)
            {
                TradeTiger.Global.GeneralEvents.Reference("", (ex.Message + (" -- " + ex.StackTrace)));
            }
        }
    }
}
