using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        private void ApplyColumnTemplates()
        {
            try
            {
                switch (ReportName)
                {
                    case ReportsName.HeatMap:
                        // Each style is looked up once from sd and applied to the same column on
                        // all three heat map grids.
                        Style changeStyle = grdPending.TryFindResource(Constants.ChangeCellStyle) as Style;
                        if (changeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[Constants.ColChange];
                                // Columns that already have a cell style keep it, so running this
                                // again never overwrites a style that is in place.
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = changeStyle;
                                }
                            }
                        }

                        Style percentChangeStyle = grdPending.TryFindResource(Constants.PercentChangeCellStyle) as Style;
                        if (percentChangeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[Constants.ColPercentChange];
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = percentChangeStyle;
                                }
                            }
                        }

                        Style exchangeStyle = grdPending.TryFindResource(Constants.ExchangeCellStyle) as Style;
                        if (exchangeStyle != null)
                        {
                            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                            {
                                GridColumn column = grid.Columns[ReportColumns.ExchangeSegment];
                                if (column != null && column.CellStyle == null)
                                {
                                    column.CellStyle = exchangeStyle;
                                }
                            }
                        }
                        break;

                    case ReportsName.Market:
                        // The trend column is only created by populating the columns when na is
                        // false; otherwise a missing column is left missing.
                        if (gridOtherReports.Columns[Constants.ColTrend] == null && !na)
                        {
                            gridOtherReports.PopulateColumns();
                        }

                        GridColumn trendColumn = gridOtherReports.Columns[Constants.ColTrend];
                        // The trend template is only set on a visible trend column that has no
                        // template yet.
                        if (trendColumn != null && trendColumn.Visible && trendColumn.DisplayTemplate == null)
                        {
                            trendColumn.DisplayTemplate = FindResource(Constants.TrendCellTemplate) as ControlTemplate;
                        }
                        break;

                    case ReportsName.PositionMargin:
                    case ReportsName.ClientPositionMargin:
                        // Position margin reports use the um grid, so their styles and templates
                        // are cleared there instead of on ui.
                        foreach (GridColumn column in gridEMFDetails.Columns)
                        {
                            column.CellStyle = null;
                            column.DisplayTemplate = null;
                        }
                        break;

                    default:
                        // All other reports have their column styles and templates removed so none
                        // carry over from another report.
                        foreach (GridColumn column in gridOtherReports.Columns)
                        {
                            column.CellStyle = null;
                            column.DisplayTemplate = null;
                        }
                        break;
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " ApplyColumnTemplates", exp.Message + " : " + exp.StackTrace);
            }
        }
    }
}
