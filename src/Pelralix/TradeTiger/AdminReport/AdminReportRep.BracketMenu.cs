/*
 * Handles the bracket-order actions, column docking and Excel export for the admin report grid.
 * The bracket-order menu click and UpdateBktRow each find rows in aa, either by the focused row's
 * reference number or by a listener order ID taken from incoming data, and run
 * SetOrderIDandNUserID and FormatCell on each. For bracket orders they copy fields from aa into
 * matching child rows of dtReportChild and remove the copied rows from aa. ColuumnsDocking pins
 * and sizes columns of dy by report name. The two save handlers write a grid to an Excel file
 * chosen in a dialog and restore the grid's layout after an xls export.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdminReport
{
  using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

  /// <summary>
  /// Interaction logic for AdminReportRep.xaml
  /// </summary>
  public partial class AdminReportRep : UserControl
  {
    /// <summary>
    /// Builds a filter from the ReferenceNumber cell of the focused row of gv and processes each aa
    /// row it matches; a null cell value or an unparsable filter throws and is only logged by the
    /// outer catch.
    /// </summary>
    private void mnuBracketOrder_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      try
      {
        // The value is placed unquoted into the DataTable filter expression, so a cell of 1005
        // gives "ReferenceNumber = 1005"; an empty value leaves the expression incomplete and
        // Select throws.
        string strFilter = dy.GetCellValue(gv.FocusedRowHandle, "ReferenceNumber").ToString();
        // Select returns an array, so removing rows from aa later in this loop does not disturb
        // the iteration.
        var BracketOrderRow = aa.Select("ReferenceNumber = " + strFilter + "");
        // If two matched rows share a reference number and a child row exists, the first one's
        // copy step removes both from aa; reading the second one's columns then throws, and the
        // inner catch logs it before the loop moves on.
        foreach (DataRow row in BracketOrderRow)
        {
          try
          {
            SetOrderIDandNUserID(row);
            FormatCell(row);
            // Only rows whose IsBracketOrder text is exactly "true" go further; the comparison is
            // ordinal and case-sensitive.
            if (row["IsBracketOrder"].ToString() == "true")
            {
              // The copy below removes this row from aa, after which it holds no data, so what the
              // second pass needs of it is read first.
              string referenceNumber = row["ReferenceNumber"].ToString();
              // The same exact test on OriginalOrderNo chooses the branch; the two branches differ
              // only in that this one also writes the bracket row's ModifyTime into the children's
              // ExchOrderID.
              if (row["OriginalOrderNo"].ToString() == "true")
              {
                // Read before the copy for the same reason as referenceNumber: once the row leaves
                // aa its ModifyTime can no longer be read.
                object modifyTime = row["ModifyTime"];
                // Child rows are matched on ReferenceNo with the reference inlined unquoted, while
                // the inner lookup in aa puts the same value in single quotes.
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + row["ReferenceNumber"].ToString() + ""))
                {
                  // Each row of aa with the child's reference number (the bracket row itself) is
                  // copied into the child row and then removed from aa, so a second child with the
                  // same reference finds nothing left to copy.
                  foreach (DataRow MosrRow in aa.Select("ReferenceNumber = '" + Ordersrow["ReferenceNo"].ToString() + "'"))
                  {
                    // Nine columns are copied from the aa row to the child row; a child lacking
                    // any of them throws, and the rest of this outer row is skipped.
                    Ordersrow["ReferenceNumber"] = MosrRow["ReferenceNumber"];
                    Ordersrow["OrderRecvTime"] = MosrRow["OrderRecvTime"];
                    Ordersrow["GuiUniqueID"] = MosrRow["GuiUniqueID"];
                    Ordersrow["Description"] = MosrRow["Description"];
                    Ordersrow["OrderType"] = MosrRow["OrderType"];
                    Ordersrow["OrderSource"] = MosrRow["OrderSource"];
                    Ordersrow["TriggeredPrice"] = MosrRow["TriggeredPrice"];
                    Ordersrow["BasketName"] = MosrRow["BasketName"];
                    Ordersrow["GuiOrderID"] = MosrRow["GuiOrderID"];

                    // AcceptChanges commits the whole of aa, so any other pending edits in aa are
                    // accepted here too.
                    aa.Rows.Remove(MosrRow);
                    aa.AcceptChanges();
                  }
                }

                // This pass runs after the copy, so for every child with this reference it
                // overwrites the ReferenceNumber and OrderRecvTime just copied from aa. It uses
                // the saved referenceNumber because row may be detached by now.
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + referenceNumber + ""))
                {
                  Ordersrow["ReferenceNumber"] = "true";
                  Ordersrow["OrderRecvTime"] = "OrderRecvTime";
                  Ordersrow["ExchOrderID"] = modifyTime;
                }
              }
              else
              {
                // Same copy and removal as the branch above, without the ModifyTime step.
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + row["ReferenceNumber"].ToString() + ""))
                {
                  foreach (DataRow MosrRow in aa.Select("ReferenceNumber = '" + Ordersrow["ReferenceNo"].ToString() + "'"))
                  {
                    Ordersrow["ReferenceNumber"] = MosrRow["ReferenceNumber"];
                    Ordersrow["OrderRecvTime"] = MosrRow["OrderRecvTime"];
                    Ordersrow["GuiUniqueID"] = MosrRow["GuiUniqueID"];
                    Ordersrow["Description"] = MosrRow["Description"];
                    Ordersrow["OrderType"] = MosrRow["OrderType"];
                    Ordersrow["OrderSource"] = MosrRow["OrderSource"];
                    Ordersrow["TriggeredPrice"] = MosrRow["TriggeredPrice"];
                    Ordersrow["BasketName"] = MosrRow["BasketName"];
                    Ordersrow["GuiOrderID"] = MosrRow["GuiOrderID"];
                    aa.Rows.Remove(MosrRow);
                    aa.AcceptChanges();
                  }
                }
                // Same overwrite of ReferenceNumber and OrderRecvTime as above, leaving
                // ExchOrderID as it was.
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + referenceNumber + ""))
                {
                  Ordersrow["ReferenceNumber"] = "true";
                  Ordersrow["OrderRecvTime"] = "OrderRecvTime";
                }
              }
            }
          }
          catch (Exception ex)
          {
            LogError("Exception in SetOrderIDandNUserID EditingUserID=>EgParam," + ex.Message + "Ex:" + ex.StackTrace);
          }
        }
      }
      catch (Exception ex)
      {
        LogError("Exception in up" + ex.Message + "Ex:" + ex.StackTrace);
      }
    }
    /// <summary>
    /// Applies incoming data to aa, reading inData[13] as the ListenerOrderID. The array needs at
    /// least 14 elements; otherwise the index error is caught and logged by the outer catch.
    /// Matching rows have their view flags reset and then go through the same bracket processing as
    /// the menu click.
    /// </summary>
    public void UpdateBktRow(string[] inData)
    {
      try
      {
        // The ID is inlined unquoted, so "5001" produces "ListenerOrderID = 5001".
        foreach (DataRow row in aa.Select("ListenerOrderID = " + inData[13].ToString() + ""))
        {
          try
          {
            // Each matched row is shown as a parent, with its child and modify/cancel request
            // views collapsed; these flags are set even when the row is not a bracket order.
            row["ViewParent"] = Visibility.Visible;
            row["ViewChild"] = Visibility.Collapsed;
            row["ViewModifyReq"] = Visibility.Collapsed;
            row["ViewCancelReq"] = Visibility.Collapsed;
            SetOrderIDandNUserID(row);
            FormatCell(row);
            // From here the steps match mnuBracketOrder_ItemClick, including the removal of copied
            // rows from aa and the later overwrite of ReferenceNumber and OrderRecvTime on the
            // children.
            if (row["IsBracketOrder"].ToString() == "true")
            {
              // The copy below removes this row from aa, after which it holds no data, so what the
              // second pass needs of it is read first.
              string referenceNumber = row["ReferenceNumber"].ToString();
              if (row["OriginalOrderNo"].ToString() == "true")
              {
                object modifyTime = row["ModifyTime"];
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + row["ReferenceNumber"].ToString() + ""))
                {
                  foreach (DataRow MosrRow in aa.Select("ReferenceNumber = '" + Ordersrow["ReferenceNo"].ToString() + "'"))
                  {
                    Ordersrow["ReferenceNumber"] = MosrRow["ReferenceNumber"];
                    Ordersrow["OrderRecvTime"] = MosrRow["OrderRecvTime"];
                    Ordersrow["GuiUniqueID"] = MosrRow["GuiUniqueID"];
                    Ordersrow["Description"] = MosrRow["Description"];
                    Ordersrow["OrderType"] = MosrRow["OrderType"];
                    Ordersrow["OrderSource"] = MosrRow["OrderSource"];
                    Ordersrow["TriggeredPrice"] = MosrRow["TriggeredPrice"];
                    Ordersrow["BasketName"] = MosrRow["BasketName"];
                    Ordersrow["GuiOrderID"] = MosrRow["GuiOrderID"];
                    aa.Rows.Remove(MosrRow);
                    aa.AcceptChanges();
                  }
                }

                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + referenceNumber + ""))
                {
                  Ordersrow["ReferenceNumber"] = "true";
                  Ordersrow["OrderRecvTime"] = "OrderRecvTime";
                  Ordersrow["ExchOrderID"] = modifyTime;
                }
              }
              else
              {
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + row["ReferenceNumber"].ToString() + ""))
                {
                  foreach (DataRow MosrRow in aa.Select("ReferenceNumber = '" + Ordersrow["ReferenceNo"].ToString() + "'"))
                  {
                    Ordersrow["ReferenceNumber"] = MosrRow["ReferenceNumber"];
                    Ordersrow["OrderRecvTime"] = MosrRow["OrderRecvTime"];
                    Ordersrow["GuiUniqueID"] = MosrRow["GuiUniqueID"];
                    Ordersrow["Description"] = MosrRow["Description"];
                    Ordersrow["OrderType"] = MosrRow["OrderType"];
                    Ordersrow["OrderSource"] = MosrRow["OrderSource"];
                    Ordersrow["TriggeredPrice"] = MosrRow["TriggeredPrice"];
                    Ordersrow["BasketName"] = MosrRow["BasketName"];
                    Ordersrow["GuiOrderID"] = MosrRow["GuiOrderID"];
                    aa.Rows.Remove(MosrRow);
                    aa.AcceptChanges();
                  }
                }
                foreach (DataRow Ordersrow in dtReportChild.Select("ReferenceNo = " + referenceNumber + ""))
                {
                  Ordersrow["ReferenceNumber"] = "true";
                  Ordersrow["OrderRecvTime"] = "OrderRecvTime";
                }
              }
            }
          }
          catch (Exception ex)
          {
            LogError("Exception in SetOrderIDandNUserID EditingUserID=>EgParam," + ex.Message + "Ex:" + ex.StackTrace);
          }
        }
      }
      catch (Exception ex)
      {
        LogError("Exception in UpdateBktRow inData:" + ex.Message + "Ex:" + ex.StackTrace);
      }
    }
    private void mnuDeselectBkt_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
    {
      foreach (System.Data.DataRow SelectOrderOrg in aa.Select("DetailView = 'true'"))
      {

      }
    }
    /// <summary>
    /// Pins selected columns of dy to the left edge and locks their resizing according to
    /// reportName. Matching is exact and case-sensitive, and an unknown name changes nothing. Each
    /// column is null-checked, so a report that lacks a column simply skips it.
    /// </summary>
    public void ColuumnsDocking(string reportName)
    {
      try
      {
        switch (reportName)
        {
          case "LiveOrder":
            // For LiveOrder, ClientID is 97 wide with the CellStyleColorBlue style, and
            // Description and OrderType are pinned at their current widths. Watchlistname only
            // gets the TemplateSmallerwidth style and is not pinned.
            if (dy.Columns["ClientID"] != null)
            {
              dy.Columns["ClientID"].Fixed = FixedStyle.Left;
              dy.Columns["ClientID"].Width = 97;
              dy.Columns["ClientID"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
              // TryFindResource returns null when the key is not found, so a missing style leaves
              // the column's current CellStyle in place.
              System.Windows.Style cellStyle50 = dy.TryFindResource("CellStyleColorBlue") as System.Windows.Style;
              if (cellStyle50 != null)
              {
                dy.Columns["ClientID"].CellStyle = cellStyle50;
              }
            }
            if (dy.Columns["Description"] != null)
            {
              dy.Columns["Description"].Fixed = FixedStyle.Left;
              dy.Columns["Description"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            if (dy.Columns["OrderType"] != null)
            {
              dy.Columns["OrderType"].Fixed = FixedStyle.Left;
              dy.Columns["OrderType"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }

            if (dy.Columns["Watchlistname"] != null)
            {
              System.Windows.Style cellStyle50 = dy.TryFindResource("TemplateSmallerwidth") as System.Windows.Style;
              if (cellStyle50 != null)
              {
                dy.Columns["Watchlistname"].CellStyle = cellStyle50;
              }
            }
            break;
          // BuyResult pins ClientID and ModifiedTime without setting widths.
          case "BuyResult":
            if (dy.Columns["ClientID"] != null)
            {
              dy.Columns["ClientID"].Fixed = FixedStyle.Left;
              dy.Columns["ClientID"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            if (dy.Columns["ModifiedTime"] != null)
            {
              dy.Columns["ModifiedTime"].Fixed = FixedStyle.Left;
              dy.Columns["ModifiedTime"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            break;
          // These four reports pin ClientID at width 40 and Watchlistname at 120.
          case "OnPopupOrderReport":
          case "OrderTrade":
          case "SaveMe":
          case "NseCmCompletedReport":
            if (dy.Columns["ClientID"] != null)
            {
              dy.Columns["ClientID"].Fixed = FixedStyle.Left;
              dy.Columns["ClientID"].Width = 40;
              dy.Columns["ClientID"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            if (dy.Columns["Watchlistname"] != null)
            {
              dy.Columns["Watchlistname"].Fixed = FixedStyle.Left;
              dy.Columns["Watchlistname"].Width = 120;
              dy.Columns["Watchlistname"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            break;
          // These three pin ClientID at 40 and Description, rather than Watchlistname, at 120.
          case "BseCurrencyOrderTrade":
          case "LiveOrdersTotal":
          case "ClientUploadOrders":
            if (dy.Columns["ClientID"] != null)
            {
              dy.Columns["ClientID"].Fixed = FixedStyle.Left;
              dy.Columns["ClientID"].Width = 40;
              dy.Columns["ClientID"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            if (dy.Columns["Description"] != null)
            {
              dy.Columns["Description"].Fixed = FixedStyle.Left;
              dy.Columns["Description"].Width = 120;
              dy.Columns["Description"].AllowResizing = DevExpress.Utils.DefaultBoolean.False;
            }
            break;
        }
      }
      catch (Exception ex)
      {
        LogError("Exception in ColuumnsDocking" + ex.Message);
      }
    }
    /// <summary>
    /// Exports the grid a context menu was opened on. The sender must be a MenuItem whose parent is
    /// a ContextMenu placed on a GridControl; if any link is missing, the handler returns silently
    /// with no message.
    /// </summary>
    private void mnuTrailSaveOrder_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        MenuItem contextMenu = sender as MenuItem;
        if (contextMenu == null)
        {
          return;
        }
        ContextMenu ctm = contextMenu.Parent as ContextMenu;
        if (ctm == null)
        {
          return;
        }
        GridControl tr = ctm.PlacementTarget as GridControl;
        if (tr == null)
        {
          return;
        }
        // Creates the export folder if needed so the dialog can open in it.
        DirectoryInfo Directorypath = new DirectoryInfo(FoldersPath.Reference.ExportPath);
        if (!Directorypath.Exists)
        {
          Directorypath.Create();
        }
        System.Windows.Forms.SaveFileDialog sfditems = new System.Windows.Forms.SaveFileDialog();
        sfditems.Filter = "Excel files (*.xls)|*.xlsx";
        sfditems.InitialDirectory = FoldersPath.Reference.ExportPath;
        // ExportPath is joined to the name without a separator, so it must end with one for the
        // default name to fall inside that folder. The date part formats ExchangeTime as two-digit
        // day, two-digit month and four-digit year.
        sfditems.FileName = FoldersPath.Reference.ExportPath + "Orders_" + Constants.ExchangeTime.ToString("ddMMyyyy");
        sfditems.DefaultExt = ".xls";
        if (sfditems.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          // Built before the extension check, so the cast of dy.View to TableView runs on both
          // paths; a view of another type throws InvalidCastException and the user sees "Export
          // failed".
          PrintableControlLink printableControlLink = new PrintableControlLink((TableView)dy.View);
          // Any name containing ".xlsx" after its first character, such as "a.xlsx.bak", takes
          // this path. It exports dy's view, not tr's, and returns without a success message.
          if (sfditems.FileName.IndexOf(".xlsx") > 0)
          {
            printableControlLink.ExportToXlsx(sfditems.FileName);
            return;
          }
          // If tr's view is not a TableView, nothing is written and no message is shown.
          TableView tableView = tr.View as TableView;
          if (tableView != null)
          {
            MemoryStream clientLayout = new MemoryStream();
            try
            {
              // The layout is saved and the stream rewound, so RestoreLayoutFromStream in the
              // finally reads it back from the beginning.
              tr.SaveLayoutToStream(clientLayout);
              clientLayout.Seek(0L, SeekOrigin.Begin);
              // Best fit is turned off for the export and turned back on in the finally.
              tableView.AllowBestFit = false;
              XlsExportOptions xlsOptions = new XlsExportOptions();
              xlsOptions.ShowGridLines = true;
              tableView.ExportToXls(sfditems.FileName, xlsOptions);
              MessageBox.Show("Export successfully", "AwsomeAdmin", MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Hand, MessageBox.SetButtonFocus.First);
              // Returning here still runs the finally block, so the layout is restored after the
              // success message closes.
              return;
            }
            finally
            {
              // Best fit and the layout are restored whether or not the export throws, then the
              // stream is disposed.
              tableView.AllowBestFit = true;
              tr.RestoreLayoutFromStream(clientLayout);
              if (clientLayout != null)
              {
                clientLayout.Dispose();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Covers the dialog, the cast and both exports; a failure in the finally's restore also
        // lands here and reports "Export failed" even if the file was written.
        LogError("Exception in saveExcel" + ex.Message + "Ex:" + ex.StackTrace);
        MessageBox.Show("Export failed", "AwsomeAdmin", MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Hand, MessageBox.SetButtonFocus.First);
      }
    }
    /// <summary>
    /// Same steps as mnuTrailSaveOrder_Click; only the default file name prefix differs.
    /// </summary>
    private void mnuSaveTrade_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        MenuItem contextMenu = sender as MenuItem;
        if (contextMenu == null)
        {
          return;
        }
        ContextMenu ctm = contextMenu.Parent as ContextMenu;
        if (ctm == null)
        {
          return;
        }
        GridControl tr = ctm.PlacementTarget as GridControl;
        if (tr == null)
        {
          return;
        }
        DirectoryInfo Directorypath = new DirectoryInfo(FoldersPath.Reference.ExportPath);
        if (!Directorypath.Exists)
        {
          Directorypath.Create();
        }
        System.Windows.Forms.SaveFileDialog sfditems = new System.Windows.Forms.SaveFileDialog();
        sfditems.Filter = "Excel files (*.xls)|*.xlsx";
        sfditems.InitialDirectory = FoldersPath.Reference.ExportPath;
        // The default name starts with "TradeExcel_" and otherwise follows the same date format
        // and separator requirement.
        sfditems.FileName = FoldersPath.Reference.ExportPath + "TradeExcel_" + Constants.ExchangeTime.ToString("ddMMyyyy");
        sfditems.DefaultExt = ".xls";
        if (sfditems.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          PrintableControlLink printableControlLink = new PrintableControlLink((TableView)dy.View);
          if (sfditems.FileName.IndexOf(".xlsx") > 0)
          {
            printableControlLink.ExportToXlsx(sfditems.FileName);
            return;
          }
          TableView tableView = tr.View as TableView;
          if (tableView != null)
          {
            MemoryStream clientLayout = new MemoryStream();
            try
            {
              tr.SaveLayoutToStream(clientLayout);
              clientLayout.Seek(0L, SeekOrigin.Begin);
              tableView.AllowBestFit = false;
              XlsExportOptions xlsOptions = new XlsExportOptions();
              xlsOptions.ShowGridLines = true;
              tableView.ExportToXls(sfditems.FileName, xlsOptions);
              MessageBox.Show("Export successfully", "AwsomeAdmin", MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Hand, MessageBox.SetButtonFocus.First);
              return;
            }
            finally
            {
              // As in the order export, this runs whether ExportToXls succeeds or throws, so the
              // grid is back in its saved layout before the catch below shows its message.
              tableView.AllowBestFit = true;
              tr.RestoreLayoutFromStream(clientLayout);
              if (clientLayout != null)
              {
                clientLayout.Dispose();
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        LogError("Exception in saveExcel" + ex.Message + "Ex:" + ex.StackTrace);
        MessageBox.Show("Export failed", "AwsomeAdmin", MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Hand, MessageBox.SetButtonFocus.First);
      }
    }
  }
}
