/*
 * Computes the custom summary totals for the other-reports grid by adding up the numeric cells of
 * the summarised column. Selected rows are used when there is a selection and the uk toggle is
 * checked or indeterminate; otherwise all visible rows are used. Errors are logged instead of
 * thrown.
 */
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

        private void gridOtherReports_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.GridSummaryItem gridSItem = e.Item as DevExpress.Xpf.Grid.GridSummaryItem;

                // Only the Finalize stage does the work, so the total is built straight from the
                // rows and not added up per row across the Start and Calculate stages.
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    double amount = 0;
                    double curNoDecimal = 0.0;
                    IList selectedRows;

                    // A null IsChecked, the indeterminate state, counts the same as checked.
                    if (gridOtherReports.SelectedItems != null && gridOtherReports.SelectedItems.Count > 0 && (uk.IsChecked == null || uk.IsChecked == true))
                    {
                        selectedRows = gridOtherReports.SelectedItems;
                    }
                    else
                    {
                        selectedRows = gridOtherReports.GetVisibleRows();
                    }

                    // Each row is cast to DataRowView. Any other item type throws, goes to the
                    // catch below and leaves TotalValue unset.
                    foreach (System.Data.DataRowView drView in selectedRows)
                    {
                        curNoDecimal = 0.0;

                        if (drView.Row.RowState != DataRowState.Detached)
                        {
                            // Cells that don't parse, such as DBNull (which becomes an empty
                            // string) or text, add nothing. For example, the cells "12.5", "" and
                            // "3" give a total of 15.5.
                            if (Double.TryParse(drView.Row[gridSItem.FieldName].ToString(), out curNoDecimal))
                            {
                                amount += curNoDecimal;
                            }

                        }
                    }

                    // If there are no rows, or no cell parses, the total is 0.
                    e.TotalValue = amount;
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
