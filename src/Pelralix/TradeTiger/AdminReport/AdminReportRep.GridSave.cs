/*
 * Handles three UI events of the admin MIS report control: exporting a grid to an Excel .xls file
 * from its context menu, laying out the report grid's columns once they are populated, and
 * selecting a tab when it becomes visible. The export handler finds the grid through the menu's
 * placement target and asks for a file name under the export folder. It then either exports the
 * view of dy through a print link, or exports the target grid's own TableView while saving and
 * restoring that grid's layout around the export. The column handler chooses between a fixed
 * twelve-column layout for two named tabs, a layout XML file from the export-to-Excel folder, or a
 * coded default layout. Every handler catches all exceptions and passes a tagged message with the
 * stack trace to L instead of rethrowing.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xaml;

namespace Pelralix.TradeTiger.AdminReport
{
  public partial class AdminReportRep : UserControl
  {
    /// <summary>
    /// Runs from the grid's context-menu Save item. The menu item must sit directly in a
    /// ContextMenu whose PlacementTarget is a GridControl; any other arrangement returns before a
    /// dialog is shown.
    /// </summary>
    private void mnuSave_ItemClick(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!(sender is MenuItem menuItem))
          return;
        if (!(menuItem.Parent is ContextMenu parent))
          return;
        if (!(parent.PlacementTarget is GridControl placementTarget))
          return;
        // The export folder is created when absent, so the dialog's initial directory exists
        // before the dialog opens.
        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportPath);
        if (!directoryInfo.Exists)
          directoryInfo.Create();
        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        saveFileDialog.Title = "Save As";
        saveFileDialog.InitialDirectory = Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportPath;
        // The default name is the export path, then AdminMisReport_, then the exchange time as a
        // two-digit day, three-letter month, four-digit year, an underscore and the 24-hour time
        // to the second.
        saveFileDialog.FileName = string.Concat(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportPath, "AdminMisReport_", Pelralix.TradeTiger.Global.Constants.ExchangeTime.ToString("ddMMMyyyy_HHmmss"));
        saveFileDialog.Filter = "Export(*.xls)|*.xls";
        // Cancelling the dialog returns here, with nothing exported and no user action recorded.
        if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return;
        // The link is built over the view of dy, not over the grid that was right-clicked. The
        // cast throws if that view is not a TableView, and control then passes to the catch below.
        PrintableControlLink printableControlLink = new PrintableControlLink((TableView) this.dy.View);
        // Any name with .xls after its first character takes this branch; for a file name of
        // Report.xls the index is 6. Only a name that lacks .xls, or that starts with it, reaches
        // the TableView export below.
        if (saveFileDialog.FileName.IndexOf(".xls") > 0)
          printableControlLink.ExportToXls(saveFileDialog.FileName);
        else if (placementTarget.View is TableView view)
        {
          System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
          try
          {
            // The current layout is captured before the export, and the stream is rewound to its
            // start so that RestoreLayoutFromStream later reads it from the beginning.
            placementTarget.SaveLayoutToStream((Stream) memoryStream);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            // Best fit stays off from here until after the message box call, and is switched back
            // on before the layout is restored.
            view.AllowBestFit = false;
            XlsExportOptions xlsExportOptions = new XlsExportOptions();
            xlsExportOptions.ShowGridLines = true;
            // Exports this grid's own view with grid lines drawn in the sheet.
            view.ExportToXls(saveFileDialog.FileName, xlsExportOptions);
            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Report exported successfully.", Pelralix.TradeTiger.Global.Constants.ProductName, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            view.AllowBestFit = true;
            // Restores the layout saved before the export, then sets each column caption
            // explicitly, so after this branch the grid shows these headers whatever the restored
            // layout held.
            placementTarget.RestoreLayoutFromStream((Stream) memoryStream);
            // The column indexer yields null for an absent name, so any column listed here that
            // the grid lacks throws. The method then ends in the catch, skipping the remaining
            // headers and the call to C. Only TypeOfCashSettlement is checked before use.
            placementTarget.Columns["SrNo"].Header = (object) "SrNo";
            placementTarget.Columns["CompID"].Header = (object) "BROKER CODE";
            placementTarget.Columns["ShortName"].Header = (object) "BROKER NAME";
            placementTarget.Columns["ExgName"].Header = (object) "EXCHANGE";
            placementTarget.Columns["CustID"].Header = (object) "CUSTOMER BROKER CODE";
            placementTarget.Columns["TotalCustomers"].Header = (object) "NO OF CLIENTS";
            placementTarget.Columns["TotalSegments"].Header = (object) "COMBINATION";
            placementTarget.Columns["ActiveSegments"].Header = (object) "ACTIVE";
            placementTarget.Columns["InActiveSegments"].Header = (object) "INACTIVE";
            placementTarget.Columns["ExceedLimitCust"].Header = (object) "EXCEED MARGIN COUNT";
            placementTarget.Columns["ZeroBalCust"].Header = (object) "ZERO BALANCE";
            placementTarget.Columns["NegetiveBalCust"].Header = (object) "%-VE BLNC";
            placementTarget.Columns["NegetivePositionCust"].Header = (object) "-VE POSITION";
            placementTarget.Columns["MTMLossCust"].Header = (object) "MTM LOSS";
            placementTarget.Columns["MTMOverallMoreThanCust"].Header = (object) ">% MTM";
            placementTarget.Columns["TotalRTMargin"].Header = (object) "RT MARGIN";
            placementTarget.Columns["TotalUsedMargin"].Header = (object) "USED MARGIN";
            placementTarget.Columns["TotalMTM"].Header = (object) "MTM";
            placementTarget.Columns["TotalMarginUtilized"].Header = (object) "MARGIN UTILISE";
            placementTarget.Columns["TotalCurrencyMarginUtilized"].Header = (object) "CURRENCY USED MARGIN";
            placementTarget.Columns["TotalMCXSXMarginUtilized"].Header = (object) "MCXSX USED MARGIN";
            placementTarget.Columns["TotalMaxExposure30Per"].Header = (object) "30% CROSSED";
            placementTarget.Columns["TotalMaxExposure50Per"].Header = (object) "TotalMaxExposure50Per";
            placementTarget.Columns["TotalMaxExposure70Per"].Header = (object) "70% CROSSED";
            placementTarget.Columns["TotalMaxExposure90Per"].Header = (object) "90% CROSSED";
            placementTarget.Columns["TotalMaximumMarginExposure"].Header = (object) "MAX MRG USED";
            if (placementTarget.Columns["TypeOfCashSettlement"] != null)
              placementTarget.Columns["TypeOfCashSettlement"].Header = (object) "TypeOfCashSettlement";
            placementTarget.Columns["NetSegBrokerage"].Header = (object) "SEG BROKERAGE";
            placementTarget.Columns["EntityID"].Header = (object) "ENTITY ID";
            placementTarget.Columns["TotalExposuremorethenGrouplimit"].Header = (object) "GROUP CROSSED";
            placementTarget.Columns["TotalPositionSizeMethod"].Header = (object) "POSITION SIZE AMT";
            placementTarget.Columns["TotalCapitalRiskMethod"].Header = (object) "CAPITAL RISK AMT";
            placementTarget.Columns["TotalCashSettlement"].Header = (object) "CASH SETTLEMENT";
            placementTarget.Columns["EntityType"].Header = (object) "ENTITY TYPE";
            // SrNo is pinned to the left at width 60, matching the default layout in
            // grdBracket_ColumnsPopulated.
            placementTarget.Columns["SrNo"].Width = 60.0;
            placementTarget.Columns["SrNo"].FixedStyle = FixedStyle.Left;
          }
          finally
          {
            // The finally block releases the layout stream even when the export or a header
            // assignment throws.
            memoryStream?.Dispose();
          }
        }
        // Reached after either export branch. It is also reached when the target's view is not a
        // TableView and the name lacks .xls, in which case no file is written.
        this.C(Constants.eUserAction.ExportToExcel);
      }
      catch (Exception ex)
      {
        // The caught exception's message and stack trace, tagged with the file and method name, go
        // to L; nothing is rethrown, so the click ends quietly.
        L(string.Concat((object) "Exception,(AdminReportRep.cs,mnuSave_ItemClick) ", (object) ex.Message, (object) Environment.NewLine, (object) ex.StackTrace));
      }
    }

    /// <summary>
    /// Runs when the grid's columns are generated. It does nothing unless the sender is a
    /// GridControl that already has a SrNo column.
    /// </summary>
    private void grdBracket_ColumnsPopulated(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!(sender is GridControl gridControl) || gridControl.Columns["SrNo"] == null)
          return;
        // The Text of bx selects the layout. Only an exact, case-sensitive match on ALLData1 or
        // AdminMIS1 gives the compact summary layout.
        string tabName = this.bx.Text;
        if (tabName == "ALLData1" || tabName == "AdminMIS1")
        {
          // Every column is hidden first, so only the twelve columns turned on below appear,
          // ordered by VisibleIndex 0 to 11 rather than by the order in which they are made
          // visible.
          foreach (GridColumn gridColumn in (IEnumerable<GridColumn>) gridControl.Columns)
            gridColumn.Visible = false;
          gridControl.Columns["TotalSettlementType"].Visible = true;
          gridControl.Columns["TotalRTMargin"].Visible = true;
          gridControl.Columns["TotalBorrowerOffLimit"].Visible = true;
          gridControl.Columns["ActiveSegments"].Visible = true;
          gridControl.Columns["ZeroBalCust"].Visible = true;
          gridControl.Columns["TotalUsedMargin"].Visible = true;
          gridControl.Columns["TotalBorrowerOffWithMargin"].Visible = true;
          gridControl.Columns["TotalLenderOffWithMargin"].Visible = true;
          gridControl.Columns["TotalMarginUtilized"].Visible = true;
          gridControl.Columns["TotalExceedLimitCust"].Visible = true;
          gridControl.Columns["TotalExposuremorethenGrouplimit"].Visible = true;
          gridControl.Columns["TotalAutoSquareoffCust"].Visible = true;
          gridControl.Columns["TotalSettlementType"].VisibleIndex = 0;
          gridControl.Columns["TotalRTMargin"].VisibleIndex = 1;
          gridControl.Columns["TotalBorrowerOffLimit"].VisibleIndex = 2;
          gridControl.Columns["TotalExceedLimitCust"].VisibleIndex = 3;
          gridControl.Columns["TotalExposuremorethenGrouplimit"].VisibleIndex = 4;
          gridControl.Columns["TotalAutoSquareoffCust"].VisibleIndex = 5;
          gridControl.Columns["ActiveSegments"].VisibleIndex = 6;
          gridControl.Columns["ZeroBalCust"].VisibleIndex = 7;
          gridControl.Columns["TotalUsedMargin"].VisibleIndex = 8;
          gridControl.Columns["TotalBorrowerOffWithMargin"].VisibleIndex = 9;
          gridControl.Columns["TotalLenderOffWithMargin"].VisibleIndex = 10;
          gridControl.Columns["TotalMarginUtilized"].VisibleIndex = 11;
          gridControl.Columns["TotalSettlementType"].Width = 90.0;
          gridControl.Columns["TotalRTMargin"].Width = 80.0;
          gridControl.Columns["TotalBorrowerOffLimit"].Width = 60.0;
          gridControl.Columns["TotalExceedLimitCust"].Width = 75.0;
          gridControl.Columns["TotalExposuremorethenGrouplimit"].Width = 110.0;
          gridControl.Columns["TotalAutoSquareoffCust"].Width = 100.0;
          gridControl.Columns["ActiveSegments"].Width = 100.0;
          gridControl.Columns["ZeroBalCust"].Width = 100.0;
          gridControl.Columns["TotalUsedMargin"].Width = 100.0;
          gridControl.Columns["TotalBorrowerOffWithMargin"].Width = 95.0;
          gridControl.Columns["TotalLenderOffWithMargin"].Width = 95.0;
          gridControl.Columns["TotalMarginUtilized"].Width = 95.0;
          // Only these three columns get new captions; the other nine keep whatever header they
          // already had.
          gridControl.Columns["TotalExposuremorethenGrouplimit"].Header = (object) "GROUP CROSSED";
          gridControl.Columns["TotalAutoSquareoffCust"].Header = (object) "AUTO SQUARE OFF";
          gridControl.Columns["TotalExceedLimitCust"].Header = (object) "EXCEED MARGIN COUNT";
        }
        else
        {
          // The path is ExportToExcelFolderPath followed by a backslash, the text of
          // ReportsName.AdminRep and .xml.
          StringBuilder stringBuilder = new StringBuilder().Append(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportToExcelFolderPath).Append(string.Concat("\\", ReportsName.AdminRep.ToString(), ".xml"));
          if (System.IO.File.Exists(stringBuilder.ToString()))
          {
            // When a saved layout file is present it replaces the defaults entirely; none of the
            // index, visibility, header or width settings in the else branch are applied on top of
            // it.
            gridControl.RestoreLayoutFromXml(stringBuilder.ToString());
          }
          else
          {
            gridControl.Columns["SrNo"].VisibleIndex = 0;
            gridControl.Columns["CompID"].VisibleIndex = 1;
            gridControl.Columns["ShortName"].VisibleIndex = 2;
            gridControl.Columns["ExgName"].VisibleIndex = 3;
            // The CustID setting wins when both flags are on. With neither flag on, both columns
            // keep their existing visibility and VisibleIndex 4 is not assigned here.
            if (Global.UserSettings.Reference.CustID)
            {
              gridControl.Columns["CustID"].VisibleIndex = 4;
              gridControl.Columns["CustID"].Visible = true;
              gridControl.Columns["S2KID"].Visible = false;
            }
            else if (Global.UserSettings.Reference.S2kID)
            {
              gridControl.Columns["S2KID"].VisibleIndex = 4;
              gridControl.Columns["S2KID"].Visible = true;
              gridControl.Columns["CustID"].Visible = false;
            }
            // The indexes continue from 5 through 28, so the default order is fixed whichever ID
            // column took slot 4.
            gridControl.Columns["EntityType"].VisibleIndex = 5;
            gridControl.Columns["TotalCustomers"].VisibleIndex = 6;
            gridControl.Columns["TotalSegments"].VisibleIndex = 7;
            gridControl.Columns["NegetiveBalCust"].VisibleIndex = 8;
            gridControl.Columns["ActiveSegments"].VisibleIndex = 9;
            gridControl.Columns["InActiveSegments"].VisibleIndex = 10;
            gridControl.Columns["ExceedLimitCust"].VisibleIndex = 11;
            gridControl.Columns["ZeroBalCust"].VisibleIndex = 12;
            gridControl.Columns["NegetivePositionCust"].VisibleIndex = 13;
            gridControl.Columns["MTMLossCust"].VisibleIndex = 14;
            gridControl.Columns["MTMOverallMoreThanCust"].VisibleIndex = 15;
            gridControl.Columns["TotalRTMargin"].VisibleIndex = 16;
            gridControl.Columns["TotalUsedMargin"].VisibleIndex = 17;
            gridControl.Columns["TotalMTM"].VisibleIndex = 18;
            gridControl.Columns["TotalMarginUtilized"].VisibleIndex = 19;
            gridControl.Columns["TotalCurrencyMarginUtilized"].VisibleIndex = 20;
            gridControl.Columns["TotalMCXSXMarginUtilized"].VisibleIndex = 21;
            gridControl.Columns["TotalMaxExposure30Per"].VisibleIndex = 22;
            gridControl.Columns["TotalMaximumMarginExposure"].VisibleIndex = 23;
            gridControl.Columns["NetSegBrokerage"].VisibleIndex = 24;
            gridControl.Columns["EntityID"].VisibleIndex = 25;
            gridControl.Columns["TotalMaxExposure70Per"].VisibleIndex = 26;
            gridControl.Columns["TotalMaxExposure50Per"].VisibleIndex = 27;
            gridControl.Columns["TotalMaxExposure90Per"].VisibleIndex = 28;
            // These columns are hidden and also removed from the column chooser, so the user
            // cannot bring them back from the grid's own UI.
            gridControl.Columns["ExceedTradingLimit"].Visible = false;
            gridControl.Columns["ExceedTradingLimit"].ShowInColumnChooser = false;
            gridControl.Columns["TotalExposure"].Visible = false;
            gridControl.Columns["TotalExposure"].ShowInColumnChooser = false;
            gridControl.Columns["Var%Exp"].Visible = false;
            gridControl.Columns["Var%Exp"].ShowInColumnChooser = false;
            gridControl.Columns["TotalExposuremorethenGrouplimit"].Visible = false;
            gridControl.Columns["TotalExposuremorethenGrouplimit"].ShowInColumnChooser = false;
            gridControl.Columns["TotalPositionSizeMethod"].Visible = false;
            gridControl.Columns["TotalPositionSizeMethod"].ShowInColumnChooser = false;
            gridControl.Columns["TotalCashSettlement"].Visible = false;
            gridControl.Columns["TotalCashSettlement"].ShowInColumnChooser = false;
            gridControl.Columns["TotalCapitalRiskMethod"].Visible = false;
            gridControl.Columns["TotalCapitalRiskMethod"].ShowInColumnChooser = false;
            gridControl.Columns["ExposedValue"].Visible = false;
            gridControl.Columns["ExposedValue"].ShowInColumnChooser = false;
            // Captions are assigned to hidden columns as well, for example TotalCashSettlement.
            // mnuSave_ItemClick reapplies the same captions after its layout restore, so a caption
            // changed here should be changed there too.
            gridControl.Columns["SrNo"].Header = (object) "SrNo";
            gridControl.Columns["CompID"].Header = (object) "BROKER CODE";
            gridControl.Columns["ShortName"].Header = (object) "BROKER NAME";
            gridControl.Columns["ExgName"].Header = (object) "EXCHANGE";
            gridControl.Columns["CustID"].Header = (object) "CUSTOMER BROKER CODE";
            gridControl.Columns["TotalCustomers"].Header = (object) "NO OF CLIENTS";
            gridControl.Columns["TotalSegments"].Header = (object) "COMBINATION";
            gridControl.Columns["ActiveSegments"].Header = (object) "ACTIVE";
            gridControl.Columns["InActiveSegments"].Header = (object) "INACTIVE";
            gridControl.Columns["ExceedLimitCust"].Header = (object) "EXCEED MARGIN COUNT";
            gridControl.Columns["ZeroBalCust"].Header = (object) "ZERO BALANCE";
            gridControl.Columns["NegetiveBalCust"].Header = (object) "%-VE BLNC";
            gridControl.Columns["NegetivePositionCust"].Header = (object) "-VE POSITION";
            gridControl.Columns["MTMLossCust"].Header = (object) "MTM LOSS";
            gridControl.Columns["MTMOverallMoreThanCust"].Header = (object) ">% MTM";
            gridControl.Columns["TotalRTMargin"].Header = (object) "RT MARGIN";
            gridControl.Columns["TotalUsedMargin"].Header = (object) "USED MARGIN";
            gridControl.Columns["TotalMTM"].Header = (object) "MTM";
            gridControl.Columns["TotalMarginUtilized"].Header = (object) "MARGIN UTILISE";
            gridControl.Columns["TotalCurrencyMarginUtilized"].Header = (object) "CURRENCY USED MARGIN";
            gridControl.Columns["TotalMCXSXMarginUtilized"].Header = (object) "MCXSX USED MARGIN";
            gridControl.Columns["TotalMaxExposure30Per"].Header = (object) "30% CROSSED";
            gridControl.Columns["TotalMaxExposure50Per"].Header = (object) "TotalMaxExposure50Per";
            gridControl.Columns["TotalMaxExposure70Per"].Header = (object) "70% CROSSED";
            gridControl.Columns["TotalMaxExposure90Per"].Header = (object) "90% CROSSED";
            gridControl.Columns["TotalMaximumMarginExposure"].Header = (object) "MAX MRG USED";
            // TypeOfCashSettlement is the only column checked for null here; any other name the
            // grid lacks throws and ends the method in the catch.
            if (gridControl.Columns["TypeOfCashSettlement"] != null)
              gridControl.Columns["TypeOfCashSettlement"].Header = (object) "TypeOfCashSettlement";
            gridControl.Columns["NetSegBrokerage"].Header = (object) "SEG BROKERAGE";
            gridControl.Columns["EntityID"].Header = (object) "ENTITY ID";
            gridControl.Columns["TotalExposuremorethenGrouplimit"].Header = (object) "GROUP CROSSED";
            gridControl.Columns["TotalPositionSizeMethod"].Header = (object) "POSITION SIZE AMT";
            gridControl.Columns["TotalCapitalRiskMethod"].Header = (object) "CAPITAL RISK AMT";
            gridControl.Columns["TotalCashSettlement"].Header = (object) "CASH SETTLEMENT";
            gridControl.Columns["EntityType"].Header = (object) "ENTITY TYPE";
            // SrNo, CompID, ShortName and ExgName are pinned to the left edge, so they stay in
            // view while the other columns scroll horizontally.
            gridControl.Columns["SrNo"].Width = 60.0;
            gridControl.Columns["SrNo"].FixedStyle = FixedStyle.Left;
            gridControl.Columns["CompID"].FixedStyle = FixedStyle.Left;
            gridControl.Columns["ShortName"].FixedStyle = FixedStyle.Left;
            gridControl.Columns["ExgName"].FixedStyle = FixedStyle.Left;
            // Widths are set only for a few columns; the rest keep the width the grid gave them.
            gridControl.Columns["CompID"].Width = 120.0;
            gridControl.Columns["EntityType"].Width = 90.0;
            gridControl.Columns["TotalCustomers"].Width = 90.0;
            gridControl.Columns["TotalSegments"].Width = 100.0;
            gridControl.Columns["InActiveSegments"].Width = 90.0;
            gridControl.Columns["ExceedLimitCust"].Width = 90.0;
            gridControl.Columns["NegetiveBalCust"].Width = 90.0;
          }
        }
      }
      catch (Exception ex)
      {
        // Logged the same way as in the export handler; a failure part way through leaves whatever
        // column settings were already applied.
        L(string.Concat((object) "Exception,(AdminReportRep.cs,grdBracket_ColumnsPopulated) ", (object) ex.Message, (object) Environment.NewLine, (object) ex.StackTrace));
      }
    }

    /// <summary>
    /// Brings a tab to the front when it becomes visible. The sender must be a TabItem, and only a
    /// change to visible, with a TabControl as its parent, selects it; hiding a tab leaves the
    /// selection as it is.
    /// </summary>
    private void OrderHistory_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        if (!(sender is TabItem tabItem))
          return;
        // NewValue arrives boxed; a null or non-bool value becomes false through the as-cast and
        // ??, so it never selects the tab.
        if ((e.NewValue as bool? ?? false) && tabItem.Parent is TabControl parent)
          parent.SelectedItem = (object) tabItem;
      }
      catch (Exception ex)
      {
        // Any failure, such as in setting SelectedItem, is logged and not rethrown, so the
        // visibility change itself still goes ahead.
        L(string.Concat((object) "Exception,(AdminReportRep.cs,OrderHistory_IsVisibleChanged) ", (object) ex.Message, (object) Environment.NewLine, (object) ex.StackTrace));
      }
    }
  }
}
