/*
 * Handles user actions on the F&O report grids. Context-menu choices are parsed from each item's
 * Tag into a ReportOptions value, and the object returned by ExecutableClass is set up with the
 * chosen row and callbacks and then executed. AttachColumnEvents watches column width, sort,
 * visibility and order changes, and each handler marks the sorting settings as changed unless
 * xPageLoad is true. Mouse clicks on the other-reports grid send order and trade rows to bracket
 * order lists. The report type picks the grid: Net_Position uses GCFNOOrderGS with lf, and every
 * other type uses GCFNOGS with gvOtherReports.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
  /// <summary>
  /// Interaction logic for FNOReportWindow.xaml
  /// </summary>
  public partial class FNOReportWindow : UserControl
  {
    #region Event Handlers


    /// <summary>
    /// Runs a context-menu choice. The item's Tag must hold a ReportOptions name and the menu must
    /// have been opened on a GridControl. The object from ExecutableClass is filled in by the
    /// matching case and executed once at the end. Any early return skips Execute. A Tag that is
    /// not a valid enum name makes Enum.Parse throw, and that exception is only logged.
    /// </summary>
    private void mnuItem_Click(object sender, RoutedEventArgs e)
    {
      try
      {

        if (sender is MenuItem menuItem)
        {
          if (menuItem.Tag != null)
          {
            ReportOptions choice = (ReportOptions)Enum.Parse(typeof(ReportOptions), menuItem.Tag.ToString());

            if ((menuItem.Parent as ContextMenu) is { } ctxtMenu)
            {
              // Only menus placed on a GridControl go on; gc is later used for saving the layout,
              // clearing sorting and reading the row for details.
              if ((ctxtMenu.PlacementTarget as GridControl) is not { } gc)
              {
                return;
              }
              DataRowView row = null;
              DataRow rw = null;

              // Fetched before the switch so each case can check that it has the expected concrete
              // type; choices with no case still reach Execute through the default branch.
              IExecute executableClass = choice.ExecutableClass();
              switch (choice)
              {
                case ReportOptions.ModifyCancelNetPositionRow:
                case ReportOptions.ModifyCancelNetPositionBuySell:
                  {
                    // Every case starts with this check: when IsOtherProductRowSelected(true)
                    // returns true, the choice is dropped before anything is set up or executed.
                    if (IsOtherProductRowSelected(true))
                    {
                      return;
                    }

                    // For modify/cancel the row comes from the context menu's focused row, not
                    // from gc, and it must be a DataRowView.
                    row = ctxtMenu.GetFocusedRow() as DataRowView;
                    if (row == null)
                    {
                      return;
                    }

                    rw = row.Row;

                    if (rw != null)
                    {
                      // If the executable object is not a RptNFModifyCancelOrder, the click is
                      // dropped. Otherwise it receives the choice, the Net_Position order type,
                      // the row and both completion callbacks before Execute runs.
                      if (executableClass is not RptNFModifyCancelOrder modifyCancelReport)
                      {
                        return;
                      }

                      modifyCancelReport.OrderAction = choice;
                      modifyCancelReport.OrderType = OrderType.Net_Position;
                      modifyCancelReport.NetPositionRow = rw;
                      modifyCancelReport.OnModifyCancelOrder = OnModifyOrderCompleted;
                      modifyCancelReport.OnSqrOffBKT = OnCancelChildBKT;
                    }
                  }
                  break;
                case ReportOptions.SaveReportSettings:
                  {
                    if (IsOtherProductRowSelected(true))
                    {
                      return;
                    }

                    if (executableClass is not SaveBracketReport)
                    {
                      return;
                    }

                    // Both bracket trade list report types save the layout of GCFNOGS, whatever
                    // grid the menu was opened on; all other types save gc.
                    if (ReportType == ReportsName.Report_Bracket_Trade_List || ReportType == ReportsName.CO_Bracket_Trade_List)
                    {
                      SaveGridLayout(GCFNOGS);
                      break;
                    }

                    SaveGridLayout(gc);
                  }
                  break;
                case ReportOptions.ClearSortingNetPosition:
                  {
                    if (IsOtherProductRowSelected(true))
                    {
                      return;
                    }

                    if (executableClass is not DefaultLayout)
                    {
                      return;
                    }

                    ClearSorting(gc);
                  }
                  break;
                case ReportOptions.ViewOrderDetails:
                  {
                    if (IsOtherProductRowSelected(true))
                    {
                      return;
                    }

                    // Here the row is read from gc itself rather than from the menu's focused row.
                    DataRowView dataRowView = gc.GetDataRow() as DataRowView;
                    if (dataRowView != null)
                    {
                      DataRow dri = dataRowView.Row;
                      if (dri.GetValue("SymbolName") != null && !string.IsNullOrWhiteSpace(dri.GetValue("SymbolName").ToString()))
                      {
                        // Only a non-blank SymbolName containing "All" sets up the details object.
                        // For example, a row whose SymbolName lacks that text falls through to the
                        // message box and returns without executing.
                        if (dri.GetValue("SymbolName").ToString().Contains("All"))
                        {
                          if (executableClass is not RptNFOrderDetails orderDetailsReport)
                          {
                            return;
                          }

                          orderDetailsReport.NetPositionRow = dri;
                          orderDetailsReport.OrderAction = OrderReport;
                          orderDetailsReport.OnGetOrderDetails = GetOrderDetails;
                          break;
                        }
                      }

                      CustomMessageBox.CustomMessageBox.MessageBoxResult mg = CustomMessageBox.CustomMessageBox.Show("Select a valid row to view the order details", "order details", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                      return;
                    }
                  }
                  break;
                case ReportOptions.ViewTradeDetails:
                  {
                    if (IsOtherProductRowSelected(true))
                    {
                      return;
                    }

                    if (gc.GetDataRow() is DataRowView gcRow)
                    {
                      // Trade details open only when IsTradeDetailsEnabled accepts the row's
                      // SymbolName; they reuse the same GetOrderDetails callback as order details.
                      if (!IsTradeDetailsEnabled(gcRow.Row.GetValue("SymbolName").ToString()))
                      {
                        return;
                      }

                      if (executableClass is not RptNFTradeDetails tradeDetailsReport)
                      {
                        return;
                      }

                      tradeDetailsReport.NetPositionRow = gcRow.Row;
                      tradeDetailsReport.OrderAction = OrderReport;
                      tradeDetailsReport.OnGetTradeDetails = GetOrderDetails;
                    }
                  }
                  break;
                default:
                  break;
              }

              // Null-conditional, so a choice whose ExecutableClass returns null does nothing
              // here.
              executableClass?.Execute();
            }
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][mnuItem_Click]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// Handles the expand/collapse items of the grid cell menu. The item's Tag names the choice and
    /// the menu must belong to a TableView. The focused row, passed through IsMasterRow, decides
    /// the value given to SetExpandCollapse.
    /// </summary>
    private void ExpandCollapse_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if ((sender as BarItem) is not { } mnuItem || mnuItem.Tag == null)
        {
          return;
        }

        if ((mnuItem.Parent as GridCellMenuInfo) is not { } gridMenuInfo)
        {
          return;
        }

        if ((gridMenuInfo.View as TableView) is { } parent)
        {
          DataRowView row = null;
          ReportOptions choice = (ReportOptions)Enum.Parse(typeof(ReportOptions), mnuItem.Tag.ToString());
          switch (choice)
          {
            case ReportOptions.ExpandCollapseDetail:
            case ReportOptions.ExpandDetail:
            case ReportOptions.CollapseDetail:
              // The row comes from GetFocusedRow_GridControl. For Net_Position that is lf's
              // focused row, and otherwise gvOtherReports's, so it may differ from the view whose
              // menu was opened.
              row = GetFocusedRow_GridControl() as DataRowView;

              if (row != null)
              {
                bool? pr = IsMasterRow(choice, row.Row);
                SetExpandCollapse(choice, pr, parent);

              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][ExpandCollapse_Click]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// Maps the choice to the value passed on. ExpandDetail gives true and CollapseDetail gives
    /// false. ExpandCollapseDetail converts the row's IsMulti field through ToBool and stays null
    /// when that field is null or blank. Any other choice returns false, and after a logged
    /// exception the value set so far is returned.
    /// </summary>
    private static bool? IsMasterRow(ReportOptions choice, DataRow dataSourceRow)
    {
      bool? result = null;
      try
      {
        switch (choice)
        {
          case ReportOptions.ExpandCollapseDetail:
            if (dataSourceRow.GetValue("IsMulti") != null)
            {
              if (!string.IsNullOrWhiteSpace(dataSourceRow.GetValue("IsMulti").ToString()))
              {
                result = dataSourceRow.GetValue("IsMulti").ToString().ToBool();
              }
            }
            break;
          case ReportOptions.ExpandDetail:
            result = true;
            break;
          case ReportOptions.CollapseDetail:
            result = false;
            break;
          default:
            return false;
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][IsMasterRow]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return result;
    }

    /// <summary>
    /// After the bracket grid gets a new items source, its total summary is recalculated. ScrollRow
    /// is then called only when ie is non-null and converts to a number above zero.
    /// </summary>
    private void grdBracket_ItemsSourceChanged(object sender, DevExpress.Xpf.Grid.ItemsSourceChangedEventArgs e)
    {
      try
      {
        if ((sender as GridControl) is { } gc)
        {
          gc.UpdateTotalSummary();
          if (gc is { ItemsSource: not null } && ie is not null)
          {
            if (ie.ToLong() > 0)
            {
              ScrollRow(gc);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][grdBracket_ItemsSourceChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// On Escape, the value stored in MyDictionary for the current report type is passed with this
    /// control to MyCmFps.Log; all other keys are ignored.
    /// </summary>
    private void GridControl_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if (e.Key == Key.Escape)
        {
          ReportsName pageType = ReportType;
          string OrderId = MyDictionary.GetValue(pageType);
          MyCmFps.Log(GeneralEvents.Reference, this, OrderId, false);
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GridControl_KeyDown]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }
    /// <summary>
    /// Subscribes the four column handlers below to the ActualWidth, SortOrder, Visible and
    /// VisibleIndex properties of each column present in gc when this runs.
    /// </summary>
    private void AttachColumnEvents(GridControl gc)
    {
      try
      {
        int index = 0;
        while (index < gc.Columns.Count)
        {
          DependencyPropertyDescriptor widthProperty = DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn));
          widthProperty.AddValueChanged(gc.Columns[index], View_ActualWidthColumnsChanged);

          DependencyPropertyDescriptor sortProperty = DependencyPropertyDescriptor.FromProperty(ColumnBase.SortOrderProperty, typeof(GridColumn));
          sortProperty.AddValueChanged(gc.Columns[index], View_SortOrderColumnsChanged);

          DependencyPropertyDescriptor gvpropVisible = DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn));
          gvpropVisible.AddValueChanged(gc.Columns[index], View_VisibleColumnsChanged);

          DependencyPropertyDescriptor gvPropVisindex = DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn));
          gvPropVisindex.AddValueChanged(gc.Columns[index], View_VisibleIndexColumnsChanged);

          index += 1;
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GridControl_ItemsSourceChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// A grid named gvPending only has its report heights recomputed for the current report type.
    /// Width changes on any other grid mark the settings as changed unless xPageLoad is true, so
    /// widths applied while xPageLoad is set are not recorded.
    /// </summary>
    private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        if ((sender as GridColumn) is not { } gvColumn)
        {
          return;
        }
        if ((gvColumn.View.Grid) is not GridControl po)
        {
          return;
        }

        if (po.Name.Equals("gvPending"))
        {
          GetReportHeights(po, ReportType);
          return;
        }

        if (!xPageLoad)
        {
          this.IsSortingSettingChanged(true);
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][gv_ActualWidthColumnsChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// Reports a sort change only on a call where il and im are both already true, and then resets
    /// both. When only il is true it sets im, so the next sort change is the one reported. When il
    /// is false nothing happens. An exception resets both values.
    /// </summary>
    private void View_SortOrderColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        if (il && im)
        {
          if (!xPageLoad)
          {
            this.IsSortingSettingChanged(true);
          }

          il = false;
          im = false;

          return;
        }

        if (il)
        {
          im = true;
        }
      }
      catch (Exception ex)
      {
        il = false;
        im = false;

        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][gv_SortOrderColumnsChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// Visibility changes, like visible-index changes below, count as a settings change only while
    /// xPageLoad is false.
    /// </summary>
    private void View_VisibleColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        if (!xPageLoad)
        {
          this.IsSortingSettingChanged(true);
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][gv_VisibleColumnsChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this.xPageLoad)
        {
          this.IsSortingSettingChanged(true);
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][gv_VisibleIndexColumnsChanged]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    #region Reports Assistance Codes

    private void gvOthers_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
    }

    /// <summary>
    /// Left clicks open a bracket order list for the clicked order or trade, chosen by the row's
    /// OrderForId. Right clicks select the row under the mouse. Nothing happens at all when GCFNOGS
    /// shows no rows.
    /// </summary>
    private void gridOthers_MouseUp(object sender, MouseButtonEventArgs e)
    {
      try
      {
        if (GCFNOGS.VisibleRowCount == 0)
        {
          return;
        }


        string optionType = string.Empty;
        string hashKey = string.Empty;

        if (e.ChangedButton == MouseButton.Left)
        {
          ReportsName name = ReportType;
          switch (name)
          {
            case ReportsName.Report_Order_List:
              {
                if (GCFNOGS.GetColumnValue("OrderForId") == null)
                {
                  return;
                }
                else
                {
                  optionType = GCFNOGS.GetColumnValue("OrderForId").ToString();
                }

                // OrderReport is passed as the key only for a super user with advance orders
                // enabled; every other user passes null.
                if (AppConfigHandler.GetUserType == Constants.User.SuperUser && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                  hashKey = OrderReport;
                }
                else
                {
                  hashKey = null;
                }

                // In the order list, CO opens the CO bracket order list and BL or BM opens the
                // bracket order list, both with "3". In each matched case ModifyCancelOutsideGrid
                // runs first, and any other value does nothing.
                switch (optionType)
                {
                  case "CO":
                    {
                      ModifyCancelOutsideGrid();
                      OnLimitMouseUp(ReportsName.CO_Bracket_Order_List, hashKey, "3");
                      break;
                    }
                  case "BL":
                  case "BM":
                    {
                      ModifyCancelOutsideGrid();
                      OnLimitMouseUp(ReportsName.Report_Bracket_Order_List, hashKey, "3");
                      break;
                    }
                  default:
                    break;
                }
              }
              break;
            case ReportsName.Report_Trade_List:
              {
                if (GCFNOGS.GetColumnValue("OrderForId") == null)
                {
                  return;
                }
                else
                {
                  optionType = GCFNOGS.GetColumnValue("OrderForId").ToString();
                }

                if (AppConfigHandler.GetUserType == Constants.User.SuperUser && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                {
                  hashKey = OrderReport;
                }
                else
                {
                  hashKey = null;
                }

                // The trade list matches CZ instead of CO for the CO bracket list and passes "2"
                // instead of "3"; any unmatched value falls out of the switch.
                switch (optionType)
                {
                  case "CZ":
                    {
                      ModifyCancelOutsideGrid();
                      OnLimitMouseUp(ReportsName.CO_Bracket_Order_List, hashKey, "2");
                      break;
                    }
                  case "BL":
                  case "BM":
                    {
                      ModifyCancelOutsideGrid();
                      OnLimitMouseUp(ReportsName.Report_Bracket_Order_List, hashKey, "2");
                      break;
                    }
                }
              }
              break;
            default:
              break;
          }
        }
        else if (e.ChangedButton == MouseButton.Right)
        {
          // show the context menu on right click
          int selectedRow = gvOtherReports.GetRowHandleByMouseEventArgs(e);

          // A negative row handle from the mouse position is ignored. The bracket order list keeps
          // its current focused row and only adds the selection.
          if (selectedRow >= 0)
          {
            if (ReportType != ReportsName.Report_Bracket_Order_List)
            {
              gvOtherReports.FocusedRowHandle = selectedRow;
            }
            gvOtherReports.SelectRow(selectedRow);
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][grdPending_MouseUp]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    private void grdPending_GotFocus(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// For non-column menus, only the total-summary menu of the bracket order list changes: custom
    /// items are shown when the fifth default item carries the ec tag. Column menus have items
    /// tagged RMG, CPY, FR, ZM, ExportTo or Group by this Column disabled. An enabled Clear Sorting
    /// item gets ClearSorting_ItemClick attached.
    /// </summary>
    private void gvPending_ShowGridMenu(object sender, GridMenuEventArgs e)
    {
      try
      {

        if (e.MenuType != GridMenuType.Column)
        {

          if (ReportType == ReportsName.Report_Bracket_Order_List)
          {
            if (e.MenuType == GridMenuType.TotalSummary)
            {

              // DefaultMenuItems is indexed directly, so a menu with fewer than five items throws
              // here and the exception is logged.
              if ((e.DefaultMenuItems[4].Tag.ToString()).Equals("ec"))
              {
                e.ShowCustomItems = true;
              }
            }
          }

          return;
        }


        for (int i = 0; i < e.Menu.Items.Count; i++)
        {
          if ((e.Menu.Items[i].Tag.ToString()).Equals("RMG") || (e.Menu.Items[i].Tag.ToString()).Equals("CPY") || (e.Menu.Items[i].Tag.ToString()).Equals("FR") || (e.Menu.Items[i].Tag.ToString()).Equals("Group by this Column") || (e.Menu.Items[i].Tag.ToString()).Equals("ZM") || (e.Menu.Items[i].Tag.ToString()).Equals("ExportTo"))
          {

            e.Menu.Items[i].IsEnabled = false;
          }

          if ((e.Menu.Items[i].Tag.ToString()).Equals("Clear Sorting") && e.Menu.Items[i].IsEnabled)
          {
            e.Menu.Items[i].ItemClick += ClearSorting_ItemClick;
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOOrdersWindow][gvPending_MouseUp]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// The grid's sort order is reset before OnSortingCleared is raised, so anything listening sees
    /// the restored order.
    /// </summary>
    private void ClearSorting_ItemClick(object sender, ItemClickEventArgs e)
    {
      try
      {
        ClearSortingInMemoryData();
        OnSortingCleared();
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOOrdersWindow][ClearSorting_ItemClick]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    ///   <para>
    /// Clear the sorting in memory table
    ///</para>
    /// </summary>
    private void ClearSortingInMemoryData()
    {
      try
      {
        // il is cleared before the sort order changes, so View_SortOrderColumnsChanged takes no
        // action for the column changes made here.
        il = false;
        switch (ReportType)
        {
          // Net_Position falls back to NetPositionSymbol descending and the bracket order list to
          // GPLSN ascending. A missing column leaves that grid unsorted, and other report types
          // are left untouched.
          case ReportsName.Net_Position:
            {
              this.GCFNOOrderGS.ClearSorting();
              if (GCFNOOrderGS.Columns["NetPositionSymbol"] != null)
              {
                GCFNOOrderGS.Columns["NetPositionSymbol"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
              }
              break;
            }

          case ReportsName.Report_Bracket_Order_List:
            {
              this.GCFNOGS.ClearSorting();
              if (GCFNOGS.Columns["GPLSN"] != null)
              {
                GCFNOGS.Columns["GPLSN"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
              }
              break;
            }
          default:
            break;
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOOrdersWindow][ClearSortingInMemoryData]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    /// <summary>
    /// Net_Position reads lf's focused row and every other report type reads gvOtherReports's. The
    /// result is null when an exception is logged.
    /// </summary>
    private object GetFocusedRow_GridControl()
    {
      object gcrow = null;
      try
      {
        if (ReportType == ReportsName.Net_Position)
        {

          gcrow = lf.GetFocusedRow();
        }
        else
        {
          gcrow = gvOtherReports.GetFocusedRow();
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GetFocusedRow_GridControl]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return gcrow;
    }

    /// <summary>
    /// Counts the visible rows of the grid the report type uses and returns 0 when an exception is
    /// logged.
    /// </summary>
    private int GetRowCount_GridControl()
    {
      int count = 0;
      try
      {
        if (ReportType == ReportsName.Net_Position)
        {
          count = GCFNOOrderGS.VisibleRowCount;
        }
        else
        {
          count = GCFNOGS.VisibleRowCount;
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GetRowCount_GridControl]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return count;
    }

    /// <summary>
    /// Reads colName from the focused row of the active view's grid. A negative focused handle
    /// returns null without reading any cell.
    /// </summary>
    private object GetCellValue_GridControl(string colName)
    {
      int selectedRow = int.MinValue;
      object cellValue = null;
      try
      {
        if (ReportType == ReportsName.Net_Position)
        {
          selectedRow = lf.FocusedRowHandle;
          if (selectedRow >= 0)
          {
            cellValue = GCFNOOrderGS.GetCellValue(selectedRow, colName);
          }
        }
        else
        {
          selectedRow = gvOtherReports.FocusedRowHandle;
          if (selectedRow >= 0)
          {
            cellValue = GCFNOGS.GetCellValue(selectedRow, colName);
          }
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GetCellValue_GridControl]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return cellValue;
    }

    /// <summary>
    /// Chooses the grid the same way as the other overload, but the caller's row handle is passed
    /// straight to GetCellValue without a range check.
    /// </summary>
    private object GetCellValue_GridControl(int selectedRow, string colName)
    {
      object cellValue = null;
      try
      {
        if (ReportType == ReportsName.Net_Position)
        {
          cellValue = GCFNOOrderGS.GetCellValue(selectedRow, colName);
        }
        else
        {
          cellValue = GCFNOGS.GetCellValue(selectedRow, colName);
        }
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][GetCellValue_GridControl]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
      return cellValue;
    }

    /// <summary>
    /// Focuses lf with 0 as the second argument and only logs any exception.
    /// </summary>
    private void SetFocus()
    {
      try
      {
        SetFocus(lf, 0d);
      }
      catch (Exception ex)
      {
        MyCmLogger.Log(GeneralEvents.Reference, "[FNOReportWindow][SetFocus]", ex.GetBaseException().Message, ex.InnerException, ex.StackTrace);
      }
    }

    private void grdOthers_FilterChanged(object sender, RoutedEventArgs e)
    {
    }

    #endregion

    #endregion
  }
}
