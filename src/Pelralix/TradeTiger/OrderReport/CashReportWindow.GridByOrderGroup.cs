/*
 * Maps order groups to this window's report grids and turns a double-click on a grid row into a
 * scrip search on that grid. SelectTabletoBindGird picks the grid for a group, and the
 * double-click handler hit-tests the click before passing the owning GridControl to
 * SearchSelectedScrip. Both methods log exceptions through ClientLogger instead of rethrowing
 * them.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using DevExpress.Data;
using System.Reflection;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Logger;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        #region Events








        #endregion

        /// <summary>
        /// Returns null for any group outside the three listed cases, and also after a logged
        /// exception, so callers must check for null before binding.
        /// </summary>
        private GridControl SelectTabletoBindGird(OrderGroup orderGroup)
        {
            try
            {
                switch (orderGroup)
                {
                    case OrderGroup.ALL_ORDER:
                        return grdPending;
                    case OrderGroup.OPEN_ORDER:
                        return grdExecuted;
                    case OrderGroup.CLOSED_ORDER:
                        return grdOthers;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                // The logged text joins the method name from the exception's first stack frame
                // with the exception messages.
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(SelectTabletoBindGird), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
                return null;
            }
        }



        /// <summary>
        /// The grid that is searched is the TableView's Parent, and it must be a GridControl.
        /// </summary>
        private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TableView _sender = sender as TableView;
                if (_sender == null)
                {
                    return;
                }
                GridControl gridControlSelected = _sender.Parent as GridControl;
                if (gridControlSelected == null)
                {
                    return;
                }
                // A negative RowHandle means no data row was hit, because DevExpress gives group
                // rows and empty space negative handles, so no search runs.
                TableViewHitInfo tableViewHitInfo = _sender.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (tableViewHitInfo.RowHandle < 0)
                {
                    return;
                }
                if (tableViewHitInfo.InRow || tableViewHitInfo.InRowCell)
                {
                    SearchSelectedScrip(gridControlSelected);
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(TableView_MouseDoubleClick), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
            finally
            {
                // Runs on every path, including the early returns and the exception case, so mq is
                // true after each double-click.
                mq = true;
            }
        }

    }
}
