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
    public partial class CashReportWindow
    {
        private void gridOrderReport_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grid = sender as GridControl;
                if (grid == null)
                {
                    return;
                }

                // When the mo layout file exists, the market watch grid is only refreshed and no
                // colours, templates or snapshot layout are applied.
                if (mo != null && File.Exists(mo.ToString()))
                {
                    if (grid.Name == Constants.DataGridMarketWatch)
                    {
                        UpdateMarketWatchListGrid();
                    }
                }
                else if (grid.Name == Constants.DataGridMarketWatch)
                {
                    LoadMarketWatchSpecificColor(grid, false);

                    Nullable<bool> mIsHeatMapChecked = chkOrderGroup.IsChecked;
                    // Heat map grids sx and tq are coloured only when the heat map option is
                    // checked; a null IsChecked counts as unchecked.
                    if (mIsHeatMapChecked == true)
                    {
                        LoadMarketWatchSpecificColor(grdExecuted, false);
                        LoadMarketWatchSpecificColor(grdOthers, false);
                        Loadrecord();
                    }

                    // Row style and column templates are applied before the header selection and
                    // the snapshot layout are loaded.
                    ChangeRowStyle();

                    ApplyColumnTemplates();

                    SelectHeader();
                    LoadColumnSnapShotLayout(grid);
                }

                // The position margin grid gets its colours, snapshot layout, copied layout and
                // sort only when no mp layout file exists.
                if (grid.Name == btnPosMargin && !File.Exists(mp.ToString()))
                {
                    TableView view = grid.View as TableView;

                    LoadMarketWatchSpecificColor(grid, false);
                    LoadColumnSnapShotLayout(grid);
                    CopyLayout(grid);
                    SortingOnGridColumn(view, 0.00);
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PrintDebugLog(Constants.ExceptionInCashReport + " gridOrderReport_ColumnsPopulated", exp.ToString() + " : " + exp.StackTrace);
            }
        }
    }
}
